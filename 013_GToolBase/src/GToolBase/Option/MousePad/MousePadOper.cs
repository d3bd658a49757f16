/*
 * Exposes the lighting of a CDeviceOA6-based mouse pad as JsonResult operations through one shared
 * instance. All state lives in DeviceData.parameterNvr. LightData reads mode, speed, brightness,
 * color slots and direction from it on every access. Each Changed method writes one field only
 * when the new value differs, then pushes it with ParameterNvrToDeviceTemp. A push whose err_code
 * is 9 is returned as is; otherwise, and when nothing changed, the caller gets a fresh snapshot
 * from GetLightData.
 */
using GtoolBase.DevUSBEvent;
using GToolBase.Entity;
using GToolBase.Entity.Common.Light;
using GToolBase.Entity.Profile;
using GToolBase.Option.Common.Profile;
using GTool.Core;
using GTool.Core.Entity;
using GTool.Core.Option.Common.Dev;
using System;
using System.Collections.Generic;
using Zenas.ClassLib;

namespace GToolBase.Option.MousePad
{
    public class MousePadOper : DraraNo.GTool.Dev.CDeviceOA6, IEqument, IHedSet, IDTS, IDisPlay
    {
        /// <summary>
        /// Backing field for Equipment, filled on the first read and reused after that.
        /// </summary>
        private static MousePadOper _Equipment;
        public static MousePadOper Equipment
        {
            get
            {
                if (_Equipment == null)
                {
                    _Equipment = new MousePadOper();
                }
                return _Equipment;
            }
        }

        public LightBaseInfo LightData
        {
            get
            {
                LightBaseInfo lightBase = new LightBaseInfo();
                // Effect is the stored mode cast to int; LedEffect is Custom when the rgbMode flag
                // is set and Player_Color when it is clear.
                lightBase.Effect = (int)DeviceData.parameterNvr.set.tlight.fnGet_mode();
                lightBase.Effect_Mode_List = GetEffectModeList();
                lightBase.Speed = DeviceData.parameterNvr.set.fnGet_speed();
                lightBase.Brightness = DeviceData.parameterNvr.set.fnGet_brightness();
                lightBase.LedEffect = DeviceData.parameterNvr.set.tlight.fnGet_rgbMode() ? LedEffect.Custom : LedEffect.Player_Color;
                lightBase.ColorList = GetColorList();
                lightBase.Direction = DeviceData.parameterNvr.set.get_bool_direction();
                return lightBase;
            }
        }

        /// <summary>
        /// Lists every OA6_EFFECT entry with the color, speed and brightness controls shown; only
        /// the Fluid effect also turns on the direction control.
        /// </summary>
        public List<EffectModeInfo> GetEffectModeList()
        {
            List<EffectModeInfo> effectMode = new List<EffectModeInfo>();
            foreach (var effect in EnumExtender.GetDatas(typeof(DraraNo.GTool.Dev.CDeviceOA6Info.OA6_EFFECT)))
            {
                var info = new EffectModeInfo
                {
                    Text = effect.Text,
                    Name = effect.Name,
                    Value = effect.Value,
                    TrackBarColorDisPlay = true,
                    SpeedDisPlay = true,
                    BrightnessDisPlay = true,
                };
                if (EnumExtender.Parse<DraraNo.GTool.Dev.CDeviceOA6Info.OA6_EFFECT>(info.Name) == DraraNo.GTool.Dev.CDeviceOA6Info.OA6_EFFECT.STRING_IDX_CAPTION_EFFECT_Fluid)
                {
                    info.DirectionDisPlay = true;
                }
                effectMode.Add(info);
            }
            return effectMode;
        }

        public override JsonResult GetLightData()
        {
            return new JsonResult { Tag = LightData };
        }
        public override JsonResult EffectChanged(int effect)
        {
            if (effect != DeviceData.parameterNvr.set.tlight.fnGet_mode())
            {
                // The int is narrowed with ToByte before it is stored as the mode.
                DeviceData.parameterNvr.set.tlight.fnSet_mode(effect.ToByte());
                var jsonResult = ParameterNvrToDeviceTemp();
                if (jsonResult.err_code == 9)
                {
                    return jsonResult;
                }
            }
            return GetLightData();
        }

        private List<ColorInfo> GetColorList()
        {
            // Builds a single color whose R, G and B come from rgb slots 0, 1 and 2.
            return new List<ColorInfo>
            {
                new ColorInfo {  R = DeviceData.parameterNvr.set.tlight.get_rgb(0), G = DeviceData.parameterNvr.set.tlight.get_rgb(1), B = DeviceData.parameterNvr.set.tlight.get_rgb(2) },
            };
        }

        public override JsonResult TrackBarColorChanged(List<ColorInfo> colors)
        {
            var colorInfo = GetColorList();
            // The lists are compared as serialized JSON, so any difference counts as a change,
            // including extra entries. Only colors[0] is written back.
            if (colors.JsonSerialize() != colorInfo.JsonSerialize())
            {
                DeviceData.parameterNvr.set.tlight.set_rgb(0, colors[0].R.ToByte());
                DeviceData.parameterNvr.set.tlight.set_rgb(1, colors[0].G.ToByte());
                DeviceData.parameterNvr.set.tlight.set_rgb(2, colors[0].B.ToByte());
                var jsonResult = ParameterNvrToDeviceTemp();
                if (jsonResult.err_code == 9)
                {
                    return jsonResult;
                }
            }
            return GetLightData();
        }

        public override JsonResult LightSpeedChanged(int iValue)
        {
            if (iValue != DeviceData.parameterNvr.set.fnGet_speed())
            {
                DeviceData.parameterNvr.set.fnSet_speed(iValue);
                var jsonResult = ParameterNvrToDeviceTemp();
                if (jsonResult.err_code == 9)
                {
                    return jsonResult;
                }
            }
            return GetLightData();
        }
        public override JsonResult BrightnessChanged(int iValue)
        {
            if (iValue != DeviceData.parameterNvr.set.fnGet_brightness())
            {
                DeviceData.parameterNvr.set.fnSet_brightness(iValue);
                var jsonResult = ParameterNvrToDeviceTemp();
                if (jsonResult.err_code == 9)
                {
                    return jsonResult;
                }
            }
            return GetLightData();
        }
        public override JsonResult LedChanged(string ledEffect)
        {
            var led = EnumExtender.Parse<LedEffect>(ledEffect);
            // Custom maps to rgbMode true and every other parsed value maps to false, so a write
            // happens only when the flag would flip. For example, Player_Color while rgbMode is
            // true clears the flag and pushes.
            if (!DeviceData.parameterNvr.set.tlight.fnGet_rgbMode().Equals(led == LedEffect.Custom))
            {
                DeviceData.parameterNvr.set.tlight.fnSet_rgbMode(led == LedEffect.Custom);
                var jsonResult = ParameterNvrToDeviceTemp();
                if (jsonResult.err_code == 9)
                {
                    return jsonResult;
                }
            }
            return GetLightData();
        }

        public override JsonResult DirectionChanged(bool wise)
        {
            if (DeviceData.parameterNvr.set.get_bool_direction() != wise)
            {
                // The new direction is stored before the push, so a push that returns err_code 9
                // still leaves it in parameterNvr.
                DeviceData.parameterNvr.set.set_bool_direction(wise);
                var jsonResult = ParameterNvrToDeviceTemp();
                if (jsonResult.err_code == 9)
                {
                    return jsonResult;
                }
            }
            return GetLightData();
        }
    }
}
