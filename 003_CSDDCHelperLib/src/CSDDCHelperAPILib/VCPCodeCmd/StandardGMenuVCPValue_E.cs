/*
 * Defines the value sets used for each monitor VCP setting, one enum per setting. Many members
 * carry Description text for display. Several take their numbers from constants in CGMenuUICmdVal
 * or eVCPOpCode_E, so those constants decide the values on the wire. StandardGMenuSupportFun_E
 * decodes the bitmap that says which extension settings a monitor has. Other enums are chosen by
 * the maximum the monitor reports, as with the HDR and LightFX families. Members marked
 * UnbindEnumExtended repeat an existing value under another name.
 */
using System;
using System.ComponentModel;
using Zenas.ClassLib;

namespace CSDDCHelperAPILib.VCPCodeCmd
{
    /// <summary>
    /// 扩展功能支持位 (OP_F8_HDR + OP_E1_NULL, 扩展码 0x00 回传的位图)
    /// 名称即扩展属性名 (eVCPOpCode_E / GMenuBase.Entity 中的属性名)
    /// </summary>
    [Flags]
    public enum StandardGMenuSupportFun_E
    {
        /// <summary>
        /// Each member is one bit of the reported bitmap. For example, 0x0015 has bits 0, 2 and 4
        /// set, which reads as ECOMode, DCR and HDRMode.
        /// </summary>
        [Description("亮度情景模式")]
        ECOMode = 1 << 0,
        [Description("伽马")]
        Gamma = 1 << 1,
        [Description("动态对比度")]
        DCR = 1 << 2,
        [Description("响应时间")]
        OverDrive = 1 << 3,
        [Description("HDR模式")]
        HDRMode = 1 << 4,
        [Description("LED颜色")]
        LEDColor = 1 << 5,
        [Description("LED亮度")]
        LEDIntensity = 1 << 6,
        [Description("USB充电")]
        USBCharging = 1 << 7,
        [Description("游戏色调")]
        GameColor = 1 << 8,
        [Description("暗场控制")]
        ShadowControl = 1 << 9,
        [Description("低蓝光模式")]
        LowBlueMode = 1 << 10,
        [Description("对焦点")]
        DialPoint = 1 << 11,
        [Description("帧计数器")]
        FrameCounter = 1 << 12,
        [Description("灯光")]
        LightFX = 1 << 13,
        [Description("DCB模式")]
        ColorBoost = 1 << 14,
        /// <summary>
        /// DCBModel is bit 15 (0x8000), so every flag fits in the low 16 bits.
        /// </summary>
        [Description("DCB模式选择")]
        DCBModel = 1 << 15,
    }

    /// <summary>
    /// 功能开关 (CGMenuUICmdVal.FunFlag_On / FunFlag_Off)
    /// </summary>
    public enum StandardFunFlag
    {
        /// <summary>
        /// The values come from CGMenuUICmdVal constants, which must be compile-time constants.
        /// Changing them changes what is sent for on and off.
        /// </summary>
        [Description("关闭")]
        Disbale = CGMenuUICmdVal.FunFlag_Off,
        [Description("打开")]
        Enable = CGMenuUICmdVal.FunFlag_On,
        /// <summary>
        /// 关 and 开 repeat Disbale and Enable. .NET does not define which name Enum.GetName or
        /// ToString returns for a duplicated value, so turning these values into text can yield
        /// either name.
        /// </summary>
        [UnbindEnumExtended]
        关 = Disbale,
        [UnbindEnumExtended]
        开 = Enable,
    }

    /// <summary>
    /// OP_DC_DisplayApplication 游戏模式
    /// </summary>
    public enum StandardGameModes_E
    {
        [Description("关闭")]
        Off = 0x00,
        /// <summary>
        /// The game modes run from 0x00 to 0x06 with no gaps. Only Off and Movies carry a
        /// Description.
        /// </summary>
        FPS = 0x01,
        RTS = 0x02,
        RPG = 0x03,
        Racing = 0x04,
        Sports = 0x05,
        [Description("电影")]
        Movies = 0x06,
    }

