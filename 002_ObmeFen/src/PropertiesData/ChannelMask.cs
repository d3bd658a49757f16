/*
 * 通道Mask：DevChanMaskControl / OemChanMaskControl 的取值范围。每一位是一个扬声器位置，
 * 与 AudioHandler.GetChannelIndex 的声道位相同（左前 0x1、右前 0x2、中置 0x4、低音 0x8、
 * 后左 0x10、后右 0x20、侧左 0x200、侧右 0x400）。
 */
namespace ObmeFen.PropertiesData
{
    public enum ChannelMask
    {
        /// <summary>
        /// 左前 + 右前
        /// </summary>
        Stereo = 0x0003,
        /// <summary>
        /// 左前、右前、中置、低音、后左、后右
        /// </summary>
        Surround5_1 = 0x003F,
        /// <summary>
        /// 5.1 再加侧左、侧右
        /// </summary>
        Surround7_1 = 0x063F
    }
}
