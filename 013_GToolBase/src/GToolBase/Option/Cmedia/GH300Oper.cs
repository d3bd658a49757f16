/*
 * Drives a GH300 headset's audio and lighting settings for callers that reach it through the
 * shared instance kept per Device_E. Most audio handlers write the requested value to the hardware
 * through ObmeFenHelper and GH300Helper. They copy the value into the cached DeviceData only when
 * that write succeeds, then return the cache wrapped in a JsonResult. Playback (render) and
 * monitor (capture) volume can be set in decibels or as a 0–100 scalar; after one form is written,
 * the other is reloaded, and a lock flag makes a change to one channel shift both. Lighting
 * handlers edit DeviceData.LightInfo first and then push it with ParameterNvrToDeviceTemp.
 */
using GtoolBase.GTool.Dev;
using GToolBase.Option.Common.Profile;
using ObmeFen;
using ObmeFen.PropertiesData;
using GTool.Core;
using GTool.Core.Entity;
using GTool.Core.Option.Common.Dev;
using Gtool.Entity.Headset.GH300;
using GtoolBase.DevUSBEvent;
using GToolBase.Entity;
using GToolBase.Entity.Common.Light;
using GToolBase.Entity.Common.Profile;
using Zenas.ClassLib;
using ILoggerLib;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GToolBase.Option.Cmedia
{
    /// <summary>
    /// The explicit IEqument members below each forward to the inherited method of the same name.
    /// An unqualified call inside an explicit interface member cannot reach that member itself, so
    /// none of them recurse.
    /// </summary>
    public class GH300Oper : CDeviceGH300, IEqument, IHedSet, IDTS, IDisPlay
    {
        /// <summary>
        /// 音量联动
        /// </summary>
        public const string VolumeLock = "Lock";
        /// <summary>
        /// 总音量
        /// </summary>
        public const string MasterVolume = "Master";

        /// <summary>
        /// Holds one operator per device value. Entries are added by Equipment and nothing in this
        /// class removes them, so every caller that goes through Equipment shares one instance and
        /// its cached state.
        /// </summary>
        public static Dictionary<Device_E, GH300Oper> _Equipment = new Dictionary<Device_E, GH300Oper>();

        /// <summary>
        /// Only passes the device to the base constructor; callers normally use Equipment so they
        /// share the cached instance instead of making a second one for the same device.
        /// </summary>
        public GH300Oper(Device_E device) : base(device)
        {

        }

        /// <summary>
        /// Creates and stores the instance on the first request for a device. Later calls with the
        /// same value return that same object, so state set by one caller is seen by all.
        /// </summary>
        public static GH300Oper Equipment(Device_E device)
        {
            if (!_Equipment.ContainsKey(device))
            {
                _Equipment.Add(device, new GH300Oper(device));
            }
            return _Equipment[device];
        }


        Device_E IEqument.GetDevice()
        {
            return GetDevice();
        }

        object IEqument.ProfileData()
        {
            return ProfileData();
        }

        void IEqument.USBIni()
        {
            USBIni();
        }

        void IEqument.ParameterToDevice()
        {
            ParameterToDevice();
        }

        void IEqument.SethIDD_ATTRIBUTES_VersionNumber()
        {
            SethIDD_ATTRIBUTES_VersionNumber();
        }

        string IEqument.ProtileName()
        {
            return ProtileName();
        }

        int IEqument.GetCurDevInFile()
        {
            return GetCurDevInFile();
        }

        void IEqument.SoftProfileSave()
        {
            SoftProfileSave();
        }

        SoftProfileAssInfo IEqument.SoftProfileCancel()
        {
            return SoftProfileCancel();
        }

        JsonResult IEqument.GetProfileList()
        {
            return GetProfileList();
        }

        void IEqument.DiscoverFile(string file_name, string discover_name)
        {
            DiscoverFile(file_name, discover_name);
        }

        void IEqument.ProfileSave(bool reName)
        {
            ProfileSave(reName);
        }

        /// <summary>
        /// Runs the hardware initialisation only while the device is not yet marked accessible.
        /// Once DeviceInit has returned true the flag stays set and later calls skip it. The
        /// outcome goes back as a bool in Tag.
        /// </summary>
        public override JsonResult CheckDeviceAccessible()
        {
            if (!this.DeviceAccessible)
            {
                DeviceAccessible = ObmeFenHelper.DeviceInit();
            }

            return new JsonResult() { Tag = this.DeviceAccessible };
        }

        #region 属性操作

        /// <summary>
        /// Starts from the base attributes. When the device was not marked accessible but
        /// DeviceInit succeeds now, the version number on the returned HiddAttributesInfo is
        /// replaced with a fixed string. This method leaves DeviceAccessible itself unchanged.
        /// </summary>
        public override JsonResult GetHIDD_ATTRIBUTES()
        {
            var result = base.GetHIDD_ATTRIBUTES();

            if (!this.DeviceAccessible && ObmeFenHelper.DeviceInit())
            {
                // The 'as' cast gives null when Tag holds another type, and the result is then
                // returned untouched.
                var hiddParam = result.Tag as HiddAttributesInfo;
                if (hiddParam != null)
                    hiddParam.VersionNumber = "0.0.0.1";
            }
            return result;
        }

        /// <summary>
        /// Returns the louder of the two decibel values (right on a tie, where both are equal).
        /// SetMasterVolume measures its offset from this value.
        /// </summary>
        public float GetMaxVolume(GH300AudioInfoBase audioInfo) => audioInfo.LeftVolume > audioInfo.RightVolume ? audioInfo.LeftVolume : audioInfo.RightVolume;

        /// <summary>
        /// Returns the larger of the two scalars. SetMasterVolumeScalar measures its offset from
        /// this value.
        /// </summary>
        public int GetMaxVolumeScalar(GH300AudioInfoBase audioInfo) => audioInfo.LeftVolumeScalar > audioInfo.RightVolumeScalar ? audioInfo.LeftVolumeScalar : audioInfo.RightVolumeScalar;

        /// <summary>
        /// Clamps a scalar volume to 0–100, the range that the scalar setters divide by 100 before
        /// writing. Example: 130 becomes 100, -5 becomes 0, and 42 is unchanged.
        /// </summary>
        public int GetValidVolumeScalarValue(int setValue)
        {
            if (0 > setValue)
            { setValue = 0; }
            else if (100 < setValue)
            { setValue = 100; }
            return setValue;
        }

        /// <summary>
        /// Clamps a playback decibel level to -45..0 when the lock path shifts channel values.
        /// Example: -50 becomes -45 and 3 becomes 0.
        /// </summary>
        public float GetValidRenderVolumeValue(float setValue)
        {
            if (-45f > setValue)
            { setValue = -45f; }
            else if (0f < setValue)
            { setValue = 0f; }
            return setValue;
        }

        /// <summary>
        /// Clamps a monitor decibel level to 0..30, a positive range unlike the playback one.
        /// Example: 35 becomes 30.
        /// </summary>
        public float GetValidCaptureVolumeValue(float setValue)
        {
            if (0f > setValue)
            { setValue = 0f; }
            else if (30f < setValue)
            { setValue = 30f; }
            return setValue;
        }

        #endregion 属性操作

        #region 设备声道

        /// <summary>
        /// Routes a playback decibel change by channel name. The string "Lock" is treated as the
        /// master channel. Left and Right go to the single-channel setter unless the render lock
        /// flag is set, in which case both channels move together. Any other parsed channel returns
        /// the current render data without writing.
        /// </summary>
        public override JsonResult VolumeChanged(float iValue, string channel = MasterVolume)
        {

            var volumeChannel = channel.Parse<VolumeChannel>();
            if (VolumeLock.Equals(channel))
                volumeChannel = VolumeChannel.Master;

            switch (volumeChannel)
            {
                case VolumeChannel.Master:
                    return SetMasterVolume(iValue);
                case VolumeChannel.Left:
                    if (!DeviceData.RenderInfo.VolumeLock)
                        return SetLeftVolume(iValue);
                    else
                        return SetLockVolume(iValue, VolumeChannel.Left);
                case VolumeChannel.Right:
                    if (!DeviceData.RenderInfo.VolumeLock)
                        return SetRightVolume(iValue);
                    else
                        return SetLockVolume(iValue, VolumeChannel.Right);
                default:
                    return GetRenderData();
            }
        }

        /// <summary>
        /// Keeps the gap between the channels while the lock is on. realValue is the old level
        /// minus the new one for the touched channel, and both channels are shifted by it and
        /// clamped. Example: left -10, right -20, left set to -5 gives realValue -5, so left
        /// becomes -5 and right -15. A shifted value that hits a limit is clamped, so the gap can
        /// shrink. A channel other than Left or Right leaves realValue at 0, so each setter sees
        /// its current value.
        /// </summary>
        public JsonResult SetLockVolume(float value, VolumeChannel channel)
        {
            float realValue = 0;
            if (VolumeChannel.Left.Equals(channel))
                realValue = DeviceData.RenderInfo.LeftVolume - value;
            else if (VolumeChannel.Right.Equals(channel))
                realValue = DeviceData.RenderInfo.RightVolume - value;

            // Left is written before right. The setters' own results are discarded, and the final
            // render data is returned below.
            SetLeftVolume(GetValidRenderVolumeValue(DeviceData.RenderInfo.LeftVolume - realValue));
            SetRightVolume(GetValidRenderVolumeValue(DeviceData.RenderInfo.RightVolume - realValue));

            return GetRenderData();
        }

        /// <summary>
        /// Writes the requested level to the master channel and shifts both cached channel levels
        /// by the same amount instead of reading them back. realValue is measured from the louder
        /// channel. Example: left -10, right -4, value -2 gives realValue 2, so left becomes -8 and
        /// right -2. A request equal to the louder channel gives realValue 0 and skips the write.
        /// </summary>
        public JsonResult SetMasterVolume(float value)
        {
            float maxValue = GetMaxVolume(DeviceData.RenderInfo);
            float realValue = value - maxValue;


            var property = ObmeFenHelper.GetRenderProperty(VolumeControlProperty.VolumeDB);

            if (realValue != 0 && GH300Helper.TryWriteProperty(property, value, VolumeChannel.Master, true))
            {
                // The cached levels are adjusted and clamped only after the device write
                // succeeded. The scalars are then reloaded through LoadRenderVolumeScalar so both
                // forms stay in step.
                DeviceData.RenderInfo.LeftVolume += realValue;
                DeviceData.RenderInfo.LeftVolume = GetValidRenderVolumeValue(DeviceData.RenderInfo.LeftVolume);

                DeviceData.RenderInfo.RightVolume += realValue;
                DeviceData.RenderInfo.RightVolume = GetValidRenderVolumeValue(DeviceData.RenderInfo.RightVolume); ;
                DeviceData.RenderInfo.LeftVolumeScalar = LoadRenderVolumeScalar(VolumeChannel.Left);
                DeviceData.RenderInfo.RightVolumeScalar = LoadRenderVolumeScalar(VolumeChannel.Right);
            }

            return GetRenderData();
        }

        /// <summary>
        /// Writes the left decibel level only when it differs from the cache. On success the cache
        /// takes the new level and the left scalar is reloaded. A skipped or failed write leaves
        /// the cache alone, and the render data is returned either way.
        /// </summary>
        public JsonResult SetLeftVolume(float value)
        {
            var property = ObmeFenHelper.GetRenderProperty(VolumeControlProperty.VolumeDB);

            if (DeviceData.RenderInfo.LeftVolume != value && GH300Helper.TryWriteProperty(property, value, VolumeChannel.Left, true))
            {
                DeviceData.RenderInfo.LeftVolume = value;
                DeviceData.RenderInfo.LeftVolumeScalar = LoadRenderVolumeScalar(VolumeChannel.Left);
            }
            return GetRenderData();
        }

        /// <summary>
        /// Right-channel counterpart of SetLeftVolume, with the same skip-if-equal check and reload
        /// of the scalar on success.
        /// </summary>
        public JsonResult SetRightVolume(float value)
        {
            var property = ObmeFenHelper.GetRenderProperty(VolumeControlProperty.VolumeDB);

            if (DeviceData.RenderInfo.RightVolume != value && GH300Helper.TryWriteProperty(property, value, VolumeChannel.Right, true))
            {
                DeviceData.RenderInfo.RightVolume = value;
                DeviceData.RenderInfo.RightVolumeScalar = LoadRenderVolumeScalar(VolumeChannel.Right);
            }
            return GetRenderData();
        }

        /// <summary>
        /// Scalar counterpart of VolumeChanged. Unlike VolumeChanged, the "Lock" string is not
        /// mapped to master here, so routing depends only on what Parse returns.
        /// </summary>
        public override JsonResult VolumeScalarChanged(int iValue, string channel)
        {
            var volumeChannel = channel.Parse<VolumeChannel>();
            switch (volumeChannel)
            {
                case VolumeChannel.Master:
                    return SetMasterVolumeScalar(iValue);
                case VolumeChannel.Left:
                    if (!DeviceData.RenderInfo.VolumeLock)
                        return SetLeftVolumeScalar(iValue);
                    else
                        return SetLockVolumeScalar(iValue, VolumeChannel.Left);
                case VolumeChannel.Right:
                    if (!DeviceData.RenderInfo.VolumeLock)
                        return SetRightVolumeScalar(iValue);
                    else
                        return SetLockVolumeScalar(iValue, VolumeChannel.Right);
                default:
                    return GetRenderData();
            }
        }

        /// <summary>
        /// Uses the same offset logic as SetLockVolume on the 0–100 scale. Example: left 40, right
        /// 60, right set to 70 gives realValue -10, so left becomes 50 and right 70. Setting right
        /// to 105 instead would also give left 50, but right is clamped to 100.
        /// </summary>
        public JsonResult SetLockVolumeScalar(int value, VolumeChannel channel)
        {
            int realValue = 0;
            if (VolumeChannel.Left.Equals(channel))
                realValue = DeviceData.RenderInfo.LeftVolumeScalar - value;
            else if (VolumeChannel.Right.Equals(channel))
                realValue = DeviceData.RenderInfo.RightVolumeScalar - value;

            SetLeftVolumeScalar(GetValidVolumeScalarValue(DeviceData.RenderInfo.LeftVolumeScalar - realValue));
            SetRightVolumeScalar(GetValidVolumeScalarValue(DeviceData.RenderInfo.RightVolumeScalar - realValue));

            return GetRenderData();
        }

        /// <summary>
        /// Sends value/100 to the master channel, then shifts both cached scalars by the difference
        /// from the larger one. It calls ValidateValues on the render info before reloading the
        /// decibel levels. Example: left 30, right 50, value 70 gives realValue 20, so left becomes
        /// 50 and right 70, and the device receives 0.7.
        /// </summary>
        public JsonResult SetMasterVolumeScalar(int value)
        {
            int maxValue = GetMaxVolumeScalar(DeviceData.RenderInfo);

            int realValue = value - maxValue;

            var property = ObmeFenHelper.GetRenderProperty(VolumeControlProperty.VolumeScalar);
            // Dividing by the float literal 100f keeps the fraction; integer division would turn
            // every value below 100 into 0.
            if (realValue != 0 && GH300Helper.TryWriteProperty(property, value / 100f, VolumeChannel.Master, true))
            {
                DeviceData.RenderInfo.LeftVolumeScalar += realValue;
                DeviceData.RenderInfo.RightVolumeScalar += realValue;
                DeviceData.RenderInfo.ValidateValues();
                DeviceData.RenderInfo.LeftVolume = LoadRenderVolume(VolumeChannel.Left);
                DeviceData.RenderInfo.RightVolume = LoadRenderVolume(VolumeChannel.Right);
            }
            return GetRenderData();
        }

        /// <summary>
        /// On success the scalar is cached and the left decibel level is reloaded with
        /// LoadRenderVolume, so the dB value follows the new scalar.
        /// </summary>
        public JsonResult SetLeftVolumeScalar(int value)
        {
            var property = ObmeFenHelper.GetRenderProperty(VolumeControlProperty.VolumeScalar);
            if (DeviceData.RenderInfo.LeftVolumeScalar != value && GH300Helper.TryWriteProperty(property, value / 100f, VolumeChannel.Left, true))
            {
                DeviceData.RenderInfo.LeftVolumeScalar = value;
                DeviceData.RenderInfo.LeftVolume = LoadRenderVolume(VolumeChannel.Left);
            }
            return GetRenderData();
        }

        /// <summary>
        /// Right-channel counterpart of SetLeftVolumeScalar.
        /// </summary>
        public JsonResult SetRightVolumeScalar(int value)
        {
            var property = ObmeFenHelper.GetRenderProperty(VolumeControlProperty.VolumeScalar);
            if (DeviceData.RenderInfo.RightVolumeScalar != value && GH300Helper.TryWriteProperty(property, value / 100f, VolumeChannel.Right, true))
            {
                DeviceData.RenderInfo.RightVolumeScalar = value;
                DeviceData.RenderInfo.RightVolume = LoadRenderVolume(VolumeChannel.Right);
            }
            return GetRenderData();
        }

        #endregion 设备声道

        #region 监听声道

        /// <summary>
        /// Capture counterpart of VolumeChanged, with no master case. Only Left and Right write,
        /// and they follow the capture lock flag. Any other channel returns the capture data
        /// unchanged.
        /// </summary>
        public override JsonResult MonitorVolumeChanged(float iValue, string channel)
        {
            switch (channel.Parse<VolumeChannel>())
            {
                case VolumeChannel.Left:
                    if (!DeviceData.CaptureInfo.VolumeLock)
                        return SetCaptureLeftVolume(iValue);
                    else
                        return SetCaptureLockVolume(iValue, VolumeChannel.Left);
                case VolumeChannel.Right:
                    if (!DeviceData.CaptureInfo.VolumeLock)
                        return SetCaptureRightVolume(iValue);
                    else
                        return SetCaptureLockVolume(iValue, VolumeChannel.Right);
                default:
                    return GetCaptureData();
            }
        }

        /// <summary>
        /// Shifts both monitor channels by the offset of the touched one, clamped to 0..30.
        /// Example: left 10, right 20, left set to 15 gives realValue -5, so right becomes 25.
        /// Setting left to 25 instead would push right to 35, which is clamped to 30.
        /// </summary>
        public JsonResult SetCaptureLockVolume(float value, VolumeChannel channel)
        {
            float realValue = 0;
            if (VolumeChannel.Left.Equals(channel))
                realValue = DeviceData.CaptureInfo.LeftVolume - value;
            else if (VolumeChannel.Right.Equals(channel))
                realValue = DeviceData.CaptureInfo.RightVolume - value;

            SetCaptureLeftVolume(GetValidCaptureVolumeValue(DeviceData.CaptureInfo.LeftVolume - realValue));
            SetCaptureRightVolume(GetValidCaptureVolumeValue(DeviceData.CaptureInfo.RightVolume - realValue));

            return GetCaptureData();
        }

        /// <summary>
        /// Writes through the capture VolumeDB property, caching the level and reloading the scalar
        /// only when the write succeeds.
        /// </summary>
        public JsonResult SetCaptureLeftVolume(float value)
        {
            var property = ObmeFenHelper.GetCaptureProperty(VolumeControlProperty.VolumeDB);

            if (DeviceData.CaptureInfo.LeftVolume != value && GH300Helper.TryWriteProperty(property, value, VolumeChannel.Left, true))
            {
                DeviceData.CaptureInfo.LeftVolume = value;
                DeviceData.CaptureInfo.LeftVolumeScalar = LoadCaptureVolumeScalar(VolumeChannel.Left);
            }
            return GetCaptureData();
        }

        public JsonResult SetCaptureRightVolume(float value)
        {
            var property = ObmeFenHelper.GetCaptureProperty(VolumeControlProperty.VolumeDB);

            if (DeviceData.CaptureInfo.RightVolume != value && GH300Helper.TryWriteProperty(property, value, VolumeChannel.Right, true))
            {
                DeviceData.CaptureInfo.RightVolume = value;
                DeviceData.CaptureInfo.RightVolumeScalar = LoadCaptureVolumeScalar(VolumeChannel.Right);
            }
            return GetCaptureData();
        }

        /// <summary>
        /// Scalar counterpart of MonitorVolumeChanged(float, …). Left and Right follow the capture
        /// lock flag, and any other channel returns the capture data.
        /// </summary>
        public override JsonResult MonitorVolumeScalarChanged(int iValue, string channel)
        {
            switch (channel.Parse<VolumeChannel>())
            {
                case VolumeChannel.Left:
                    if (!DeviceData.CaptureInfo.VolumeLock)
                        return SetCaptureLeftVolumeScalar(iValue);
                    else
                        return SetCaptureLockVolumeScalar(iValue, VolumeChannel.Left);
                case VolumeChannel.Right:
                    if (!DeviceData.CaptureInfo.VolumeLock)
                        return SetCaptureRightVolumeScalar(iValue);
                    else
                        return SetCaptureLockVolumeScalar(iValue, VolumeChannel.Right);
                default:
                    return GetCaptureData();
            }
        }

        /// <summary>
        /// Applies the lock offset to both capture scalars and clamps them to 0–100. Example: left
        /// 20, right 30, right set to 50 gives realValue -20, so left becomes 40.
        /// </summary>
        public JsonResult SetCaptureLockVolumeScalar(int value, VolumeChannel channel)
        {
            int realValue = 0;
            if (VolumeChannel.Left.Equals(channel))
                realValue = DeviceData.CaptureInfo.LeftVolumeScalar - value;
            else if (VolumeChannel.Right.Equals(channel))
                realValue = DeviceData.CaptureInfo.RightVolumeScalar - value;

            SetCaptureLeftVolumeScalar(GetValidVolumeScalarValue(DeviceData.CaptureInfo.LeftVolumeScalar - realValue));
            SetCaptureRightVolumeScalar(GetValidVolumeScalarValue(DeviceData.CaptureInfo.RightVolumeScalar - realValue));

            return GetCaptureData();
        }

        /// <summary>
        /// Writes value/100 to the capture VolumeScalar property found through GetCaptureProperty.
        /// On success the scalar is cached and the decibel level is reloaded.
        /// </summary>
        public JsonResult SetCaptureLeftVolumeScalar(int value)
        {
            var property = ObmeFenHelper.GetCaptureProperty(VolumeControlProperty.VolumeScalar);

            if (DeviceData.CaptureInfo.LeftVolumeScalar != value && GH300Helper.TryWriteProperty(property, value / 100f, VolumeChannel.Left, true))
            {
                DeviceData.CaptureInfo.LeftVolumeScalar = value;
                DeviceData.CaptureInfo.LeftVolume = LoadCaptureVolume(VolumeChannel.Left);
            }
            return GetCaptureData();
        }

        /// <summary>
        /// Right-channel counterpart of SetCaptureLeftVolumeScalar.
        /// </summary>
        public JsonResult SetCaptureRightVolumeScalar(int value)
        {
            var property = ObmeFenHelper.GetCaptureProperty(VolumeControlProperty.VolumeScalar);

            if (DeviceData.CaptureInfo.RightVolumeScalar != value && GH300Helper.TryWriteProperty(property, value / 100f, VolumeChannel.Right, true))
            {
                DeviceData.CaptureInfo.RightVolumeScalar = value;
                DeviceData.CaptureInfo.RightVolume = LoadCaptureVolume(VolumeChannel.Right);
            }
            return GetCaptureData();
        }

        #endregion 监听声道

        #region 播放

        /// <summary>
        /// Returns the cached render info object in Tag rather than a fresh read from the device,
        /// so it shows whatever the cache holds at that moment.
        /// </summary>
        public override JsonResult GetRenderData()
        {
            return new JsonResult() { Tag = DeviceData.RenderInfo };
        }

        /// <summary>
        /// Turns each render feature reported by ObmeFenHelper into its string name.
        /// </summary>
        public override JsonResult GetSupportFeatures()
        {
            return new JsonResult() { Tag = ObmeFenHelper.GetRenderSupportFeature(false).Select(e => e.ToString()) };
        }

        /// <summary>
        /// Updates the cached mute flag only when the render Mute property was written. The render
        /// data is returned in both cases.
        /// </summary>
        public override JsonResult MuteChanged(bool featureState)
        {
            if (this.FindAndTrySetRenderProperty(VolumeControlProperty.Mute, featureState))
            {
                DeviceData.RenderInfo.Mute = featureState;

                var result = new JsonResult();
                if (result.err_code > 0)
                    return result;
            }

            return GetRenderData();
        }

        #region 虚拟低音

        /// <summary>
        /// Caches the virtual-bass switch only after the Enabled property write succeeds. The mode,
        /// level and cut-off handlers below check this cached flag.
        /// </summary>
        public override JsonResult VirtualBassChanged(bool featureState)
        {
            if (this.FindAndTrySetRenderProperty(VirtualBassProperty.Enabled, featureState))
            {
                DeviceData.RenderInfo.VirtualBass = featureState;

                var result = new JsonResult();
                if (result.err_code > 0)
                    return result;
            }

            return GetRenderData();
        }

        /// <summary>
        /// Mode, level and cut-off changes are written only while the cached VirtualBass flag is
        /// on; with it off, the request is dropped. The parsed enum value reaches the device, while
        /// the cache keeps the caller's string.
        /// </summary>
        public override JsonResult VirtualBassModeChanged(String virtualBassMode)
        {
            var virtualBassValue = virtualBassMode.Parse<VirtualBassMode>();
            if (DeviceData.RenderInfo.VirtualBass && this.FindAndTrySetRenderProperty(VirtualBassProperty.Mode, virtualBassValue))
            {
                DeviceData.RenderInfo.VirtualBassMode = virtualBassMode;
            }

            return GetRenderData();
        }

        /// <summary>
        /// Gated on the cached VirtualBass flag like the mode change; the level is cached exactly
        /// as given.
        /// </summary>
        public override JsonResult VirtualBassLevelChanged(uint virtualBassLevel)
        {
            if (DeviceData.RenderInfo.VirtualBass && this.FindAndTrySetRenderProperty(VirtualBassProperty.Level, virtualBassLevel))
            {
                DeviceData.RenderInfo.VirtualBassLevel = virtualBassLevel;
            }

            return GetRenderData();
        }

        /// <summary>
        /// Same gate as the other virtual-bass settings; the frequency is cached only after the
        /// write succeeds.
        /// </summary>
        public override JsonResult VirtualBassCutOffFrequencyChanged(uint virtualBassCutOffFrequency)
        {
            if (DeviceData.RenderInfo.VirtualBass && this.FindAndTrySetRenderProperty(VirtualBassProperty.frequency, virtualBassCutOffFrequency))
            {
                DeviceData.RenderInfo.VirtualBassCutOffFrequency = virtualBassCutOffFrequency;
            }

            return GetRenderData();
        }

        #endregion 虚拟低音

        #region 语音增强

        /// <summary>
        /// Caches the voice-clarity switch only after its Enabled property write succeeds. The
        /// level handlers below check this flag.
        /// </summary>
        public override JsonResult VoiceClarityChanged(bool featureState)
        {
            if (this.FindAndTrySetRenderProperty(VoiceClarityProperty.Enabled, featureState))
            {
                DeviceData.RenderInfo.VoiceClarity = featureState;
            }

            return GetRenderData();
        }

        /// <summary>
        /// Written only while the cached VoiceClarity flag is on, in the same way as the
        /// virtual-bass settings.
        /// </summary>
        public override JsonResult VoiceClarityLevelChanged(uint voiceClarityLevel)
        {
            if (DeviceData.RenderInfo.VoiceClarity && this.FindAndTrySetRenderProperty(VoiceClarityProperty.DeEsserLevel, voiceClarityLevel))
            {
                DeviceData.RenderInfo.VoiceClarityLevel = voiceClarityLevel;
            }

            return GetRenderData();
        }

        /// <summary>
        /// Same VoiceClarity gate; the noise-suppression level is cached only on a successful
        /// write.
        /// </summary>
        public override JsonResult VoiceClarityNoiseSuppressionLevelChanged(uint noiseSuppressionLevel)
        {
            if (DeviceData.RenderInfo.VoiceClarity && this.FindAndTrySetRenderProperty(VoiceClarityProperty.NoiseSuppressionLevel, noiseSuppressionLevel))
            {
                DeviceData.RenderInfo.VoiceClarityNoiseSuppressionLevel = noiseSuppressionLevel;
            }

            return GetRenderData();
        }

        #endregion 语音增强

        #region 虚拟 5.1/7.1

        /// <summary>
        /// Uses ObmeFenHelper.SetVirtualSurroundState rather than a property write, and returns at
        /// once when the state already matches. The cache is set only after that call returns
        /// without throwing. Any exception is swallowed and the old state is reported.
        /// </summary>
        public override JsonResult VirtualSurroundChanged(bool featureState)
        {
            if (DeviceData.RenderInfo.VirtualSurround.Equals(featureState)) return GetRenderData();
            try
            {
                ObmeFenHelper.SetVirtualSurroundState(featureState);
                DeviceData.RenderInfo.VirtualSurround = featureState;
                return GetRenderData();
            }
            catch (Exception)
            {
                return GetRenderData();
            }
        }

        /// <summary>
        /// Requires surround to be on, the mode to differ from the cache, and the string to name a
        /// VirtualSurroundMode member; otherwise nothing is sent. The helper receives the enum's
        /// integer value.
        /// </summary>
        public override JsonResult VirtualSurroundModeChanged(string virtualSurroundMode)
        {
            if (!DeviceData.RenderInfo.VirtualSurround || DeviceData.RenderInfo.VirtualSurroundMode.Equals(virtualSurroundMode) || !GH300Helper.IsDefined<VirtualSurroundMode>(virtualSurroundMode))
                return GetRenderData();
            try
            {
                ObmeFenHelper.SetVirtualSurroundMode((int)virtualSurroundMode.Parse<VirtualSurroundMode>());
                DeviceData.RenderInfo.VirtualSurroundMode = virtualSurroundMode;
                return GetRenderData();
            }
            catch (Exception)
            {
                return GetRenderData();
            }
        }

        /// <summary>
        /// Same pattern as the mode change, but without requiring surround to be on, so the room
        /// can change while surround is off.
        /// </summary>
        public override JsonResult VirtualSurroundRoomChanged(string virtualSurroundRoom)
        {
            if (DeviceData.RenderInfo.VirtualSurroundRoom.Equals(virtualSurroundRoom) || !GH300Helper.IsDefined<VirtualSurroundRoom>(virtualSurroundRoom))
                return GetRenderData();
            try
            {
                ObmeFenHelper.SetVirtualSurroundRoom((int)virtualSurroundRoom.Parse<VirtualSurroundRoom>());
                DeviceData.RenderInfo.VirtualSurroundRoom = virtualSurroundRoom;
                return GetRenderData();
            }
            catch (Exception)
            {
                return GetRenderData();
            }
        }

        #endregion 虚拟 5.1/7.1

        /// <summary>
        /// Rejects a rate that equals the cached one or is not a DevSampleRate name before parsing,
        /// so Parse only sees defined names. The cached string changes only when the property write
        /// succeeds.
        /// </summary>
        public override JsonResult RenderSampleRateChanged(string sampleRate)
        {
            if (DeviceData.RenderInfo.SampleRate.Equals(sampleRate) || !GH300Helper.IsDefined<DevSampleRate>(sampleRate))
                return GetRenderData();

            if (this.FindAndTrySetRenderProperty(DeviceFormatProperty.SampleRate, sampleRate.Parse<DevSampleRate>()))
            {
                DeviceData.RenderInfo.SampleRate = sampleRate;

                var result = new JsonResult();
                if (result.err_code > 0)
                    return result;
            }

            return GetRenderData();
        }

        /// <summary>
        /// Same checks as the sample-rate handler, against DevBitDepth names.
        /// </summary>
        public override JsonResult RenderBitDepthChanged(string bitDepth)
        {
            if (DeviceData.RenderInfo.BitDepth.Equals(bitDepth) || !GH300Helper.IsDefined<DevBitDepth>(bitDepth))
                return GetRenderData();

            if (this.FindAndTrySetRenderProperty(DeviceFormatProperty.BitDepth, bitDepth.Parse<DevBitDepth>()))
            {
                DeviceData.RenderInfo.BitDepth = bitDepth;

                var result = new JsonResult();
                if (result.err_code > 0)
                    return result;
            }

            return GetRenderData();
        }

        /// <summary>
        /// Plays a test sound on the named channel. Any exception is logged under the CUSBDevice
        /// tag and swallowed. An empty result is returned whether or not playback worked.
        /// </summary>
        public override JsonResult PlayTestAudio(string channel)
        {
            try
            {
                AudioHandler.PlayTestAudio(channel.Parse<VolumeChannel>());
            }
            catch (Exception e)
            {
                CILogger.Logger?.LogError(CUSBDevice.LOG_TAG, e.ToString());
            }
            return new JsonResult() { };
        }

        #endregion 播放


        /// <summary>
        /// Sets the cached render lock flag before the base call runs. The lock routing in
        /// VolumeChanged and VolumeScalarChanged reads this cached flag.
        /// </summary>
        public override JsonResult SetRenderVolumeLock(bool isVolumeLock)
        {
            DeviceData.RenderInfo.VolumeLock = isVolumeLock;
            return base.SetRenderVolumeLock(isVolumeLock);
        }

        #region try set device

        /// <summary>
        /// Each of these helpers looks up the property by its enum id on the render or capture
        /// side, then tries the write. The returned bool is what the handlers in this class use to
        /// decide whether to update the cache.
        /// </summary>
        public bool FindAndTrySetRenderProperty<T>(Enum propertyId, T value, bool isForce = false)
        {
            var property = ObmeFenHelper.GetRenderProperty(propertyId);
            return GH300Helper.TryWriteProperty(property, value, isForce);
        }

        /// <summary>
        /// The extra value is handed on to TryWriteProperty; MonitorVolumeChanged(int, …) uses it
        /// to pass the channel.
        /// </summary>
        public bool FindAndTrySetRenderProperty<T, K>(Enum propertyId, T value, K extraValue, bool isForce = false)
        {
            var property = ObmeFenHelper.GetRenderProperty(propertyId);
            return GH300Helper.TryWriteProperty(property, value, extraValue, isForce);
        }

        public bool FindAndTrySetCaptureProperty<T>(Enum propertyId, T value, bool isForce = false)
        {
            var property = ObmeFenHelper.GetCaptureProperty(propertyId);
            return GH300Helper.TryWriteProperty(property, value, isForce);
        }

        public bool FindAndTrySetCaptureProperty<T, K>(Enum propertyId, T value, K extraValue, bool isForce = false)
        {
            var property = ObmeFenHelper.GetCaptureProperty(propertyId);
            return GH300Helper.TryWriteProperty(property, value, extraValue, isForce);
        }

        #endregion try set device

        #region 录音

        /// <summary>
        /// Sets the cached capture lock flag before the base call, which the capture routing
        /// methods read.
        /// </summary>
        public override JsonResult SetCaptureVolumeLock(bool isVolumeLock)
        {
            DeviceData.CaptureInfo.VolumeLock = isVolumeLock;
            return base.SetCaptureVolumeLock(isVolumeLock);
        }

        /// <summary>
        /// Returns the cached capture info object in Tag, without reading the device.
        /// </summary>
        public override JsonResult GetCaptureData()
        {
            return new JsonResult() { Tag = DeviceData.CaptureInfo };
        }

        /// <summary>
        /// 监听音量左右声道音量改变
        /// </summary>
        /// <param name="iValue"></param>
        /// <param name="channel"></param>
        /// <returns></returns>
        public JsonResult MonitorVolumeChanged(int iValue, string channel)
        {
            // This overload is declared in this class, so a call through a GH300Oper reference
            // with an int argument binds here rather than to the float override. For "Lock",
            // iValue is a relative step added to both monitor decibel levels. ValidateValues is
            // then called, and the whole DeviceData is pushed with ParameterToDevice. Example:
            // left 10, right 12, iValue 3 gives 13 and 15 before validation.
            if (VolumeLock.Equals(channel))
            {
                DeviceData.CaptureInfo.LeftVolume += iValue;
                DeviceData.CaptureInfo.RightVolume += iValue;
                DeviceData.CaptureInfo.ValidateValues();
                var result = ParameterToDevice(DeviceData);

                if (result.err_code > 0)
                    return result;
                return GetCaptureData();
            }

            // For Left and Right, iValue is a 0–100 scalar despite the method's name. It is
            // divided by 100 and written per channel, the decibel level is reloaded, and the full
            // DeviceData is pushed as well. Any other channel skips the write.
            var volumeChannel = channel.Parse<VolumeChannel>();
            switch (volumeChannel)
            {
                case VolumeChannel.Left:
                    if (DeviceData.CaptureInfo.LeftVolumeScalar != iValue && this.FindAndTrySetCaptureProperty(MonitorVolumeControlProperty.VolumeScalar, iValue / 100f, volumeChannel, true))
                    {
                        DeviceData.CaptureInfo.LeftVolumeScalar = iValue;
                        DeviceData.CaptureInfo.LeftVolume = LoadCaptureVolume(VolumeChannel.Left);
                        var result = ParameterToDevice(DeviceData);

                        // A positive err_code from ParameterToDevice is returned as is, so the
                        // caller gets the error rather than the capture data.
                        if (result.err_code > 0)
                            return result;
                    }
                    break;

                case VolumeChannel.Right:
                    if (DeviceData.CaptureInfo.RightVolumeScalar != iValue && this.FindAndTrySetCaptureProperty(MonitorVolumeControlProperty.VolumeScalar, iValue / 100f, volumeChannel, true))
                    {
                        DeviceData.CaptureInfo.RightVolumeScalar = iValue;
                        DeviceData.CaptureInfo.RightVolume = LoadCaptureVolume(VolumeChannel.Right);
                        var result = ParameterToDevice(DeviceData);

                        if (result.err_code > 0)
                            return result;
                    }
                    break;
            }
            return GetCaptureData();
        }

        /// <summary>
        /// Both paths return the capture data; only the cached mute flag depends on whether the
        /// write succeeded.
        /// </summary>
        public override JsonResult CaptureMuteChanged(bool isMute)
        {
            if (this.FindAndTrySetCaptureProperty(MonitorVolumeControlProperty.Mute, isMute))
            {
                DeviceData.CaptureInfo.Mute = isMute;
                return GetCaptureData();
            }

            return GetCaptureData();
        }

        /// <summary>
        /// Same checks as the render bit-depth handler, against the capture side and the cached
        /// capture string.
        /// </summary>
        public override JsonResult CaptureBitDepthChanged(string bitDepth)
        {
            if (DeviceData.CaptureInfo.BitDepth.Equals(bitDepth) || !GH300Helper.IsDefined<DevBitDepth>(bitDepth))
                return GetCaptureData();

            if (this.FindAndTrySetCaptureProperty(DeviceFormatProperty.BitDepth, bitDepth.Parse<DevBitDepth>()))
            {
                DeviceData.CaptureInfo.BitDepth = bitDepth;
                var result = new JsonResult();
                if (result.err_code > 0)
                    return result;
            }

            return GetCaptureData();
        }

        /// <summary>
        /// Same checks as the render sample-rate handler, applied to the capture side.
        /// </summary>
        public override JsonResult CaptureSampleRateChanged(string sampleRate)
        {
            if (DeviceData.CaptureInfo.SampleRate.Equals(sampleRate) || !GH300Helper.IsDefined<DevSampleRate>(sampleRate))
                return GetCaptureData();

            if (this.FindAndTrySetCaptureProperty(DeviceFormatProperty.SampleRate, sampleRate.Parse<DevSampleRate>()))
            {
                DeviceData.CaptureInfo.SampleRate = sampleRate;
                var result = new JsonResult();
                if (result.err_code > 0)
                    return result;
            }
            return GetCaptureData();
        }

        #region 智能麦克风

        /// <summary>
        /// Not gated on any other cached flag; the switch is cached only after the Enabled write
        /// succeeds.
        /// </summary>
        public override JsonResult MagicVoiceChanged(bool featureState)
        {
            if (this.FindAndTrySetCaptureProperty(MagicVoiceProperty.Enabled, featureState))
            {
                DeviceData.CaptureInfo.MagicVoice = featureState;
            }

            return GetCaptureData();
        }

        /// <summary>
        /// The mode reaches the device as the parsed enum while the cache keeps the caller's
        /// string. There is no IsDefined check here, so the string goes straight to Parse.
        /// </summary>
        public override JsonResult MagicVoiceSelectionChanged(string magicVoiceMode)
        {
            var magicVoiceModeValue = magicVoiceMode.Parse<MagicVoiceMode>();
            if (this.FindAndTrySetCaptureProperty(MagicVoiceProperty.Mode, magicVoiceModeValue))
            {
                DeviceData.CaptureInfo.MagicVoiceSelection = magicVoiceMode;
            }

            return GetCaptureData();
        }

        #endregion 智能麦克风

        #region 降噪

        /// <summary>
        /// After the noise-reduction property write succeeds, the full DeviceData is also pushed
        /// with ParameterToDevice. A positive err_code from that push is returned instead of the
        /// capture data.
        /// </summary>
        public override JsonResult NoiseReductionChanged(bool featureState)
        {
            if (this.FindAndTrySetCaptureProperty(NoiseReductionProperty.Enabled, featureState))
            {
                DeviceData.CaptureInfo.NoiseReduction = featureState;
                var result = ParameterToDevice(DeviceData);

                if (result.err_code > 0)
                    return result;
            }
            return GetCaptureData();
        }

        /// <summary>
        /// Follows the same pattern as the switch: a property write, then a full ParameterToDevice
        /// push, and its error is returned when err_code is positive.
        /// </summary>
        public override JsonResult NoiseReductionLevelChanged(uint noiseReductionLevel)
        {
            if (this.FindAndTrySetCaptureProperty(NoiseReductionProperty.Level, noiseReductionLevel))
            {
                DeviceData.CaptureInfo.NoiseReductionLevel = noiseReductionLevel;
                var result = ParameterToDevice(DeviceData);

                if (result.err_code > 0)
                    return result;
            }

            return GetCaptureData();
        }

        #endregion 降噪

        #endregion 录音

        #region 灯光

        /// <summary>
        /// Built afresh from DeviceData.LightInfo on each read, so changing the returned object
        /// does not change the cached light state. The effect is exposed as the mode's integer, and
        /// RGB maps to LedEffect.RGB, otherwise Monochrome.
        /// </summary>
        public LightBaseInfo LightData
        {
            get
            {
                var data = new LightBaseInfo();
                data.Effect = DeviceData.LightInfo.Mode.ToInt32();
                data.Effect_Mode_List = GetEffectModeList();
                data.ColorList = GetColorList();
                data.Speed = DeviceData.LightInfo.Speed;
                data.Brightness = DeviceData.LightInfo.Brightness;
                data.LedEffect = DeviceData.LightInfo.RGB ? LedEffect.RGB : LedEffect.Monochrome;
                return data;
            }
        }

        public override JsonResult GetLightData()
        {
            return new JsonResult { Tag = this.LightData };
        }

        /// <summary>
        /// Adds one entry per item that GetDatas returns for GH300_EFFECT, each marked to show the
        /// colour, speed and brightness controls.
        /// </summary>
        public List<EffectModeInfo> GetEffectModeList()
        {
            var result = new List<EffectModeInfo>();
            foreach (var item in typeof(GH300_EFFECT).GetDatas())
            {
                result.Add(new EffectModeInfo()
                {
                    Text = item.Text,
                    Name = item.Name,
                    Value = item.Value,
                    TrackBarColorDisPlay = true,
                    SpeedDisPlay = true,
                    BrightnessDisPlay = true
                });
            }
            return result;
        }

        /// <summary>
        /// Compares the requested effect with the current mode as integers. On a change the mode is
        /// stored first and then the light state is sent with ParameterNvrToDeviceTemp; an
        /// unchanged value skips the send.
        /// </summary>
        public override JsonResult EffectChanged(int val)
        {
            if (val != this.DeviceData.LightInfo.Mode.ToInt32())
            {
                this.DeviceData.LightInfo.Mode = val.Parse<GH300_EFFECT>();
                var result = ParameterNvrToDeviceTemp();
                if (result.err_code == 9)//保存本次参数，写入设备,前机通知有改变
                    return result;
            }
            return GetLightData();
        }

        /// <summary>
        /// Yields a single colour built from the first three bytes of LightInfo.Color, so Color
        /// must hold at least three entries.
        /// </summary>
        private List<ColorInfo> GetColorList()
        {
            var result = new List<ColorInfo>();

            result.Add(new ColorInfo() { R = this.DeviceData.LightInfo.Color[0], G = this.DeviceData.LightInfo.Color[1], B = this.DeviceData.LightInfo.Color[2] });
            return result;
        }

        /// <summary>
        /// Detects a change by comparing the JSON text of the incoming list with that of the cached
        /// single-colour list. Only the first incoming colour is used, so the list needs at least
        /// one entry, since First throws on an empty one. Each channel goes through ToByte before
        /// it is stored.
        /// </summary>
        public override JsonResult TrackBarColorChanged(List<ColorInfo> colors)
        {
            if (colors.JsonSerialize() != this.LightData.ColorList.JsonSerialize())
            {
                var color = colors.First();
                this.DeviceData.LightInfo.Color = new byte[] { color.R.ToByte(), color.G.ToByte(), color.B.ToByte() }; ;
                var result = ParameterNvrToDeviceTemp();
                if (result.err_code == 9)//保存本次参数，写入设备,前机通知有改变
                    return result;
            }
            return GetLightData();
        }

        /// <summary>
        /// Reads the current speed through LightData, which builds a full snapshot on each access.
        /// The speed is stored before ParameterNvrToDeviceTemp sends it.
        /// </summary>
        public override JsonResult LightSpeedChanged(int iValue)
        {
            if (iValue != this.LightData.Speed)
            {
                this.DeviceData.LightInfo.Speed = iValue;
                var result = ParameterNvrToDeviceTemp();
                if (result.err_code == 9)//保存本次参数，写入设备,前机通知有改变
                    return result;
            }
            return GetLightData();
        }

        /// <summary>
        /// Same pattern as LightSpeedChanged: brightness is stored in LightInfo first and then
        /// sent, only when it differs.
        /// </summary>
        public override JsonResult BrightnessChanged(int iValue)
        {
            if (iValue != this.LightData.Brightness)
            {
                this.DeviceData.LightInfo.Brightness = iValue;
                var result = ParameterNvrToDeviceTemp();
                if (result.err_code == 9)//保存本次参数，写入设备,前机通知有改变
                    return result;
            }
            return GetLightData();
        }

        /// <summary>
        /// Any parsed value other than LedEffect.RGB means monochrome, so only the RGB flag is
        /// stored. The send happens only when that flag actually flips.
        /// </summary>
        public override JsonResult LedChanged(string ledEffect)
        {
            var ledEffectValue = ledEffect.Parse<LedEffect>();
            var rgb = LedEffect.RGB.Equals(ledEffectValue);
            if (rgb != this.DeviceData.LightInfo.RGB)
            {
                DeviceData.LightInfo.RGB = rgb;
                var result = ParameterNvrToDeviceTemp();
                if (result.err_code == 9) //保存本次参数，写入设备,前机通知有改变
                    return result;
            }
            return GetLightData();
        }

        #endregion 灯光
    }
}
