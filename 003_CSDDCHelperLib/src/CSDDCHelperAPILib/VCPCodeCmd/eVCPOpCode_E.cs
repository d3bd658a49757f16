using System.ComponentModel;
using Evrenor.ClassLib;
using ILoggerLib;

namespace CSDDCHelperAPILib.VCPCodeCmd
{
    public enum eVCPOpCode_E
    {
        None,
        /// <summary>
        /// 亮度情景模式
        /// </summary>
        [Description("亮度情景模式")]
        ECOMode = 0x11,

        /// <summary>
        /// 标准
        /// </summary>
        [Description("标准")]
        ECOMode_STANDARD = 0,
        /// <summary>
        /// 节能
        /// </summary>
        [Description("节能")]
        ECOMode_TEXT = 1,
        /// <summary>
        /// 网络
        /// </summary>
        [Description("网络")]
        ECOMode_INTERNET = 2,
        /// <summary>
        /// 游戏
        /// </summary>
        [Description("游戏")]
        ECOMode_GAME = 3,
        /// <summary>
        /// 电影
        /// </summary>
        [Description("电影")]
        ECOMode_MOVIE = 4,
        /// <summary>
        /// 运动
        /// </summary>
        [Description("运动")]
        ECOMode_SPORT = 5,
        /// <summary>
        /// 阅读
        /// </summary>
        [Description("阅读")]
        ECOMode_Reading = 6,
        /// <summary>
        /// CSDDC24.1 Gamma
        /// </summary>
        Gamma = 0x12,
        /// <summary>
        /// DCR
        /// </summary>
        DCR = 0x13,
        /// <summary>
        /// 关闭
        /// </summary>
        DCR_Off = 0x00,
        /// <summary>
        /// 打开
        /// </summary>
        DCR_On = 0x01,

        /// <summary>
        /// CSDDC24.1 画质自定义功能
        /// </summary>
        CleanVision = 0x14,

        //扩展
        /// <summary>
        /// 响应速度
        /// </summary>
        OverDrive = 0x51,
        /// <summary>
        /// HDR
        /// </summary>
        HDRMode = 0x52,
        /// <summary>
        /// LED灯颜色
        /// </summary>
        LEDColor = 0x53,
        /// <summary>
        /// LED灯亮度
        /// </summary>
        LEDIntensity = 0x54,
        /// <summary>
        /// 低输入延迟
        /// </summary>
        LowInputLag = 0x55,
        USBCharging = 0x56,
        /// <summary>
        /// 游戏色调
        /// </summary>
        [Description("游戏色调")]
        GameColor = 0x57,
        /// <summary>
        /// 暗场控制
        /// </summary>
        [Description("暗场控制")]
        ShadowControl = 0x58,
        /// <summary>
        /// 低蓝光模式
        /// </summary>
        [Description("低蓝光模式")]
        LowBlueMode = 0x59,
        /// <summary>
        /// 低蓝光->关闭
        /// </summary>
        [Description("关闭")]
        LowBlueMode_Off = 0x00,
        /// <summary>
        /// 低蓝光->多媒体
        /// </summary>
        [Description("多媒体")]
        LowBlueMode_Multimedia = 0x01,
        /// <summary>
        /// 低蓝光->网络
        /// </summary>
        [Description("网络")]
        LowBlueMode_Internet = 0x02,
        /// <summary>
        /// 低蓝光->办公室
        /// </summary>
        [Description("办公室")]
        LowBlueMode_Office = 0x03,
        /// <summary>
        /// 低蓝光->阅读
        /// </summary>
        [Description("阅读")]
        LowBlueMode_Reading = 0x04,

        /// <summary>
        /// CrosshairDot - Off ON
        /// </summary>
        DialPoint = 0x5A,
        /// <summary>
        /// CrosshairDot - Off
        /// </summary>
        DialPoint_Off = 0x00,
        /// <summary>
        /// CrosshairDot - ON
        /// </summary>
        DialPoint_On = 0x01,

        /// <summary>
        /// 帧计数器
        /// </summary>
        [Description("帧计数器")]
        FrameCounter = 0x5B,
        /// <summary>
        /// 帧计数器 - 关闭
        /// </summary>
        [Description("关闭")]
        FrameCounter_Off = 0x00,
        /// <summary>
        /// 帧计数器 - 右上
        /// </summary>
        [Description("右上")]
        FrameCounter_RightUp = 0x01,
        /// <summary>
        /// 帧计数器 - 右下
        /// </summary>
        [Description("右下")]
        FrameCounter_RightDown = 0x02,
        /// <summary>
        /// 帧计数器 - 左下
        /// </summary>
        [Description("左下")]
        FrameCounter_LeftDown = 0x03,
        /// <summary>
        /// 帧计数器 - 左上
        /// </summary>
        [Description("左上")]
        FrameCounter_LeftUp = 0x04,

        /// <summary>
        /// LightFX
        /// </summary>
        LightFX = 0x60,
        /// <summary>
        /// LightFX Mode
        /// </summary>
        LightFXMode = 0x61,
        /// <summary>
        /// LightFX Ex Mode
        /// </summary>
        Pattern = 0x62,
        /// <summary>
        /// LightFX Ex Mode - R Color
        /// </summary>
        ForegroundR = 0x63,
        /// <summary>
        /// LightFX Ex Mode - G Color
        /// </summary>
        ForegroundG = 0x64,
        /// <summary>
        /// LightFX Ex Mode - B Color
        /// </summary>
        ForegroundB = 0x65,
        /// <summary>
        /// LightFX Ex Mode - Background R Color
        /// </summary>
        BackgroundR = 0x66,
        /// <summary>
        /// LightFX Ex Mode - Background G Color
        /// </summary>
        BackgroundG = 0x67,
        /// <summary>
        /// LightFX Ex Mode - Background B Color
        /// </summary>
        BackgroundB = 0x68,

        /// <summary>
        /// <para>24.01 Add DCB Mode</para>
        /// <para>DCB 模式</para>
        /// </summary>
        [Description("DCB模式")]
        ColorBoost = 0x8,
        /// <summary>
        /// <para>24.01 Add DCB Mode Off</para>
        /// <para>DCB 模式 关闭</para>
        /// </summary>
        [Description("关闭")]
        DCBOff = 0x0,
        /// <summary>
        /// <para>24.01 Add DCB Mode Enhance</para>
        /// <para>DCB 模式 全色增强</para>
        /// </summary>
        [Description("全色增强")]
        FullEnhance = 0x21,
        /// <summary>
        /// <para>24.01 Add DCB Mode Skin</para>
        /// <para>DCB 模式 自然肤色</para>
        /// </summary>
        [Description("自然肤色")]
        NatureSkin = 0x22,
        /// <summary>
        /// <para> 24.01 Add DCB Mode SkyBlue</para>
        /// <para>DCB 模式 蔚蓝风景</para>
        /// </summary>
        [Description("蔚蓝风景")]
        SkyBlue = 0x23,
        /// <summary>
        /// <para>24.01 Add DCB Mode Field</para>
        /// <para>DCB 模式 绿茵场景</para>
        /// </summary>
        [Description("绿茵场景")]
        GreenField = 0x24,
        /// <summary>
        /// <para>24.01 Add DCB Mode AutoDetect</para>
        /// <para>DCB 模式 自动检测</para>
        /// </summary>
        [Description("自动检测")]
        AutoDetect = 0x25,

        [UnbindEnumExtended]
        Demo = 0x26
    }
}
