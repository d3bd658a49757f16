/*
 * Controls a USB HID device. Light effects are written as raw messages through a HidStream, and
 * audio volumes and settings are read and applied through ObmeFenHelper and the audio info
 * objects. SetLightEffect is the core light path: it writes a stop message, sends a mode-specific
 * config message and its color messages, then writes a start message. ParameterToDevice applies
 * render audio, then capture audio, then the light effect. DeviceDataCheck and Reset feed it from
 * the stored profile or from a fresh default. WriteDevice logs and rethrows write failures, and
 * SetLightEffect and ParameterToDevice turn them into a JsonResult with err_code 9.
 */
using ObmeFen;
using ObmeFen.PropertiesData;
using Gtool.Entity.Headset.GH300;
using GtoolBase.DevUSBEvent;
using GToolBase.Entity.Common;
using GToolBase.Entity.Profile;
using GtoolBase.GTool.Dev;
using ILoggerLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Zenas.ClassLib;

namespace GToolBase.Option.Cmedia
{
    /// <summary>
    /// Sensitive device whose profile payload is DeviceGH300_T; the base class supplies Device,
    /// DeviceData, Profile and the profile load/save calls used below.
    /// </summary>
    public class CDeviceGH300 : SensitiveDevice<DeviceGH300_T>
    {
        /// <summary>
        /// Vendor Identification.
        /// </summary>
        public const ushort USB_VID = 0x0D8C;

        /// <summary>
        /// USB product Identification.
        /// </summary>
        public const ushort USB_PID = 0x0024;

        /// <summary>
        /// HID usage page
        /// </summary>
        public const ushort USB_USAGE_PAGE = 0x000C;

        /// <summary>
        /// Consumer Controla HID Usage
        /// </summary>
        public const ushort USB_USAGE = 0x0001;

        public const string sUSBDeviceNameWithUITmp = "";

        /// <summary>
        /// Holds the result of the last ObmeFenHelper.DeviceInit call made by GetDeviceInfo; if
        /// that call throws, the field keeps its previous value.
        /// </summary>
        public bool DeviceAccessible = false;

        /// <summary>
        /// 线控灯报文写入的HID设备
        /// </summary>
        private readonly HidStream hidDevice;

        /// <summary>
        /// The VID, PID, usage page and usage passed to the base come from the equipment entry
        /// looked up for the given Device_E, not from the constants above.
        /// </summary>
        public CDeviceGH300(Device_E device)
            : base(device,
                   CmediaEqumentOper.GetEqument(device).USB_VID,
                   CmediaEqumentOper.GetEqument(device).USB_PID,
                   CmediaEqumentOper.GetEqument(device).USB_USAGE_PAGE,
                   CmediaEqumentOper.GetEqument(device).USB_USAGE)
        {
            hidDevice = new HidStream(this);
        }

        /// <summary>
        /// FW is built from the HID attributes' version number, and SW is left empty.
        /// </summary>
        public override HardwareInformationInfo HardwareInformation()
        {
            var info = new HardwareInformationInfo
            {
                SyncSupport = false,
                SW = "",
                FW = hIDD_ATTRIBUTES.VersionNumber.ToString(16),
                Model = "GH300"
            };
            // Device values not listed here leave MaxFW at whatever HardwareInformationInfo
            // initialises it to.
            switch (Device)
            {
                case Device_E.D_AB13X_INT_V10:
                    info.MaxFW = "1";
                    break;
                case Device_E.D_GH300_GG_V10:
                case Device_E.HEADSET_MAGNIL:
                case Device_E.HEADSET_YQKS:
                    info.MaxFW = "113";
                    break;
            }
            return info;
        }