    /// <summary>
    /// OP_14_SelectColorPreset 色温 (值同 CSmartControlBRISALIOExtCmd.Color_E)
    /// </summary>
    public enum StandardLANRALINColorTemplate_E
    {
        /// <summary>
        /// The codes have gaps (0x02, 0x03, 0x06 and 0x07 have no member). A raw value read back
        /// from the monitor can therefore cast to an undefined member, and Enum.IsDefined tells the
        /// two cases apart.
        /// </summary>
        sRGB = 0x01,
        [Description("暖色 5000K")]
        Warm = 0x04,
        [Description("正常 6500K")]
        Normal = 0x05,
        [Description("冷色 9300K")]
        Cool = 0x08,
        [Description("用户")]
        User = 0x0B,
    }

    /// <summary>
    /// OP_D6_PowerMode 电源 (值同 CSmartControlBRISALIOExtCmd.PowerMode_E)
    /// </summary>
    public enum StandardPowerMode_E
    {
        /// <summary>
        /// On is 0x01 and the two standby states are 0x04 and 0x05; 0x02 and 0x03 have no member.
        /// </summary>
        [Description("开启")]
        On = 0x01,
        [Description("待机")]
        Standby4 = 0x04,
        [Description("关闭屏幕电源")]
        Standby5 = 0x05,
    }

    /// <summary>
    /// OP_86_DisplayScaling 图像比例
    /// </summary>
    public enum StandardDisplayScaling_E
    {
        /// <summary>
        /// Only 0x01, 0x02 and 0x08 are named; any other raw value is undefined here.
        /// </summary>
        [Description("1:1")]
        OneToOne = 0x01,
        [Description("宽高比")]
        Aspect = 0x02,
        [Description("全屏")]
        Full = 0x08,
    }

    /// <summary>
    /// OP_8D_AudioMute 静音 (CGMenuUICmdVal.Mute_On / Mute_Off)
    /// </summary>
    public enum StandardMuteType
    {
        [Description("静音")]
        On = CGMenuUICmdVal.Mute_On,
        [Description("取消静音")]
        Off = CGMenuUICmdVal.Mute_Off,
    }

    /// <summary>
    /// OP_60_InputSource 信号源 (值同 CSmartControlBRISALIOExtCmd.Source_E)
    /// </summary>
    public enum StandardSource_E
    {
        /// <summary>
        /// The named sources are 0x01, 0x03 and 0x0F to 0x12; the codes in between have no member.
        /// </summary>
        VGA_analog = 0x01,
        DVI_digital = 0x03,
        DisplayPort_1 = 0x0F,
        DisplayPort_2 = 0x10,
        HDMI_1 = 0x11,
        HDMI_2 = 0x12,
    }

    /// <summary>
    /// HDRMode 最大值 3
    /// </summary>
    public enum StandardHDRMode_E
    {
        /// <summary>
        /// StandardHDRMode_E and StandardHDR_E share names but not numbers. Raw 2 means Movie here
        /// but Picture in StandardHDR_E, so the enum must match the reported maximum.
        /// </summary>
        [Description("关闭")]
        Off = 0,
        [Description("图片")]
        Picture = 1,
        [Description("电影")]
        Movie = 2,
        [Description("游戏")]
        Game = 3,
    }

    /// <summary>
    /// HDRMode 最大值 4
    /// </summary>
    public enum StandardHDR_E
    {
        [Description("关闭")]
        Off = 0,
        DisplayHDR = 1,
        [Description("图片")]
        Picture = 2,
        [Description("电影")]
        Movie = 3,
        [Description("游戏")]
        Game = 4,
    }

    /// <summary>
    /// HDRMode 其他最大值
    /// </summary>
    public enum StandardHDR_O
    {
        /// <summary>
        /// For any other reported maximum, the setting is only off or on.
        /// </summary>
        [Description("关闭")]
        Off = 0,
        [Description("打开")]
        On = 1,
    }

    /// <summary>
    /// ColorBoost DCB模式: 每种模式是一个扩展码 (eVCPOpCode_E 同名), 用 StandardFunFlag 开关
    /// </summary>
    public enum DCBModel
    {
        /// <summary>
        /// Each member's value is the eVCPOpCode_E code of the same name, so renumbering that enum
        /// renumbers these. 关闭 repeats None.
        /// </summary>
        [Description("关闭")]
        None = eVCPOpCode_E.DCBOff,
        [UnbindEnumExtended]
        关闭 = None,
        [Description("全色增强")]
        FullEnhance = eVCPOpCode_E.FullEnhance,
        [Description("自然肤色")]
        NatureSkin = eVCPOpCode_E.NatureSkin,
        [Description("蔚蓝风景")]
        SkyBlue = eVCPOpCode_E.SkyBlue,
        [Description("绿茵场景")]
        GreenField = eVCPOpCode_E.GreenField,
        [Description("自动检测")]
        AutoDetect = eVCPOpCode_E.AutoDetect,
    }

