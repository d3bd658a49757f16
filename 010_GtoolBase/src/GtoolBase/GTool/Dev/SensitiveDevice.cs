/*
 * Adds handlers for the sensitivity settings of SetupData, which is the entry for the current mode
 * in the loaded profile. Each change handler compares the new value with the stored one and, only
 * when they differ, updates SetupData in memory. For settings that Windows also holds, the handler
 * pushes the value at once through CWinSysInfo. Nothing is saved to disk here; the handlers return
 * GetSensitiveData with the current entry. DPI, polling and DPI-color handlers return empty
 * results, and Calibration and CheckReset return error code 9.
 */
using System;
using GtoolBase.DevUSBEvent;
using USBHIDControl;
using GToolBase.Entity;
using CStorageLib.XMLConfig;
using CToolClassLib.Sys;
using Zenas.ClassLib;
using GTool.Core.Option.Common.Dev;

namespace GtoolBase.GTool.Dev
{
    /// <summary>
    /// SensitiveDevice
    /// </summary>
    public class SensitiveDevice<T> : HeadSetDevice<T>
    {
        /// <summary>
        /// Holds no state of its own; every argument goes to HeadSetDevice&lt;T&gt;.
        /// </summary>
        public SensitiveDevice(Device_E device, UInt16 iVID, UInt16 iPID, UInt16 iUSB_USAGE_PAGE, UInt16 iUSB_USAGE, bool bASyncReadTmp = false, WindowsUSBAPI.CreateDeviceFileMode_E createDevice = WindowsUSBAPI.CreateDeviceFileMode_E.FILE_EXCLUSIVE_READWRITE__FILE_FLAG_OVERLAPPED, WindowsUSBAPI.DeviceFileFinishCheckFState_E checkFState_E = WindowsUSBAPI.DeviceFileFinishCheckFState_E.Close)
             : base(device, iVID, iPID, iUSB_USAGE_PAGE, iUSB_USAGE, bASyncReadTmp, createDevice, checkFState_E)
        {
        }

        /// <summary>
        /// 获取灵敏度数据
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult GetSensitiveData()
        {

            // Reading SetupData here may load the profile and fill missing defaults before the
            // entry is returned.
            return new JsonResult() {Tag=SetupData };

            
         
        }


            /// <summary>
            /// 修改延迟时间
            /// </summary>
            /// <returns></returns>
        public virtual JsonResult DelayTimeChanged(string delayTime)
        {

            // The text is parsed into a DelayTime. An equal value skips both the store and the
            // Windows call.
            DelayTime delay_time = delayTime.Parse<DelayTime>();
            if (delay_time != SetupData.DelayTime)
            {
                SetupData.DelayTime = delay_time;
                CWinSysInfo.setOsKeyboardRepeatDelay(SetupData.delayTime, true);
            }
            return GetSensitiveData();
           
        }


        /// <summary>
        /// 修改响应速度
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult ReplySpeedChanged(int iValue)
        {
            // The comparison uses the int argument, but the stored value is converted with
            // ToUInt16 before it is applied as the keyboard repeat speed.
            if (iValue != SetupData.Speed)
            {
                SetupData.Speed = iValue.ToUInt16();
                CWinSysInfo.setOsKeyboardRepeatSpeed(SetupData.speed, true);
            }
            return GetSensitiveData();
        }

        /// <summary>
        /// 修改报告频率
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult RateChanged(string reportRate)
        {
            
            // The report rate is stored in memory only; no Windows or device call is made here.
            ReportRate report_rate = reportRate.Parse<ReportRate>();
            if (report_rate != SetupData.Rate)
            {
                SetupData.Rate = report_rate;
            }
            return GetSensitiveData();

        }

        /// <summary>
        /// 修改双击速度
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult DoubleClickChange(int iValue)
        {
            if (iValue != SetupData.DoubleClick)
            {
                SetupData.DoubleClick = iValue;
                CWinSysInfo.setOsMouseDoubleClickTime(SetupData.doubleClick,true);
            }
            return GetSensitiveData();
        }

        /// <summary>
        /// 提升指针精准开关
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult PointEnhanceChange(bool isChecked)
        {
            if (isChecked != SetupData.PointEnhance)
            {
                SetupData.PointEnhance = isChecked;
                CWinSysInfo.setOsMouse(SetupData.PointEnhance, true);
            }
            return GetSensitiveData();
        }

        /// <summary>
        /// 修改指针速度
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult PointSpeedChange(int iValue)
        {
            if (iValue != SetupData.PointSpeed)
            {
                SetupData.PointSpeed = iValue;
                CWinSysInfo.setOsMouseSpeed(SetupData.pointSpeed);
            }
            return GetSensitiveData();
        }
        /// <summary>
        /// 滚动一屏开关
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult ScrollOnePageChange(bool isChecked)
        {
            if (isChecked != SetupData.ScrollOnePage)
            {
                SetupData.ScrollOnePage = isChecked;
                // Windows receives the scroll-one-page flag and the scroll speed together, so both
                // scroll handlers send the pair.
                CWinSysInfo.setOsMouseDoubleOnePage(SetupData.ScrollOnePage, SetupData.scrollSpeed, true);
            }
            return GetSensitiveData();
        }
        /// <summary>
        /// 滚动速度修改
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult ScrollSpeedChanged(int iValue)
        {
            if (iValue != SetupData.ScrollSpeed)
            {
                SetupData.ScrollSpeed = iValue.ToUInt16();
                CWinSysInfo.setOsMouseDoubleOnePage(SetupData.ScrollOnePage, SetupData.scrollSpeed, true);
            }
            return GetSensitiveData();
        }

        /// <summary>
        /// DPI切换
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult DPIChange(string dPIType, int ivaule)
        {
            return new JsonResult();
        }

        /// <summary>
        /// 灵敏度开关
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult DPIEnabled(string dPIType, bool is_enabled)
        {
            return new JsonResult();
        }

        /// <summary>
        /// 回报率类型切换
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult PollingTypeChange(string pollingType)
        {
            return new JsonResult();
        }

        /// <summary>
        /// The base version always reports false.
        /// </summary>
        public virtual bool SensorCalibrationCtrl(bool active)
        {
            return false;
        }

        public virtual JsonResult Calibration()
        {
            // Error code 9 is also what ProfileImport returns for a file that does not load.
            return new JsonResult() { err_code = 9, err_msg = "设备不支持该功能" };
        }
        public virtual JsonResult CheckReset()
        {
            return new JsonResult() { err_code = 9, err_msg = "设备不支持该功能" };
        }


        /// <summary>
        /// 修改DPI灯光颜色
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult DPIColor(string dPIType, int r, int g,int b)
        {
            return new JsonResult();
        }
    }
}
