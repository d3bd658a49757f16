/*
 * Exposes one lighting device as a shared instance that reads and edits its light settings through
 * the inherited DeviceData parameter set. LightData builds a fresh snapshot from that set on each
 * read, with effects taken from the MNTLightEffect enum and a single color from the rgb array.
 * Each change method edits DeviceData in place and then calls ParameterNvrToDeviceTemp to push the
 * settings. An err_code of 9 from that call is returned as is; otherwise the method returns
 * GetLightData, the state read after the change.
 */
using GToolBase.Entity;
using GToolBase.Entity.Common.Light;
using GToolBase.Entity.Common.Profile;
using GToolBase.Option.Common.Profile;
using GtoolBase.GTool.Dev;
using GTool.Core;
using Gtool.Entity.LightEffect;
using MNT.USBENE6K7750CSLib;
using System.Collections.Generic;
using System.Linq;
using Zenas.ClassLib;
using Zenas.ClassLib.Common.Tools;

namespace GToolBase.Option.MNT
{
    public class ENE6K7750Oper : CUSBENE6K7750, IEqument, IHedSet, IDTS, IDisPlay
    {
        #region API Implement
        private static ENE6K7750Oper _Equipment;
        /// <summary>
        /// Created on first access and reused by every later access.
        /// </summary>
        public static ENE6K7750Oper Equipment => _Equipment ?? (_Equipment = new ENE6K7750Oper());
        /// <summary>
        /// Hides the base member with a new snapshot on each read, so repeated reads inside one
        /// method rebuild the effect and color lists each time. On and Rainbow are fixed values,
        /// not read from the device.
        /// </summary>
        public new LightBaseInfo LightData
        {
            get
            {
                return new LightBaseInfo
                {
                    Effect = (int)DeviceData.parameterSet.light.mode,
                    Effect_Mode_List = GetEffectModeList(),
                    Speed = DeviceData.parameterSet.fnGet_speed(),
                    Brightness = DeviceData.parameterSet.fnGet_brightness(),
                    ColorList = GetColorList(),
                    On = true,
                    Rainbow = false,
                };
            }
        }
        /// <summary>
        /// Builds one entry per MNTLightEffect item, and every entry enables the color, speed and
        /// brightness controls.
        /// </summary>
        public List<EffectModeInfo> GetEffectModeList()
        {
            var list = new List<EffectModeInfo>();

            var effects = EnumExtender.GetDatas(typeof(MNTLightEffect));
            foreach (var item in effects)
            {
                var effectInfo = new EffectModeInfo
                {
                    Text = item.Text,
                    Name = item.Name,
                    Value = item.Value,

                    TrackBarColorDisPlay = true,
                    SpeedDisPlay = true,
                    BrightnessDisPlay = true
                };
                list.Add(effectInfo);
            }
            return list;
        }
        /// <summary>
        /// The device holds a single color, so the list always has exactly one entry built from
        /// rgb[0], rgb[1] and rgb[2].
        /// </summary>
        private List<ColorInfo> GetColorList() => new List<ColorInfo> {
            new ColorInfo{
                R = DeviceData.parameterSet.light.rgb[0],
                G = DeviceData.parameterSet.light.rgb[1],
                B = DeviceData.parameterSet.light.rgb[2],
            }
        };

        public override JsonResult BrightnessChanged(int iValue)
        {
            // Range(0, 4) yields 0 to 3. A value of 4, or one equal to the current brightness,
            // skips the write and only returns the current data.
            var range = Enumerable.Range(0, 4);
            if (iValue != LightData.Brightness && range.Contains(iValue))
            {
                DeviceData.parameterSet.brightness = (byte)iValue;
                var jr = ParameterNvrToDeviceTemp();
                if (jr.err_code == 9)
                    return jr;
            }
            return GetLightData();
        }
        public override JsonResult EffectChanged(int effect)
        {
            // The device is written only when the requested mode differs from the stored one.
            if (effect != DeviceData.parameterSet.light.mode.ToInt32())
            {
                DeviceData.parameterSet.light.mode = effect.ToByte();
                var jr = ParameterNvrToDeviceTemp();
                if (jr.err_code == 9)
                    return jr;
            }
            return GetLightData();
        }
        public override JsonResult GetLightData()
        {
            return new JsonResult { Tag = LightData };
        }
        public override JsonResult LightSpeedChanged(int iValue)
        {
            // Range(0, 3) yields 0, 1 and 2, so speed 3 is ignored.
            var range = Enumerable.Range(0, 3);
            if (iValue != DeviceData.parameterSet.fnGet_speed() && range.Contains(iValue))
            {
                DeviceData.parameterSet.fnSet_speed(iValue);
                var jr = ParameterNvrToDeviceTemp();
                if (jr.err_code == 9)
                    return jr;
            }
            return GetLightData();
        }
        /// <summary>
        /// Writes on every call without comparing values, always setting mode 9 with rainbow off
        /// and the light on.
        /// </summary>
        public override JsonResult RainbowChanged(bool rainbow)
        {
            var DD = DeviceData;
            DD.parameterSet.light.mode = 9;
            DD.parameterSet.light.rainbow = false;
            DD.parameterSet.light.on = true;
            var jr = ParameterNvrToDeviceTemp();
            if (jr.err_code == 9)
                return jr;

            return GetLightData();
        }
        public override JsonResult TrackBarColorChanged(List<ColorInfo> colors)
        {
            // Compares the serialized lists, so a call with more than one color never matches the
            // one-element ColorList and always writes. Only colors[0] is stored.
            if (colors.JsonSerialize() != LightData.ColorList.JsonSerialize())
            {
                var dd = DeviceData;
                dd.parameterSet.light.on = true;
                dd.parameterSet.light.rgb[0] = colors[0].R.ToByte();
                dd.parameterSet.light.rgb[1] = colors[0].G.ToByte();
                dd.parameterSet.light.rgb[2] = colors[0].B.ToByte();

                var jr = ParameterNvrToDeviceTemp();
                if (jr.err_code == 9)
                    return jr;
            }
            return GetLightData();
        }
        #endregion
    }
}
