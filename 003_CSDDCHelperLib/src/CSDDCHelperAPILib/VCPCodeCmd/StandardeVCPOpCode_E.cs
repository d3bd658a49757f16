/*
 * Gives a name to each single-byte VCP control code from 0x00 to 0xFF, as the enum of the MCCS
 * table this library uses. Each member's value equals the hex digits in its name, so a code read
 * from or sent to a display casts to a named member with no gaps. Each member carries exactly one
 * attribute: either a System.ComponentModel Description holding a Chinese label, or
 * UnbindEnumExtended. Every OP_xx_NULL filler carries UnbindEnumExtended. The enum keeps the
 * default int underlying type, so casting any member to byte keeps its value.
 */
using System.ComponentModel;
using Zenas.ClassLib;
using static Zenas.ClassLib.EnumExtended;

namespace CSDDCHelperAPILib.VCPCodeCmd
{
    /// <summary>
    /// DDC 标准协议使用
    /// MCCS标准 的表格中 有一个描述  Control IDControl Name 已经不在使用状态
    /// </summary>
    public enum StandardeVCPOpCode_E
    {
        /// <summary>
        /// The zero member: default(StandardeVCPOpCode_E), and any field of this type left
        /// unassigned, equal OP_00_NULL. So an unset code lands on an unbound placeholder, not on a
        /// real control such as OP_04_RestoreFactoryDefaults.
        /// </summary>
        [UnbindEnumExtended]
        OP_00_NULL = 0x00,
        [UnbindEnumExtended]
        OP_01_Degauss = 0x01,
        [UnbindEnumExtended]
        OP_02_NewControlValue = 0x02,
        [UnbindEnumExtended]
        OP_03_SoftControls = 0x03,

        /// <summary>
        /// This is the lowest value that carries a Description instead of UnbindEnumExtended; its
        /// label means reset. The label can be read at runtime through DescriptionAttribute, and
        /// changing it leaves the member name and the value 0x04 as they are.
        /// </summary>
        [Description("重置")]
        OP_04_RestoreFactoryDefaults = 0x04,
        [UnbindEnumExtended]
        OP_05_RestoreFactoryLumContrastDef = 0x05,
        [UnbindEnumExtended]
        OP_06_RestoreFactoryGeometryDefaults = 0x06,
        [UnbindEnumExtended]
        OP_07_NULL = 0x07,
        [UnbindEnumExtended]
        OP_08_RestoreFactoryColorDefaults = 0x08,
        [UnbindEnumExtended]
        OP_09_NULL = 0x09,
        [UnbindEnumExtended]
        OP_0A_RestoreFactoryTVDefaults = 0x0A,
        [UnbindEnumExtended]
        OP_0B_ColorTemperatureIncrement = 0x0B,
        [UnbindEnumExtended]
        OP_0C_ColorTemperatureRequest = 0x0C,
        [UnbindEnumExtended]
        OP_0D_NULL = 0x0D,
        /// <summary>
        /// Its label ties this code to VGA signal timing. The labels of 0x1E, 0x20, 0x30, 0x3E and
        /// 0x87 also name VGA adjustments, so these six bound members form one group of analog
        /// input controls.
        /// </summary>
        [Description("VGA 信号中 的总时钟Clock")]
        OP_0E_Clock = 0x0E,
        [UnbindEnumExtended]
        OP_0F_NULL = 0x0F,

