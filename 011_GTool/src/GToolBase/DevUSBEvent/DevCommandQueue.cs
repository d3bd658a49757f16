using Gtool.Entity.Headset.GH300;
using System.ComponentModel;
using Zenas.ClassLib;

namespace GtoolBase.DevUSBEvent
{
    public enum Device_E
    {
        /// <summary>
        /// 灯效同步
        /// </summary>
        [Description("灯效同步")]
        ZZ_CDeviceSync = -1,

        [UnbindEnumExtendedAttribute]
        ZENAS_CDeviceDemo = 0,

        [Description("Mouse")]
        JALBERIO_CDeviceAZ2,

        [Description("Keyboard")]
        JALBERIO_CDeviceKMB,

        [Description("MouseMat")]
        JALBERIO_CDeviceOA6,

        [Description("LightSyncHub")]
        A3_CDeviceMNTENE6K7750,

        [Description("Mouse")]
        JALBERIO_CDeviceAZ7,

        [Description("Keyboard")]
        JALBERIO_CDeviceKMD,

        [Description("Monitor")]
        LANRALIN_CDeviceAG273QS4R4,

        [Description("Keyboard")]
        JALBERIO_CDeviceKME,

        /// <summary>
        /// 贝盈
        /// </summary>
        [Description("Mouse")]
        BEIYING_CDeviceGM510,

        [Description("Headset")]
        CMEDIA_CDeviceGH300,

        [Description("Mouse")]
        BEIYING_CDeviceGM530,

        [Description("Mouse")]
        BEIYING_CDeviceGM300,

        [Description("Keyboard")]
        BEIYING_CDeviceGK530,

        [Description("Headset")]
        CMEDIA_CDeviceGH300UI,

        [Description("Keyboard")]
        JALBERIO_CDeviceKMB1,

        [Description("Mouse")]
        MELVIBEX_CDeviceGM210,

        [Description("Mouse")]
        BEIYING_CDeviceAGM600,

        [Description("Headset")]
        VALLETO_CDeviceAGH600,

        [Description("Keyboard")]
        [UnbindEnumExtendedAttribute()]
        BEIYING_CDeviceAGK600,

        [Description("Headset")]
        [UnbindEnumExtendedAttribute()]
        VALLETO_CDeviceOpenAGH600,

        [Description("Keyboard")]
        JALBERIO_CDeviceKMB2,

        AE_9,
        AGH600,
        AGK600,
        AGK700,
        AGM600,
        AGM700,
        AZ7,
        B550M_1,
        B560M_1,
        B660M_1,
        B760M_1,
        BEIYING_CDeviceAG520Tiger,
        BEIYING_CDeviceAG520Unicorn,
        BEIYING_CDeviceKM710,
        CDeviceLANRALINAgon,
        CDevice_VENDOR_X_USB_EP2,
        Camera,
        DEV2,
        DEVICE_FMPad_FMPAD_OA6,
        DIP,
        D_AB13X_INT_V10,
        D_GH300_GG_V10,
        Default,
        Device_Un,
        Device_YUSB,
        EDD_USB_KM_B,
        EDD_USB_KM_B1,
        EDD_USB_KM_B2,
        EDD_USB_KM_D,
        EDD_USB_KM_D1,
        ENE6K7750,
        EQUMENT_OPEN,
        FURY_S_MINI,
        GK330,
        GK510,
        GK530,
        GM211,
        GM211_SHARKOON,
        GM300,
        GM330,
        GM500,
        GM510,
        GM530,
        GMF211,
        GM_AIR1X_WhiteRed,
        GMenu,
        HEADSET_COLT,
        HEADSET_DAVIDA,
        HEADSET_GLOCK,
        HEADSET_Groins,
        HEADSET_MAGNIL,
        HEADSET_MK808,
        HEADSET_Nahanni,
        HEADSET_Pegasus,
        HEADSET_QSROG,
        HEADSET_RUGER,
        HEADSET_SROG,
        HEADSET_TEAMC,
        HEADSET_YQKS,
        Hub2,
        KEYBOARD_DIAMOND,
        KEYBOARD_GARNET,
        LANRALIN,
        LANRALIN_CallMonitor,
        MB3871_1,
        MELVIBEX_MCU,
        MIC_1,
        MISC_1,
        MK321,
        MK321_GK530,
        MK322_GK530,
        MK330,
        MK500,
        MK530,
        MNT,
        MOSART,
        MOUSEPAD,
        MOUSE_AZ2,
        MPG430DI_1,
        MPG575GI_1,
        Main,
        Manual,
        Monitor,
        NON,
        NULL,
        None,
        Null,
        OLED_2,
        SLIMLOGITECH,
        SOUNDCARD_1,
        SOUNDCARD_2,
        SOUNDCARD_3,
        SPEAKER_CHESPIN,
        System,
        TAG,
        UKN,
        Unknown,
        VALLETO,
        VP_3,
        WIN32_1,
        X790F_1,
        XF301,
        XH885,
        Z790F_1,
        Z790I_1,
        _10AZ2,
        _8_A_1R1,
        _8_A_1R1_1,
        _8_A_MIX,
        _8_A_RGB,
        _8_A_RGB_MACRO,
        unknown,
    }

    

    /// <summary>
    /// 设备厂家类型
    /// </summary>
    public enum Facturer_E
    {
        [Description("未知厂家")]
        [UnbindEnumExtendedAttribute]
        ZENAS,

        /// <summary>
        /// 华兮
        /// </summary>
        [Description("华兮")]
        JALBERIO,

        [Description("LANRALIN")]
        LANRALIN,

        /// <summary>
        /// 贝盈
        /// </summary>
        [Description("贝盈")]
        BeiYing,

        /// <summary>
        /// 骅讯电子
        /// </summary>
        [Description("骅讯电子")]
        CMEDIA,

        [Description("凌阳")]
        MELVIBEX,

        [Description("艾旺")]
        VALLETO,

        AKEKO,
        ASMUSSELN,
        AZ7,
        BRISALIO,
        ENE,
        ESPORT,
        GT_ZALTANEX,
        KMB,
        MelviBex,
        OKSE,
        SENICON,
        北鹰,
    }

    /// <summary>
    /// 设备类型
    /// </summary>
    public enum Equipment_E
    {
        [Description("显示器")]
        Monitor,
        [Description("键盘")]
        Keyboard,
        [Description("鼠标")]
        Mouse,
        [Description("鼠标垫")]
        MouseMat,
        [Description("耳机")]
        Headset,

        FEATURE_REPORT,
        H510I,
        HS_AS100,
        HS_AS200,
        Key,
        MIC,
        MK321,
        MK322,
        MK330,
        NULL,
        None,
        OLED,
        RTSS,
        SOUND,
        WIN32,
    }
}
