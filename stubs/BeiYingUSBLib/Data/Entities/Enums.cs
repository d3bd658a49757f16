// Stand-in for the BeiYing vendor library BeiYingUSBLib (the enums of BeiYingUSBLib.Data.Entities).
// A key value (int) is laid out as the callers read it: byte 1 the type, bytes 2-4 its data
// (COMBINE: modifier keys, key code; MACRO: macro number + 1, LoopType, repeat count; media: usage code).
// The key functions carry MacroType's names, since BeiYingDataConverter.GetMacroType reads a key back by its name;
// the names the converter writes keys with are static aliases of them (BeiYingButtonDataTypeNames).
using System;
using System.ComponentModel;

namespace BeiYingUSBLib.Data.Entities
{
    public enum BeiYingButtonDataType
    {
        NONE = 0x00,
        COMBINE = 0x20,
        FIRE = 0x50,
        MACRO = 0x70,

        LeftButton = 0x0110,
        RightButton = 0x0210,
        WheelButton = 0x0410,
        Backward = 0x0810,
        Forward = 0x1010,
        WheelUp = 0x0111,
        WheelDown = 0xFF11,
        DpiLoop = 0x0112,
        DpiUp = 0x0212,
        DpiDown = 0x0312,
        LedSwitch = 0x0113,
        RapidFire = 0x0114,

        WinKey = 0x0820,
        SelectAll = 0x040120,
        Copy = 0x060120,
        Find = 0x090120,
        New = 0x110120,
        Open = 0x120120,
        Save = 0x160120,
        Paste = 0x190120,
        Cut = 0x1B0120,
        Undo = 0x1D0120,

        PlayPause = 0xCD30,
        NextTrack = 0xB530,
        PreviousTrack = 0xB630,
        Stop = 0xB730,
        Mute = 0xE230,
        VolumeUp = 0xE930,
        VolumeDown = 0xEA30,
        MediaPlayer = 0x018330,
        Email = 0x018A30,
        Calculator = 0x019230,
        MyComputer = 0x019430,
        BrowserSearch = 0x022130,
        BrowserHome = 0x022330,
        BrowserBack = 0x022430,
        BrowserForward = 0x022530,
        BrowserStop = 0x022630,
        BrowserRefresh = 0x022730,
        BrowserFavorites = 0x022A30,
    }