    /// <summary>
    /// DCR 动态对比度 (eVCPOpCode_E.DCR_*)
    /// </summary>
    public enum DCR
    {
        Off = eVCPOpCode_E.DCR_Off,
        On = eVCPOpCode_E.DCR_On,
    }

    /// <summary>
    /// DialPoint 对焦点 (eVCPOpCode_E.DialPoint_*)
    /// </summary>
    public enum DialPoint
    {
        Off = eVCPOpCode_E.DialPoint_Off,
        On = eVCPOpCode_E.DialPoint_On,
    }

    /// <summary>
    /// ECOMode 亮度情景模式 (eVCPOpCode_E.ECOMode_*)
    /// </summary>
    public enum ECOMode
    {
        [Description("标准")]
        STANDARD = eVCPOpCode_E.ECOMode_STANDARD,
        [Description("节能")]
        TEXT = eVCPOpCode_E.ECOMode_TEXT,
        [Description("网络")]
        INTERNET = eVCPOpCode_E.ECOMode_INTERNET,
        [Description("游戏")]
        GAME = eVCPOpCode_E.ECOMode_GAME,
        [Description("电影")]
        MOVIE = eVCPOpCode_E.ECOMode_MOVIE,
        [Description("运动")]
        SPORT = eVCPOpCode_E.ECOMode_SPORT,
        [Description("阅读")]
        Reading = eVCPOpCode_E.ECOMode_Reading,
    }

    /// <summary>
    /// FrameCounter 帧计数器位置 (eVCPOpCode_E.FrameCounter_*)
    /// </summary>
    public enum FrameCounter
    {
        [Description("关闭")]
        Off = eVCPOpCode_E.FrameCounter_Off,
        [Description("右上")]
        RightUp = eVCPOpCode_E.FrameCounter_RightUp,
        [Description("右下")]
        RightDown = eVCPOpCode_E.FrameCounter_RightDown,
        [Description("左下")]
        LeftDown = eVCPOpCode_E.FrameCounter_LeftDown,
        [Description("左上")]
        LeftUp = eVCPOpCode_E.FrameCounter_LeftUp,
    }

    /// <summary>
    /// LowBlueMode 低蓝光模式 (eVCPOpCode_E.LowBlueMode_*)
    /// </summary>
    public enum LowBlueMode
    {
        [Description("关闭")]
        Off = eVCPOpCode_E.LowBlueMode_Off,
        [Description("多媒体")]
        Multimedia = eVCPOpCode_E.LowBlueMode_Multimedia,
        [Description("网络")]
        Internet = eVCPOpCode_E.LowBlueMode_Internet,
        [Description("办公室")]
        Office = eVCPOpCode_E.LowBlueMode_Office,
        [Description("阅读")]
        Reading = eVCPOpCode_E.LowBlueMode_Reading,
    }

    /// <summary>
    /// OverDrive 响应时间
    /// </summary>
    public enum OverDrive_E
    {
        /// <summary>
        /// OverDrive runs from 0 to 3 with Off at 0. By contrast, LEDColor_E starts at 1 and has no
        /// zero member.
        /// </summary>
        [Description("关闭")]
        Off = 0,
        [Description("弱")]
        Weak = 1,
        [Description("中")]
        Medium = 2,
        [Description("强")]
        Strong = 3,
    }

    /// <summary>
    /// Gamma 伽马
    /// </summary>
    public enum Gamma_E
    {
        /// <summary>
        /// Gamma values are zero-based, so Gamma1 is sent as 0.
        /// </summary>
        Gamma1 = 0,
        Gamma2 = 1,
        Gamma3 = 2,
    }