        /// <summary>
        /// The label means brightness. As a worked example, (byte)OP_10_Luminance gives 0x10, which
        /// is 16, and (StandardeVCPOpCode_E)16 gives this member back, because the name prefix and
        /// the constant always match.
        /// </summary>
        [Description("亮度")]
        OP_10_Luminance = 0x10,
        [UnbindEnumExtended]
        OP_11_FleshToneEnhancement = 0x11,
        /// <summary>
        /// The label means contrast. It sits two codes above luminance, with the unbound OP_11
        /// placeholder between them, so stepping through the bound members one value at a time
        /// would hit unbound entries.
        /// </summary>
        [Description("对比度")]
        OP_12_Contrast = 0x12,
        [UnbindEnumExtended]
        OP_13_BacklightControl = 0x13,
        /// <summary>
        /// The label means colour temperature. The red, green and blue gain codes at 0x16, 0x18 and
        /// 0x1A are labelled as each colour's share of the colour temperature, so those three bound
        /// members sit next to this preset selector.
        /// </summary>
        [Description("色温")]
        OP_14_SelectColorPreset = 0x14,
        [UnbindEnumExtended]
        OP_15_NULL = 0x15,
        /// <summary>
        /// 红色色温占比
        /// </summary>
        [Description("红色色温占比")]
        OP_16_VideoGainDriveRed = 0x16,
        [UnbindEnumExtended]
        OP_17_UserColorVisionCompensation = 0x17,
        /// <summary>
        /// 绿色色温占比
        /// </summary>
        [Description("绿色色温占比")]
        OP_18_VideoGainDriveGreen = 0x18,
        /// <summary>
        /// The NULL fillers between the red, green and blue gains keep the table dense. Because of
        /// them, a cast of 0x19 or 0x1B still yields a defined name, and Enum.IsDefined returns
        /// true for every byte value.
        /// </summary>
        [UnbindEnumExtended]
        OP_19_NULL = 0x19,
        /// <summary>
        /// 蓝色色温占比
        /// </summary>
        [Description("蓝色色温占比")]
        OP_1A_VideoGainDriveBlue = 0x1A,
        [UnbindEnumExtended]
        OP_1B_NULL = 0x1B,
        [UnbindEnumExtended]
        OP_1C_Focus = 0x1C,
        [UnbindEnumExtended]
        OP_1D_NULL = 0x1D,
        /// <summary>
        /// vga自动调整看起来 有点问题
        /// </summary>
        [Description("vag自动调整")]
        OP_1E_AutoSetup = 0x1E,
        [UnbindEnumExtended]
        OP_1F_AutoColorSetup = 0x1F,
        /// <summary>
        /// vga左右微调
        /// </summary>
        [Description("vag左右微调")]
        OP_20_HorizontalPositionPhase = 0x20,
        [UnbindEnumExtended]
        OP_21_NULL = 0x21,
        /// <summary>
        /// The geometry codes from 0x22 through 0x2E are all unbound; the horizontal fine-tuning
        /// label at 0x20 is the only bound member in the 0x20 row.
        /// </summary>
        [UnbindEnumExtended]
        OP_22_HorizontalSize = 0x22,
        [UnbindEnumExtended]
        OP_23_NULL = 0x23,
        [UnbindEnumExtended]
        OP_24_HorizontalPincushion = 0x24,
        [UnbindEnumExtended]
        OP_25_NULL = 0x25,
        [UnbindEnumExtended]
        OP_26_HorizontalPincushionBalance = 0x26,
        [UnbindEnumExtended]
        OP_27_NULL = 0x27,
        [UnbindEnumExtended]
        OP_28_HorizontalConvergenceRB = 0x28,
        [UnbindEnumExtended]
        OP_29_HorizontalConvergenceMG = 0x29,
        [UnbindEnumExtended]
        OP_2A_HorizontalLinearity = 0x2A,
        [UnbindEnumExtended]
        OP_2B_NULL = 0x2B,
        [UnbindEnumExtended]
        OP_2C_HorizontalLinearityBalance = 0x2C,
        [UnbindEnumExtended]
        OP_2D_NULL = 0x2D,
        [UnbindEnumExtended]
        OP_2E_GrayScaleExpansion = 0x2E,
        [UnbindEnumExtended]
        OP_2F_NULL = 0x2F,
        /// <summary>
        /// VGA上下微调
        /// </summary>
        [Description("vag上下微调")]
        OP_30_VerticalPositionPhase = 0x30,
        /// <summary>
        /// This filler sits just after the bound vertical fine-tuning code 0x30. In the 0x30 row,
        /// only 0x30 and 0x3E carry a Description; every other member uses UnbindEnumExtended.
        /// </summary>
        [UnbindEnumExtended]
        OP_31_NULL = 0x31,
        [UnbindEnumExtended]
        OP_32_VerticalSize = 0x32,
        [UnbindEnumExtended]
        OP_33_NULL = 0x33,
        [UnbindEnumExtended]
        OP_34_VerticalPincushion = 0x34,
        [UnbindEnumExtended]
        OP_35_NULL = 0x35,
        [UnbindEnumExtended]
        OP_36_VerticalPincushionBalance = 0x36,
        [UnbindEnumExtended]
        OP_37_NULL = 0x37,
        [UnbindEnumExtended]
        OP_38_VerticalConvergenceRB = 0x38,
        [UnbindEnumExtended]
        OP_39_VerticalConvergenceMG = 0x39,
        [UnbindEnumExtended]
        OP_3A_VerticalLinearity = 0x3A,
        [UnbindEnumExtended]
        OP_3B_NULL = 0x3B,
        [UnbindEnumExtended]
        OP_3C_VerticalLinearityBalance = 0x3C,
        [UnbindEnumExtended]
        OP_3D_NULL = 0x3D,
        /// <summary>
        /// VGA 相位 调节
        /// </summary>
        [Description("vag相位")]
        OP_3E_ClockPhase = 0x3E,
        [UnbindEnumExtended]
        OP_3F_NULL = 0x3F,
        [UnbindEnumExtended]
        OP_40_HorizontalParallelogram = 0x40,
        [UnbindEnumExtended]
        OP_41_VerticalParallelogram = 0x41,
        [UnbindEnumExtended]
        OP_42_HorizontalKeystone = 0x42,
        [UnbindEnumExtended]
        OP_43_VerticalKeystone = 0x43,
        [UnbindEnumExtended]
        OP_44_Rotation = 0x44,
        [UnbindEnumExtended]
        OP_45_NULL = 0x45,
        [UnbindEnumExtended]
        OP_46_TopCornerFlare = 0x46,
        [UnbindEnumExtended]
        OP_47_NULL = 0x47,
        [UnbindEnumExtended]
        OP_48_TopCornerHook = 0x48,
        [UnbindEnumExtended]
        OP_49_NULL = 0x49,
        [UnbindEnumExtended]
        OP_4A_BottomCornerFlare = 0x4A,
        [UnbindEnumExtended]
        OP_4B_NULL = 0x4B,
        [UnbindEnumExtended]
        OP_4C_BottomCornerHook = 0x4C,
        [UnbindEnumExtended]
        OP_4D_NULL = 0x4D,
        /// <summary>
        /// Together with 0x4D, 0x50 and 0x51, this filler forms a run of plain placeholders. The
        /// values still count up one at a time, so there are no holes between 0x4C and 0x52.
        /// </summary>
        [UnbindEnumExtended]
        OP_4E_NULL = 0x4E,
        [UnbindEnumExtended]
        OP_4F_NULL = 0x4F,
        [UnbindEnumExtended]
        OP_50_NULL = 0x50,
        [UnbindEnumExtended]
        OP_51_NULL = 0x51,
        [UnbindEnumExtended]
        OP_52_ActiveControl = 0x52,
        [UnbindEnumExtended]
        OP_53_NULL = 0x53,
        [UnbindEnumExtended]
        OP_54_PerformancePreservation = 0x54,
        [UnbindEnumExtended]
        OP_55_NULL = 0x55,
        /// <summary>
        /// This identifier contains a non-ASCII letter, which C# allows. Code that refers to it, or
        /// parses it with Enum.Parse, must use the same spelling, and the same holds for
        /// OP_58_VMoiré.
        /// </summary>
        [UnbindEnumExtended]
        OP_56_HMoiré = 0x56,
        [UnbindEnumExtended]
        OP_57_NULL = 0x57,
        [UnbindEnumExtended]
        OP_58_VMoiré = 0x58,
        [UnbindEnumExtended]
        OP_59_6AxisSaturationControlRed = 0x59,
        [UnbindEnumExtended]
        OP_5A_6AxisSaturationControlYellow = 0x5A,
        [UnbindEnumExtended]
        OP_5B_6AxisSaturationControlGreen = 0x5B,
        [UnbindEnumExtended]
        OP_5C_6AxisSaturationControlCyan = 0x5C,
        [UnbindEnumExtended]
        OP_5D_6AxisSaturationControlBlue = 0x5D,
        [UnbindEnumExtended]
        OP_5E_6AxisSaturationControlMagenta = 0x5E,
        [UnbindEnumExtended]
        OP_5F_NULL = 0x5F,