    /// <summary>
    /// 键值的库中另名（BeiYingDataConverter 写键值时用）；枚举成员本身取 MacroType 的名，键值按名读回
    /// </summary>
    public static class BeiYingButtonDataTypeNames
    {
        extension(BeiYingButtonDataType)
        {
            public static BeiYingButtonDataType MouseLeftClick => BeiYingButtonDataType.LeftButton;
            public static BeiYingButtonDataType MouseRightClick => BeiYingButtonDataType.RightButton;
            public static BeiYingButtonDataType MouseWheelClick => BeiYingButtonDataType.WheelButton;
            public static BeiYingButtonDataType MouseBackClick => BeiYingButtonDataType.Backward;
            public static BeiYingButtonDataType MouseForwardClick => BeiYingButtonDataType.Forward;
            public static BeiYingButtonDataType MouseWheelUp => BeiYingButtonDataType.WheelUp;
            public static BeiYingButtonDataType MouseWheelDoen => BeiYingButtonDataType.WheelDown;
            public static BeiYingButtonDataType DpiPlus => BeiYingButtonDataType.DpiUp;
            public static BeiYingButtonDataType DpiMinus => BeiYingButtonDataType.DpiDown;
            public static BeiYingButtonDataType CtrlA => BeiYingButtonDataType.SelectAll;
            public static BeiYingButtonDataType CtrlC => BeiYingButtonDataType.Copy;
            public static BeiYingButtonDataType CtrlF => BeiYingButtonDataType.Find;
            public static BeiYingButtonDataType CtrlN => BeiYingButtonDataType.New;
            public static BeiYingButtonDataType CtrlO => BeiYingButtonDataType.Open;
            public static BeiYingButtonDataType CtrlS => BeiYingButtonDataType.Save;
            public static BeiYingButtonDataType CtrlV => BeiYingButtonDataType.Paste;
            public static BeiYingButtonDataType CtrlX => BeiYingButtonDataType.Cut;
            public static BeiYingButtonDataType CtrlZ => BeiYingButtonDataType.Undo;
            public static BeiYingButtonDataType MediaPlayPause => BeiYingButtonDataType.PlayPause;
            public static BeiYingButtonDataType MediaNextTrack => BeiYingButtonDataType.NextTrack;
            public static BeiYingButtonDataType MediaPreviousTrack => BeiYingButtonDataType.PreviousTrack;
            public static BeiYingButtonDataType MediaStop => BeiYingButtonDataType.Stop;
            public static BeiYingButtonDataType MediaMute => BeiYingButtonDataType.Mute;
            public static BeiYingButtonDataType MediaVolumeUp => BeiYingButtonDataType.VolumeUp;
            public static BeiYingButtonDataType MediaVolumeDown => BeiYingButtonDataType.VolumeDown;
            public static BeiYingButtonDataType LaunchEmail => BeiYingButtonDataType.Email;
            public static BeiYingButtonDataType LaunchCalculator => BeiYingButtonDataType.Calculator;
            public static BeiYingButtonDataType LaunchMyComputer => BeiYingButtonDataType.MyComputer;
            public static BeiYingButtonDataType LaunchBrowserSearch => BeiYingButtonDataType.BrowserSearch;
            public static BeiYingButtonDataType LaunchBrowserHome => BeiYingButtonDataType.BrowserHome;
            public static BeiYingButtonDataType LaunchBrowserBack => BeiYingButtonDataType.BrowserBack;
            public static BeiYingButtonDataType LaunchBrowserForward => BeiYingButtonDataType.BrowserForward;
            public static BeiYingButtonDataType LaunchBrowserStop => BeiYingButtonDataType.BrowserStop;
            public static BeiYingButtonDataType LaunchBrowserRefresh => BeiYingButtonDataType.BrowserRefresh;
            public static BeiYingButtonDataType LaunchBrowserFavorites => BeiYingButtonDataType.BrowserFavorites;
        }
    }

    /// <summary>
    /// 宏的重复方式（宏键值的第三字节）
    /// </summary>
    public enum LoopType
    {
        times = 0x00,
        loop = 0x01,
        repeat = 0x02,
    }

    /// <summary>
    /// 宏动作的类型（动作第一字节的高4位）
    /// </summary>
    public enum MacroActionButtonType
    {
        None,
        Key,
        LeftClick,
        RightClick,
        WheelClick,
        BackwardsTravel,
        Media,
    }

    [Flags]
    public enum ModifyKey
    {
        None = 0x00,
        LCtrl = 0x01,
        LShift = 0x02,
        LAlt = 0x04,
        LWin = 0x08,
    }

    /// <summary>
    /// 鼠标灯效（4 有方向）
    /// </summary>
    public enum Mouse_EFFECT
    {
        [Description("常亮")]
        NORMAL,
        [Description("呼吸")]
        BREATH,
        [Description("闪烁")]
        BLINK,
        [Description("霓虹")]
        NEON,
        [Description("流光")]
        WAVE,
    }

    /// <summary>
    /// 键盘灯效（8 为自定义键色）
    /// </summary>
    public enum Keyboard_EFFECT
    {
        [Description("常亮")]
        NORMAL,
        [Description("呼吸")]
        BREATH,
        [Description("波浪")]
        WAVE,
        [Description("涟漪")]
        RIPPLE,
        [Description("跑马")]
        MARQUEE,
        [Description("触发")]
        REACTIVE,
        [Description("霓虹")]
        NEON,
        [Description("星光")]
        STARLIGHT,
        [Description("自定义")]
        CUSTOM,
    }

    /// <summary>
    /// 键盘锁定功能（名称同 GameMode）
    /// </summary>
    [Flags]
    public enum KeyboardLockFlag
    {
        DisableWINKey = 0x01,
        DisableAltTabKey = 0x02,
        DisableAltF4Key = 0x04,
        SwitchWASDAndArrowKeys = 0x08,
    }
}
