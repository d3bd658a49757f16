/*
 * Maps each property enum value, from several enum types, to its metadata and memoizes the result.
 * GetPropertyInfo is the entry point. On a cache miss it gathers the name, value range,
 * extra-value range, read/write kind, capture/render support and control flag from the other
 * extension methods and packs them into one PropertyInfo. The range helpers pair a value type from
 * GetValueType or GetExtraValueType with either a numeric min/max or every member of an enum type.
 * Each lookup is a switch on the runtime enum type plus a value guard, so a value that no case
 * lists falls to that switch's default.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObmeFen.PropertiesData
{
    /// <summary>
    /// 属性枚举 扩展
    /// </summary>
    public static class PropertyEnumExtend
    {
        /// <summary>
        /// Cache of every PropertyInfo built so far, shared by all callers for the life of the
        /// process. Entries are added and never removed, and lookup is a linear scan.
        /// </summary>
        static readonly List<PropertyInfo> PropertyInfos = new List<PropertyInfo>();



        /// <summary>
        /// 根据属性枚举获得属性详细信息
        /// </summary>
        public static PropertyInfo GetPropertyInfo(this Enum e)
        {
            // Enum.Equals compares both the enum type and the value, so members of different
            // property enums that share an underlying number get separate entries.
            if (PropertyInfos.Find(i => i.PropertyId.Equals(e)) is PropertyInfo p)
            {
                return p;
            }
            else
            {
                //创建属性信息
                p = new PropertyInfo(e, Utility.GetEnumName(e), e.GetPropertyValue(), e.GetExtraPropertyValue(), e.GetPropertyType(), e.GetPropertySupport(), e.IsControlProperty());
                //添加至集合中
                PropertyInfos.Add(p);
                // Reached only after every helper has returned. If GetPropertySupport threw for an
                // unlisted enum, nothing was added, and the next call retries the whole build.
                return p;
            }
        }

        /// <summary>
        /// 属性本身的取值范围
        /// </summary>
        public static PropertyValue GetPropertyValue(this Enum e)
        {
            // The tuple is (min, max, enumType). A non-null type means the allowed values are that
            // enum's members; otherwise min and max bound the value. Properties without a case get
            // (0, 0, null).
            var (min, max, values) = GetPropertyRange(e);
            if (values == null)
            {
                // For example, NoiseReduction_Level gives (8, 20, null) with value type uint, so
                // the result is a uint PropertyValue bounded 8 to 20.
                return new PropertyValue(GetValueType(e), min, max);
            }
            else
            {
                //取出该枚举类型的所有值
                var vs = Enum.GetValues(values).Cast<Enum>();
                // For example, MuteControl gives FeatureState's members with value type int.
                return new PropertyValue(GetValueType(e), vs);
            }
        }


        /// <summary>
        /// 属性的附加属性的取值范围
        /// </summary>
        public static PropertyValue GetExtraPropertyValue(this Enum e)
        {
            var (min, max, values) = GetExtraPropertyRange(e);
            var eType = GetExtraValueType(e);
            // Null is returned before the range is used, so a property without an extra value type
            // gets no extra PropertyValue.
            if (eType == null)
            {
                return null;
            }
            // Unlike GetPropertyValue, this checks that the type really is an enum before
            // enumerating it; a non-enum type falls through to the min/max branch.
            if (values != null && values.IsSubclassOf(typeof(Enum)))
            {
                //取出该枚举类型的所有值
                var vs = Enum.GetValues(values).Cast<Enum>();
                // For example, VolumeControl gets extra type int, with the VolumeChannel members
                // as its allowed values.
                return new PropertyValue(eType, vs);
            }
            else
            {
                // VirtualSurround_Control and IsSupportFormat have an extra type but no case in
                // GetExtraPropertyRange, so they land here with bounds 0 to 0.
                return new PropertyValue(eType, min, max);
            }
        }






        /// <summary>
        /// 获取属性值类型
        /// </summary>
        public static Type GetValueType(this Enum e)
        {
            // PropertyExtend's getters switch on a value type name such as Int32, UInt32, Single,
            // UInt16 or String, which matches the types chosen here. Changing a type here changes
            // how that property's byte buffer is encoded and decoded.
            switch (e)
            {
                // Mute flags are int values.
                case VolumeControlProperty a when a == VolumeControlProperty.MuteControl:
                case MonitorVolumeControlProperty m when m == MonitorVolumeControlProperty.AAMuteControl:
                    return typeof(int);
                // Volume levels, volume limits and steps, and the amplifier gain are float.
                case VolumeControlProperty a when a == VolumeControlProperty.GetMaxVol:
                case VolumeControlProperty v3 when v3 == VolumeControlProperty.GetMinVol:
                case VolumeControlProperty v1 when v1 == VolumeControlProperty.GetVolStep:
                case VolumeControlProperty v2 when v2 == VolumeControlProperty.VolumeControl:
                case VolumeControlProperty v4 when v4 == VolumeControlProperty.VolumeScalarControl:
                case MonitorVolumeControlProperty m1 when m1 == MonitorVolumeControlProperty.GetAAMaxVol:
                case MonitorVolumeControlProperty m2 when m2 == MonitorVolumeControlProperty.GetAAMinVol:
                case MonitorVolumeControlProperty m3 when m3 == MonitorVolumeControlProperty.GetAAVolStep:
                case MonitorVolumeControlProperty m4 when m4 == MonitorVolumeControlProperty.AAVolumeControl:
                case MonitorVolumeControlProperty m5 when m5 == MonitorVolumeControlProperty.AAVolumeScalarControl:
                case DeviceMangementProperty dm5 when dm5 == DeviceMangementProperty.AmplifierControl:
                    return typeof(float);
                // Feature switches, levels, modes, the default-device and endpoint flags, and the
                // sample-rate and channel-mask format fields are uint.
                case DeviceMangementProperty a when a == DeviceMangementProperty.DefaultDeviceControl:
                case DeviceMangementProperty dm1 when dm1 == DeviceMangementProperty.EndpointEnableControl:
                case DeviceMangementProperty dm2 when dm2 == DeviceMangementProperty.EXControl:
                case VoiceClarityProperty Vc1 when Vc1 == VoiceClarityProperty.Enable_VOICECLARITY_LFX:
                case VoiceClarityProperty Vc2 when Vc2 == VoiceClarityProperty.VOICECLARITY_LEVEL:
                case VoiceClarityProperty Vc3 when Vc3 == VoiceClarityProperty.VOICECLARITY_NOISESUPP_LEVEL:
                case VirtualBassProperty Vb1 when Vb1 == VirtualBassProperty.Enable_VIRTUALBASS_LFX:
                case VirtualBassProperty Vb2 when Vb2 == VirtualBassProperty.VIRTUALBASS_Mode:
                case VirtualBassProperty Vb3 when Vb3 == VirtualBassProperty.VIRTUALBASS_Level:
                case VirtualBassProperty Vb4 when Vb4 == VirtualBassProperty.VIRTUALBASS_CutOffFrequency:
                case NoiseReductionProperty NR1 when NR1 == NoiseReductionProperty.Enable_NOISEREDUCTION_LFX:
                case NoiseReductionProperty NR2 when NR2 == NoiseReductionProperty.NoiseReduction_Level:
                case MagicVoiceProperty Mv1 when Mv1 == MagicVoiceProperty.Enable_MAGICVOICE:
                case MagicVoiceProperty Mv2 when Mv2 == MagicVoiceProperty.MagicVoice_Selection:
                case DeviceFormatProperty df1 when df1 == DeviceFormatProperty.DevSampleRateControl:
                case DeviceFormatProperty df4 when df4 == DeviceFormatProperty.DevChanMaskControl:
                case DeviceFormatProperty df5 when df5 == DeviceFormatProperty.OemSampleRateControl:
                case DeviceFormatProperty df8 when df8 == DeviceFormatProperty.OemChanMaskControl:
                case DeviceFormatProperty df9 when df9 == DeviceFormatProperty.IsSupportFormat:
                case DeviceFormatProperty df10 when df10 == DeviceFormatProperty.GetVolumeChannelCount:
                    return typeof(uint);
                // Names, IDs, extra info and symbolic links are strings, encoded as UTF-16 by
                // ConvertToDeviceValue.
                case SystemInformationProperty s3 when s3 == SystemInformationProperty.GetDeviceFriendlyName:
                case SystemInformationProperty s2 when s2 == SystemInformationProperty.GetDeviceID:
                case SystemInformationProperty s1 when s1 == SystemInformationProperty.GetExtraInfo:
                case DeviceMangementProperty dm3 when dm3 == DeviceMangementProperty.GetSupportFeature:
                case DeviceMangementProperty dm4 when dm4 == DeviceMangementProperty.GetDeviceFriendlyName:
                case DeviceMangementProperty dm6 when dm6 == DeviceMangementProperty.GetDeviceID:
                case DeviceMangementProperty dm8 when dm8 == DeviceMangementProperty.GetExtraInfo:
                case DeviceMangementProperty dm7 when dm7 == DeviceMangementProperty.GetSymbolicLink:
                    return typeof(string);
                // Channel counts and bit depths are ushort, so ConvertToDeviceValue sends them as
                // 2 bytes.
                case DeviceFormatProperty df1 when df1 == DeviceFormatProperty.DevChannelNumControl:
                case DeviceFormatProperty df2 when df2 == DeviceFormatProperty.DevBitDepthControl:
                case DeviceFormatProperty df3 when df3 == DeviceFormatProperty.OemChannelNumControl:
                case DeviceFormatProperty df4 when df4 == DeviceFormatProperty.OemBitDepthControl:
                    return typeof(ushort);
                // This property has no main value type; only its extra value type is defined, in
                // GetExtraValueType.
                case VirtualSurroundEffectProperty VSurround when VSurround == VirtualSurroundEffectProperty.VirtualSurround_Control:
                    return null;
                // The whole format is one DEVICEFORMAT struct, which GetStringValue marshals back
                // from the buffer.
                case DeviceFormatProperty df when df == DeviceFormatProperty.DevFormatControl:
                    return typeof(DEVICEFORMAT);
                default:

                    // Properties not listed here have no value type.
                    return null;
            }
        }

        /// <summary>
        /// 获取属性附加值类型
        /// </summary>
        public static Type GetExtraValueType(this Enum e)
        {
            // The extra value is a second argument sent along with a read or write, such as the
            // channel for volume properties.
            switch (e)
            {
                case DeviceMangementProperty dm1 when dm1 == DeviceMangementProperty.DefaultDeviceControl:
                    return typeof(uint);
                case VolumeControlProperty vm1 when vm1 == VolumeControlProperty.VolumeControl:
                case VolumeControlProperty vm2 when vm2 == VolumeControlProperty.VolumeScalarControl:
                case MonitorVolumeControlProperty mv1 when mv1 == MonitorVolumeControlProperty.AAVolumeControl:
                case MonitorVolumeControlProperty mv2 when mv2 == MonitorVolumeControlProperty.AAVolumeScalarControl:
                    // Volume properties take a channel, carried as an int.
                    return typeof(int);
                case VirtualSurroundEffectProperty VSurround when VSurround == VirtualSurroundEffectProperty.VirtualSurround_Control:
                    // VirtualSurround_Control carries a REGISTER_OPERATION as its extra value.
                    return typeof(REGISTER_OPERATION);
                case DeviceFormatProperty df1 when df1  == DeviceFormatProperty.IsSupportFormat:
                    // IsSupportFormat carries a ChannelCheck struct, which ConvertToDeviceValue
                    // serializes with no range check.
                    return typeof(ChannelCheck);
                default:
                    // Null means the property has no extra value, and GetExtraPropertyValue then
                    // returns null for it.
                    return null;
            }
        }
        /// <summary>
        /// 属性本身的取值范围
        /// </summary>
        static (int, int, Type) GetPropertyRange(this Enum propertyId)
        {
            // Only one half of the returned tuple applies in each case: either the numeric bounds,
            // or the enum type whose members are the allowed values.
            switch (propertyId)
            {
                //无取值范围
                case VolumeControlProperty a when a == VolumeControlProperty.VolumeScalarControl:
                case MonitorVolumeControlProperty m1 when m1 == MonitorVolumeControlProperty.AAVolumeScalarControl:
                case DeviceFormatProperty df1 when df1 == DeviceFormatProperty.IsSupportFormat:
                case DeviceMangementProperty dm1 when dm1 == DeviceMangementProperty.DefaultDeviceControl:
                    // The scalar volumes, IsSupportFormat and DefaultDeviceControl are bounded 0
                    // to 1.
                    return (0, 1, null);
                case VoiceClarityProperty v1 when v1 == VoiceClarityProperty.VOICECLARITY_LEVEL:
                case VirtualBassProperty vb when vb == VirtualBassProperty.VIRTUALBASS_Level:
                    // The clarity and bass levels run from 0 to 10.
                    return (0, 10, null);
                case VoiceClarityProperty v2 when v2 == VoiceClarityProperty.VOICECLARITY_NOISESUPP_LEVEL:
                    // Noise-suppression level runs from 0 to 20.
                    return (0, 20, null);
                case VirtualBassProperty v3 when v3 == VirtualBassProperty.VIRTUALBASS_CutOffFrequency:
                    // Cutoff frequency runs from 100 to 400.
                    return (100, 400, null);
                case NoiseReductionProperty v4 when v4 == NoiseReductionProperty.NoiseReduction_Level:
                    // Noise-reduction level runs from 8 to 20, so 0 is not in its range.
                    return (8, 20, null);
                case DeviceMangementProperty df2 when df2 == DeviceMangementProperty.AmplifierControl:
                    // Amplifier gain is bounded -12 to 0, although its value type is float.
                    return (-12, 0, null);
                //有取值范围
                case VolumeControlProperty v1 when v1 == VolumeControlProperty.MuteControl:
                case MonitorVolumeControlProperty m2 when m2 == MonitorVolumeControlProperty.AAMuteControl:
                case DeviceMangementProperty dm2 when dm2 == DeviceMangementProperty.EndpointEnableControl:
                case DeviceMangementProperty dm3 when dm3 == DeviceMangementProperty.EXControl:
                case VoiceClarityProperty v2 when v2 == VoiceClarityProperty.Enable_VOICECLARITY_LFX:
                case VirtualBassProperty v4 when v4 == VirtualBassProperty.Enable_VIRTUALBASS_LFX:
                case NoiseReductionProperty v5 when v5 == NoiseReductionProperty.Enable_NOISEREDUCTION_LFX:
                case MagicVoiceProperty v6 when v6 == MagicVoiceProperty.Enable_MAGICVOICE:
                    // On/off switches take FeatureState members; min and max are left at 0 and are
                    // not used.
                    return (0, 0, typeof(FeatureState));
                case VirtualBassProperty v3 when v3 == VirtualBassProperty.VIRTUALBASS_Mode:
                    // The bass mode is chosen from VirtualBassMode members.
                    return (0, 0, typeof(VirtualBassMode));
                case MagicVoiceProperty v4 when v4 == MagicVoiceProperty.MagicVoice_Selection:
                    return (0, 0, typeof(MagicVoiceMode));
                case DeviceFormatProperty df1 when df1 == DeviceFormatProperty.DevChannelNumControl:
                case DeviceFormatProperty df2 when df2 == DeviceFormatProperty.OemChannelNumControl:
                    // Channel-count properties take VolumeChannel members.
                    return (0, 0, typeof(VolumeChannel));
                case DeviceFormatProperty df1 when df1 == DeviceFormatProperty.DevChanMaskControl:
                case DeviceFormatProperty df2 when df2 == DeviceFormatProperty.OemChanMaskControl:
                    // Channel-mask properties take ChannelMask members.
                    return (0, 0, typeof(ChannelMask));
                default:
                    // Unlisted properties, including read-only getters such as GetMaxVol, yield
                    // (0, 0, null), which GetPropertyValue turns into a 0 to 0 numeric range.
                    return default;
            }
        }

        /// <summary>
        /// 属性的附加属性的取值范围
        /// </summary>
        static (int, int, Type) GetExtraPropertyRange(this Enum propertyIdy)
        {
            // Only DefaultDeviceControl and the four volume-level properties have an extra range.
            switch (propertyIdy)
            {
                case DeviceMangementProperty dm1 when dm1 == DeviceMangementProperty.DefaultDeviceControl:
                    // DefaultDeviceControl's extra value is chosen from
                    // DefaultDeviceControl_DeviceType members.
                    return (0, 0, typeof(DefaultDeviceControl_DeviceType));
                case VolumeControlProperty VolumeControl when VolumeControl == VolumeControlProperty.VolumeControl:
                case VolumeControlProperty VolumeScalarControl when VolumeScalarControl == VolumeControlProperty.VolumeScalarControl:
                case MonitorVolumeControlProperty AAVolumeControl when AAVolumeControl == MonitorVolumeControlProperty.AAVolumeControl:
                case MonitorVolumeControlProperty AAVolumeScalarControl when AAVolumeScalarControl == MonitorVolumeControlProperty.AAVolumeScalarControl:
                    // The channel used for a volume read or write is one of the VolumeChannel
                    // members. PropertyExtend.HandleEspecial seeds it with Master or FrontLeft.
                    return (0, 0, typeof(VolumeChannel));
                default:
                    return default;
            }
        }


        /// <summary>
        /// 获取属性类型
        /// </summary>
        public static PropertyType GetPropertyType(this Enum property)
        {
            // Only Read is returned explicitly. Every other value, listed or not, ends as
            // ReadAndWrite.
            switch (property)
            {
                //只读属性
                case VolumeControlProperty v1 when v1 == VolumeControlProperty.GetMaxVol:
                case VolumeControlProperty v2 when v2 == VolumeControlProperty.GetMinVol:
                case VolumeControlProperty v3 when v3 == VolumeControlProperty.GetVolStep:

                case MonitorVolumeControlProperty m1 when m1 == MonitorVolumeControlProperty.GetAAMaxVol:
                case MonitorVolumeControlProperty m2 when m2 == MonitorVolumeControlProperty.GetAAMinVol:
                case MonitorVolumeControlProperty m3 when m3 == MonitorVolumeControlProperty.GetAAVolStep:

                case SystemInformationProperty s1 when s1 == SystemInformationProperty.GetDeviceFriendlyName:
                case SystemInformationProperty s2 when s2 == SystemInformationProperty.GetDeviceID:
                case SystemInformationProperty s3 when s3 == SystemInformationProperty.GetExtraInfo:

                case DeviceFormatProperty df1 when df1 == DeviceFormatProperty.IsSupportFormat:
                case DeviceFormatProperty df2 when df2 == DeviceFormatProperty.GetVolumeChannelCount:

                case DeviceMangementProperty d1 when d1 == DeviceMangementProperty.GetSupportFeature:
                case DeviceMangementProperty d2 when d2 == DeviceMangementProperty.GetDeviceFriendlyName:
                case DeviceMangementProperty d3 when d3 == DeviceMangementProperty.GetDeviceID:
                case DeviceMangementProperty d4 when d4 == DeviceMangementProperty.GetExtraInfo:
                case DeviceMangementProperty d5 when d5 == DeviceMangementProperty.GetSymbolicLink:


                    // WriteProperty throws for any property classed here.
                    return PropertyType.Read;
                // 读写
                case VolumeControlProperty v1 when v1 == VolumeControlProperty.MuteControl:
                case VolumeControlProperty v4 when v4 == VolumeControlProperty.VolumeControl:
                case VolumeControlProperty v5 when v5 == VolumeControlProperty.VolumeScalarControl:

                case MonitorVolumeControlProperty m6 when m6 == MonitorVolumeControlProperty.AAMuteControl:
                case MonitorVolumeControlProperty m4 when m4 == MonitorVolumeControlProperty.AAVolumeControl:
                case MonitorVolumeControlProperty m5 when m5 == MonitorVolumeControlProperty.AAVolumeScalarControl:

                case DeviceFormatProperty df1 when df1 == DeviceFormatProperty.DevSampleRateControl:
                case DeviceFormatProperty df2 when df2 == DeviceFormatProperty.DevBitDepthControl:
                case DeviceFormatProperty df3 when df3 == DeviceFormatProperty.DevChannelNumControl:
                case DeviceFormatProperty df4 when df4 == DeviceFormatProperty.DevChanMaskControl:
                case DeviceFormatProperty df5 when df5 == DeviceFormatProperty.OemSampleRateControl:
                case DeviceFormatProperty df6 when df6 == DeviceFormatProperty.OemBitDepthControl:
                case DeviceFormatProperty df7 when df7 == DeviceFormatProperty.OemChannelNumControl:
                case DeviceFormatProperty df8 when df8 == DeviceFormatProperty.OemChanMaskControl:
                case DeviceFormatProperty df9 when df9 == DeviceFormatProperty.DevFormatControl:

                case VirtualBassProperty vb1 when vb1 == VirtualBassProperty.Enable_VIRTUALBASS_LFX:
                case VirtualBassProperty vb2 when vb2 == VirtualBassProperty.VIRTUALBASS_Mode:
                case VirtualBassProperty vb3 when vb3 == VirtualBassProperty.VIRTUALBASS_Level:
                case VirtualBassProperty vb4 when vb4 == VirtualBassProperty.VIRTUALBASS_CutOffFrequency:

                case VoiceClarityProperty vc1 when vc1 == VoiceClarityProperty.Enable_VOICECLARITY_LFX:
                case VoiceClarityProperty v2 when v2 == VoiceClarityProperty.VOICECLARITY_LEVEL:
                case VoiceClarityProperty v3 when v3 == VoiceClarityProperty.VOICECLARITY_NOISESUPP_LEVEL:

                case NoiseReductionProperty NR1 when NR1 == NoiseReductionProperty.Enable_NOISEREDUCTION_LFX:
                case NoiseReductionProperty NR2 when NR2 == NoiseReductionProperty.NoiseReduction_Level:
                case DeviceMangementProperty DM1 when DM1 == DeviceMangementProperty.DefaultDeviceControl:
                case DeviceMangementProperty DM2 when DM2 == DeviceMangementProperty.EndpointEnableControl:
                case DeviceMangementProperty DM3 when DM3 == DeviceMangementProperty.AmplifierControl:
                case DeviceMangementProperty DM4 when DM4 == DeviceMangementProperty.EXControl:
                case MagicVoiceProperty Mv1 when Mv1 == MagicVoiceProperty.Enable_MAGICVOICE:
                case MagicVoiceProperty Mv2 when Mv2 == MagicVoiceProperty.MagicVoice_Selection:

                case VirtualSurroundEffectProperty VSurround when VSurround == VirtualSurroundEffectProperty.VirtualSurround_Control:

                // The read-write labels above share their section with default, so listing a
                // property there only documents it; an enum value not listed anywhere is also
                // treated as writable.
                default:
                    return PropertyType.ReadAndWrite;
            }
        }

        /// <summary>
        /// 获取属性支持类型
        /// </summary>
        public static PropertySupport GetPropertySupport(this Enum e)
        {
            // Says whether a property applies to capture endpoints, render endpoints or both.
            switch (e)
            {
                //采集
                case MonitorVolumeControlProperty m1 when m1 == MonitorVolumeControlProperty.GetAAMaxVol:
                case MonitorVolumeControlProperty m2 when m2 == MonitorVolumeControlProperty.GetAAMinVol:
                case MonitorVolumeControlProperty m3 when m3 == MonitorVolumeControlProperty.GetAAVolStep:
                case MonitorVolumeControlProperty m4 when m4 == MonitorVolumeControlProperty.AAVolumeControl:
                case MonitorVolumeControlProperty m5 when m5 == MonitorVolumeControlProperty.AAVolumeScalarControl:
                case MonitorVolumeControlProperty m6 when m6 == MonitorVolumeControlProperty.AAMuteControl:

                case MagicVoiceProperty Mv1 when Mv1 == MagicVoiceProperty.Enable_MAGICVOICE:
                case MagicVoiceProperty Mv2 when Mv2 == MagicVoiceProperty.MagicVoice_Selection:

                case NoiseReductionProperty NR1 when NR1 == NoiseReductionProperty.Enable_NOISEREDUCTION_LFX:
                case NoiseReductionProperty NR2 when NR2 == NoiseReductionProperty.NoiseReduction_Level:

                    // Monitor (AA) volume, magic voice and noise reduction are capture only.
                    return PropertySupport.Capture;

                //播放
                case VirtualBassProperty vb1 when vb1 == VirtualBassProperty.Enable_VIRTUALBASS_LFX:
                case VirtualBassProperty vb2 when vb2 == VirtualBassProperty.VIRTUALBASS_Mode:
                case VirtualBassProperty vb3 when vb3 == VirtualBassProperty.VIRTUALBASS_Level:
                case VirtualBassProperty vb4 when vb4 == VirtualBassProperty.VIRTUALBASS_CutOffFrequency:

                case VoiceClarityProperty v1 when v1 == VoiceClarityProperty.Enable_VOICECLARITY_LFX:
                case VoiceClarityProperty v2 when v2 == VoiceClarityProperty.VOICECLARITY_LEVEL:
                case VoiceClarityProperty v3 when v3 == VoiceClarityProperty.VOICECLARITY_NOISESUPP_LEVEL:

                    // Virtual bass and voice clarity are render only.
                    return PropertySupport.Render;

                //采集与播放
                case VolumeControlProperty v1 when v1 == VolumeControlProperty.GetMaxVol:
                case VolumeControlProperty v2 when v2 == VolumeControlProperty.GetMinVol:
                case VolumeControlProperty v3 when v3 == VolumeControlProperty.GetVolStep:
                case VolumeControlProperty v4 when v4 == VolumeControlProperty.VolumeControl:
                case VolumeControlProperty v5 when v5 == VolumeControlProperty.VolumeScalarControl:
                case VolumeControlProperty v6 when v6 == VolumeControlProperty.MuteControl:

                case SystemInformationProperty s1 when s1 == SystemInformationProperty.GetDeviceFriendlyName:
                case SystemInformationProperty s2 when s2 == SystemInformationProperty.GetDeviceID:
                case SystemInformationProperty s3 when s3 == SystemInformationProperty.GetExtraInfo:

                case DeviceFormatProperty df1 when df1 == DeviceFormatProperty.IsSupportFormat:
                case DeviceFormatProperty df2 when df2 == DeviceFormatProperty.DevSampleRateControl:
                case DeviceFormatProperty df3 when df3 == DeviceFormatProperty.DevBitDepthControl:
                case DeviceFormatProperty df4 when df4 == DeviceFormatProperty.DevChannelNumControl:
                case DeviceFormatProperty df5 when df5 == DeviceFormatProperty.GetVolumeChannelCount:
                case DeviceFormatProperty df6 when df6 == DeviceFormatProperty.DevChanMaskControl:
                case DeviceFormatProperty df7 when df7 == DeviceFormatProperty.OemSampleRateControl:
                case DeviceFormatProperty df8 when df8 == DeviceFormatProperty.OemBitDepthControl:
                case DeviceFormatProperty df9 when df9 == DeviceFormatProperty.OemChannelNumControl:
                case DeviceFormatProperty df10 when df10 == DeviceFormatProperty.OemChanMaskControl:
                case DeviceFormatProperty df11 when df11 == DeviceFormatProperty.DevFormatControl:

                case DeviceMangementProperty dm1 when dm1 == DeviceMangementProperty.DefaultDeviceControl:
                case DeviceMangementProperty dm2 when dm2 == DeviceMangementProperty.EndpointEnableControl:
                case DeviceMangementProperty dm3 when dm3 == DeviceMangementProperty.GetSupportFeature:
                case DeviceMangementProperty dm4 when dm4 == DeviceMangementProperty.AmplifierControl:
                case DeviceMangementProperty dm5 when dm5 == DeviceMangementProperty.GetDeviceFriendlyName:
                case DeviceMangementProperty dm6 when dm6 == DeviceMangementProperty.GetDeviceID:
                case DeviceMangementProperty dm7 when dm7 == DeviceMangementProperty.GetExtraInfo:
                case DeviceMangementProperty dm8 when dm8 == DeviceMangementProperty.GetSymbolicLink:
                case DeviceMangementProperty dm9 when dm9 == DeviceMangementProperty.EXControl:

                case VirtualSurroundEffectProperty VSurround when VSurround == VirtualSurroundEffectProperty.VirtualSurround_Control:


                    // Plain volume, system information, every format property, device management
                    // and virtual surround apply to both.
                    return PropertySupport.CaptureAndRender;

                default:
                    // Unlike the other classifiers, an unlisted value throws here, which makes
                    // GetPropertyInfo fail for it. A new enum member must be added to this switch
                    // before it can be used.
                    throw new Exception("unkown enum");
            }
        }

        /// <summary>
        /// 是否为控制属性
        /// </summary>
        public static bool IsControlProperty(this Enum property)
        {
            // PropertiesInit and ControlPropertyInit use this flag to choose which properties to
            // read.
            switch (property)
            {
                case DeviceFormatProperty df1 when df1 == DeviceFormatProperty.IsSupportFormat:

                case VolumeControlProperty v1 when v1 == VolumeControlProperty.GetMaxVol:
                case VolumeControlProperty v2 when v2 == VolumeControlProperty.GetMinVol:
                case VolumeControlProperty v3 when v3 == VolumeControlProperty.GetVolStep:

                case MonitorVolumeControlProperty m1 when m1 == MonitorVolumeControlProperty.GetAAMaxVol:
                case MonitorVolumeControlProperty m2 when m2 == MonitorVolumeControlProperty.GetAAMinVol:
                case MonitorVolumeControlProperty m3 when m3 == MonitorVolumeControlProperty.GetAAVolStep:
                case DeviceFormatProperty df2 when df2 == DeviceFormatProperty.GetVolumeChannelCount:
                    // Eight values are excluded: the format-support query, the volume limits and
                    // steps, and the channel-count query.
                    return false;

                default:
                    // All other properties count as control properties, including read-only
                    // strings such as GetDeviceID.
                    return true;
            }
        }





    }
}
