/*
 * Supplies the AZ7 device's hardware description and default profile on top of CDevice10AZ7Info,
 * and CDevice10AZ7 builds on it.
 */
using Gtool.Entity;
using GToolBase.Entity;
using GToolBase.Entity.Common;
using GToolBase.Entity.Profile;
using Rectangle = System.Drawing.Rectangle;
using Zenas.ClassLib;
using USBHIDControl;
using zOSTool;
using zomMedia;
using zomMedia.DevMedia;

namespace DraraNo.GTool.Dev
{
    public class CDevice10AZ7Extend : CDevice10AZ7Info
    {
        public CDevice10AZ7Extend()
        {

        }
        public override HardwareInformationInfo HardwareInformation()
        {
            return new HardwareInformationInfo
            {
                SW = "1.1.3.2",
                FW = ConvertExtender.ToString(hIDD_ATTRIBUTES.VersionNumber, 16),
                MaxFW = "200",
                Model = "GM 500"
            };
        }
        public override ProfileInfo<DeviceAZ7_T> DefaultProfile(int pid = 0)
        {
            // The default profile pairs Device with a new DeviceAZ7_T built with true, the default
            // setup data and the given pid.
            return new ProfileInfo<DeviceAZ7_T>(Device, new DeviceAZ7_T(true), DefaultSetupData(), pid);
        }
    }
}
