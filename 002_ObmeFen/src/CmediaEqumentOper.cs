/*
 * Maps a Device_E model to the EquipmentInfo that describes its hardware; several headset models
 * share one set of values, and an unlisted model gets a default-constructed EquipmentInfo.
 */
using GTool.Core.Entity;
using GtoolBase.DevUSBEvent;

namespace ObmeFen
{
    public class CmediaEqumentOper
    {
        /// <summary>
        ///     获取设备信息
        /// </summary>
        /// <returns></returns>
        public static EquipmentInfo GetEqument(Device_E device)
        {
            // HEADSET_MAGNIL, HEADSET_YQKS and VP_3 fall through to the same values.
            switch (device)
            {
                case Device_E.AE_9:
                    return new EquipmentInfo(0x0d8c, 0x01f3, 0x0C, 0x01, 0);
                case Device_E.HEADSET_MAGNIL:
                case Device_E.HEADSET_YQKS:
                case Device_E.VP_3:
                    return new EquipmentInfo(0x0d8c, 0x0024, 0x0C, 0x01, 0);
                default:
                    return new EquipmentInfo();
            }
        }
    }
}
