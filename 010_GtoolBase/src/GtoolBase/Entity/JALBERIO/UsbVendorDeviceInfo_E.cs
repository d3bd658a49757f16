namespace GToolBase.Entity.JALBERIO
{
    [System.Flags]
    public enum UsbVendorDeviceInfo_E
    {
        /// <summary>
        /// eeprom是否存在 
        /// </summary>
        eepromExists = 0x01,
        /// <summary>
        /// 是否为单色模式
        /// </summary>
        singleColorMode = 0x02,
        /// <summary>
        /// 键盘类型1（类型1，G700）
        /// </summary>
        keyboardType1 = 0x04,
        /// <summary>
        /// 键盘类型位(类型1~4)
        /// </summary>
        deviceModeMask = 0x3C,
        /// <summary>
        /// 键盘类型2 (类型2，Viper)
        /// </summary>
        keyboardType2 = 0x08,
        /// <summary>
        /// 键盘类型3 (单留旗)
        /// </summary>
        keyboardType3 = 0x10,
        /// <summary>
        /// 键盘类型4 (无留旗，开机蓝色)
        /// </summary>
        keyboardType4 = 0x20,
        NULL = 0x40,
        /// <summary>
        /// 支持恢复保存eeprom
        /// </summary>
        supportEepromState = 0x80,
    }
}
