/*
 * 耳机业务层（GH300）使用的属性名别名。这些名字不能作为枚举成员加入：带重复值的枚举会让
 * Enum.GetName 返回别名，而 PropertyEnumExtend.GetPropertyInfo 把 Enum.GetName 的结果作为
 * PropertyName 发给驱动。所以别名写成枚举类型上的静态扩展成员（每个枚举一个类，同名的别名
 * 才不冲突），值就是原来的枚举成员。
 */
namespace ObmeFen.PropertiesData
{
    public static class VolumeControlPropertyAlias
    {
        /// <summary>
        /// Each alias is a static extension property on the enum type.
        /// VolumeControlProperty.VolumeDB reads like a member but evaluates to VolumeControl. Only
        /// the underlying member travels on from there; nothing records which alias was used.
        /// </summary>
        extension(VolumeControlProperty)
        {
            // Several names for one member differ only in spelling or case (Mute and Volume_Mute,
            // volume and VolumeDB). C# is case-sensitive, so each is its own property, and
            // removing one breaks only callers of that exact spelling.
            public static VolumeControlProperty Mute => VolumeControlProperty.MuteControl;
            public static VolumeControlProperty Volume_Mute => VolumeControlProperty.MuteControl;
            // Aliases are properties, not constants. They cannot appear in switch case labels,
            // attribute arguments or const initializers; use the real member, such as
            // VolumeControl, there.
            public static VolumeControlProperty VolumeDB => VolumeControlProperty.VolumeControl;
            public static VolumeControlProperty volume => VolumeControlProperty.VolumeControl;
            public static VolumeControlProperty VolumeScalar => VolumeControlProperty.VolumeScalarControl;
            public static VolumeControlProperty Volume_Scalar => VolumeControlProperty.VolumeScalarControl;
            public static VolumeControlProperty volumeScalar => VolumeControlProperty.VolumeScalarControl;
        }
    }

    public static class MonitorVolumeControlPropertyAlias
    {
        extension(MonitorVolumeControlProperty)
        {
            // The monitor path gets just these two aliases, both mapping to AA-prefixed members.
            public static MonitorVolumeControlProperty Mute => MonitorVolumeControlProperty.AAMuteControl;
            public static MonitorVolumeControlProperty VolumeScalar => MonitorVolumeControlProperty.AAVolumeScalarControl;
        }
    }

    public static class VolumeChannelAlias
    {
        extension(VolumeChannel)
        {
            // Left and right map to the front pair, so two-channel code ends up addressing
            // FrontLeft and FrontRight.
            public static VolumeChannel VolChannel_Left => VolumeChannel.FrontLeft;
            public static VolumeChannel VolChannel_Right => VolumeChannel.FrontRight;
        }
    }

    public static class DeviceFormatPropertyAlias
    {
        extension(DeviceFormatProperty)
        {
            public static DeviceFormatProperty SampleRate => DeviceFormatProperty.DevSampleRateControl;
            public static DeviceFormatProperty BitDepth => DeviceFormatProperty.DevBitDepthControl;
            public static DeviceFormatProperty DevChannelNumber => DeviceFormatProperty.DevChannelNumControl;
            // Unlike the other three, DevSupportFmt maps to a member not named in the
            // Dev...Control form, so the driver receives IsSupportFormat as the property name.
            public static DeviceFormatProperty DevSupportFmt => DeviceFormatProperty.IsSupportFormat;
        }
    }

    public static class VirtualBassPropertyAlias
    {
        extension(VirtualBassProperty)
        {
            public static VirtualBassProperty Enabled => VirtualBassProperty.Enable_VIRTUALBASS_LFX;
            public static VirtualBassProperty VBass_VirtualBassEnable => VirtualBassProperty.Enable_VIRTUALBASS_LFX;
            public static VirtualBassProperty Mode => VirtualBassProperty.VIRTUALBASS_Mode;
            public static VirtualBassProperty mode => VirtualBassProperty.VIRTUALBASS_Mode;
            public static VirtualBassProperty VBass_VirtualBassMode => VirtualBassProperty.VIRTUALBASS_Mode;
            // Level, level and VBass_VirtualBassTop all resolve to VIRTUALBASS_Level. A write
            // through any of them changes the value the others read.
            public static VirtualBassProperty Level => VirtualBassProperty.VIRTUALBASS_Level;
            public static VirtualBassProperty level => VirtualBassProperty.VIRTUALBASS_Level;
            public static VirtualBassProperty VBass_VirtualBassTop => VirtualBassProperty.VIRTUALBASS_Level;
            // frequency exists only in lowercase; Frequency is not an alias here.
            public static VirtualBassProperty frequency => VirtualBassProperty.VIRTUALBASS_CutOffFrequency;
            public static VirtualBassProperty VBass_VirtualBassCutoff => VirtualBassProperty.VIRTUALBASS_CutOffFrequency;
        }
    }

