/*
 * Copies the settings held in a GH300AudioInfoBase entity onto the headset's render or capture
 * side, and provides helpers for ValueRange objects, enum conversions and sample-rate probing.
 * SetGH300AudiInfoToDevice reads each public property of the entity by reflection. It maps the
 * property name to a device property id plus an optional extra id, converts the value, and pauses
 * before certain properties. It then writes through SetAudioDevice, which sends virtual surround
 * features to dedicated setters and everything else to TryWriteProperty. Failures in the write
 * paths are logged through CILogger under LOG_TAG instead of being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using ObmeFen;
using ObmeFen.PropertiesData;
using Gtool.Entity.Headset.GH300;
using ILoggerLib;
using PropertyInfo = ObmeFen.PropertiesData.PropertyInfo;

namespace GToolBase.Option.Cmedia
{
    public static class GH300Helper
    {
        /// <summary>
        /// In a static field initializer GetCurrentMethod is the type's static constructor, so this
        /// resolves to GH300Helper itself and tags every error logged by these helpers.
        /// </summary>
        private static readonly Type LOG_TAG = MethodBase.GetCurrentMethod().DeclaringType;

        #region 核心业务处理

        /// <summary>
        /// Virtual surround State, Room and Mode are not written as generic properties; they go to
        /// the ObmeFenHelper setters, with setValue unboxed to bool or int. A wrong value type
        /// raises InvalidCastException, which the caller's per-property catch logs.
        /// </summary>
        private static void SetAudioDevice(this Property property, object setValue, Enum extraId)
        {
            if (extraId is VirtualSurroundFeature virtualSurroundFeature)
                switch (virtualSurroundFeature)
                {
                        case VirtualSurroundFeature.State:
                        ObmeFenHelper.SetVirtualSurroundState((bool)setValue);
                        return;
                        case VirtualSurroundFeature.Room:
                        ObmeFenHelper.SetVirtualSurroundRoom((int)setValue);
                        return;
                        case VirtualSurroundFeature.Mode:
                        ObmeFenHelper.SetVirtualSurroundMode((int)setValue);
                        return;
                }

            // Any other extraId, including null or a VirtualSurroundFeature outside the three
            // cases, reaches here and binds to the two-type-argument overload, which chooses the
            // extra-id write or the plain write depending on null.
            property.TryWriteProperty(setValue, extraId);
        }

        #endregion

        /// <summary>
        /// 获取属性和额外属性
        /// </summary>
        /// <param name="reflectName"></param>
        /// <returns></returns>
        private static (Enum propertyId, Enum extraId) GetHeadsetPropertyByReflectPropertyName(string reflectName)
        {
            // Maps a reflected property name to (device property id, extra id). For example,
            // "LeftVolumeScalar" gives (Volume_Scalar, VolChannel_Left). Each ...Range name shares
            // its value property's id, but the caller skips ValueRange properties before this
            // lookup, so those cases are not reached from there.
            switch (reflectName)
            {
                case "LeftVolumeScalar":
                    return (VolumeControlProperty.Volume_Scalar, VolumeChannel.VolChannel_Left);
                case "RightVolumeScalar":
                    return (VolumeControlProperty.Volume_Scalar, VolumeChannel.VolChannel_Right);
                case "Mute":
                    return (VolumeControlProperty.Volume_Mute, null);
                case nameof(GH300AudioInfoBase.SampleRate):
                    //设备采样率
                    return (DeviceFormatProperty.DevSampleRate, null);
                case nameof(GH300AudioInfoBase.BitDepth):
                    return (DeviceFormatProperty.DevBitDepth, null);
                case nameof(GH300AudioInfoBase.VirtualBass):
                    return (VirtualBassProperty.VBass_VirtualBassEnable, null);
                case nameof(GH300AudioInfoBase.VirtualBassLevel):
                case nameof(GH300AudioInfoBase.VirtualBassLevelRange):
                    return ((Enum)VirtualBassProperty.VBass_VirtualBassTop, null);
                case nameof(GH300AudioInfoBase.VirtualBassMode):
                case nameof(GH300AudioInfoBase.VirtualBassModeRange):
                    return ((Enum)VirtualBassProperty.VBass_VirtualBassMode, null);
                case nameof(GH300AudioInfoBase.VirtualBassCutOffFrequency):
                case nameof(GH300AudioInfoBase.VirtualBassCutOffFrequencyRange):
                    return ((Enum)VirtualBassProperty.VBass_VirtualBassCutoff, null);
                case nameof(GH300AudioInfoBase.VoiceClarity):
                    return ((Enum)VoiceClarityProperty.VC_VoiceClarityEnable, null);
                case nameof(GH300AudioInfoBase.VoiceClarityLevel):
                case nameof(GH300AudioInfoBase.VoiceClarityLevelRange):
                    return ((Enum)VoiceClarityProperty.VC_VoiceClarityLevel, null);
                case nameof(GH300AudioInfoBase.VoiceClarityNoiseSuppressionLevel):
                case nameof(GH300AudioInfoBase.VoiceClarityNoiseSuppressionLevelRange):
                    return ((Enum)VoiceClarityProperty.VC_VoiceClarityNoiseSuppressionLevel, null);
                case "VirtualSurround":
                    return ((Enum)VirtualSurroundEffectProperty.VSurround_VirtualSurroundCtrl,
                        VirtualSurroundFeature.State);
                case "VirtualSurroundMode":
                    return ((Enum)VirtualSurroundEffectProperty.VSurround_VirtualSurroundCtrl,
                        VirtualSurroundFeature.Mode);
                case "VirtualSurroundRoom":
                    return ((Enum)VirtualSurroundEffectProperty.VSurround_VirtualSurroundCtrl,
                        VirtualSurroundFeature.Room);
                case nameof(GH300AudioInfoBase.MagicVoice):
                    return ((Enum)MagicVoiceProperty.MVoice_Enable,
                        null);
                case nameof(GH300AudioInfoBase.MagicVoiceSelection):
                    return ((Enum)MagicVoiceProperty.MVoice_Selection,
                        null);
                case nameof(GH300AudioInfoBase.NoiseReduction):
                    return ((Enum)NoiseReductionProperty.NoiseReduction_Enable,
                        null);
                case nameof(GH300AudioInfoBase.NoiseReductionLevel):
                    return ((Enum)NoiseReductionProperty.NoiseReduction_Level,
                        null);
                // Unknown names yield (null, null). The caller still goes on with a null id, and
                // whatever that raises is caught and logged for that property alone.
                default:
                    return default;
            }
        }

        /// <summary>
        /// 读取属性值
        /// </summary>
        /// <param name="propertyId"></param>
        /// <param name="extraId"></param>
        /// <param name="o"></param>
        /// <returns></returns>
        private static object GetSetValue(Enum propertyId, Enum extraId, object o)
        {
            //Volume
            if (VolumeControlProperty.Volume_Scalar.Equals(propertyId)) return (int)o / 100.0f;

            //字符串
            if (Type.GetTypeCode(o.GetType()) == TypeCode.String)
                return Enum.Parse(GetFunctionEnum(propertyId, extraId), o.ToString());

            //直接给值
            return o;
        }

        /// <summary>
        /// 获取属性的范围配置实例
        /// </summary>
        /// <param name="propertyId">属性Id</param>
        /// <param name="extraId">额外设置的Id</param>
        /// <returns></returns>
        private static Type GetFunctionEnum(Enum propertyId, Enum extraId)
        {
            // Returns the enum type that a string value must be parsed into. Known virtual
            // surround and device format ids get a fixed type. Any other id, including a
            // non-matching member of those two enums, falls through to the lookup below.
            if (propertyId is VirtualSurroundEffectProperty virtualSurroundEffectProperty)
                switch (virtualSurroundEffectProperty)
                {
                        case VirtualSurroundEffectProperty.VSurround_VirtualSurroundCtrl:
                        if (extraId is VirtualSurroundFeature virtualSurroundFeature)
                            switch (virtualSurroundFeature)
                            {
                                    case VirtualSurroundFeature.Room:
                                    return typeof(VirtualSurroundRoom);
                                    case VirtualSurroundFeature.Mode:
                                    return typeof(VirtualSurroundMode);
                            }

                        // State carries a bool, so there is no enum type; a null here makes
                        // Enum.Parse throw ArgumentNullException if a string ever arrives for it.
                        return null;
                }
            else if (propertyId is DeviceFormatProperty deviceFormatProperty)
                switch (deviceFormatProperty)
                {
                        case DeviceFormatProperty.DevSampleRate:
                        return typeof(DevSampleRate);
                        case DeviceFormatProperty.DevBitDepth:
                        return typeof(DevBitDepth);
                }

            // Takes the type from the runtime type of the first entry in the property's declared
            // Range, so the range entries must be enum members. A null at any level returns null,
            // while an empty Range makes First throw InvalidOperationException.
            var propertyInfo = propertyId.GetPropertyInfo();
            if (propertyInfo == null) return null;
            var value = propertyInfo.Value;
            if (value == null) return null;
            var range = value.Range;
            if (range == null) return null;
            var first = range.First();
            if (first == null) return null;
            return first.GetType();
        }

        /// <summary>
        /// 将指定的实体同步到设备
        /// </summary>
        /// <param name="t"></param>
        /// <typeparam name="T"></typeparam>
        public static void SetGH300AudiInfoToDevice<T>(this T t) where T : GH300AudioInfoBase
        {
            // typeof(T) is the static type argument, not t.GetType(). A GH300RenderInfo passed as
            // GH300AudioInfoBase is therefore reflected with the base class's properties only.
            // GetProperties gives no guaranteed order, so the write order is not fixed.
            foreach (var reflectPropertyInfo in typeof(T).GetProperties())
            {
                // The try is per property, so one bad mapping, cast or write is logged and the
                // remaining properties are still sent.
                try
                {
                    // ValueRange properties describe allowed limits, not settings, so they are
                    // never written to the device.
                    if (reflectPropertyInfo.PropertyType == typeof(ValueRange)) continue;
                    var (propertyId, extraId) =
                        GetHeadsetPropertyByReflectPropertyName(reflectPropertyInfo.Name);
                    // The delay runs before the value is converted or written, so sample rate, bit
                    // depth and mute are each preceded by a 500 ms pause.
                    HandleSpecialProperty(propertyId);
                    // GetSetValue divides a volume scalar by 100 (75 becomes 0.75f). It parses a
                    // string into the enum type chosen by GetFunctionEnum, and passes any other
                    // value through unchanged. A null value throws on GetType and is logged.
                    var setValue = GetSetValue(propertyId, extraId, reflectPropertyInfo.GetValue(t));
                    // Only GH300RenderInfo instances target the render side; every other
                    // GH300AudioInfoBase subtype is written to the capture side. A null property
                    // means that side has no such id, and the property is skipped silently.
                    if (t is GH300RenderInfo)
                    {
                        var property = ObmeFenHelper.GetRenderProperty(propertyId);
                        if (property == null) continue;
                        property.SetAudioDevice(setValue, extraId);
                    }
                    else
                    {
                        var property = ObmeFenHelper.GetCaptureProperty(propertyId);
                        if (property == null) continue;
                        property.SetAudioDevice(setValue, extraId);
                    }
                }
                catch (Exception e)
                {
                    // Only the message is logged, without the property name, so the failing
                    // property cannot be identified from this entry.
                    CILogger.Logger.LogError(LOG_TAG, "SetGH300AudiInfoToDevice :" + e.Message);
                }
            }
        }

        /// <summary>
        /// Blocks the calling thread for 500 ms only for DevSampleRate, DevBitDepth and
        /// Volume_Mute. Other DeviceFormatProperty members, other enum types and a null id return
        /// at once.
        /// </summary>
        private static void HandleSpecialProperty(Enum propertyId)
        {
            if (propertyId is DeviceFormatProperty deviceFormatProperty)
                switch (deviceFormatProperty)
                {
                        case DeviceFormatProperty.DevSampleRate:
                        case DeviceFormatProperty.DevBitDepth:
                        break;
                        default:
                        return;
                }
            else if (!(propertyId is VolumeControlProperty volumeControlProperty &&
                       VolumeControlProperty.Volume_Mute == volumeControlProperty)) return;

            Thread.Sleep(500);
        }

        /// <summary>
        /// 设置属性值
        /// </summary>
        /// <param name="property"></param>
        /// <param name="value"></param>
        /// <param name="isForce">是否强制设置</param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static bool TryWriteProperty<T>(this Property property, T value, bool isForce = false)
        {
            try
            {
                // A null property is a silent no-op that still returns true; false means
                // WriteProperty threw, and the full exception text was logged when a logger
                // exists.
                if (property != null) PropertyExtend.WriteProperty(property, value, isForce);
                return true;
            }
            catch (Exception e)
            {
                CILogger.Logger?.LogError(LOG_TAG, e.ToString());
                return false;
            }
        }

        /// <summary>
        /// 设置额外属性值
        /// </summary>
        /// <param name="property"></param>
        /// <param name="value">设置值</param>
        /// <param name="extraVlue">额外设置的Id</param>
        /// <param name="isForce">强制设置</param>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="K"></typeparam>
        /// <returns></returns>
        public static bool TryWriteProperty<T, K>(this Property property, T value, K extraVlue, bool isForce = false)
        {
            try
            {
                // A null extra id, such as the one for Mute, selects the plain write, while a
                // channel like VolChannel_Left uses the extra-id overload. When K is a
                // non-nullable value type this test is always true.
                if (extraVlue != null)
                {
                    if (property != null) PropertyExtend.WriteProperty(property, value, extraVlue, isForce);
                }
                else
                {
                    if (property != null) PropertyExtend.WriteProperty(property, value, isForce);
                }

                return true;
            }
            catch (Exception e)
            {
                CILogger.Logger?.LogError(LOG_TAG, e.ToString());
                return false;
            }
        }

        /// <summary>
        /// 获取当前通道数
        /// </summary>
        /// <returns></returns>
        public static int CurChannelNum()
        {
            // The render property is used without a null check, so a device lacking
            // DevChannelNumber throws here instead of returning a count.
            return ObmeFenHelper.GetRenderProperty(DeviceFormatProperty.DevChannelNumber).GetIntValue();
        }

        /// <summary>
        /// 获取采样率
        /// </summary>
        /// <returns>采样率列表</returns>
        public static IEnumerable<string> GetRates()
        {
            // Probes support by filling one reusable ChannelCheck with 16-bit depth and the
            // current render channel count, then reading DevSupportFmt once per DevSampleRate
            // member. As an iterator, nothing runs until the result is enumerated, and each
            // enumeration queries the device again.
            var rend = ObmeFenHelper.GetRenderProperty(DeviceFormatProperty.DevSupportFmt);
            var devChannelNumber = new ChannelCheck
            {
                BitDepth = 16,
                ChannelNumber = (ushort)CurChannelNum()
            };
            foreach (DevSampleRate sampleRate in Enum.GetValues(typeof(DevSampleRate)))
            {
                // Only SampleRate changes between iterations; the member's underlying number is
                // what the probe sends.
                devChannelNumber.SampleRate = (uint)sampleRate;
                rend.ReadProperty(devChannelNumber);
                // A read result of exactly 1 counts as supported; any other number drops that
                // rate.
                if (rend.GetIntValue() != 1) continue;
                // Member names are yielded, and SetGH300AudiInfoToDevice parses such strings back
                // into DevSampleRate through GetFunctionEnum.
                yield return sampleRate.GetEnumName();
            }
        }

        /// <summary>
        /// 获取当前通道数
        /// </summary>
        /// <returns></returns>
        public static int CurChannelCaptureNum()
        {
            return ObmeFenHelper.GetCaptureProperty(DeviceFormatProperty.DevChannelNumber).GetIntValue();
        }

        /// <summary>
        /// 获取采样率
        /// </summary>
        /// <returns>采样率列表</returns>
        public static IEnumerable<string> GetCaptureRates()
        {
            // Same probe as GetRates, but on the capture side and with the capture channel count.
            var rend = ObmeFenHelper.GetCaptureProperty(DeviceFormatProperty.DevSupportFmt);
            var devChannelNumber = new ChannelCheck
            {
                BitDepth = 16,
                ChannelNumber = (ushort)CurChannelCaptureNum()
            };
            foreach (DevSampleRate sampleRate in Enum.GetValues(typeof(DevSampleRate)))
            {
                devChannelNumber.SampleRate = (uint)sampleRate;
                rend.ReadProperty(devChannelNumber);
                if (rend.GetIntValue() != 1) continue;
                yield return sampleRate.GetEnumName();
            }
        }

        #region 扩展

        /// <summary>
        /// 获取枚举值
        /// </summary>
        /// <param name="value"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static T Parse<T>(this int value) where T : Enum
        {
            try
            {
                // ToObject does not check that the number names a member, so 99 becomes an unnamed
                // (T)99. The default value is returned only when the conversion itself throws.
                return (T)Enum.ToObject(typeof(T), value);
            }
            catch (Exception)
            {
                return default;
            }
        }

        /// <summary>
        /// 获取枚举的名称
        /// </summary>
        /// <param name="t"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static string GetEnumName<T>(this T t) where T : Enum
        {
            // GetName returns null for a value with no named member, and such nulls then appear
            // inside the ranges built below.
            return Enum.GetName(t.GetType(), t);
        }

        /// <summary>
        /// 检查指定枚举类型是否具有该值。
        /// </summary>
        /// <param name="value"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static bool IsDefined<T>(this object value) where T : Enum
        {
            // IsDefined throws ArgumentException when value is neither a T, a string, nor T's
            // exact underlying type; for example, a long passed for an int-based enum throws.
            return Enum.IsDefined(typeof(T), value);
        }

        /// <summary>
        /// 获取属性配置范围
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public static ValueRange GetValueRange(this Property property)
        {
            // A null property throws NullReferenceException when its PropertyInfo is read.
            return GenerateValueRange(property.PropertyInfo);
        }

        /// <summary>
        /// 获取属性的配置范围的实体
        /// </summary>
        /// <param name="propertyId">属性Id</param>
        /// <returns></returns>
        public static ValueRange GenerateVolumeValueRange(this Enum propertyId)
        {
            // Scales the device limits by 100 so the range matches the integer percent used by
            // GetSetValue and ConvertVolume. For example, 0 to 1 becomes 0 to 100.
            var valueRange = GenerateValueRange(propertyId);
            valueRange.Min *= 100;
            valueRange.Max *= 100;
            return valueRange;
        }

        /// <summary>
        /// 获取属性的配置范围的实体
        /// </summary>
        /// <param name="propertyId">属性Id</param>
        /// <returns></returns>
        public static ValueRange GenerateValueRange(this Enum propertyId)
        {
            return GenerateValueRange(propertyId.GetPropertyInfo());
        }

        /// <summary>
        /// 获取属性的配置范围的实体
        /// </summary>
        /// <param name="propertyInfo">属性信息</param>
        /// <returns></returns>
        public static ValueRange GenerateValueRange(this PropertyInfo propertyInfo)
        {
            // A null propertyInfo or Value throws; a null Range stays null, and otherwise each
            // range entry is turned into its member name.
            return new ValueRange
            {
                Max = propertyInfo.Value.Max,
                Min = propertyInfo.Value.Min,
                Range = propertyInfo.Value.Range?.Select(e => e.GetEnumName()).ToList()
            };
        }

        /// <summary>
        /// 获取属性的配置范围的实体,泛型的值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static ValueRange GenerateValueRange<T>() where T : Enum
        {
            // Enum.GetNames orders names by underlying value, not by declaration; Min and Max keep
            // their defaults.
            return new ValueRange
            {
                Range = Enum.GetNames(typeof(T)).ToList()
            };
        }

        /// <summary>
        /// 获取属性的配置范围的实体,反转的泛型
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static ValueRange GenerateReverseValueRange<T>() where T : Enum
        {
            var valueRange = GenerateValueRange<T>();
            valueRange.Range?.Reverse();
            return valueRange;
        }

        /// <summary>
        /// 获取属性的配置范围的实体
        /// </summary>
        /// <param name="range">配置的范围</param>
        /// <returns></returns>
        public static ValueRange GenerateValueRange(List<string> range)
        {
            // The caller's list is stored by reference, so later changes to that list show up in
            // the range.
            return new ValueRange
            {
                Range = range
            };
        }

        /// <summary>
        /// 获取属性的配置范围的实体
        /// </summary>
        /// <param name="min">最小值</param>
        /// <param name="max">最大值</param>
        /// <returns></returns>
        public static ValueRange GenerateValueRange(int min, int max)
        {
            // Range stays unset, marking a purely numeric range.
            return new ValueRange
            {
                Min = min,
                Max = max
            };
        }

        /// <summary>
        /// 转换音量
        /// </summary>
        /// <param name="volume"></param>
        /// <returns></returns>
        public static int ConvertVolume(this float volume)
        {
            // The result is truncated toward zero rather than rounded, so 0.756f becomes 75.
            return (int)(volume * 100);
        }

        /// <summary>
        /// 异常处理
        /// </summary>
        /// <param name="e"></param>
        /// <typeparam name="E"></typeparam>
        public static void HandleExcept<E>(this E e) where E : Exception
        {
            // Unlike TryWriteProperty, only the message is logged here and the stack trace is
            // dropped.
            CILogger.Logger?.LogError(LOG_TAG, e.Message);
        }

        /// <summary>
        /// 转换为指定的枚举
        /// </summary>
        /// <param name="o"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static T ConvertTo<T>(this object o) where T : Enum
        {
            try
            {
                // Member names and numeric strings both parse, matching case-sensitively. A null o
                // or an unknown name is caught and returns default.
                return (T)Enum.Parse(typeof(T), o.ToString());
            }
            catch (Exception)
            {
                return default;
            }
        }

        #endregion
    }
}
