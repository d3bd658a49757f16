// Stand-in for the BeiYing vendor library BeiYingUSBLib (the GK530 keyboard's keys): one list of keys, in the
// order of the key matrix; each enum value is the key's place in the matrix, its LED and its custom colour.
namespace BeiYingUSBLib.Data.Entities
{
    /// <summary>
    /// 键矩阵中的键
    /// </summary>
    public enum KeyboardButtonIndex
    {
        Esc = 0, F1 = 1, F2 = 2, F3 = 3, F4 = 4, F5 = 5, F6 = 6, F7 = 7, F8 = 8, F9 = 9,
        F10 = 10, F11 = 11, F12 = 12, PrintScreen = 13, ScrollLock = 14, Pause = 15, Grave = 16, D1 = 17, D2 = 18, D3 = 19,
        D4 = 20, D5 = 21, D6 = 22, D7 = 23, D8 = 24, D9 = 25, D0 = 26, Minus = 27, Equal = 28, Backspace = 29,
        Insert = 30, Home = 31, PageUp = 32, NumLock = 33, NumDivide = 34, NumMultiply = 35, NumMinus = 36, Tab = 37, Q = 38, W = 39,
        E = 40, R = 41, T = 42, Y = 43, U = 44, I = 45, O = 46, P = 47, LeftBracket = 48, RightBracket = 49,
        Backslash = 50, Delete = 51, End = 52, PageDown = 53, Num7 = 54, Num8 = 55, Num9 = 56, NumPlus = 57, CapsLock = 58, A = 59,
        S = 60, D = 61, F = 62, G = 63, H = 64, J = 65, K = 66, L = 67, Semicolon = 68, Quote = 69,
        Enter = 70, Num4 = 71, Num5 = 72, Num6 = 73, LeftShift = 74, Z = 75, X = 76, C = 77, V = 78, B = 79,
        N = 80, M = 81, Comma = 82, Period = 83, Slash = 84, RightShift = 85, Up = 86, Num1 = 87, Num2 = 88, Num3 = 89,
        NumEnter = 90, LeftCtrl = 91, LeftWin = 92, LeftAlt = 93, Space = 94, RightAlt = 95, Fn = 96, Menu = 97, RightCtrl = 98, Left = 99,
        Down = 100, Right = 101, Num0 = 102, NumDot = 103,
    }

    /// <summary>
    /// 键灯
    /// </summary>
    public enum KeyboardButtonColorIndex
    {
        Esc = 0, F1 = 1, F2 = 2, F3 = 3, F4 = 4, F5 = 5, F6 = 6, F7 = 7, F8 = 8, F9 = 9,
        F10 = 10, F11 = 11, F12 = 12, PrintScreen = 13, ScrollLock = 14, Pause = 15, Grave = 16, D1 = 17, D2 = 18, D3 = 19,
        D4 = 20, D5 = 21, D6 = 22, D7 = 23, D8 = 24, D9 = 25, D0 = 26, Minus = 27, Equal = 28, Backspace = 29,
        Insert = 30, Home = 31, PageUp = 32, NumLock = 33, NumDivide = 34, NumMultiply = 35, NumMinus = 36, Tab = 37, Q = 38, W = 39,
        E = 40, R = 41, T = 42, Y = 43, U = 44, I = 45, O = 46, P = 47, LeftBracket = 48, RightBracket = 49,
        Backslash = 50, Delete = 51, End = 52, PageDown = 53, Num7 = 54, Num8 = 55, Num9 = 56, NumPlus = 57, CapsLock = 58, A = 59,
        S = 60, D = 61, F = 62, G = 63, H = 64, J = 65, K = 66, L = 67, Semicolon = 68, Quote = 69,
        Enter = 70, Num4 = 71, Num5 = 72, Num6 = 73, LeftShift = 74, Z = 75, X = 76, C = 77, V = 78, B = 79,
        N = 80, M = 81, Comma = 82, Period = 83, Slash = 84, RightShift = 85, Up = 86, Num1 = 87, Num2 = 88, Num3 = 89,
        NumEnter = 90, LeftCtrl = 91, LeftWin = 92, LeftAlt = 93, Space = 94, RightAlt = 95, Fn = 96, Menu = 97, RightCtrl = 98, Left = 99,
        Down = 100, Right = 101, Num0 = 102, NumDot = 103,
    }

