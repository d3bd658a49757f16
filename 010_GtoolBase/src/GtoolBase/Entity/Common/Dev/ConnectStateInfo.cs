/*
 * Holds one device's connection snapshot: the device value, whether it is connected and supports
 * sync, its hardware details, firmware version and profile suffix, with name and text computed
 * from Device on each read.
 */
using GtoolBase.DevUSBEvent;
using Zenas.ClassLib;

namespace GToolBase.Entity.Common.Dev
{
    public class ConnectStateInfo
    {
        public Device_E Device { get; set; }

        public string DeviceName { get { return this.Device.ToString(); } }

        public string DeviceText { get { return EnumExtender.GetText(this.Device); } }

        public bool ConnectState { get; set; }

        public bool SyncSupport { get; set; }

        public HardwareInformationInfo HardwareInformation { get; set; }

        public int FWVersion { get; set; }

        public string ProfileSuffix { get; set; }
    }
}
