// Stand-in for the BeiYing vendor library BeiYingUSBLib (BeiYingUSBLib.Data.Entities.BeiYingDPI).
using GtoolBase.DevUSBEvent;

namespace BeiYingUSBLib.Data.Entities
{
    public class BeiYingDPI
    {
        public BeiYingDPI(Device_E device)
        {
            DPIs = DeviceData.GetDefaultDPIs(device);
        }

        /// <summary>
        /// 当前档位（从0开始）
        /// </summary>
        public int CurDPI { get; set; } = 1;

        /// <summary>
        /// 8 档分辨率
        /// </summary>
        public int[] DPIs { get; set; }

        /// <summary>
        /// 8 档灯色，0x00BBGGRR
        /// </summary>
        public uint[] DPIColors { get; set; } = DeviceData.BeiYingDefalutColors;

        /// <summary>
        /// 回报率：293 8000Hz，592 1000Hz，1280 500Hz，4096 125Hz
        /// </summary>
        public int UsbRate { get; set; } = 1280;

        internal BeiYingDPI Copy()
        {
            BeiYingDPI copy = (BeiYingDPI)MemberwiseClone();
            copy.DPIs = (int[])DPIs.Clone();
            copy.DPIColors = (uint[])DPIColors.Clone();
            return copy;
        }
    }
}
