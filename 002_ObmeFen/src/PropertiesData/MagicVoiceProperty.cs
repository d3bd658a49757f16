namespace ObmeFen.PropertiesData
{
    /// <summary>
    /// 魔声属性
    /// </summary>
    public enum MagicVoiceProperty
    {
        /// <summary>
        /// 魔声总开关
        /// </summary>
        Enable_MAGICVOICE,
        /// <summary>
        /// 魔声模式选择
        /// </summary>
        MagicVoice_Selection,
    }



}
