/*
 * Defines the numeric codes and value types for sound-card control: property selectors per area,
 * feature bit masks, format structs and setting enums. Property enums such as
 * VolumeControlProperty choose which setting a request addresses, and the matching value enums
 * supply that setting. SupportFeature chooses a feature group, whose bits are read with the enum
 * of the same name. Enums marked with StringEnumConverter go through JSON as member names, so
 * those names are part of the stored format.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using System;

namespace ObmeFen.PropertiesData
{
    /// <summary>
    /// Each member is a single bit, so a support mask combines members with bitwise OR and is
    /// tested bit by bit; 0x100, 0x10000 and 0x400000 have no named member.
    /// </summary>
    [Flags]
    internal enum CMediaDSP0
    {
        VirtualSpeakerShift = 0x00000001,
        EnvironmentEffect = 0x00000002,
        EQ = 0x00000004,
        FlexBassAndTimeDelay = 0x00000008,
        ChannelEffect = 0x00000010,

        XearSurroundHeadphone = 0x00000020,
        XearSurroundSpeaker = 0x00000040,
        SurroundMax = 0x00000080,
        NoiseReduction = 0x00000200,
        MicrophoneBeamforming = 0x00000400,

        AEC = 0x00000800,
        ENC = 0x00001000,
        KeyShift = 0x00002000,
        VocalCancel = 0x00004000,
        MicrophoneEcho = 0x00008000,

        MagicVoice = 0x00020000,
        VoiceClarity = 0x00040000,
        VirtualBass = 0x00080000,
        AdaptiveVolume = 0x00100000,
        AudioBrilliant = 0x00200000,

        VocalEffect = 0x00800000,
        VirtualSpeakerShifterV2 = 0x01000000
    }


    /// <summary>
    /// The field widths match DevBitDepth (ushort) and DevSampleRate (uint), so their values cast
    /// straight in; DEVICEFORMAT holds the same three figures as int.
    /// </summary>
    public struct ChannelCheck
    {
        public ushort ChannelNumber;
        public ushort BitDepth;
        public uint SampleRate;
    }


    public struct DEVICEFORMAT
    {
        public int nSamplingRate;
        public int nBitDepth;
        public int nChannelNum;
    }


    public enum DefaultDeviceControl_DeviceType
    {
        multimedia,
        communication
    }

    public enum DevBitDepth : ushort
    {
        BitDepth_16bits = 16,
        BitDepth_24bits = 24,
    }

    /// <summary>
    /// Each value is the rate in hertz, e.g. SampleRate_441KHz is 44100.
    /// </summary>
    public enum DevSampleRate : uint
    {
        SampleRate_441KHz = 44100,
        SampleRate_480KHz = 48000,
        SampleRate_882KHz = 88200,
        SampleRate_960KHz = 96000,
        SampleRate_1764KHz = 176400,
        SampleRate_192KHz = 192000
    }


    /// <summary>
    /// Oem codes 5 to 8 follow Dev codes 0 to 3 in the same order, so each Oem code is its Dev
    /// counterpart plus 5, e.g. OemBitDepthControl 7 = DevBitDepthControl 2 + 5.
    /// </summary>
    public enum DeviceFormatProperty
    {
        DevChannelNumControl = 0x0000,
        DevSampleRateControl = 0x0001,
        DevBitDepthControl = 0x0002,
        DevChanMaskControl = 0x0003,
        IsSupportFormat = 0x0004,

        OemChannelNumControl = 0x0005,
        OemSampleRateControl = 0x0006,
        OemBitDepthControl = 0x0007,
        OemChanMaskControl = 0x0008,
        DevFormatControl = 0x0009,

        GetVolumeChannelCount = 0x000A,

        // 耳机业务层在 switch 中使用的别名（与上面的协议码相同），其余别名见 PropertyAlias.cs
        DevSampleRate = DevSampleRateControl,
        DevBitDepth = DevBitDepthControl,
    }


    public enum DeviceMangementProperty
    {
        DefaultDeviceControl = 0,
        AmplifierControl = 1,
        EndpointEnableControl = 2,
        EXControl = 3,
        GetSupportFeature = 4,
        GetDeviceFriendlyName = 5,
        GetDeviceID = 6,
        GetExtraInfo = 7,
        GetSymbolicLink = 8
    }


    public enum ENCProperty
    {
        Enable_ENC_LFX = 0,
        ENC_SELFCALIB = 1
    }


    /// <summary>
    /// The values are single bits, but the enum has no Flags attribute, so a combined value such as
    /// 0x21 prints as a number rather than as member names.
    /// </summary>
    internal enum ExtraStreamFunc
    {
        XEAR_3D_EX = 0x00000001,
        ASIO_2_2 = 0x00000002,
        SOUNDRADAR = 0x00000004,
        XEAR_3D_GX_20 = 0x00000008,
        PREVIEW = 0x00000010,
        MIX_WITH_WAVE = 0x00000020,
        XEAR_GF_SURROUND = 0x00000040
    }


    public enum FeatureState {
        Disabled = 0,
        Enabled = 1
    }


    public enum FeatureSupport
    {
        not_support = 0,
        support = 1
    }


    /// <summary>
    /// StringEnumConverter writes members as their names, e.g. Cartoon as "Cartoon", so renaming a
    /// member stops JSON saved earlier from reading back.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum MagicVoiceMode
    {
        Monster = 0,
        Cartoon = 1,
        Male = 2,
        Female = 3
    }


    public enum MagicVoiceProperty
    {
        Enable_MAGICVOICE = 0,
        MagicVoice_Selection = 1
    }


    public enum MonitorVolumeControlProperty
    {
        GetAAMaxVol = 0,
        GetAAMinVol = 1,
        GetAAVolStep = 2,
        AAVolumeControl = 3,
        AAMuteControl = 4,
        AAVolumeScalarControl = 5
    }


    public enum NoiseReductionProperty
    {
        Enable_NOISEREDUCTION_LFX = 0,
        NoiseReduction_Level = 1
    }

    /// <summary>
    /// CaptureAndRender is 3, the bitwise OR of Capture 1 and Render 2, though the enum is not
    /// marked Flags.
    /// </summary>
    public enum PropertySupport
    {
        None = 0,
        Capture = 1,
        Render = 2,
        CaptureAndRender = 3
    }

    public enum PropertyType
    {
        Read = 0,
        ReadAndWrite = 1
    }

    /// <summary>
    /// Operation and Feature are plain ints, so enum values such as RegOperation_Feature_Enable
    /// (-1) are stored after a cast.
    /// </summary>
    public struct REGISTER_OPERATION
    {
        public int Operation;
        public int Feature;
        public VirtualSurroundValueType valueType;
    }


    internal enum Reserved
    {
        HardwareEQ = 0,
        MicrophoneBoost = 1,
        HeadphoneAmplifier = 2
    }


    public enum SystemInformationProperty
    {
        GetAudioCodecName = 0,
        GetFirmwareVer = 1,
        GetDriverVer = 2
    }


    [JsonConverter(typeof(StringEnumConverter))]
    public enum VirtualBassMode
    {
        Mode_1 = 0,
        Mode_2 = 1
    }

    public enum VirtualBassProperty
    {
        Enable_VIRTUALBASS_LFX = 0,
        VIRTUALBASS_Mode = 1,
        VIRTUALBASS_Level = 2,
        VIRTUALBASS_CutOffFrequency = 3
    }

    /// <summary>
    /// Codes 0, 6 and 7 select a feature group, and each member shares its name with the enum that
    /// lists that group's bits or entries.
    /// </summary>
    internal enum SupportFeature
    {
        CMediaDSP0 = 0x00000000,
        ExtraStreamFunc = 0x00000006,//6
        Reserved = 0x00000007//7,
    }


    public enum VirtualSurroundEffectProperty
    {
        VirtualSurroundEffectControl = 0,
        // 别名（耳机业务层在 switch 中使用）
        VSurround_VirtualSurroundCtrl = VirtualSurroundEffectControl
    }


    /// <summary>
    /// RegOperation_Feature_Enable is -1, which places it ahead of the settings numbered from 0.
    /// </summary>
    public enum VirtualSurroundFeature
    {
        RegOperation_Feature_Enable = -1,
        Reg_XearSurroundHP_Room = 0,
        Reg_XearSurroundHP_Mode,
        Reg_XearSurroundHP_TOP,

        // 别名（耳机业务层在 switch 中使用）
        State = RegOperation_Feature_Enable,
        Room = Reg_XearSurroundHP_Room,
        Mode = Reg_XearSurroundHP_Mode
    }

    [JsonConverter(typeof(StringEnumConverter))]
    public enum VirtualSurroundMode
    {
        Music = 0,
        Movie = 1
    }

    [JsonConverter(typeof(StringEnumConverter))]
    public enum VirtualSurroundRoom
    {
        Room_Big = 0,
        Room_Middle = 1,
        Room_Small = 2
    }

    public enum VirtualSurroundValueType
    {
        ValueType_LONG = 0,
        ValueType_FLOAT = 1
    }


    public enum VoiceClarityProperty
    {
        Enable_VOICECLARITY_LFX = 0,
        VOICECLARITY_LEVEL = 1,
        VOICECLARITY_NOISESUPP_LEVEL = 2
    }

    /// <summary>
    /// Master is -1, so the speaker channels keep indexes 0 to 7, FrontLeft 0 through SideRight 7;
    /// JSON stores the names, not these numbers.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum VolumeChannel
    {
        Master = -1,
        FrontLeft = 0,
        FrontRight,
        BackLeft,
        BackRight,
        Center,
        Subwoofer,
        SideLeft,
        SideRight,

        // 别名（耳机只有左右两个通道，业务层在 switch 中使用）
        Left = FrontLeft,
        Right = FrontRight
    }


    /// <summary>
    /// Codes 0 to 5 run in the same order as MonitorVolumeControlProperty, so a code carries over
    /// between the two unchanged.
    /// </summary>
    public enum VolumeControlProperty
    {
        GetMaxVol = 0,
        GetMinVol = 1,
        GetVolStep = 2,
        VolumeControl = 3,
        MuteControl = 4,
        VolumeScalarControl = 5
    }
}
