/*
 * Drives one GK530 keyboard through a shared controller singleton: the constructor opens the HID
 * channel using the model's equipment table, and the other methods push keyboard data to the
 * device. ParameterToDevice is the central write path. It sends the light settings, the per-key
 * colors when needed, and the key matrix with its macros, then records the data in the stored
 * profile. ParameterNvrToDeviceTemp and DeviceDataCheck both go through it. The writing methods
 * are synchronized on the instance, so calls from several threads run one at a time.
 */
using System;
using System.Runtime.CompilerServices;
using BeiYingUSBLib.Data;
using BeiYingUSBLib.Keyboard;
using GtoolBase.DevUSBEvent;
using GtoolBase.GTool.Dev;
using GTool.Core;
using GToolBase.Entity;
using GToolBase.Entity.BeiYing;
using GToolBase.Entity.Common;
using GToolBase.Entity.Profile;
using ILoggerLib;
using USBHIDControl;
using Zenas.ClassLib;

namespace GToolBase.Option.BeiYing
{
    /// <summary>
    /// 北鹰USB设备GK530类
    /// </summary>
    public class CDeviceGK530 : SensitiveDevice<BeiYingKeyboard_T>
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="device"></param>
        public CDeviceGK530(Device_E device) : base(device, BeiYingConstraint.GetEquipment(device).USB_VID, BeiYingConstraint.GetEquipment(device).USB_PID,
            BeiYingConstraint.GetEquipment(device).USB_USAGE_PAGE, BeiYingConstraint.GetEquipment(device).USB_USAGE,false
            ,USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E.eNoBuffering | USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E.eOverlapped
                , USBHIDControl.WindowsUSBAPI.DeviceFileFinishCheckFState_E.eWithDeviceIOControlEx)
        {
        }

        

        /// <summary>
        /// 控制器
        /// </summary>
        protected static GK530Controller _controller => GK530Controller.Instance;

        /// <summary>
        /// 硬件配置
        /// </summary>
        /// <returns></returns>
        public override HardwareInformationInfo HardwareInformation()
        {
            // ProfileCount of 1 sets how many profiles DeviceDataCheck loops over. Model strips
            // the prefix from the enum name, so a value named BEIYING_CDeviceX reports X.
            var hardware = new HardwareInformationInfo()
            {
                ProfileCount = 1,
                SW = string.Empty,
                FW = hIDD_ATTRIBUTES.VersionNumber.ToString(16),
                MaxFW = "12",
                Model = Device.ToString().Replace("BEIYING_CDevice", ""),
            };
            return hardware;
        }

        /// <summary>
        /// 设备参数数据初始化
        /// </summary>
        public override ProfileInfo<BeiYingKeyboard_T> DefaultProfile(int pid = -1)
        {
            // A negative pid, which is the default, selects the file the device currently reports.
            if (pid < 0) pid = CurDevInFile;
            return new ProfileInfo<BeiYingKeyboard_T>(Device, new BeiYingKeyboard_T(), DefaultSetupData(), pid);
        }

        /// <summary>
        /// 获取设备信息
        /// </summary>
        /// <returns></returns>
        public override bool GetDeviceInfo()
        {
            // The existing handle is closed before the controller initializes, and the result is
            // simply whether Init succeeded.
            CloseDevice();
            if (_controller.Init())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 检查设备参数
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void DeviceDataCheck()
        {
            // The device's current mode is read first, so that later writes with no explicit index
            // target it. Then each stored profile (one, per HardwareInformation) is written back
            // to the device.
            CurDevInFile = _controller.GetDeviceMode().ToByte();
            var index = HardwareInformation().ProfileCount;
            for (var i = 0; i < index;i++)
            {
                ParameterToDevice(ProfileLoad(i).device, i);
            }
        }

        /// <summary>
        /// 写入设备暂存数据
        /// </summary>
        /// <returns>写入错误则返回错误信息</returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override JsonResult ParameterNvrToDeviceTemp()
        {
            return ParameterToDevice(DeviceData, CurDevInFile);
        }

        /// <summary>
        /// 写入设备
        /// </summary>
        /// <param name="deviceData">写入的设备数据</param>
        /// <param name="iFileIndex">写入的设备文件</param>
        /// <returns>写入错误则返回错误信息</returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override JsonResult ParameterToDevice(object deviceData, int iFileIndex = -1)
        {
            try
            {
                // A negative index falls back to the current file. The cast throws for any other
                // data type, and the catch turns that into error 9.
                if (iFileIndex < 0) iFileIndex = CurDevInFile;
                var devdata = (BeiYingKeyboard_T)deviceData;

                // The controller works on a clone, so it cannot alter the caller's data.
                // Controller slots are one-based, so file 0 is sent as slot 1.
                var obj = devdata.ToCloning();
                _controller.SetLED(obj.LightInfo, iFileIndex + 1);

                // Per-key colors are sent only in light mode 8; in other modes they are not sent.
                if (obj.LightInfo.LightMode == 8)
                {
                    _controller.SetKeyColor(obj.clrKeyR, obj.clrKeyG, obj.clrKeyB, iFileIndex + 1);
                }

                _controller.SetKeyMatrix(obj.Matrix,obj.Macro, iFileIndex + 1);

                // The profile is updated only after all device writes succeed, since an exception
                // skips these lines. It keeps the original object rather than the clone, together
                // with the current setup data.
                var profile = ProfileLoad(iFileIndex);
                profile.device = devdata;
                profile.SetupData = Profile.SetupData;
            }
            catch (Exception err)
            {
                CILogger.Logger?.LogError(LOG_TAG, err.ToString());
                ConsoleExtend.WriteLine(Device + "写入失败：" + err, true);
                return new JsonResult() { err_code = 9, err_msg = Device + "写入失败：" + err};
            }
            return new JsonResult();
        }



        /// <summary>
        /// 灯光同步
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void fnSyncLight(SyncDevFile syncDevFile)
        {
            try
            {
                // The sync data is mapped and sent before LightInfo is updated, so if sending
                // throws, LightInfo keeps its old values. Errors are only logged and are not
                // reported to the caller.
                BeiYingDataConverter.MapStruct(syncDevFile, ref DeviceData.SyncData);
                _controller.SendSyncData(DeviceData.SyncData);
                BeiYingDataConverter.MapStruct(syncDevFile,ref DeviceData.LightInfo);
            }
            catch (Exception error)
            {
                CILogger.Logger?.LogError(LOG_TAG, "fnSyncLight Error! :" + error.Message);
            }
        }

        /// <summary>
        /// 设备系统计数
        /// </summary>
        public override void SysTickCountToDevice()
        {
            _controller.SysTickCountToDevice();
        }
    }
}
