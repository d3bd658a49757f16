/*
 * Builds a hardware-information summary and a default profile for this device, using members
 * inherited from the base class such as Device, the HID attributes and the current profile slot.
 */
using Zenas.ClassLib;

namespace DraraNo.GTool.Dev
{
    public class CDevice10KMDExtend : CDevice10KMDInfo
    {
        public CDevice10KMDExtend(GtoolBase.DevUSBEvent.Device_E device)
            : base(device)
        {
        }

        public override GToolBase.Entity.Common.HardwareInformationInfo HardwareInformation()
        {
            var info = new GToolBase.Entity.Common.HardwareInformationInfo()
            {
                SW = "1.1.3.2",
                FW = hIDD_ATTRIBUTES.VersionNumber.ToString(16),
                MaxFW = "202",

                Model = new GToolBase.Entity.DisCover.DeviceDeatil().GetModel(Device),

                EqumentTypeList = GToolBase.Option.JALBERIO.KMD.KMDBase.EqumentTypeList(Device),
            };
            // The list must contain an entry whose Value matches the reported type; otherwise Find
            // returns null and reading Name throws.
            info.Type = info.EqumentTypeList.Find(x => x.Value == usbVendorDeviceInfo_e.keyboardType()).Name;
            return info;
        }

        public override GToolBase.Entity.Profile.ProfileInfo<CDevice10KMDInfo.DeviceKMD_T> DefaultProfile(int pid = -1)
        {
            // Any negative pid, including the default -1, falls back to the current profile slot.
            if (pid < 0)
            {
                pid = CurDevInFile;
            }

            return new GToolBase.Entity.Profile.ProfileInfo<CDevice10KMDInfo.DeviceKMD_T>(Device, new CDevice10KMDInfo.DeviceKMD_T(true), DefaultSetupData(), pid);
        }
    }
}
