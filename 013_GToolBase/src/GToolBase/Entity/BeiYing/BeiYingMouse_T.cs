/*
 * Holds a mouse's settings, such as key matrix, lighting, DPI levels, a 5120-byte macro buffer
 * with ten names, and sync parameters. The constructor builds the device-dependent defaults, and
 * ValidValues later replaces wrongly sized or out-of-range fields using that same device.
 */
using System;
using BeiYingUSBLib.Data;
using BeiYingUSBLib.Data.Entities;
using GtoolBase.DevUSBEvent;

namespace GToolBase.Entity.BeiYing
{
    public class BeiYingMouse_T
    {
        public BeiYingLight LightInfo = new BeiYingLight();
        public byte[] Macro = new byte[5120];
        public string[] MacroNames = new string[10];

        public TMain_ParameterSet SyncData = DeviceData.TMain_ParameterSetDefault();

        private readonly Device_E _device;

        public int[] Matrix { get; set; }

        public BeiYingDPI DPIInfo { get; set; }

        public BeiYingMouse_T(Device_E device)
        {
            this._device = device;
            this.Matrix = DeviceData.GetDefaultMatrix(device);
            this.DPIInfo = new BeiYingDPI(device);
        }

        /// <summary>
        /// Repairs fields in place and returns this object; any exception, for example from a null
        /// Matrix or DPIs array, returns a fresh default instance instead and drops every current
        /// setting.
        /// </summary>
        public BeiYingMouse_T ValidValues()
        {
            try
            {
                if (Matrix.Length != 20)
                {
                    Matrix = DeviceData.GetDefaultMatrix(this._device);
                }

                if (this.LightInfo.Colors.Length != 8)
                {
                    this.LightInfo.Colors = DeviceData.BeiYingDefalutColors;
                }

                if (DPIInfo.DPIs.Length != 8 || DPIInfo.DPIColors.Length != 8)
                {
                    this.DPIInfo = new BeiYingDPI(this._device);
                }

                // Only the first six of the eight DPI levels are range-checked; an out-of-range
                // value at index 2 is replaced by default entry 2.
                for (int i = 0; i < 6; i++)
                {
                    if (!DeviceData.isDPIInRange(this._device, this.DPIInfo.DPIs[i]))
                    {
                        this.DPIInfo.DPIs[i] = DeviceData.GetDefaultDPIs(this._device)[i];
                    }
                }

                if (this.Macro.Length != 5120)
                {
                    this.Macro = new byte[5120];
                }

                if (this.MacroNames.Length != 10)
                {
                    this.MacroNames = new string[10];
                }

                return this;
            }
            catch (Exception)
            {
                return new BeiYingMouse_T(this._device);
            }
        }
    }
}
