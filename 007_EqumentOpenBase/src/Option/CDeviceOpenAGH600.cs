/*
 * Describes one USB HID headset to the shared device framework. The constructor hands the base
 * class the vendor, product, usage page and usage IDs, and the overrides report hardware details,
 * connection state and a default profile. DeviceDataCheck loads the stored profile and passes its
 * device part to ParameterToDevice. The Synchronized methods all lock the same instance, so
 * profile checks, parameter pushes and light sync run one at a time.
 */
using System;
using Gtool.Entity.Headset.GH300;
using GtoolBase.DevUSBEvent;
using static USBHIDControl.WindowsUSBAPI;
using GToolBase.Entity;
using ILoggerLib;
using static ILoggerLib.ILoggerImpl;
using GTool.Core;
using GtoolBase.GTool.Dev;
using Zenas.ClassLib;
using ILoggerLib.CSTool;
using GToolBase.Entity.Profile;
using System.Runtime.CompilerServices;
using GToolBase.Entity.Common;

namespace EqumentOpenBase.Option
{
    public class CDeviceOpenAGH600 : SensitiveDevice<DeviceGH300_T>
    {
        public const ushort USB_VID = 6493;
        public const ushort USB_PID = 40965;
        public const ushort USB_USAGE_PAGE = 12;
        public const ushort USB_USAGE = 1;
        public const string sUSBDeviceNameWithUITmp = "";

        public CDeviceOpenAGH600()
            : base(Device_E.HEADSET_DAVIDA, USB_VID, USB_PID, USB_USAGE_PAGE, USB_USAGE, true, default(CreateDeviceFileMode_E), default(DeviceFileFinishCheckFState_E))
        {
        }

        /// <summary>
        /// Builds a new object on each call. FW comes from the HID attribute version number, SW
        /// stays empty and Model is fixed.
        /// </summary>
        public override HardwareInformationInfo HardwareInformation()
        {
            return new HardwareInformationInfo()
            {
                SyncSupport = true,
                SW = "",
                FW = ConvertExtender.ToString(hIDD_ATTRIBUTES.VersionNumber, 16),
                Model = "AGH600"
            };
        }

        /// <summary>
        /// Reports the base ConnectionState. If that throws, the error is logged under the
        /// CUSBDevice tag and false is returned.
        /// </summary>
        public override bool GetDeviceInfo()
        {
            try
            {




                return ConnectionState;
            }
            catch (Exception ex)
            {


                CILogger.Logger?.LogError(GtoolBase.GTool.Dev.CUSBDevice.LOG_TAG, " GetDeviceInfo Error :" + ex.Message);
                return false;
            }
        }
        #region ProfileDevice
        /// <summary>
        /// Pairs a freshly constructed DeviceGH300_T with DefaultSetupData and the profile id pid,
        /// which is 0 when omitted.
        /// </summary>
        public override ProfileInfo<DeviceGH300_T> DefaultProfile(int pid = 0)
        {
            var device = new DeviceGH300_T();
            return new ProfileInfo<DeviceGH300_T>(Device, device, DefaultSetupData(), pid);

        }
        /// <summary>
        /// 設備檢查
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void DeviceDataCheck()
        {
            // ProfileLoad must not return null, because profile.device is read without a check.
            // The nested ParameterToDevice call re-enters the lock this thread already holds,
            // which Monitor allows.
            var profile = ProfileLoad();
            ParameterToDevice(profile.device);
        }


        [MethodImpl(MethodImplOptions.Synchronized)]
        public override JsonResult ParameterNvrToDeviceTemp()
        {
            return new JsonResult();
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override JsonResult ParameterToDevice(object deviceData, int iFileIndex = 0)
        {

            return new JsonResult();
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void fnSyncLight(SyncDevFile syncDevFile)
        {
            base.fnSyncLight(syncDevFile);
        }

        #endregion
    }
}
