// Stand-in for the BeiYing vendor library BeiYingUSBLib (BeiYingUSBLib.Data.BeiYingConstraint):
// the USB identity of each BeiYing device (VID 0x2582, vendor usage page 0xFF00, usage 0x01), under the model's
// name and under the key the host asks with (EquimentBase.DefaultEqument: HEADSET_RUGER/MK808/GLOCK/COLT, HEADSET_SROG).
using GtoolBase.DevUSBEvent;
using GTool.Core.Entity;

namespace BeiYingUSBLib.Data
{
    public static class BeiYingConstraint
    {
        public static EquipmentInfo GetEquipment(Device_E device)
        {
            switch (device)
            {
                case Device_E.HEADSET_RUGER:
                case Device_E.BEIYING_CDeviceGM510:
                    return new EquipmentInfo(0x2582, 0x6D, 0xFF00, 0x01, 0);
                case Device_E.HEADSET_MK808:
                case Device_E.BEIYING_CDeviceGM530:
                    return new EquipmentInfo(0x2582, 0x72, 0xFF00, 0x01, 0);
                case Device_E.HEADSET_GLOCK:
                case Device_E.BEIYING_CDeviceGM300:
                    return new EquipmentInfo(0x2582, 0x71, 0xFF00, 0x01, 0);
                case Device_E.HEADSET_COLT:
                case Device_E.BEIYING_CDeviceAGM600:
                    return new EquipmentInfo(0x2582, 0x81, 0xFF00, 0x01, 0);
                case Device_E.HEADSET_SROG:
                case Device_E.BEIYING_CDeviceGK530:
                    return new EquipmentInfo(0x2582, 0x6C, 0xFF00, 0x01, 0);
                default:
                    return new EquipmentInfo();
            }
        }
    }
}
