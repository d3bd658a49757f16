/*
 * Adapts a group of mouse and headset models to the shared sensitive-device base, and hands all
 * hardware I/O to a USB mouse controller built for the device. GetDeviceInfo has to run first,
 * because it hooks the notification handler and initializes the controller. Device notifications
 * carry the current DPI level and mode, and they raise events only when one of these changes.
 * DeviceDataCheck reads the active mode, then loads, validates, saves and writes each profile.
 * ParameterToDevice sends lighting, DPI and the key matrix to a 1-based device slot. Most write
 * paths lock on the instance so their controller calls don't interleave.
 */
using System;
using System.Collections.Generic;
using BeiYingUSBLib.Data.Entities;
using GtoolBase;
using DevUSBEvent = GtoolBase.DevUSBEvent;
using GtoolBase.GTool.Dev;
using ILoggerLib;
using Zenas.ClassLib;

namespace GToolBase.Option.BeiYing {
    public class CDeviceGMBY : SensitiveDevice<GToolBase.Entity.BeiYing.BeiYingMouse_T> {
        public CDeviceGMBY(DevUSBEvent.Device_E device, GTool.Core.Entity.EquipmentInfo info) : base(device, info.USB_VID,
            info.USB_PID, info.USB_USAGE_PAGE, info.USB_USAGE) {
            MouseController = new BeiYingUSBLib.DeviceController.MouseController(device);
        }

        private BeiYingUSBLib.DeviceController.MouseController MouseController { get; set; }

        /// <summary>
        /// Picks the button enum by device model, so several models share one layout; any model not
        /// listed gets an empty list rather than null.
        /// </summary>
        public List<EnumItem> GetButtons() {
            switch (Device) {
                case DevUSBEvent.Device_E.BEIYING_CDeviceGM510:
                case DevUSBEvent.Device_E.HEADSET_RUGER:
                    return EnumExtender.GetDatas(typeof(GM510Button));
                case DevUSBEvent.Device_E.BEIYING_CDeviceAG520Tiger:
                case DevUSBEvent.Device_E.BEIYING_CDeviceAG520Unicorn:
                case DevUSBEvent.Device_E.HEADSET_MK808:
                case DevUSBEvent.Device_E.HEADSET_GLOCK:
                    return EnumExtender.GetDatas(typeof(GM530Button));
                case DevUSBEvent.Device_E.BEIYING_CDeviceKM710:
                case DevUSBEvent.Device_E.HEADSET_COLT:
                    return EnumExtender.GetDatas(typeof(AGM600Button));
                default:
                    return new List<EnumItem>();
            }
        }

        /// <summary>
        /// ProfileCount is fixed at 2, and it bounds both the profile loop in DeviceDataCheck and
        /// the mode check in notifications. Model strips the prefix: BEIYING_CDeviceKM710 becomes
        /// "KM710", while HEADSET_COLT stays unchanged. MaxFW stays empty for models without a
        /// case, such as HEADSET_MK808.
        /// </summary>
        public override GToolBase.Entity.Common.HardwareInformationInfo HardwareInformation() {
            var info = new GToolBase.Entity.Common.HardwareInformationInfo() {
                ProfileCount = 2,
                SW = "",
                FW = ConvertExtender.ToString(hIDD_ATTRIBUTES.VersionNumber, 16),
                MaxFW = "",
                Model = Device.ToString().Replace("BEIYING_CDevice", "")
            };

            switch (Device) {
                case DevUSBEvent.Device_E.BEIYING_CDeviceGM510:
                case DevUSBEvent.Device_E.HEADSET_RUGER:
                    info.MaxFW = "109";
                    break;
                case DevUSBEvent.Device_E.BEIYING_CDeviceAG520Tiger:
                    info.MaxFW = "107";
                    break;
                case DevUSBEvent.Device_E.BEIYING_CDeviceAG520Unicorn:
                    info.MaxFW = "108";
                    break;
                case DevUSBEvent.Device_E.BEIYING_CDeviceKM710:
                case DevUSBEvent.Device_E.HEADSET_COLT:
                    info.MaxFW = "110";
                    break;
            }

            return info;
        }

        public override GToolBase.Entity.Profile.ProfileInfo<GToolBase.Entity.BeiYing.BeiYingMouse_T> DefaultProfile(int pid = 0) {
            return new GToolBase.Entity.Profile.ProfileInfo<GToolBase.Entity.BeiYing.BeiYingMouse_T>(Device,
                new GToolBase.Entity.BeiYing.BeiYingMouse_T(Device), DefaultSetupData(), pid);
        }

