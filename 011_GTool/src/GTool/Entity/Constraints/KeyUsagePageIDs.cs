namespace Gtool.Entity.Constraints
{
    /// <summary>
    /// 键盘用途码（HID Keyboard/Keypad page）中的修饰键
    /// </summary>
    public enum KeyUsagePageIDs : ushort
    {
        key_ModifyLeftControl = 0xE0,
        key_ModifyLeftShift = 0xE1,
        key_ModifyLeftAlt = 0xE2,
        key_ModifyLeftGUI = 0xE3,
        key_ModifyRightControl = 0xE4,
        key_ModifyRightShift = 0xE5,
        key_ModifyRightAlt = 0xE6,
        key_ModifyRightGUI = 0xE7,
    }
}