    /// <summary>
    /// 自定义键色
    /// </summary>
    public enum KeyboardCustomColorIndex
    {
        Esc = 0, F1 = 1, F2 = 2, F3 = 3, F4 = 4, F5 = 5, F6 = 6, F7 = 7, F8 = 8, F9 = 9,
        F10 = 10, F11 = 11, F12 = 12, PrintScreen = 13, ScrollLock = 14, Pause = 15, Grave = 16, D1 = 17, D2 = 18, D3 = 19,
        D4 = 20, D5 = 21, D6 = 22, D7 = 23, D8 = 24, D9 = 25, D0 = 26, Minus = 27, Equal = 28, Backspace = 29,
        Insert = 30, Home = 31, PageUp = 32, NumLock = 33, NumDivide = 34, NumMultiply = 35, NumMinus = 36, Tab = 37, Q = 38, W = 39,
        E = 40, R = 41, T = 42, Y = 43, U = 44, I = 45, O = 46, P = 47, LeftBracket = 48, RightBracket = 49,
        Backslash = 50, Delete = 51, End = 52, PageDown = 53, Num7 = 54, Num8 = 55, Num9 = 56, NumPlus = 57, CapsLock = 58, A = 59,
        S = 60, D = 61, F = 62, G = 63, H = 64, J = 65, K = 66, L = 67, Semicolon = 68, Quote = 69,
        Enter = 70, Num4 = 71, Num5 = 72, Num6 = 73, LeftShift = 74, Z = 75, X = 76, C = 77, V = 78, B = 79,
        N = 80, M = 81, Comma = 82, Period = 83, Slash = 84, RightShift = 85, Up = 86, Num1 = 87, Num2 = 88, Num3 = 89,
        NumEnter = 90, LeftCtrl = 91, LeftWin = 92, LeftAlt = 93, Space = 94, RightAlt = 95, Fn = 96, Menu = 97, RightCtrl = 98, Left = 99,
        Down = 100, Right = 101, Num0 = 102, NumDot = 103,
    }

    internal static class KeyboardKeys
    {
        /// <summary>
        /// 各键的 HID 键码，顺序同 KeyboardButtonIndex（Fn 无键码）
        /// </summary>
        public static readonly byte[] Usages =
        {
            0x29, 0x3A, 0x3B, 0x3C, 0x3D, 0x3E, 0x3F, 0x40, 0x41, 0x42, 0x43, 0x44, 0x45, 0x46, 0x47, 0x48,
            0x35, 0x1E, 0x1F, 0x20, 0x21, 0x22, 0x23, 0x24, 0x25, 0x26, 0x27, 0x2D, 0x2E, 0x2A, 0x49, 0x4A,
            0x4B, 0x53, 0x54, 0x55, 0x56, 0x2B, 0x14, 0x1A, 0x08, 0x15, 0x17, 0x1C, 0x18, 0x0C, 0x12, 0x13,
            0x2F, 0x30, 0x31, 0x4C, 0x4D, 0x4E, 0x5F, 0x60, 0x61, 0x57, 0x39, 0x04, 0x16, 0x07, 0x09, 0x0A,
            0x0B, 0x0D, 0x0E, 0x0F, 0x33, 0x34, 0x28, 0x5C, 0x5D, 0x5E, 0xE1, 0x1D, 0x1B, 0x06, 0x19, 0x05,
            0x11, 0x10, 0x36, 0x37, 0x38, 0xE5, 0x52, 0x59, 0x5A, 0x5B, 0x58, 0xE0, 0xE3, 0xE2, 0x2C, 0xE6,
            0x00, 0x65, 0xE4, 0x50, 0x51, 0x4F, 0x62, 0x63,
        };
    }
}
