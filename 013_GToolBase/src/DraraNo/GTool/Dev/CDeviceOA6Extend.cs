/*
 * Supplies fixed hardware information and a default profile, built from a freshly defaulted
 * DeviceOA6_T and DefaultSetupData.
 */
using GToolBase.Entity.Common;
using GToolBase.Entity.Profile;
using DraraNo.GTool.Dev;
using Zenas.ClassLib;

namespace DraraNo.GTool.Dev
{
    public class CDeviceOA6Extend : CDeviceOA6Info
    {
        public override HardwareInformationInfo HardwareInformation()
        {
            // Only FW comes from the device, via its HID attributes version number; the other
            // fields are fixed strings.
            return new HardwareInformationInfo
            {
                SW = "1.1.3.2",
                FW = hIDD_ATTRIBUTES.VersionNumber.ToString(16),
                MaxFW = "101",
                Model = "AMM 700"
            };
        }
        public override ProfileInfo<DeviceOA6_T> DefaultProfile(int pid = 0)
        {
            return new ProfileInfo<DeviceOA6_T>(this.Device, new CDeviceOA6Info.DeviceOA6_T(true), DefaultSetupData(), pid);
        }
    }
}