    public static class VoiceClarityPropertyAlias
    {
        extension(VoiceClarityProperty)
        {
            public static VoiceClarityProperty Enabled => VoiceClarityProperty.Enable_VOICECLARITY_LFX;
            public static VoiceClarityProperty VC_VoiceClarityEnable => VoiceClarityProperty.Enable_VOICECLARITY_LFX;
            // DeEsserLevel and Enhancement both resolve to VOICECLARITY_LEVEL. They are one driver
            // property, not two independent settings.
            public static VoiceClarityProperty DeEsserLevel => VoiceClarityProperty.VOICECLARITY_LEVEL;
            public static VoiceClarityProperty Enhancement => VoiceClarityProperty.VOICECLARITY_LEVEL;
            public static VoiceClarityProperty VC_VoiceClarityLevel => VoiceClarityProperty.VOICECLARITY_LEVEL;
            // NoiseSuppressionLevel, NoiseSuppression and the VC_ name all reach
            // VOICECLARITY_NOISESUPP_LEVEL.
            public static VoiceClarityProperty NoiseSuppressionLevel => VoiceClarityProperty.VOICECLARITY_NOISESUPP_LEVEL;
            public static VoiceClarityProperty NoiseSuppression => VoiceClarityProperty.VOICECLARITY_NOISESUPP_LEVEL;
            public static VoiceClarityProperty VC_VoiceClarityNoiseSuppressionLevel => VoiceClarityProperty.VOICECLARITY_NOISESUPP_LEVEL;
        }
    }

    public static class MagicVoicePropertyAlias
    {
        extension(MagicVoiceProperty)
        {
            public static MagicVoiceProperty Enabled => MagicVoiceProperty.Enable_MAGICVOICE;
            public static MagicVoiceProperty MVoice_Enable => MagicVoiceProperty.Enable_MAGICVOICE;
            // Mode here maps to MagicVoice_Selection; the on/off state is reached through Enabled
            // and MVoice_Enable instead.
            public static MagicVoiceProperty Mode => MagicVoiceProperty.MagicVoice_Selection;
            public static MagicVoiceProperty selection => MagicVoiceProperty.MagicVoice_Selection;
            public static MagicVoiceProperty MVoice_Selection => MagicVoiceProperty.MagicVoice_Selection;
        }
    }

    public static class NoiseReductionPropertyAlias
    {
        extension(NoiseReductionProperty)
        {
            public static NoiseReductionProperty Enabled => NoiseReductionProperty.Enable_NOISEREDUCTION_LFX;
            public static NoiseReductionProperty NoiseReduction_Enable => NoiseReductionProperty.Enable_NOISEREDUCTION_LFX;
            // Level maps to NoiseReduction_Level. The name matches the Level aliases of other
            // enums, but it resolves only on NoiseReductionProperty.
            public static NoiseReductionProperty Level => NoiseReductionProperty.NoiseReduction_Level;
        }
    }

    public static class VirtualSurroundEffectPropertyAlias
    {
        extension(VirtualSurroundEffectProperty)
        {
            // The only alias in this block; it maps to VirtualSurroundEffectControl.
            public static VirtualSurroundEffectProperty VirtualSurround_Control => VirtualSurroundEffectProperty.VirtualSurroundEffectControl;
        }
    }

    public static class SystemInformationPropertyAlias
    {
        extension(SystemInformationProperty)
        {
            // PropertyEnumExtend 以这三个名字把本组属性当作只读的字符串信息，按顺序对应
            public static SystemInformationProperty GetDeviceFriendlyName => SystemInformationProperty.GetAudioCodecName;
            // GetDeviceID resolves to GetFirmwareVer, so Enum.GetName gives GetFirmwareVer, not
            // the alias.
            public static SystemInformationProperty GetDeviceID => SystemInformationProperty.GetFirmwareVer;
            // In the same way, GetExtraInfo reaches the driver as GetDriverVer.
            public static SystemInformationProperty GetExtraInfo => SystemInformationProperty.GetDriverVer;
        }
    }
}