        /// <summary>
        /// 同步线控灯效设置
        /// </summary>
        /// <param name="lightInfo"></param>
        public JsonResult SetLightEffect(GH300LightInfo lightInfo)
        {
            try
            {
                // The stop message goes first and the start message last, so the config and color
                // messages in between are applied as one update; a mode matching no case sends
                // only stop then start.
                WriteDevice(GH300LightHelper.StopMessage);
                switch (lightInfo.Mode)
                {
                    case GH300_EFFECT.FullLight:
                        {
                            SetLightEffectToFullLight(lightInfo);
                        }
                        break;
                    case GH300_EFFECT.BreatheCycle:
                        {
                            SetLightEffectToBreatheCycle(lightInfo);
                        }
                        break;
                    case GH300_EFFECT.Blink:
                        {
                            SetLightEffectToBlink(lightInfo);
                        }
                        break;
                    case GH300_EFFECT.HeartBeat:
                        {
                            SetLightEffectToHeartBeat(lightInfo);
                        }
                        break;
                }
                WriteDevice(GH300LightHelper.StartMessage);
                return new JsonResult();
            }
            catch (Exception ex)
            {
                ILoggerLib.CILogger.Logger?.LogError(CUSBDevice.LOG_TAG, ex.ToString());
                ConsoleExtend.WriteLine("GH300临时写入失败" + ex.ToString());
                // Any failure, including one rethrown by WriteDevice, ends up here as err_code 9
                // with the full exception text.
                return new JsonResult { err_code = 9, err_msg = ex.ToString() };
            }
        }

        /// <summary>
        /// 当前 lightInfo为全灯时的写入规则
        /// </summary>
        /// <param name="lightInfo"></param>
        public void SetLightEffectToFullLight(GH300LightInfo lightInfo)
        {
            // RGB cycles a seven-entry palette at the speed-derived interval, while a single color
            // uses the Static effect with one entry and a fixed interval of 500.
            if (lightInfo.RGB)
            {
                WriteDevice(GH300LightHelper.CreateConfigMessage(GH300LEDEffect.RepeatForward, 7, GH300LightHelper.GetIntervalTime(lightInfo.Speed)));
                var colors = GH300LightHelper.GetColorsByBrightness(GH300LightHelper.RGBColors, lightInfo.Brightness);
                WriteColorMessage(GH300LightHelper.GetFourItem(colors));
            }
            else
            {
                WriteDevice(GH300LightHelper.CreateConfigMessage(GH300LEDEffect.Static, 1, 500));
                WriteColorMessage(GH300LightHelper.GetColorByBrightness(lightInfo.Color, lightInfo.Brightness));
            }
        }

        /// <summary>
        /// 当前 lightInfo为呼吸灯时的写入规则
        /// </summary>
        /// <param name="lightInfo"></param>
        public void SetLightEffectToBreatheCycle(GH300LightInfo lightInfo)
        {
            if (lightInfo.RGB)
            {
                // ToList materialises the sequence so the count written in the config message
                // matches the colors enumerated afterwards.
                var colors = GH300LightHelper.GetBreatheIntervalRGBColors().ToList();
                // Back-and-forth takes half the speed interval; for example, an interval of 1000
                // from GetIntervalTime is sent as 500.
                WriteDevice(GH300LightHelper.CreateConfigMessage(GH300LEDEffect.BackAndForth, colors.Count(), GH300LightHelper.GetIntervalTime(lightInfo.Speed) / 2));
                WriteColorMessage(GH300LightHelper.GetFourItem(GH300LightHelper.GetColorsByBrightness(colors, lightInfo.Brightness)));
            }
            else
            {
                // The count in the config message is taken from the brightness-scaled list, which
                // is the same list that is written as colors.
                var colors = GH300LightHelper.GetColorsByBrightness(GH300LightHelper.GetBreatheColors(lightInfo.Color), lightInfo.Brightness);
                WriteDevice(GH300LightHelper.CreateConfigMessage(GH300LEDEffect.BackAndForth, colors.Count(), GH300LightHelper.GetIntervalTime(lightInfo.Speed) / 2));
                WriteColorMessage(GH300LightHelper.GetFourItem(colors));
            }
        }

