namespace IxleRel.Data.Entities
{
    /// <summary>
    /// 灵敏度信息
    /// </summary>
    public class MelviBexDPI
    {
        /// <summary>
        /// 当前档位（从0开始）
        /// </summary>
        public uint CurDPI { get; set; } = 1;

        /// <summary>
        /// 各档分辨率
        /// </summary>
        public uint[] DPIValues { get; set; } = DeviceData.DefaultDPIValues;

        /// <summary>
        /// 各档灯色 R、G、B
        /// </summary>
        public byte[][] DPIColors { get; set; } = DeviceData.DefaultDPIColors;

        /// <summary>
        /// 写入设备的档位数
        /// </summary>
        public uint DPINumber => DataAttributes.CPI_GEAR_COUNT;
    }
}
