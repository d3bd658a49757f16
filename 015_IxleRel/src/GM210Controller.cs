/*
 * Wraps the native mouse driver behind one shared controller. It opens the device, registers a
 * single managed callback that passes profile and resolution-step reports on to Notify
 * subscribers, and sends light, resolution, key and macro settings through DllWrapper calls. Init
 * should run first, since it opens the device and then registers the callback. SetDPI sends step
 * values, then colors, then the current step. Native step and key indexes are one-based.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using IxleRel.Data;
using IxleRel.Data.Entities;

namespace IxleRel
{
    /// <summary>
    /// GM210控制器
    /// </summary>
    public class GM210Controller
    {
        /// <summary>
        /// Created lazily by Instance, but the public constructor still lets separate instances be
        /// made.
        /// </summary>
        private static GM210Controller _instance;

        /// <summary>
        /// Ascending list of resolution choices from 200 to 6400; nothing in this class checks
        /// values against it.
        /// </summary>
        public uint[] DPIValueRange = { 200, 400, 600, 800, 1000, 1200, 1600, 2000, 2400, 3200, 4800, 6400 };

        /// <summary>
        /// Kept in a field so the delegate passed to native code stays referenced for the
        /// controller's lifetime and is not collected while the driver may still call it.
        /// </summary>
        public MelviBexCallBack callback;

        public event MelviBexCallBack Notify;

        public static GM210Controller Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new GM210Controller();

                return _instance;
            }
        }

        public GM210Controller()
        {
            // Passes each native report on unchanged; with no subscribers, the ?. makes this do
            // nothing.
            callback = (pProfileVal, pCurrentDPI, thisptr) =>
            {
                Notify?.Invoke(pProfileVal, pCurrentDPI, thisptr);
            };
        }

        public bool SetDeviceMessageCallBack()
        {
            // Returns whether Utils.ResultHandle accepts the driver's status code.
            return Utils.ResultHandle(DllWrapper.Device_SetCallBack(callback, IntPtr.Zero));
        }

        public bool Init()
        {
            bool isSuccess = Utils.ResultHandle(DllWrapper.InitMCUDevice(0x1BCF, 0x08B8));

            // The callback is registered even if opening fails, and its status does not affect the
            // return value.
            SetDeviceMessageCallBack();
            return isSuccess;
        }

        /// <summary>
        /// 设置LED数据
        /// </summary>
        /// <param name="lightInfo">灯效信息</param>
        public void SetLed(MelviBexLight lightInfo)
        {
            // Invalid settings are dropped without notice: neither the mode nor the rate is sent.
            if (!lightInfo.IsValueValid())
                return;

            Utils.ResultHandle(DllWrapper.Device_Set_LED_Breath_Mode(lightInfo.LEDBreathMode));
            // BreathRate goes through SetSpeed, so only levels 0 to 2 reach the device.
            SetSpeed(lightInfo.BreathRate);
        }

        /// <summary>
        /// 设置速度
        /// </summary>
        /// <param name="speed"></param>
        public void SetSpeed(uint speed)
        {
            // speed 0 、1、2
            switch (speed)
            {
                case 0:
                    Utils.ResultHandle(DllWrapper.Device_Set_LED_Breath_Rate(1));
                    break;
                case 1:
                    Utils.ResultHandle(DllWrapper.Device_Set_LED_Breath_Rate(4));
                    break;
                case 2:
                    Utils.ResultHandle(DllWrapper.Device_Set_LED_Breath_Rate(7));
                    break;
            }
        }

        #region  按键相关

        /// <summary>
        /// 按键值按照格式放置
        /// </summary>
        /// <param name="keyMode"></param>
        /// <param name="values"></param>
        public void SetButtons(uint keyMode, ButtonValue[] values)
        {
            // Array position i becomes key index i+1, so values[0] programs key 1; an empty array
            // sends nothing.
            for (uint i = 0; i < values.Length; i++)
            {
                ButtonValue value = values[i];
                this.SetButton(keyMode, i + 1, value);
            }
        }

        public int SetKeyMode(uint keyMode)
        {
            // Returns the raw driver status instead of passing it through Utils.ResultHandle.
            return DllWrapper.Devcie_Set_Key_Mode(keyMode);
        }

        /// <summary>
        /// 设置按键序号
        /// </summary>
        /// <param name="keyMode"></param>
        /// <param name="keyIndex"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public int SetButton(uint keyMode, uint keyIndex, ButtonValue value)
        {
            return DllWrapper.Devcie_Set_Macro_Key(keyMode, keyIndex, value.data0, value.data1, value.data2, value.data3);
        }

        public int SetMacro(List<MacroData> datas)
        {
            // DeviceData.GenerateSetMacro builds the import data from the whole list in one call.
            return DllWrapper.Devcie_Import_Base_Macro(DeviceData.GenerateSetMacro(datas));
        }

        #endregion


        /// <summary>
        /// 设置灵敏度信息
        /// </summary>
        /// <param name="dpiInfo"></param>
        public void SetDPI(MelviBexDPI dpiInfo)
        {
            SetDPIValues(dpiInfo);
            SetDPIColors(dpiInfo);
            // CurDPI is zero-based, so a value of 2 selects native step 3.
            SetCurDPI(dpiInfo.CurDPI + 1);
        }

        #region 灵敏度相关

        /// <summary>
        /// 设置当前灵敏度模式
        /// </summary>
        /// <param name="curDPI"></param>
        public void SetCurDPI(uint curDPI)
        {
            DllWrapper.Device_Set_Current_CPI_Gear(curDPI);
            uint curTemp;
            DllWrapper.Device_Get_Current_CPI_Gear(out curTemp);
        }

        /// <summary>
        /// 设置分辨率值
        /// </summary>
        /// <param name="dpiInfo"></param>
        public void SetDPIValues(MelviBexDPI dpiInfo)
        {
            // Entry 6 is overwritten in the caller's array with entry 5, so the seventh step
            // repeats the sixth. The array must hold at least seven entries.
            dpiInfo.DPIValues[6] = dpiInfo.DPIValues[5];

            // Only the first DPINumber entries are sent, as steps 1 through DPINumber.
            for (uint i = 0; i < dpiInfo.DPINumber; i++)
            {
                DllWrapper.Device_Set_CPI_Value(i + 1, dpiInfo.DPIValues[(int)i]);
            }
        }

        /// <summary>
        /// 设置分辨率灯色值
        /// </summary>
        /// <param name="dpiInfo"></param>
        public void SetDPIColors(MelviBexDPI dpiInfo)
        {
            for (uint i = 0; i < dpiInfo.DPINumber; i++)
            {
                byte[] colorBytes = dpiInfo.DPIColors[(int)i];
                // Each color takes bytes 0, 1 and 2 in order; an array shorter than three throws.
                DllWrapper.Device_Set_CPI_Color(i + 1, colorBytes[0], colorBytes[1], colorBytes[2]);
            }
        }
        #endregion


        /// <summary>
        /// 进行拷贝内存
        /// </summary>
        /// <param name="dest">目标地址</param>
        /// <param name="source">原地址</param>
        /// <param name="size">数据大小</param>
        /// <returns></returns>
        [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory", CharSet = CharSet.Ansi)]
        public static extern long CopyMemory(IntPtr dest, IntPtr source, int size);

        [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory")]
        public static extern void CopyMemory(Byte[] Destination, Byte[] add, int Length);
    }
}
