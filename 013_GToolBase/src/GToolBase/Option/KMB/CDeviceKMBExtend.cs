/*
 * Adds the hardware summary and default profile for a keyboard-family device: the hardware info
 * mixes fixed values with the device's version, model and equipment-type list, and the default
 * profile wraps a DeviceKMB_T for a profile index.
 */
using GtoolBase.DevUSBEvent;
using GToolBase.Entity;
using GToolBase.Entity.DisCover;
using GToolBase.Entity.Profile;
using GTool.Core;
using System;
using Zenas.ClassLib;

namespace GToolBase.Option.KMB
{
    public class CDeviceKMBExtend : CDeviceKMBInfo
    {
        public CDeviceKMBExtend(Device_E device) : base(device)
        {
        }
        public override Entity.Common.HardwareInformationInfo HardwareInformation()
        {
            var info = new Entity.Common.HardwareInformationInfo
            {
                ProfileCount = 5,
                SW = "1.1.3.2",
                FW = hIDD_ATTRIBUTES.VersionNumber.ToString(16),
                MaxFW = "107",
                Model = new DeviceDeatil().GetModel(Device),
                EqumentTypeList = GToolBase.Option.JALBERIO.KMB.KMBBase.EqumentTypeList(Device),
            };
            // Type is the name of the entry whose Value matches the reported keyboard type; with
            // no match it falls back to the first entry, so the list must not be empty.
            info.Type = (info.EqumentTypeList.Find(x => x.Value == usbVendorDeviceInfo_e.keyboardType()) ?? info.EqumentTypeList[0]).Name;
            return info;
        }
        public override ProfileInfo<DeviceKMB_T> DefaultProfile(int pid = -1)
        {
            // A negative pid, as with the default -1, selects CurDevInFile instead.
            if (pid < 0)
            {
                pid = CurDevInFile;
            }
            return new ProfileInfo<DeviceKMB_T>(Device, new DeviceKMB_T(pid, this.Device), DefaultSetupData(), pid);
        }
    }
}