        /// <summary>
        /// 当前 lightInfo为闪烁灯时的写入规则
        /// </summary>
        /// <param name="lightInfo"></param>
        public void SetLightEffectToBlink(GH300LightInfo lightInfo)
        {
            if (lightInfo.RGB)
            {
                // RGB blink declares eight entries and a single-color blink declares two; both use
                // the full speed interval.
                WriteDevice(GH300LightHelper.CreateConfigMessage(GH300LEDEffect.RepeatForward, 8, GH300LightHelper.GetIntervalTime(lightInfo.Speed)));
                var colors = GH300LightHelper.GetColorsByBrightness(GH300LightHelper.GetIntervalRGBColors(), lightInfo.Brightness);
                WriteColorMessage(GH300LightHelper.GetFourItem(colors));
            }
            else
            {
                WriteDevice(GH300LightHelper.CreateConfigMessage(GH300LEDEffect.RepeatForward, 2, GH300LightHelper.GetIntervalTime(lightInfo.Speed)));
                WriteColorMessage(GH300LightHelper.GetColorByBrightness(lightInfo.Color, lightInfo.Brightness));
            }
        }

        /// <summary>
        /// 当前 lightInfo为心跳时的写入规则
        /// </summary>
        /// <param name="lightInfo"></param>
        public void SetLightEffectToHeartBeat(GH300LightInfo lightInfo)
        {
            // The lookup-table effect uses either the heartbeat RGB palette or 128 values
            // interpolated from the chosen color, and the config count equals that number of
            // entries.
            var colors = lightInfo.RGB
                ? GH300LightHelper.GetHeartBeatRGBColors()
                : GH300LightHelper.LerpColor(lightInfo.Color, 128);
            WriteDevice(GH300LightHelper.CreateConfigMessage(GH300LEDEffect.LookupTable, colors.Count(), GH300LightHelper.GetIntervalTime(lightInfo.Speed)));
            WriteColorMessage(GH300LightHelper.GetFourItem(GH300LightHelper.GetColorsByBrightness(colors, lightInfo.Brightness)));
        }


        /// <summary>
        /// Every device write passes through here; the error is logged and then rethrown, so the
        /// caller's catch decides the result code.
        /// </summary>
        public void WriteDevice(byte[] message)
        {
            try
            {
                hidDevice.Write(message, 0, message.Length);
            }
            catch (Exception e)
            {
                ILoggerLib.CILogger.Logger?.LogError(CUSBDevice.LOG_TAG, $"WriteDevice Error :{e.Message}");
                throw;
            }
        }

        /// <summary>
        /// A single color is always written at color index 0.
        /// </summary>
        public void WriteColorMessage(byte[] color)
        {
            WriteDevice(GH300LightHelper.CreateColorMessage(0, color));
        }

