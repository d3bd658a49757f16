/*
 * Serves a headset's audio, DTS file and lighting settings as JsonResult operations through one
 * shared instance built on CDeviceAGH600. Audio changes call the inherited _controller first and
 * then update the cached DeviceData.AudioInfo. Errors there are only logged, and the current audio
 * data is returned either way. Lighting changes write DeviceData.LightInfo only when the value
 * differs, then push it through ParameterNvrToDeviceTemp. They return either a push result whose
 * err_code is 9 or a fresh LightData snapshot. GetHIDD_ATTRIBUTES reports the device IDs together
 * with the version of the configured DTS file, and launches that file when it exists.
 */
using GtoolBase.DevUSBEvent;
using GToolBase.Entity;
using GToolBase.Entity.Common.Light;
using GToolBase.Entity.ValleTo;
using GToolBase.Entity.Profile;
using GtoolBase.GTool.Dev;
using GToolBase.Option.Common.Profile;
using GTool.Core;
using GTool.Core.Entity;
using GTool.Core.Option.Common.Dev;
using Gtool.Entity;
using ILoggerLib;
using VelneRex;
using VelneRex.Data;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Zenas.ClassLib;
using static Zenas.ClassLib.SystemBaseOper;

namespace GToolBase.Option.ValleTo
{
    public class AGH600Oper : CDeviceAGH600, IEqument, IHedSet, IDTS, IDisPlay
    {
        /// <summary>
        /// Created on the first read of Equipment and reused afterwards.
        /// </summary>
        private static AGH600Oper _Equipment { get; set; }
        public static AGH600Oper Equipment
        {
            get
            {
                if (_Equipment == null)
                {
                    _Equipment = new AGH600Oper();
                }
                return _Equipment;
            }
        }

        public override JsonResult GetHIDD_ATTRIBUTES()
        {
            try
            {
                HiddAttributesInfo hiddAttributes = new HiddAttributesInfo();
                hiddAttributes.VendorID = this.hIDD_ATTRIBUTES.VendorID;
                hiddAttributes.ProductID = this.hIDD_ATTRIBUTES.ProductID;
                hiddAttributes.FileName = FilePathConfig.DTSFile;

                JsonResult jsonResult = new JsonResult();
                if (File.Exists(hiddAttributes.FileName))
                {
                    System.Diagnostics.FileVersionInfo info = System.Diagnostics.FileVersionInfo.GetVersionInfo(hiddAttributes.FileName);
                    hiddAttributes.VersionNumber = info.FileVersion ?? "0.0.0.0";
                    jsonResult = StartExe(hiddAttributes.FileName);
                    hiddAttributes.IsDectected = true;
                }
                jsonResult.Tag = hiddAttributes;
                return jsonResult;
            }
            catch (Exception err)
            {
                ConsoleExtend.WriteLine(err, true);
                // Any exception is printed and reported as err_code 9 with the full exception
                // text.
                return new JsonResult { err_code = 9, err_msg = err.ToString() };
            }
        }
        public override JsonResult GetRenderData()
        {
            return new JsonResult { Tag = DeviceData.AudioInfo };
        }
        public override JsonResult VolumeScalarChanged(int iValue, string channel = "Master")
        {
            try
            {
                // The channel name is parsed into VolumeChannel and passed as its integer value.
                // An exception here or from the controller is only logged, and the cached volume
                // stays as it was.
                int channel_index = (int)EnumExtender.Parse<ObmeFen.PropertiesData.VolumeChannel>(channel);
                if (_controller.TrySetChatVolume(iValue, channel_index))
                {
                    // On success the cache is re-read from the controller rather than set to
                    // iValue, so it holds the value the controller reports back.
                    DeviceData.AudioInfo.ChatChannelVolumeScalar = _controller.GetChatChannelVolume();
                }
            }
            catch (Exception err)
            {
                CILogger.Logger?.LogError(CUSBDevice.LOG_TAG, err.Message);
            }
            return GetRenderData();
        }
        public override JsonResult GamingVolumeScalarChanged(int iValue, string channel = "Master")
        {
            try
            {
                int channel_index = (int)EnumExtender.Parse<ObmeFen.PropertiesData.VolumeChannel>(channel);
                if (_controller.TrySetGameVolume(iValue, channel_index))
                {
                    // Same pattern as the chat channel, but for the game channel volume.
                    DeviceData.AudioInfo.GameChannelVolumeScalar = _controller.GetGameChannelVolume();
                }
            }
            catch (Exception err)
            {
                CILogger.Logger?.LogError(CUSBDevice.LOG_TAG, err.Message);
            }
            return GetRenderData();
        }
        public override JsonResult SetSideTone(int level)
        {
            try
            {
                if (DeviceData.AudioInfo.SideTone != level)
                {
                    // The controller is called before the cache is updated, so a throwing call
                    // leaves SideTone at its old value.
                    _controller.SetSideTone(level);
                    DeviceData.AudioInfo.SideTone = level;
                }
            }
            catch (Exception err)
            {
                CILogger.Logger?.LogError(CUSBDevice.LOG_TAG, err.Message);
            }
            return GetRenderData();
        }