        /// <summary>
        /// PIP/PBP 信号源
        /// </summary>
        [Description("PIPPB信号源")]
        OP_60_InputSource = 0x60,
        /// <summary>
        /// The filler between the bound input source code 0x60 and the bound speaker volume code
        /// 0x62 keeps 0x61 named.
        /// </summary>
        [UnbindEnumExtended]
        OP_61_NULL = 0x61,
        /// <summary>
        /// 显示器声音
        /// </summary>
        [Description("显示器声音")]
        OP_62_AudioSpeakerVolume = 0x62,
        [UnbindEnumExtended]
        OP_63_AudioSpeakerPairSelect = 0x63,
        [UnbindEnumExtended]
        OP_64_AudioMicrophoneVolume = 0x64,
        [UnbindEnumExtended]
        OP_65_NULL = 0x65,
        [UnbindEnumExtended]
        OP_66_AmbientLightSensor = 0x66,
        [UnbindEnumExtended]
        OP_67_NULL = 0x67,
        [UnbindEnumExtended]
        OP_68_NULL = 0x68,
        [UnbindEnumExtended]
        OP_69_NULL = 0x69,
        [UnbindEnumExtended]
        OP_6A_NULL = 0x6A,
        [UnbindEnumExtended]
        OP_6B_NULL = 0x6B,
        /// <summary>
        /// These black level names contain a double underscore, as do 0x6E and 0x70. A lookup by
        /// name must match that exact text, because Enum.Parse compares the whole identifier.
        /// </summary>
        [UnbindEnumExtended]
        OP_6C_Video__BlackLevelRed = 0x6C,
        [UnbindEnumExtended]
        OP_6D_NULL = 0x6D,
        [UnbindEnumExtended]
        OP_6E_Video__BlackLevelGreen = 0x6E,
        [UnbindEnumExtended]
        OP_6F_NULL = 0x6F,
        [UnbindEnumExtended]
        OP_70_Video__BlackLevelBlue = 0x70,
        [UnbindEnumExtended]
        OP_71_NULL = 0x71,
        /// <summary>
        /// 显示器的伽马值
        /// </summary>
        [Description( "伽马值")]
        OP_72_Gamma = 0x72,
        [UnbindEnumExtended]
        OP_73_LUTSize = 0x73,
        [UnbindEnumExtended]
        OP_74_SinglePointLUTOperation = 0x74,
        [UnbindEnumExtended]
        OP_75_BlockLUTOperation = 0x75,
        [UnbindEnumExtended]
        OP_76_RemoteProcedureCall = 0x76,
        [UnbindEnumExtended]
        OP_77_NULL = 0x77,
        [UnbindEnumExtended]
        OP_78_EDIDOperation = 0x78,
        [UnbindEnumExtended]
        OP_79_NULL = 0x79,
        [UnbindEnumExtended]
        OP_7A_NULL = 0x7A,
        [UnbindEnumExtended]
        OP_7B_NULL = 0x7B,
        /// <summary>
        /// 需要驱动支持才能调节
        /// </summary>
        [UnbindEnumExtended]
        OP_7C_AdjustZoom = 0x7C,
        [UnbindEnumExtended]
        OP_7D_NULL = 0x7D,
        [UnbindEnumExtended]
        OP_7E_NULL = 0x7E,
        [UnbindEnumExtended]
        OP_7F_NULL = 0x7F,
        [UnbindEnumExtended]
        OP_80_NULL = 0x80,
        [UnbindEnumExtended]
        OP_81_NULL = 0x81,
        [UnbindEnumExtended]
        OP_82_HorizontalMirrorFlip = 0x82,
        [UnbindEnumExtended]
        OP_83_NULL = 0x83,
        [UnbindEnumExtended]
        OP_84_VerticalMirrorFlip = 0x84,
        [UnbindEnumExtended]
        OP_85_NULL = 0x85,
        /// <summary>
        /// 图像比例
        /// </summary>
        [Description("图像比例")]
        OP_86_DisplayScaling = 0x86,
        /// <summary>
        /// Unlike its neighbours, this bound member has a label but no summary. The label names a
        /// VGA sharpness adjustment, and it directly follows the bound display scaling code 0x86.
        /// </summary>
        [Description("vag锐度")]
        OP_87_Sharpness = 0x87,
        [UnbindEnumExtended]
        OP_88_VelocityScanModulation = 0x88,
        [UnbindEnumExtended]
        OP_89_NULL = 0x89,
        [UnbindEnumExtended]
        OP_8A_ColorSaturation = 0x8A,
        [UnbindEnumExtended]
        OP_8B_TVChannelUpDown = 0x8B,
        [UnbindEnumExtended]
        OP_8C_TVSharpness = 0x8C,
        /// <summary>
        /// The label means mute. It is the only bound audio code in the 0x80 and 0x90 rows; treble,
        /// bass, balance and processor mode stay unbound, and the speaker volume label belongs to
        /// 0x62.
        /// </summary>
        [Description("静音")]
        OP_8D_AudioMute = 0x8D,
        [UnbindEnumExtended]
        OP_8E_TVContrast = 0x8E,
        [UnbindEnumExtended]
        OP_8F_AudioTreble = 0x8F,
        [UnbindEnumExtended]
        OP_90_Hue = 0x90,
        [UnbindEnumExtended]
        OP_91_AudioBass = 0x91,
        [UnbindEnumExtended]
        OP_92_TVBlackLevelLuminance = 0x92,
        [UnbindEnumExtended]
        OP_93_AudioBalanceLR = 0x93,
        [UnbindEnumExtended]
        OP_94_AudioProcessorMode = 0x94,
        [UnbindEnumExtended]
        OP_95_WindowPositionTL_X = 0x95,
        [UnbindEnumExtended]
        OP_96_WindowPositionTL_Y = 0x96,
        [UnbindEnumExtended]
        OP_97_WindowPositionBR_X = 0x97,
        /// <summary>
        /// This member differs from OP_97_WindowPositionBR_X only by its hex prefix and its value.
        /// Reading the name back with ToString gives the full identifier, prefix included, so the
        /// two never collide.
        /// </summary>
        [UnbindEnumExtended]
        OP_98_WindowPositionBR_X = 0x98,
        [UnbindEnumExtended]
        OP_99_NULL = 0x99,
        [UnbindEnumExtended]
        OP_9A_WindowBackground = 0x9A,
        [UnbindEnumExtended]
        OP_9B_6AxisColorControlRed = 0x9B,
        [UnbindEnumExtended]
        OP_9C_6AxisColorControlYellow = 0x9C,
        [UnbindEnumExtended]
        OP_9D_6AxisColorControlGreen = 0x9D,
        [UnbindEnumExtended]
        OP_9E_6AxisColorControlCyan = 0x9E,
        [UnbindEnumExtended]
        OP_9F_6AxisColorControlBlue = 0x9F,
        [UnbindEnumExtended]
        OP_A0_6AxisColorControlMagenta = 0xA0,
        [UnbindEnumExtended]
        OP_A1_NULL = 0xA1,
        [UnbindEnumExtended]
        OP_A2_AutoSetupOnOff = 0xA2,
        [UnbindEnumExtended]
        OP_A3_NULL = 0xA3,
        [UnbindEnumExtended]
        OP_A4_WindowMaskControl = 0xA4,
        /// <summary>
        /// PIPPDP切换使用
        /// </summary>
        [Description("PIPPBP切换")]
        OP_A5_WindowSelect = 0xA5,
        [UnbindEnumExtended]
        OP_A6_NULL = 0xA6,
        [UnbindEnumExtended]
        OP_A7_NULL = 0xA7,
        [UnbindEnumExtended]
        OP_A8_NULL = 0xA8,
        [UnbindEnumExtended]
        OP_A9_NULL = 0xA9,
        /// <summary>
        /// The label means screen orientation. It is the only bound member in the 0xA6 to 0xAF
        /// stretch, which holds unbound fillers and the unbound frequency codes.
        /// </summary>
        [Description("屏幕方向")]
        OP_AA_ScreenOrientation = 0xAA,
        [UnbindEnumExtended]
        OP_AB_NULL = 0xAB,
        [UnbindEnumExtended]
        OP_AC_HorizontalFrequency = 0xAC,
        [UnbindEnumExtended]
        OP_AD_NULL = 0xAD,
        [UnbindEnumExtended]
        OP_AE_VerticalFrequency = 0xAE,
        [UnbindEnumExtended]
        OP_AF_NULL = 0xAF,
        /// <summary>
        /// This member is left unbound, yet the note on OP_F7_PIPPBPType refers to it. No attribute
        /// links the two members, so any code that uses both relies only on their numeric values.
        /// </summary>
        [UnbindEnumExtended]
        OP_B0_Settings = 0xB0,
        [UnbindEnumExtended]
        OP_B1_NULL = 0xB1,
        [UnbindEnumExtended]
        OP_B2_FlatPanelSubPixelLayout = 0xB2,
        [UnbindEnumExtended]
        OP_B3_NULL = 0xB3,
        [UnbindEnumExtended]
        OP_B4_SourceTimingMode = 0xB4,
        [UnbindEnumExtended]
        OP_B5_SourceColorCoding = 0xB5,
        [UnbindEnumExtended]
        OP_B6_DisplayTechnologyType = 0xB6,
        [UnbindEnumExtended]
        OP_B7_DPVLDisplaystatus = 0xB7,
        [UnbindEnumExtended]
        OP_B8_DPVLPacketcount = 0xB8,
        [UnbindEnumExtended]
        OP_B9_DPVLDisplayXorigin = 0xB9,
        [UnbindEnumExtended]
        OP_BA_DPVLDisplayYorigin = 0xBA,
        [UnbindEnumExtended]
        OP_BB_DPVLHeaderCRCerrorcount = 0xBB,
        [UnbindEnumExtended]
        OP_BC_DPVLBodyCRCerrorcount = 0xBC,
        [UnbindEnumExtended]
        OP_BD_DPVLClientID = 0xBD,
        [UnbindEnumExtended]
        OP_BE_DPVLLinkcontrol = 0xBE,
        [UnbindEnumExtended]
        OP_BF_NULL = 0xBF,
        /// <summary>
        /// The 0xC0 row up to 0xCB is entirely unbound; the first label in that row is the OSD
        /// language code at 0xCC.
        /// </summary>
        [UnbindEnumExtended]
        OP_C0_DisplayUsageTime = 0xC0,
        [UnbindEnumExtended]
        OP_C1_NULL = 0xC1,
        [UnbindEnumExtended]
        OP_C2_DisplayDescriptorLength = 0xC2,
        [UnbindEnumExtended]
        OP_C3_TransmitDisplayDescriptor = 0xC3,
        [UnbindEnumExtended]
        OP_C4_EnableDisplayofDisplayDescriptor = 0xC4,
        [UnbindEnumExtended]
        OP_C5_NULL = 0xC5,
        [UnbindEnumExtended]
        OP_C6_ApplicationEnableKey = 0xC6,
        [UnbindEnumExtended]
        OP_C7_NULL = 0xC7,
        [UnbindEnumExtended]
        OP_C8_DisplayControllerType = 0xC8,
        [UnbindEnumExtended]
        OP_C9_DisplayFirmwareLevel = 0xC9,
        [UnbindEnumExtended]
        OP_CA_OSD = 0xCA,
        [UnbindEnumExtended]
        OP_CB_NULL = 0xCB,
        /// <summary>
        /// The label means OSD language. It is the only member between 0xAB and 0xD5 that carries a
        /// Description.
        /// </summary>
        [Description("OSD语言")]
        OP_CC_OSDLanguage = 0xCC,
        [UnbindEnumExtended]
        OP_CD_StatusIndicators = 0xCD,
        [UnbindEnumExtended]
        OP_CE_AuxiliaryDisplaySize = 0xCE,
        [UnbindEnumExtended]
        OP_CF_AuxiliaryDisplayData = 0xCF,
        /// <summary>
        /// 笔记本视频输出端口选择
        /// </summary>
        [UnbindEnumExtended]
        OP_D0_OutputSelection = 0xD0,
        [UnbindEnumExtended]
        OP_D1_NULL = 0xD1,
        [UnbindEnumExtended]
        OP_D2_AssetTag = 0xD2,
        [UnbindEnumExtended]
        OP_D3_NULL = 0xD3,
        [UnbindEnumExtended]
        OP_D4_StereoVideoMode = 0xD4,
        [UnbindEnumExtended]
        OP_D5_NULL = 0xD5,
        /// <summary>
        /// 休眠选择
        /// </summary>
        [Description("电源选项")]
        OP_D6_PowerMode = 0xD6,
        [UnbindEnumExtended]
        OP_D7_AuxiliaryPowerOutput = 0xD7,
        [UnbindEnumExtended]
        OP_D8_NULL = 0xD8,
        [UnbindEnumExtended]
        OP_D9_NULL = 0xD9,
        /// <summary>
        /// The scan mode and image mode codes stay unbound, while the bound display application
        /// code at 0xDC, labelled game mode, follows them.
        /// </summary>
        [UnbindEnumExtended]
        OP_DA_ScanMode = 0xDA,
        [UnbindEnumExtended]
        OP_DB_ImageMode = 0xDB,
        /// <summary>
        /// 游戏模式
        /// </summary>
        [Description("游戏模式")]
        OP_DC_DisplayApplication = 0xDC,
        [UnbindEnumExtended]
        OP_DD_NULL = 0xDD,
        [UnbindEnumExtended]
        OP_DE_ScratchPad = 0xDE,
        [UnbindEnumExtended]
        OP_DF_VCPVersion = 0xDF,
        /// <summary>
        /// This starts a run of nine placeholders from 0xE0 to 0xE8, each unbound. The next member,
        /// 0xE9, is the bound resolution notifier, so the values stay consecutive.
        /// </summary>
        [UnbindEnumExtended]
        OP_E0_NULL = 0xE0,
        [UnbindEnumExtended]
        OP_E1_NULL = 0xE1,
        [UnbindEnumExtended]
        OP_E2_NULL = 0xE2,
        [UnbindEnumExtended]
        OP_E3_NULL = 0xE3,
        [UnbindEnumExtended]
        OP_E4_NULL = 0xE4,
        [UnbindEnumExtended]
        OP_E5_NULL = 0xE5,
        [UnbindEnumExtended]
        OP_E6_NULL = 0xE6,
        [UnbindEnumExtended]
        OP_E7_NULL = 0xE7,
        [UnbindEnumExtended]
        OP_E8_NULL = 0xE8,