        /// <summary>
        /// Each group produced by GetFourItem gets its own message, with the start index advancing
        /// by 4: the groups go to indices 0, 4, 8 and so on.
        /// </summary>
        public void WriteColorMessage(IEnumerable<IEnumerable<byte[]>> colors)
        {
            var enumerator = colors.GetEnumerator();
            int i = 0;
            while (enumerator.MoveNext())
            {
                WriteDevice(GH300LightHelper.CreateColorMessage(i, enumerator.Current));
                i += 4;
            }
        }
        /// <summary>
        /// The SDK must be initialised before DeviceInit; any exception is logged and reported as
        /// false.
        /// </summary>
        public override bool GetDeviceInfo()
        {
            try
            {
                ObmeFenHelper.SDKInit();
                DeviceAccessible=ObmeFenHelper.DeviceInit();
                return DeviceAccessible;

            }
            catch (Exception ex)
            {
                ILoggerLib.CILogger.Logger?.LogError(CUSBDevice.LOG_TAG, $"ObmeFen Run Error :{ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Only the selectable value ranges are filled in. The nested initialisers set members on
        /// the RenderInfo and CaptureInfo instances the DeviceGH300_T constructor already created,
        /// and the room range is generated in reverse order.
        /// </summary>
        public DeviceGH300_T GetDefaultDeviceData() => new DeviceGH300_T
        {
            RenderInfo =
            {
                BitDepthRange = GH300Helper.GenerateValueRange<DevBitDepth>(),
                VirtualBassLevelRange = GH300Helper.GenerateValueRange(VirtualBassProperty.level),
                VirtualBassModeRange = GH300Helper.GenerateValueRange(VirtualBassProperty.mode),
                VirtualBassCutOffFrequencyRange = GH300Helper.GenerateValueRange(VirtualBassProperty.frequency),
                VoiceClarityLevelRange = GH300Helper.GenerateValueRange(VoiceClarityProperty.Enhancement),
                VoiceClarityNoiseSuppressionLevelRange = GH300Helper.GenerateValueRange(VoiceClarityProperty.NoiseSuppression),
                VirtualSurroundModeRange = GH300Helper.GenerateValueRange<VirtualSurroundMode>(),
                VirtualSurroundRoomRange = GH300Helper.GenerateReverseValueRange<VirtualSurroundRoom>(),
            },
            CaptureInfo = 
            {
                MagicVoiceSelectionRange = GH300Helper.GenerateValueRange(MagicVoiceProperty.selection)
            }
        };

        public override ProfileInfo<DeviceGH300_T> DefaultProfile(int pid = 0)
        {
            DeviceGH300_T device = GetDefaultDeviceData();
            return new ProfileInfo<DeviceGH300_T>(Device, device, DefaultSetupData(), pid);
        }

        /// <summary>
        /// Synchronized locks on this instance, so this method and the other synchronized methods
        /// never run at the same time for one device.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void DeviceDataCheck()
        {
            // Volumes are read back from the hardware into the profile data, the whole parameter
            // set is pushed, and a freshly loaded profile carrying this data is saved.
            DeviceGH300_T DeviceDataTest = ProfileLoad().device;
            LoadDeviceData(DeviceDataTest);
            ParameterToDevice(DeviceDataTest);
            var profileData = ProfileLoad();
            profileData.device = DeviceDataTest;
            ProfileSave(profileData, -1, false);
        }

        /// <summary>
        /// A failure stops the remaining reads, but the fields already assigned keep their new
        /// values and the method returns normally.
        /// </summary>
        private void LoadDeviceData(DeviceGH300_T device)
        {
            try
            {
                device.RenderInfo.LeftVolume = LoadRenderVolume(VolumeChannel.Left);
                device.RenderInfo.RightVolume = LoadRenderVolume(VolumeChannel.Right);
                device.RenderInfo.LeftVolumeScalar = LoadRenderVolumeScalar(VolumeChannel.Left);
                device.RenderInfo.RightVolumeScalar = LoadRenderVolumeScalar(VolumeChannel.Right);
                device.CaptureInfo.LeftVolume = LoadCaptureVolume(VolumeChannel.Left);
                device.CaptureInfo.RightVolume = LoadCaptureVolume(VolumeChannel.Right);
                device.CaptureInfo.LeftVolumeScalar = LoadCaptureVolumeScalar(VolumeChannel.Left);
                device.CaptureInfo.RightVolumeScalar = LoadCaptureVolumeScalar(VolumeChannel.Right);
            }
            catch (Exception ex)
            {
                ILoggerLib.CILogger.Logger?.LogError(CUSBDevice.LOG_TAG, $"Load Device Volume Data Error :{ex.Message}");
            }
        }

        /// <summary>
        /// Reads the per-channel value; if that throws, it falls back to the property's current
        /// float value without a channel.
        /// </summary>
        public float LoadRenderVolume(VolumeChannel channel)
        {
            var property = ObmeFenHelper.GetRenderProperty(VolumeControlProperty.volume);
            try
            {
                return property.ReadPropertyAndKeepProperty(channel).GetFloatValue();
            }
            catch (Exception)
            {
                return property.GetFloatValue();
            }
        }

        /// <summary>
        /// The float scalar is scaled to a whole-number percentage by truncation, so 0.456 becomes
        /// 45.
        /// </summary>
        public int LoadRenderVolumeScalar(VolumeChannel channel)
        {
            var property = ObmeFenHelper.GetRenderProperty(VolumeControlProperty.volumeScalar);
            try
            {
                return (int)(property.ReadPropertyAndKeepProperty(channel).GetFloatValue() * 100);
            }
            catch (Exception)
            {
                return (int)(property.GetFloatValue() * 100);
            }
        }

        public float LoadCaptureVolume(VolumeChannel channel)
        {
            var property = ObmeFenHelper.GetCaptureProperty(VolumeControlProperty.volume);
            try
            {
                return property.ReadPropertyAndKeepProperty(channel).GetFloatValue();
            }
            catch (Exception)
            {
                return property.GetFloatValue();
            }
        }

        public int LoadCaptureVolumeScalar(VolumeChannel channel)
        {
            var property = ObmeFenHelper.GetCaptureProperty(VolumeControlProperty.volumeScalar);
            try
            {
                return (int)(property.ReadPropertyAndKeepProperty(channel).GetFloatValue() * 100);
            }
            catch (Exception)
            {
                return (int)(property.GetFloatValue() * 100);
            }
        }

        /// <summary>
        /// Rewrites only the light effect, using the current DeviceData, and leaves the audio
        /// settings untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override JsonResult ParameterNvrToDeviceTemp()
        {
            return SetLightEffect(DeviceData.LightInfo);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public override JsonResult ParameterToDevice(object deviceData, int iFileIndex = 0)
        {
            try
            {
                // A deviceData of the wrong type throws InvalidCastException, which is caught
                // below and returned as err_code 9.
                DeviceGH300_T device = (DeviceGH300_T)deviceData;
                //設定播放
                device.RenderInfo.SetGH300AudiInfoToDevice();
                //設定錄音
                device.CaptureInfo.SetGH300AudiInfoToDevice();
                //設設定燈
                var tmp = SetLightEffect(device.LightInfo);
                // A light-effect error is returned as is.
                if (tmp.err_code > 0)
                {
                    return tmp;
                }
                var profileData = ProfileLoad(iFileIndex);
                profileData.device = device;
                return tmp;
            }
            catch (Exception e)
            {
                ILoggerLib.CILogger.Logger?.LogError(CUSBDevice.LOG_TAG, $"ParameterToDevice :{e.Message}");
                return new JsonResult { err_code = 9, err_msg = e.ToString() };
            }
        }

        /// <summary>
        /// Rebuilds the default profile for the current file index but keeps the current capture
        /// volumes and the profile file name. It then runs the setup, saves, and pushes the result
        /// to the device, so render volumes and all other settings go back to their defaults.
        /// </summary>
        public override JsonResult Reset()
        {
            var old_name = Profile.file_name;
            ProfileInfo<DeviceGH300_T> profileInfo = DefaultProfile(CurDevInFile);
            profileInfo.device.CaptureInfo.LeftVolume = DeviceData.CaptureInfo.LeftVolume;
            profileInfo.device.CaptureInfo.LeftVolumeScalar = DeviceData.CaptureInfo.LeftVolumeScalar;
            profileInfo.device.CaptureInfo.RightVolume = DeviceData.CaptureInfo.RightVolume;
            profileInfo.device.CaptureInfo.RightVolumeScalar = DeviceData.CaptureInfo.RightVolumeScalar;
            
            Profile = profileInfo;
            Profile.file_name = old_name;
            SetupDataRun();
            ProfileSave(false);
            return ParameterToDevice(Profile.device);
        }
    }
}
