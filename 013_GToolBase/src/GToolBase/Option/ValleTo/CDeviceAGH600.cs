/*
 * Binds a headset, identified by the VID, PID and usage constants below, to the shared
 * AGH600Controller and sends DeviceData's light and audio settings to it. Profile load, apply,
 * cancel and reset keep the DTS string in DeviceData in step with DtsData. The methods marked
 * Synchronized lock on the instance, so only one of them runs at a time.
 */
using GtoolBase.DevUSBEvent;
using GToolBase.Entity;
using GToolBase.Entity.Common;
using GToolBase.Entity.ValleTo;
using GToolBase.Entity.Profile;
using GtoolBase.GTool.Dev;
using ILoggerLib;
using VelneRex;
using System;
using System.Runtime.CompilerServices;
using USBHIDControl;
using Zenas.ClassLib;

namespace GToolBase.Option.ValleTo
{
    public class CDeviceAGH600 : SensitiveDevice<DeviceAGH600_T>
    {
        public const ushort USB_VID = 0x195D;
        public const ushort USB_PID = 0xA005;
        public const ushort USB_USAGE_PAGE = 0x000C;
        public const ushort USB_USAGE = 0x0001;
        public const string sUSBDeviceNameWithUITmp = "";

        /// <summary>
        /// Every instance gets the controller's static Instance, so they all drive the same
        /// controller.
        /// </summary>
        protected VelneRex.AGH600Controller _controller = AGH600Controller.Instance;
        public CDeviceAGH600() : base(Device_E.HEADSET_TEAMC, USB_VID, USB_PID, USB_USAGE_PAGE, USB_USAGE, true)
        {
        }

        public override HardwareInformationInfo HardwareInformation()
        {
            return new HardwareInformationInfo
            {
                SyncSupport = true,
                FW = hIDD_ATTRIBUTES.VersionNumber.ToString(16),
                MaxFW = "16",
                Model = "AGH600"
            };
        }
        public override bool GetDeviceInfo()
        {
            try
            {
                // The result of Init becomes ConnectionState. If Init throws, false is returned
                // and ConnectionState keeps its previous value.
                this.ConnectionState = _controller.Init();
                return this.ConnectionState;
            }
            catch (Exception err)
            {
                CILogger.Logger?.LogError(CUSBDevice.LOG_TAG, " GetDeviceInfo Error :" + err.Message);
                return false;
            }
        }

        public override ProfileInfo<DeviceAGH600_T> DefaultProfile(int pid = 0)
        {
            var device = new DeviceAGH600_T
            {
                DtsUIStringSingle = this.DefaultDts()
            };
            return new ProfileInfo<DeviceAGH600_T>(Device, device, DefaultSetupData(), pid);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void DeviceDataCheck()
        {
            // The loaded profile's device is passed on, but ParameterToDevice sends DeviceData
            // rather than its argument. The DTS state is then initialized from the profile string,
            // and that string is replaced with the resulting DtsData.
            var device = this.ProfileLoad().device;
            ParameterToDevice(device);
            DtsIni(device.DtsUIStringSingle);
            device.DtsUIStringSingle = DtsData;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public override JsonResult ParameterNvrToDeviceTemp()
        {
            // Only lighting is sent here, and an empty JsonResult comes back.
            _controller?.SetLightEffect(this.DeviceData.LightInfo);
            return new JsonResult();
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override JsonResult ParameterToDevice(object deviceData, int iFileIndex = 0)
        {
            try
            {
                // Light is sent before audio. An exception in either is logged, and the same empty
                // result is returned.
                _controller?.SetLightEffect(this.DeviceData.LightInfo);
                _controller?.SetAudio(this.DeviceData.AudioInfo);
            }
            catch (Exception ex)
            {

                CILogger.Logger?.LogError(CUSBDevice.LOG_TAG, ex.Message);
            }
            return new JsonResult();
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void fnSyncLight(SyncDevFile syncDevFile)
        {
            _controller.LightSync(syncDevFile);
        }
        public override JsonResult Apply()
        {
            // Copies the current DTS state into DeviceData before base.Apply, so it is part of
            // what gets applied.
            DeviceData.DtsUIStringSingle = DtsData;
            return base.Apply();
        }
        public override JsonResult Cancel()
        {
            base.Cancel();
            // After base.Cancel, the DTS state is re-initialized from DeviceData's string, and the
            // resulting DtsData is stored back.
            DtsIni(DeviceData.DtsUIStringSingle);
            DeviceData.DtsUIStringSingle = DtsData;
            return new JsonResult();
        }
        public override JsonResult Reset()
        {
            base.Reset();
            // Same DTS refresh as Cancel, run after base.Reset.
            DtsIni(DeviceData.DtsUIStringSingle);
            DeviceData.DtsUIStringSingle = DtsData;
            return new JsonResult();
        }
    }
}