    /// <summary>
    /// LEDColor LED颜色 (最大值以显示器回传为准)
    /// </summary>
    public enum LEDColor_E
    {
        /// <summary>
        /// The colours start at 1, so a 0 read back matches no member.
        /// </summary>
        [Description("红")]
        Red = 1,
        [Description("绿")]
        Green = 2,
        [Description("蓝")]
        Blue = 3,
        [Description("黄")]
        Yellow = 4,
        [Description("青")]
        Cyan = 5,
        [Description("紫")]
        Purple = 6,
        [Description("白")]
        White = 7,
    }

    /// <summary>
    /// LEDIntensity LED亮度 (最大值以显示器回传为准)
    /// </summary>
    public enum LEDIntensity
    {
        [Description("关闭")]
        Off = 0,
        [Description("低")]
        Low = 1,
        [Description("中")]
        Medium = 2,
        [Description("高")]
        High = 3,
    }

    /// <summary>
    /// LightFX 灯光开关
    /// </summary>
    public enum LightFX_E
    {
        [Description("关闭")]
        LightFX_Off = 0,
        [Description("打开")]
        LightFX_On = 1,
    }

    /// <summary>
    /// LightFXMode 灯光模式, 显示器回传最大值 0x0C
    /// </summary>
    public enum LightFXMode_C
    {
        /// <summary>
        /// Mode1 is 1 and each later member adds one, so Mode12 is 12 (0x0C). The last member
        /// always equals the maximum named in the summary.
        /// </summary>
        Mode1 = 1, Mode2, Mode3, Mode4, Mode5, Mode6, Mode7, Mode8, Mode9, Mode10, Mode11, Mode12,
    }

    /// <summary>
    /// LightFXMode 灯光模式, 显示器回传最大值 0x0D
    /// </summary>
    public enum LightFXMode_D
    {
        /// <summary>
        /// LightFXMode_D adds Mode13 (0x0D). LightFXMode_E and LightFXMode_F each add one more
        /// member in the same way.
        /// </summary>
        Mode1 = 1, Mode2, Mode3, Mode4, Mode5, Mode6, Mode7, Mode8, Mode9, Mode10, Mode11, Mode12, Mode13,
    }

    /// <summary>
    /// LightFXMode 灯光模式, 显示器回传最大值 0x0E
    /// </summary>
    public enum LightFXMode_E
    {
        Mode1 = 1, Mode2, Mode3, Mode4, Mode5, Mode6, Mode7, Mode8, Mode9, Mode10, Mode11, Mode12, Mode13, Mode14,
    }

    /// <summary>
    /// LightFXMode 灯光模式, 显示器回传最大值 0x0F
    /// </summary>
    public enum LightFXMode_F
    {
        Mode1 = 1, Mode2, Mode3, Mode4, Mode5, Mode6, Mode7, Mode8, Mode9, Mode10, Mode11, Mode12, Mode13, Mode14, Mode15,
    }

    /// <summary>
    /// Pattern 灯光图案; 用户定义(外部输入控制)时颜色取 PatternUserDefine_E
    /// </summary>
    public enum Pattern_E
    {
        Pattern_1 = 0,
        Pattern_2 = 1,
        Pattern_3 = 2,
        /// <summary>
        /// Pattern_UserDefine is 3. UserDefine and 外部输入控制 repeat that value, so all three names
        /// compare equal.
        /// </summary>
        [UnbindEnumExtended]
        [Description("外部输入控制")]
        Pattern_UserDefine = 3,
        [UnbindEnumExtended]
        UserDefine = Pattern_UserDefine,
        [UnbindEnumExtended]
        外部输入控制 = Pattern_UserDefine,
    }

    /// <summary>
    /// 用户定义图案的前景/背景颜色, 每项是一个扩展码 (eVCPOpCode_E 同名)
    /// </summary>
    public enum PatternUserDefine_E
    {
        /// <summary>
        /// Each colour channel is a separate eVCPOpCode_E code, so the enum lists six codes, one
        /// per channel, rather than one packed colour.
        /// </summary>
        ForegroundR = eVCPOpCode_E.ForegroundR,
        ForegroundG = eVCPOpCode_E.ForegroundG,
        ForegroundB = eVCPOpCode_E.ForegroundB,
        BackgroundR = eVCPOpCode_E.BackgroundR,
        BackgroundG = eVCPOpCode_E.BackgroundG,
        BackgroundB = eVCPOpCode_E.BackgroundB,
    }
}
