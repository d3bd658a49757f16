/*
 * Declares three enums for classifying hardware: Device_E names device models and aliases,
 * Facturer_E names makers, and Equipment_E names device kinds. Members carry a Chinese or English
 * Description, and many also carry an UnbindEnumExtended marker. The English Description strings
 * on Device_E mostly match Equipment_E member names, so a device's Description can be read as its
 * kind.
 */
using Gtool.Entity.Headset.GH300;
using System.ComponentModel;
using Zenas.ClassLib;

namespace GtoolBase.DevUSBEvent
{
    /// <summary>
    /// Only ZZ_CDeviceSync (-1), ZENAS_CDeviceDemo (0) and unknown have explicit values; every
    /// other member takes the previous value plus one. Inserting, deleting or moving a member
    /// therefore renumbers all members after it; for example, JALBERIO_CDeviceAZ2 is 1 and
    /// CMEDIA_CDeviceGH300 is 10.
    /// </summary>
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
        [UnbindEnumExtended]
        JALBERIO_CDeviceAZ2,

        [Description("Keyboard")]
        [UnbindEnumExtended]
        JALBERIO_CDeviceKMB,

        [Description("MouseMat")]
        [UnbindEnumExtended]
        JALBERIO_CDeviceOA6,

        /// <summary>
        /// A3_CDeviceMNTENE6K7750 (value 4) has a Description but no UnbindEnumExtended marker,
        /// unlike its neighbours.
        /// </summary>
        [Description("LightSyncHub")]
        A3_CDeviceMNTENE6K7750,

        [Description("Mouse")]
        [UnbindEnumExtended]
        JALBERIO_CDeviceAZ7,

        [Description("Keyboard")]
        [UnbindEnumExtended]
        JALBERIO_CDeviceKMD,

        [Description("Monitor")]
        [UnbindEnumExtended]
        LANRALIN_CDeviceAG273QS4R4,

        [Description("Keyboard")]
        [UnbindEnumExtended]
        JALBERIO_CDeviceKME,

        /// <summary>
        /// 贝盈
        /// </summary>
        [Description("Mouse")]
        [UnbindEnumExtended]
        BEIYING_CDeviceGM510,

        /// <summary>
        /// CMEDIA_CDeviceGH300 (10) and CMEDIA_CDeviceGH300UI (14) are separate values, though both
        /// are described as Headset.
        /// </summary>
        [Description("Headset")]
        [UnbindEnumExtended]
        CMEDIA_CDeviceGH300,

        [Description("Mouse")]
        [UnbindEnumExtended]
        BEIYING_CDeviceGM530,

        [Description("Mouse")]
        [UnbindEnumExtended]
        BEIYING_CDeviceGM300,

        [Description("Keyboard")]
        [UnbindEnumExtended]
        BEIYING_CDeviceGK530,

        [Description("Headset")]
        [UnbindEnumExtended]
        CMEDIA_CDeviceGH300UI,

        [Description("Keyboard")]
        [UnbindEnumExtended]
        JALBERIO_CDeviceKMB1,

        [Description("Mouse")]
        [UnbindEnumExtended]
        MELVIBEX_CDeviceGM210,

        [Description("Mouse")]
        [UnbindEnumExtended]
        BEIYING_CDeviceAGM600,

        [Description("Headset")]
        [UnbindEnumExtended]
        VALLETO_CDeviceAGH600,

        [Description("Keyboard")]
        [UnbindEnumExtendedAttribute()]
        BEIYING_CDeviceAGK600,

        [Description("Headset")]
        [UnbindEnumExtendedAttribute()]
        VALLETO_CDeviceOpenAGH600,

        [Description("Keyboard")]
        [UnbindEnumExtended]
        JALBERIO_CDeviceKMB2,