        /// <summary>
        /// A code of 0 is ignored. Example: 0x0302 decodes to DPI index 2 and mode 2. Mode 2 maps
        /// to profile index 1, and each change raises its event only when the value differs from
        /// the stored one.
        /// </summary>
        private void CDeviceGM510_Notify(int nCode) {
            if (nCode == 0)
                return;
            var (dpiValue, modeValue) = HandleDeviceMessage(nCode);

            if (dpiValue != -1 && DeviceData.DPIInfo.CurDPI != dpiValue) {
                DeviceData.DPIInfo.CurDPI = dpiValue;
                EventOper.CurDPI(Device, DeviceData.DPIInfo.CurDPI.ToByte());
            }

            // Turns the device's 1-based mode into a 0-based profile index. Mode 0 wraps to 255
            // and is then clamped to 1, so every result is 0 or 1.
            byte modeTarget = (byte)(modeValue - 1);
            modeTarget = modeTarget > 0x01 ? (byte)0x01 : modeTarget;

            if (modeTarget != CurDevInFile && modeTarget < HardwareInformation().ProfileCount) {
                CurDevInFile = modeTarget;
                EventOper.CurProfile(Device, modeTarget);
            }
        }

        /// <summary>
        /// Bits 8–11 hold the DPI level plus one, and the low byte holds the mode. A zero nibble
        /// yields -1, which the caller reads as "no DPI update".
        /// </summary>
        private static (int dpi, int mode) HandleDeviceMessage(int message) {
            return (((message >> 8) & 0x0F) - 1, message & 0xFF);
        }

        public override bool GetDeviceInfo() {
            CloseDevice();
            // Removing the handler before adding it keeps repeated calls from firing the handler
            // more than once per notification.
            MouseController.Notify -= CDeviceGM510_Notify;
            MouseController.Notify += CDeviceGM510_Notify;
            // The controller reports success as 1; any other value means initialization failed.
            return MouseController.Init(Device) == 1 ? true : false;
        }

        public override void DeviceDataCheck() {
            lock (this){
                // Reads the device's active mode first, so that CurDevInFile matches the hardware
                // before the profiles are written.
                CurDevInFile = MouseController.GetDeviceMode().ToByte();
                for (int n_idx = 0; n_idx < HardwareInformation().ProfileCount; n_idx++) {
                    var profile = ProfileLoad(n_idx);
                    // Validates stored values before they are both saved back and sent, so the
                    // file and the device get the same corrected data.
                    profile.device = profile.device.ValidValues();
                    ProfileSave(profile, n_idx, false);
                    ParameterToDevice(profile.device, n_idx);
                }
            }
        }

        public override JsonResult ParameterNvrToDeviceTemp() {
            lock (this){
                return ParameterToDevice(DeviceData, CurDevInFile);
            }
        }

        /// <summary>
        /// A negative index falls back to the current profile. The controller counts slots from 1,
        /// hence the +1 on each call. Any exception is logged and returned as err_code 9 instead of
        /// being thrown.
        /// </summary>
        public override JsonResult ParameterToDevice(object deviceData, int iFileIndex = -1) {
            lock (this){
                try {
                    if (iFileIndex < 0)
                        iFileIndex = CurDevInFile;
                    var content = ((GToolBase.Entity.BeiYing.BeiYingMouse_T)deviceData).ToCloning();
                    MouseController.SetLED(content.LightInfo, iFileIndex + 1);
                    MouseController.SetDPI(content.DPIInfo, iFileIndex + 1);
                    MouseController.SetKeyMatrix(content.Matrix, content.Macro, iFileIndex + 1);

                    var profile = ProfileLoad(iFileIndex);
                    profile.device = content;
                    profile.SetupData = Profile.SetupData;
                    return new JsonResult();
                } catch (Exception ex) {
                    if (ILoggerLib.CILogger.Logger != null)
                        ILoggerLib.CILogger.Logger.LogError(LOG_TAG, ex.ToString());

                    ConsoleExtend.WriteLine(Device.ToString() + "写入失败：" + ex.ToString());
                    return new JsonResult() {
                        err_code = 9,
                        err_msg = Device.ToString() + "写入失败：" + ex.ToString()
                    };
                }
            }
        }

        public override void fnSyncLight(GToolBase.Entity.SyncDevFile syncDevFile) {
            lock (this){
                try {
                    // The sync settings are mapped into SyncData and sent, then also mapped into
                    // LightInfo. A failure is only logged, and the caller gets no error result.
                    BeiYingDataConverter.MapStruct(syncDevFile, ref DeviceData.SyncData);
                    MouseController.SendSyncData(DeviceData.SyncData);
                    BeiYingDataConverter.MapStruct(syncDevFile, ref DeviceData.LightInfo);
                } catch (Exception ex) {
                    if (ILoggerLib.CILogger.Logger != null)
                        ILoggerLib.CILogger.Logger.LogError(LOG_TAG, "fnSyncLight Error! :" + ex.Message);
                }
            }
        }

        /// <summary>
        /// This call forwards to the controller without taking the instance lock, unlike the other
        /// write paths.
        /// </summary>
        public override void SysTickCountToDevice() {
            MouseController.SysTickCountToDevice();
        }
    }
}
