/*
 * Maps the KM_D device identifiers to a product ID, a supported firmware version range and an
 * equipment type list, with each pair of Device_E members sharing the same answers. Unlisted
 * devices get 0 or an empty list.
 */
using GtoolBase.DevUSBEvent;
using GToolBase.Entity.JALBERIO.KMD;
using System.Collections.Generic;
using Zenas.ClassLib;

namespace GToolBase.Option.JALBERIO.KMD
{
    public class KMDBase
    {
        /// <summary>
        /// EDD_USB_KM_D and KEYBOARD_GARNET share 0x1178, the D1 pair 0x1229; any other value
        /// returns 0.
        /// </summary>
        public static ushort GetPid(Device_E device)
        {
            switch (device)
            {
                case Device_E.EDD_USB_KM_D:
                case Device_E.KEYBOARD_GARNET:
                    return 0x1178;
                case Device_E.EDD_USB_KM_D1:
                case Device_E.KEYBOARD_DIAMOND:
                    return 0x1229;
                default:
                    return 0x0;

            }
        }
        /// <summary>
        /// With SUPPORT_FW_MAX_VER this bounds the range: 0x0200 to 0x0299 for the D pair and
        /// 0x0001 to 0x0099 for the D1 pair.
        /// </summary>
        public static ushort SUPPORT_FW_MIN_VER(Device_E device)
        {
            switch (device)
            {
                case Device_E.EDD_USB_KM_D:
                case Device_E.KEYBOARD_GARNET:
                    return 0x0200;
                case Device_E.EDD_USB_KM_D1:
                case Device_E.KEYBOARD_DIAMOND:
                    return 0x0001;
                default:
                    return 0x0;

            }
        }
        /// <summary>
        /// An unlisted device gets 0 here and in SUPPORT_FW_MIN_VER, so its range holds only
        /// version 0.
        /// </summary>
        public static ushort SUPPORT_FW_MAX_VER(Device_E device)
        {
            switch (device)
            {
                case Device_E.EDD_USB_KM_D:
                case Device_E.KEYBOARD_GARNET:
                    return 0x0299;
                case Device_E.EDD_USB_KM_D1:
                case Device_E.KEYBOARD_DIAMOND:
                    return 0x0099;
                default:
                    return 0x0;

            }
        }
        /// <summary>
        /// The D1 pair maps to KMEType rather than a D-named enum; an unlisted device gets a new
        /// empty list, not null.
        /// </summary>
        public static List<EnumItem> EqumentTypeList(Device_E device)
        {
            switch (device)
            {
                case Device_E.EDD_USB_KM_D:
                case Device_E.KEYBOARD_GARNET:
                    return EnumExtender.GetDatas(typeof(KMDType));
                case Device_E.EDD_USB_KM_D1:
                case Device_E.KEYBOARD_DIAMOND:
                    return EnumExtender.GetDatas(typeof(KMEType));
                default:
                    return new List<EnumItem>();
            }
        }
    }
}
