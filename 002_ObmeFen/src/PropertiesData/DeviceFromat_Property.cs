namespace ObmeFen.PropertiesData
{
    /// <summary>
    /// 设备支持格式属性
    /// </summary>
    public enum DeviceFormatProperty
    {
        /// <summary>
        /// 设备支持格式属性（过滤方式）
        /// </summary>
        IsSupportFormat,
        /// <summary>
        /// 设备是否打开侏罗纪高采样率模式
        /// </summary>
        DevSampleRateControl,
        /// <summary>
        /// 设备是否打开侏罗纪高位深模式
        /// </summary>
        DevBitDepthControl,
        /// <summary>
        /// 设备激励值
        /// </summary>
        DevChannelNumControl,
        /// <summary>
        /// 获取设备当前可支持的激励值范围
        /// </summary>
        GetVolumeChannelCount,
        /// <summary>
        /// 设备通道Mask属性
        /// </summary>
        DevChanMaskControl,
        /// <summary>
        /// ini读取 设备是否打开侏罗纪高采样率模式
        /// </summary>
        OemSampleRateControl,
        /// <summary>
        /// ini读取 设备是否打开侏罗纪高位深模式
        /// </summary>
        OemBitDepthControl,
        /// <summary>
        /// ini读取 设备激励值
        /// </summary>
        OemChannelNumControl,
        /// <summary>
        /// ini读取 设备通道Mask属性
        /// </summary>
        OemChanMaskControl,
        /// <summary>
        /// 获取设备WAV格式结构体属性
        /// </summary>
        DevFormatControl,
        
    }




    /// <summary>
    /// 音频格式结构体
    /// </summary>
    public struct DEVICEFORMAT
    {
        /// <summary>
        /// 采样率
        /// </summary>
        public uint nSampleRate;               // 采样率
        /// <summary>
        /// 通道数
        /// </summary>
        public ushort nChannels;               // 通道数
        /// <summary>
        /// 通道Mask
        /// </summary>
        public uint nChannelMask;              // 通道Mask
        /// <summary>
        /// 位深
        /// </summary>
        public ushort nBitsPerSample;          // 位深
    }

}