        /// <summary>
        /// Values continue from JALBERIO_CDeviceKMB2 (21), so AE_9 is 22 and AZ7 below is 26. AZ7
        /// is therefore a different value from JALBERIO_CDeviceAZ7 (5).
        /// </summary>
        [UnbindEnumExtended]
        AE_9,
        [UnbindEnumExtended]
        AGK600,
        [UnbindEnumExtended]
        AGK700,
        [UnbindEnumExtended]
        AGM700,
        [Description("Mouse")]
        AZ7,
        [UnbindEnumExtended]
        B550M_1,
        [UnbindEnumExtended]
        B560M_1,
        [UnbindEnumExtended]
        B660M_1,
        [UnbindEnumExtended]
        B760M_1,
        [UnbindEnumExtended]
        BEIYING_CDeviceAG520Tiger,
        [UnbindEnumExtended]
        BEIYING_CDeviceAG520Unicorn,
        [UnbindEnumExtended]
        BEIYING_CDeviceKM710,
        [UnbindEnumExtended]
        CDeviceLANRALINAgon,
        [UnbindEnumExtended]
        CDevice_VENDOR_X_USB_EP2,
        [UnbindEnumExtended]
        Camera,
        [UnbindEnumExtended]
        DEV2,
        [UnbindEnumExtended]
        D_AB13X_INT_V10,
        [UnbindEnumExtended]
        D_GH300_GG_V10,
        [UnbindEnumExtended]
        Default,
        [UnbindEnumExtended]
        EDD_USB_KM_B,
        [UnbindEnumExtended]
        EDD_USB_KM_B1,
        [UnbindEnumExtended]
        EDD_USB_KM_B2,
        [UnbindEnumExtended]
        EDD_USB_KM_D,
        [UnbindEnumExtended]
        EDD_USB_KM_D1,
        [UnbindEnumExtended]
        GM211,
        [UnbindEnumExtended]
        GM500,
        [UnbindEnumExtended]
        GM_AIR1X_WhiteRed,
        [UnbindEnumExtended]
        GMenu,
        /// <summary>
        /// The name prefix and the Description can disagree; for example, HEADSET_COLT is described
        /// as Mouse and HEADSET_Groins as Keyboard.
        /// </summary>
        [Description("Mouse")]
        HEADSET_COLT,
        [Description("Headset")]
        HEADSET_DAVIDA,
        [Description("Mouse")]
        HEADSET_GLOCK,
        [Description("Keyboard")]
        HEADSET_Groins,
        [Description("Headset")]
        HEADSET_MAGNIL,
        [Description("Mouse")]
        HEADSET_MK808,
        [Description("Keyboard")]
        HEADSET_Nahanni,
        [Description("Keyboard")]
        HEADSET_Pegasus,
        [Description("Keyboard")]
        HEADSET_QSROG,
        [Description("Mouse")]
        HEADSET_RUGER,
        [Description("Keyboard")]
        HEADSET_SROG,
        [Description("Headset")]
        HEADSET_TEAMC,
        [Description("Headset")]
        HEADSET_YQKS,
        [UnbindEnumExtended]
        Hub2,
        [Description("Keyboard")]
        KEYBOARD_DIAMOND,
        [Description("Keyboard")]
        KEYBOARD_GARNET,
        [Description("Monitor")]
        LANRALIN,
        [UnbindEnumExtended]
        MB3871_1,
        [UnbindEnumExtended]
        MIC_1,
        [UnbindEnumExtended]
        MISC_1,
        [Description("MouseMat")]
        MOUSEPAD,
        [Description("Mouse")]
        MOUSE_AZ2,
        [UnbindEnumExtended]
        MPG430DI_1,
        [UnbindEnumExtended]
        MPG575GI_1,
        [UnbindEnumExtended]
        Main,
        [UnbindEnumExtended]
        Manual,
        /// <summary>
        /// NON, NULL, None and Null are four distinct members with consecutive values, not one
        /// shared empty value; they differ only in spelling or case.
        /// </summary>
        [UnbindEnumExtended]
        NON,
        [UnbindEnumExtended]
        NULL,
        [UnbindEnumExtended]
        None,
        [UnbindEnumExtended]
        Null,
        [UnbindEnumExtended]
        OLED_2,
        [UnbindEnumExtended]
        SLIMLOGITECH,
        [UnbindEnumExtended]
        SOUNDCARD_1,
        [UnbindEnumExtended]
        SOUNDCARD_2,
        [UnbindEnumExtended]
        SOUNDCARD_3,
        [Description("Mouse")]
        SPEAKER_CHESPIN,
        [UnbindEnumExtended]
        TAG,
        [UnbindEnumExtended]
        VP_3,
        [UnbindEnumExtended]
        WIN32_1,
        [UnbindEnumExtended]
        X790F_1,
        [UnbindEnumExtended]
        XF301,
        [UnbindEnumExtended]
        XH885,
        [UnbindEnumExtended]
        Z790F_1,
        [UnbindEnumExtended]
        Z790I_1,
        [UnbindEnumExtended]
        _8_A_1R1,
        [UnbindEnumExtended]
        _8_A_1R1_1,
        [UnbindEnumExtended]
        _8_A_MIX,
        [UnbindEnumExtended]
        _8_A_RGB,
        [UnbindEnumExtended]
        _8_A_RGB_MACRO,
        /// <summary>
        /// unknown takes value 0, the same as ZENAS_CDeviceDemo, and because it is explicit and
        /// last it shifts no other member. Parsing either name yields 0, and ToString on 0 may give
        /// either name.
        /// </summary>
        [UnbindEnumExtended]
        unknown = ZENAS_CDeviceDemo,
    }

    

    /// <summary>
    /// 设备厂家类型
    /// </summary>
    public enum Facturer_E
    {
        /// <summary>
        /// Every Facturer_E member is numbered implicitly from ZENAS at 0: JALBERIO 1, LANRALIN 2,
        /// BeiYing 3, CMEDIA 4, MELVIBEX 5, VALLETO 6, then the unannotated names from AKEKO (7) to
        /// 北鹰 (18). Their order therefore fixes their numbers.
        /// </summary>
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
        /// <summary>
        /// MelviBex (15) differs from MELVIBEX (5) only in case, so a name lookup must compare
        /// case-sensitively to keep them apart.
        /// </summary>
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
        /// <summary>
        /// Monitor (0) to Headset (4) are the only kinds with Chinese descriptions, and their names
        /// match the English Description strings on Device_E. Device_E's LightSyncHub has no member
        /// here, and FEATURE_REPORT (5) onward have no Description.
        /// </summary>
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