        /// <summary>
        /// 自动调整分辨率使用
        /// </summary>
        [Description("自动调整分辨率")]
        OP_E9_ResolutionNotifier = 0xE9,
        /// <summary>
        /// The two fillers at 0xEA and 0xEB sit just below the bound PIP/PBP size and location code
        /// 0xEC, whose explanation is a plain line comment instead of a summary.
        /// </summary>
        [UnbindEnumExtended]
        OP_EA_NULL = 0xEA,
        [UnbindEnumExtended]
        OP_EB_NULL = 0xEB,
        // 显示器PIP/PBP窗口的大小和位置
        [Description("PIPPBP的大小和位置")]
        OP_EC_PIPPBPSizeLocation = 0xEC ,
        /// <summary>
        /// Placeholders run from 0xED through 0xF1 before the bound power LED code 0xF2.
        /// </summary>
        [UnbindEnumExtended]
        OP_ED_NULL = 0xED,
        [UnbindEnumExtended]
        OP_EE_NULL = 0xEE,
        [UnbindEnumExtended]
        OP_EF_NULL = 0xEF,
        [UnbindEnumExtended]
        OP_F0_NULL = 0xF0,
        [UnbindEnumExtended]
        OP_F1_NULL = 0xF1,
        /// <summary>
        /// P5 和MCCS 两种控制方式
        /// 显示器部分支持电源灯亮度控制 手动 最亮的 80% 亮度
        /// 其他的显示器 > 80% 的最大亮度 灯带会白色的
        /// </summary>
        [Description("电源灯亮度")]
        OP_F2_PowerLED = 0xF2,
        /// <summary>
        /// The fillers 0xF3 to 0xF5 separate the power LED code from the three bound PIP/PBP and
        /// HDR codes at 0xF6 to 0xF8. Those three carry only a Description, with no
        /// UnbindEnumExtended.
        /// </summary>
        [UnbindEnumExtended]
        OP_F3_NULL = 0xF3,
        [UnbindEnumExtended]
        OP_F4_NULL = 0xF4,
        [UnbindEnumExtended]
        OP_F5_NULL = 0xF5,
        /// <summary>
        /// PIPPBP画面交换
        /// </summary>
        [Description("PIPPBP输入交换")]
        OP_F6_PIPPBPSwap = 0xF6,
        /// <summary>
        /// 设置 OP_B0_0x1e 可以获取到当前显示器是否支持 PIP和PBP
        /// 使用的是 并联式 还是 串联式
        /// </summary>
        [Description("判断PIPPBP类型")]
        OP_F7_PIPPBPType = 0xF7,
        /// <summary>
        /// HDR
        /// 设置大于 0
        /// </summary>
        [Description("HDR")]
        OP_F8_HDR = 0xF8,
        /// <summary>
        /// The last seven members, from 0xF9 to 0xFF, are all unbound fillers.
        /// </summary>
        [UnbindEnumExtended]
        OP_F9_NULL = 0xF9,
        [UnbindEnumExtended]
        OP_FA_NULL = 0xFA,
        [UnbindEnumExtended]
        OP_FB_NULL = 0xFB,
        [UnbindEnumExtended]
        OP_FC_NULL = 0xFC,
        [UnbindEnumExtended]
        OP_FD_NULL = 0xFD,
        [UnbindEnumExtended]
        OP_FE_NULL = 0xFE,
        /// <summary>
        /// The highest member equals 0xFF, the largest byte, so every member converts to byte
        /// without loss. An int above 0xFF cast to this enum is not defined, and ToString gives the
        /// bare number, for example 256 for 0x100.
        /// </summary>
        [UnbindEnumExtended]
        OP_FF_NULL = 0xFF,
    }
}
