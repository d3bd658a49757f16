/*
 * Supplies fixed identity values for the device, ties the current model to the active parameter
 * group index in DeviceData, and builds a default profile from a fresh DeviceAZ2_T.
 */
using CToolClassLib.StructDeal;
using GToolBase.Entity.Common;
using GToolBase.Entity.Profile;
using Zenas.ClassLib;

namespace DraraNo.GTool.Dev
{
    public class CDevice10AZ2Extend : CDevice10AZ2Info
    {
        public CDevice10AZ2Extend() : base()
        {
        }

        public override HardwareInformationInfo HardwareInformation()
        {
            // ModelCount 3 matches the three parameter groups that CDevice10AZ2.ParameterToDevice
            // writes.
            return new HardwareInformationInfo()
            {
                SW = "1.1.3.2"
                               ,
                FW = ConvertExtender.ToString(hIDD_ATTRIBUTES.VersionNumber, 16)
                               ,
                MaxFW = "13"
                               ,
                Model = "AGM700"
                               ,
                ModelCount = 3,
            };
        }

        /// <summary>
        /// Reading or setting CurModel reads or switches the active group; the setter narrows the
        /// value to a byte.
        /// </summary>
        public override int CurModel
        {
            get { return DeviceData.golbal.bParamterGroupIdx; }
            set { DeviceData.golbal.bParamterGroupIdx = ConvertExtender.ToByte(value); }
        }

        public override ProfileInfo<DeviceAZ2_T> DefaultProfile(int pid = 0)
        {
            return new ProfileInfo<DeviceAZ2_T>(this.Device,
                new DeviceAZ2_T(true), DefaultSetupData(), pid);
        }
    }
}
