/*
 * Holds one mouse's polling, light, DPI and button settings, each with a default. ValidValues
 * repairs malformed arrays after the data is loaded.
 */
using IxleRel.Data;
using IxleRel.Data.Entities;
using System;

namespace GToolBase.Entity.MelviBex
{
    public class MelviBexMouse_T
    {
        public  PollingType pollingType = PollingType.R500;
        public MelviBexLight LightInfo = new MelviBexLight();
        public MelviBexDPI DPIInfo = new MelviBexDPI();
        public ButtonSetting ButtonInfo = new ButtonSetting();

        /// <summary>
        /// Replaces DPIColors with defaults unless it has 8 entries of length 3. It replaces
        /// DPIValues unless it has 8 entries, and buttonValues unless it has BUTTON_COUNT entries.
        /// It then returns this same instance.
        /// </summary>
        public MelviBexMouse_T ValidValues()
        {
            try
            {
                if (DPIInfo.DPIColors.Length == 8)
                {
                    foreach (var color in DPIInfo.DPIColors)
                    {
                        if (color.Length != 3)
                        {
                            DPIInfo.DPIColors = DeviceData.DefaultDPIColors;
                            break;
                        }
                    }
                }
                else
                {
                    DPIInfo.DPIColors = DeviceData.DefaultDPIColors;
                }
                if (DPIInfo.DPIValues.Length != 8)
                {
                    DPIInfo.DPIValues = DeviceData.DefaultDPIValues;
                }
                if (ButtonInfo.buttonValues.Length != DataAttributes.BUTTON_COUNT)
                {
                    ButtonInfo.buttonValues = DeviceData.GetDefaultButtonData();
                }
                return this;
            }
            catch (Exception)
            {
                // Any exception, such as one from a null array, discards every setting and returns
                // a fresh default instance.
                return new MelviBexMouse_T();                
            }
        }

    }
}
