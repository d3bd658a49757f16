// Stand-in for the BeiYing vendor library BeiYingUSBLib (BeiYingUSBLib.Data.Entities.BeiYingLight).
namespace BeiYingUSBLib.Data.Entities
{
    public class BeiYingLight
    {
        public int LightMode { get; set; }

        /// <summary>
        /// 8 个颜色，0x00BBGGRR
        /// </summary>
        public uint[] Colors { get; set; } = DeviceData.BeiYingDefalutColors;

        public int Speed { get; set; } = 1;

        public int Brightness { get; set; } = 3;

        /// <summary>
        /// 1 为顺时针
        /// </summary>
        public int Direct { get; set; }

        /// <summary>
        /// true 为单色，false 为炫彩
        /// </summary>
        public bool RGB { get; set; } = true;

        /// <summary>
        /// KeyboardLockFlag
        /// </summary>
        public int LockFlags { get; set; }

        internal BeiYingLight Copy()
        {
            BeiYingLight copy = (BeiYingLight)MemberwiseClone();
            copy.Colors = (uint[])Colors.Clone();
            return copy;
        }
    }
}