        public override JsonResult SetDefaultSoundDevice(string soundName)
        {
            try
            {
                if (DeviceData.AudioInfo.DefaultDeviceName != soundName)
                {
                    // Here the cache is updated first, so the new name stays cached even if the
                    // controller call throws.
                    DeviceData.AudioInfo.DefaultDeviceName = soundName;
                    _controller.SetDefaultSoundDevice(soundName);
                }
            }
            catch (Exception err)
            {
                CILogger.Logger?.LogError(CUSBDevice.LOG_TAG, err.Message);
            }
            return GetRenderData();
        }
        /// <summary>
        /// rgb灯光
        /// </summary>
        /// <returns></returns>
        public override JsonResult GetLightData()
        {
            return new JsonResult { Tag = LightData };
        }

        public LightBaseInfo LightData
        {
            get
            {
                LightBaseInfo lightBase = new LightBaseInfo();
                lightBase.Effect = DeviceData.LightInfo.LightMode;
                lightBase.Effect_Mode_List = GetEffectModeList();
                lightBase.ColorList = GetColorList();
                lightBase.Speed = DeviceData.LightInfo.Speed;
                lightBase.Brightness = DeviceData.LightInfo.Brightness;
                // RGB true is reported as Custom, and false as Player_Color.
                lightBase.LedEffect = DeviceData.LightInfo.RGB ? LedEffect.Custom : LedEffect.Player_Color;

                return lightBase;
            }
        }

        public List<EffectModeInfo> GetEffectModeList()
        {
            List<EffectModeInfo> effectMode = new List<EffectModeInfo>();
            // Every Headset_EFFECT entry shows speed and brightness. The color bar is hidden only
            // for the entry whose Value is 6, and the direction control is shown only for Value 4.
            foreach (var effect in EnumExtender.GetDatas(typeof(Headset_EFFECT)))
            {
                var info = new EffectModeInfo
                {
                    Text = effect.Text,
                    Name = effect.Name,
                    Value = effect.Value,
                    TrackBarColorDisPlay = effect.Value != 6,
                    SpeedDisPlay = true,
                    BrightnessDisPlay = true,
                    DirectionDisPlay = effect.Value == 4,
                };
                effectMode.Add(info);
            }
            return effectMode;
        }

        private List<ColorInfo> GetColorList()
        {
            // Only the first stored color is exposed, tagged as Custom.
            return new List<ColorInfo>
            {
                new ColorInfo(DeviceData.LightInfo.Colors[0], LightType.Custom),
            };
        }
        public override JsonResult EffectChanged(int val)
        {
            // The stored mode is converted with ToInt32 so it can be compared with the requested
            // int.
            if (val != DeviceData.LightInfo.LightMode.ToInt32())
            {
                DeviceData.LightInfo.LightMode = val;
                var jsonResult = ParameterNvrToDeviceTemp();
                if (jsonResult.err_code == 9)
                {
                    return jsonResult;
                }
            }
            return GetLightData();
        }
        public override JsonResult TrackBarColorChanged(List<ColorInfo> colors)
        {
            // Color.FromArgb with three components gives an opaque color and throws if any
            // component lies outside 0 to 255. Only the first entry of colors is read.
            Color colorbyte = Color.FromArgb(colors[0].R, colors[0].G, colors[0].B);
            if (colorbyte != DeviceData.LightInfo.Colors[0])
            {
                // Replaces the first slot of the shared Colors collection in place before the
                // push.
                DeviceData.LightInfo.Colors[0] = colorbyte;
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
            if (iValue != DeviceData.LightInfo.Speed)
            {
                DeviceData.LightInfo.Speed = iValue;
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
            // Compares against LightData.Brightness, which rebuilds the whole snapshot but carries
            // the same value as LightInfo.Brightness.
            if (iValue != LightData.Brightness)
            {
                DeviceData.LightInfo.Brightness = iValue;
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
            // Any parsed value other than Custom counts as false for RGB.
            var isCustom = LedEffect.Custom.Equals(led);
            if (isCustom != DeviceData.LightInfo.RGB)
            {
                DeviceData.LightInfo.RGB = isCustom;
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
