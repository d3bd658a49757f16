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
        VALLETO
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
    }
}
