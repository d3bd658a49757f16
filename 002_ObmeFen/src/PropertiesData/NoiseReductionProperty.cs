namespace ObmeFen.PropertiesData
{
    /// <summary>
    /// 降噪属性
    /// </summary>
    public enum NoiseReductionProperty
    {
        /// <summary>
        /// 降噪总开关
        /// </summary>
        Enable_NOISEREDUCTION_LFX,
        /// <summary>
        /// 降噪等级
        /// </summary>
        NoiseReduction_Level,
    }


}
