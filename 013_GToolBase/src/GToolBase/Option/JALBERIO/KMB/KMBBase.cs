/*
 * Maps device identifiers to a product ID, a supported firmware version range and a list of
 * equipment types, with each pair of Device_E members sharing the same answers. Any other device
 * gets 0 from the numeric lookups and an empty list from EqumentTypeList.
 */
using GtoolBase.DevUSBEvent;
using GToolBase.Entity.JALBERIO.KMB;
using System.Collections.Generic;
using Zenas.ClassLib;

namespace GToolBase.Option.JALBERIO.KMB
{
    public class KMBBase
    {
        /// <summary>
        /// EDD_USB_KM_B and HEADSET_Groins share 0x1160, the B1 pair 0x1227 and the B2 pair 0x1228;
        /// any other value returns 0.
        /// </summary>
        public static ushort GetPid(Device_E device)
        {
            switch (device)
            {
                case Device_E.EDD_USB_KM_B:
                case Device_E.HEADSET_Groins:
                    return 0x1160;
                case Device_E.EDD_USB_KM_B1:
                case Device_E.HEADSET_Nahanni:
                    return 0x1227;
                case Device_E.EDD_USB_KM_B2:
                case Device_E.HEADSET_Pegasus:
                    return 0x1228;
                default:
                    return 0x0;

            }
        }
        /// <summary>
        /// Lower bound paired with SUPPORT_FW_MAX_VER: the plain B pair accepts 0x0100 up to
        /// 0x0199, while the B1 and B2 pairs share 0x0001 up to 0x0099.
        /// </summary>
        public static ushort SUPPORT_FW_MIN_VER(Device_E device)
        {
            switch (device)
            {
                case Device_E.EDD_USB_KM_B:
                case Device_E.HEADSET_Groins:
                    return 0x0100;
                case Device_E.EDD_USB_KM_B1:
                case Device_E.HEADSET_Nahanni:
                case Device_E.EDD_USB_KM_B2:
                case Device_E.HEADSET_Pegasus:
                    return 0x0001;
                default:
                    return 0x0;

            }
        }
        /// <summary>
        /// Upper bound of the same range; an unlisted device gets 0 for both bounds, so its range
        /// holds only version 0.
        /// </summary>
        public static ushort SUPPORT_FW_MAX_VER(Device_E device)
        {
            switch (device)
            {
                case Device_E.EDD_USB_KM_B:
                case Device_E.HEADSET_Groins:
                    return 0x0199;
                case Device_E.EDD_USB_KM_B1:
                case Device_E.HEADSET_Nahanni:
                case Device_E.EDD_USB_KM_B2:
                case Device_E.HEADSET_Pegasus:
                    return 0x0099;
                default:
                    return 0x0;

            }
        }
        /// <summary>
        /// Each pair maps to its own enum type, which EnumExtender.GetDatas turns into items; an
        /// unlisted device gets a new empty list, not null.
        /// </summary>
        public static List<EnumItem> EqumentTypeList(Device_E device)
        {
            switch (device)
            {
                case Device_E.EDD_USB_KM_B:
                case Device_E.HEADSET_Groins:
                    return EnumExtender.GetDatas(typeof(KMBType));
                case Device_E.EDD_USB_KM_B1:
                case Device_E.HEADSET_Nahanni:
                    return EnumExtender.GetDatas(typeof(KMB1Type));
                case Device_E.EDD_USB_KM_B2:
                case Device_E.HEADSET_Pegasus:
                    return EnumExtender.GetDatas(typeof(KMB2Type));
                default:
                    return new List<EnumItem>();
            }
        }
    }
}
