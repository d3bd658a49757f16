using GToolBase.Entity.Common;
using System;
using System.ComponentModel;
using Zenas.ClassLib;

namespace GToolBase.Entity
{
    /// <summary>
    /// 基本类型
    /// </summary>
    public enum LightType : int
    {
        /// <summary>
        /// 主灯
        /// </summary>
        [Description("主灯")]
        MainLight,
        /// <summary>
        /// 侧灯
        /// </summary>
        [Description("侧灯")]
        SideLight,
        /// <summary>
        /// 标志灯
        /// </summary>
        [UnbindEnumExtended]
        Logo,
        /// <summary>
        /// 自定义颜色
        /// </summary>
        [UnbindEnumExtended]
        Custom,
        // 常亮（DPI 颜色等）
        [UnbindEnumExtended]
        Static,
        [UnbindEnumExtended]
        常亮 = Static,
    }

    /// <summary>
    /// 灯光效果
    /// </summary>
    public enum LedEffect : int
    {
        /// <summary>
        /// 全区颜色变化
        /// </summary>
        [Description("全区颜色变化")]
        Random,
        /// <summary>
        /// 分区颜色设定
        /// </summary>
        [Description("分区颜色设定")]
        Single,
        /// <summary>
        /// 常亮(同步测试)
        /// </summary>
        [UnbindEnumExtended]
        staticlight,
        /// <summary>
        /// 按配置文件的灯效(游戏灯效)
        /// </summary>
        [UnbindEnumExtended]
        Profile,
        // 键盘/鼠标/鼠标垫 (JALBERIO) 设备类使用的名称: rgbMode 开 = 全区颜色变化, 分区/单色 = 分区颜色设定
        [UnbindEnumExtended]
        [Description("全区颜色变化")]
        RGB = Random,
        [UnbindEnumExtended]
        [Description("全区颜色变化")]
        RGB模式 = Random,
        [UnbindEnumExtended]
        [Description("全区颜色变化")]
        COLORFULL = Random,
        [UnbindEnumExtended]
        [Description("全区颜色变化")]
        colorful = Random,
        [UnbindEnumExtended]
        [Description("全区颜色变化")]
        Bright = Random,
        [UnbindEnumExtended]
        [Description("分区颜色设定")]
        MONOCHROME = Single,
        [UnbindEnumExtended]
        [Description("分区颜色设定")]
        single = Single,
        [UnbindEnumExtended]
        [Description("分区颜色设定")]
        Custom = Single,
        [UnbindEnumExtended]
        [Description("分区颜色设定")]
        customized = Single,
        /// <summary>
        /// 关闭
        /// </summary>
        [UnbindEnumExtended]
        [Description("关闭")]
        Off = 0x40,
        [UnbindEnumExtended]
        [Description("关闭")]
        关闭模式 = Off,
        [UnbindEnumExtended]
        [Description("关闭")]
        BrightOff = Off,
        /// <summary>
        /// 玩家颜色
        /// </summary>
        [UnbindEnumExtended]
        [Description("玩家颜色")]
        Player_Color = 0x41,
        /// <summary>
        /// 由主机直接控制 (同步)
        /// </summary>
        [UnbindEnumExtended]
        [Description("直接控制")]
        Direct = 0x42,
        /// <summary>
        /// 耳机灯光: 单色
        /// </summary>
        [UnbindEnumExtended]
        Monochrome,
        // 北鹰(BeiYing) 设备用的名：炫彩(全彩) 与 单色
        [UnbindEnumExtended]
        Full = Random,
        [UnbindEnumExtended]
        Normal = Random,
        [UnbindEnumExtended]
        炫彩 = Random,
        [UnbindEnumExtended]
        单色 = Single,
    }

    /// <summary>
    /// DPI类型
    /// </summary>
    public enum DPIType : int
    {
        /// <summary>
        /// Dpi#1
        /// </summary>
        [Description("DPI#1")]
        DPI1,
        /// <summary>
        /// Dpi#2
        /// </summary>
        [Description("DPI#2")]
        DPI2,
        /// <summary>
        /// Dpi#3
        /// </summary>
        [Description("DPI#3")]
        DPI3,
        /// <summary>
        /// Dpi#4
        /// </summary>
        [Description("DPI#4")]
        DPI4,
        /// <summary>
        /// Dpi#5
        /// </summary>
        [Description("DPI#5")]
        DPI5,
        /// <summary>
        /// Smart
        /// </summary>
        [Description("SMART DPI")]
        SMART_DPI,
        /// <summary>
        /// Dpi#6
        /// </summary>
        [UnbindEnumExtended]
        [Description("DPI#6")]
        DPI6,
        // 北鹰(BeiYing)、MelviBex 设备的 DPI 名
        [UnbindEnumExtended]
        DPI400,
        [UnbindEnumExtended]
        DPI450,
        [UnbindEnumExtended]
        D1plus,
        [UnbindEnumExtended]
        Xdpi,
    }

    /// <summary>
    /// 延时时间
    /// </summary>
    public enum DelayTime : int
    {
        /// <summary>
        /// 0ms
        /// </summary>
        [Description("0")]
        Delay0 = 0x00,
        /// <summary>
        /// 3ms
        /// </summary>
        [Description("3")]
        Delay1 = 0x03,
        /// <summary>
        /// 6ms
        /// </summary>
        [Description("6")]
        Delay2 = 0x06,
        /// <summary>
        /// 9ms
        /// </summary>
        [Description("9")]
        Delay3 = 0x09,
    }

    /// <summary>
    /// 延迟含义；0：记录，1：固定，2：忽略
    /// </summary>
    public enum DelayType : int
    {
        /// <summary>
        /// 0：记录
        /// </summary>
        [Description("记录")]
        Record,
        /// <summary>
        /// 1：固定
        /// </summary>
        [Description("固定")]
        Fixed,
        /// <summary>
        /// 2：忽略
        /// </summary>
        [Description("忽略")]
        Ignore,
        // 实际延迟（记录）
        [UnbindEnumExtended]
        real = Record,
    }

    /// <summary>
    /// 梯度点击
    /// </summary>
    public enum EMouse : int
    {
        /// <summary>
        /// 左键
        /// </summary>
        [Description("左键")]
        Lift = 0x01,
        /// <summary>
        /// 右键
        /// </summary>
        [Description("右键")]
        Right = 0x02,
        /// <summary>
        /// 中键
        /// </summary>
        [Description("中键")]
        Midle = 0x04,
        /// <summary>
        /// 后退
        /// </summary>
        [Description("后退")]
        Back = 0x08,
        /// <summary>
        /// 前进
        /// </summary>
        [Description("前进")]
        Forward = 0x16,
    }

    public enum HotKeyType : int
    {
        [Description("None")]
        None = 0x00,
        [Description("Ctrl")]
        Ctrl = 0xE0,
        [Description(" Shift")]
        Shift = 0xE1,
        [Description("Alt")]
        Alt = 0xE2,
        [Description("Win")]
        Win = 0xE3,
        // 左侧修饰键（HID 用法码同上）
        [UnbindEnumExtended]
        LCtr = Ctrl,
        [UnbindEnumExtended]
        LShift = Shift,
        [UnbindEnumExtended]
        LAlt = Alt,
        [UnbindEnumExtended]
        LWin = Win,
    }

    /// <summary>
    /// RGB单个显示ARGB下标号码
    /// </summary>
    public enum ERGB : int
    {
        /// <summary>
        /// 红色
        /// </summary>
        [Description("红")]
        A0_R = 0x00,
        /// <summary>
        /// 绿色
        /// </summary>
        [Description("绿")]
        A1_G = 0x01,
        /// <summary>
        /// 蓝色
        /// </summary>
        [Description("蓝")]
        A2_B = 0x02
        ,
        // 鼠标 (JALBERIO AZ2/AZ7) 使用的名称
        [UnbindEnumExtended]
        [Description("红")]
        R = A0_R,
        [UnbindEnumExtended]
        [Description("绿")]
        G = A1_G,
        [UnbindEnumExtended]
        [Description("蓝")]
        B = A2_B
    }

    /// <summary>
    /// 键盘模式
    /// </summary>
    public enum GameMode : int
    {
        /// <summary>
        /// Disable Alt+Tab Key
        /// </summary>
        [Description("禁用Alt+Tab键")]
        DisableAltTabKey = 0x00,
        /// <summary>
        /// Disable Alt+F4 Key
        /// </summary>
        [Description("禁用Alt+F4键")]
        DisableAltF4Key = 0x01,
        /// <summary>
        /// Disable Win Key
        /// </summary>
        [Description("禁用Win键")]
        DisableWINKey = 0x02,
        /// <summary>
        /// Switch WASD and Arrow Keys
        /// </summary>
        [Description("切换WASD和方向键")]
        SwitchWASDAndArrowKeys,
        /// <summary>
        /// Standard Key Mode
        /// </summary>
        [Description("标准")]
        StandardKeyMode = 0x04,
        /// <summary>
        /// All-Key Key Mode
        /// </summary>
        [Description("全键")]
        AllKeyKeyMode = 0x05
        ,
        // 键盘 (JALBERIO KMB/KMD) 使用的名称
        [UnbindEnumExtended]
        [Description("禁用Alt+Tab键")]
        ALT_TAB = DisableAltTabKey,
        [UnbindEnumExtended]
        [Description("禁用Alt+Tab键")]
        NOALTTAB = DisableAltTabKey,
        [UnbindEnumExtended]
        [Description("禁用Alt+F4键")]
        ALT_F4 = DisableAltF4Key,
        [UnbindEnumExtended]
        [Description("禁用Alt+F4键")]
        NOALTF4 = DisableAltF4Key,
        [UnbindEnumExtended]
        [Description("禁用Win键")]
        LOCK = DisableWINKey,
        [UnbindEnumExtended]
        [Description("禁用Win键")]
        NOWINKEY = DisableWINKey,
        [UnbindEnumExtended]
        [Description("切换WASD和方向键")]
        EXCHANGE = SwitchWASDAndArrowKeys,
        [UnbindEnumExtended]
        [Description("切换WASD和方向键")]
        HAND = SwitchWASDAndArrowKeys,
        [UnbindEnumExtended]
        [Description("标准")]
        KEYBOARD = StandardKeyMode,
        [UnbindEnumExtended]
        [Description("标准")]
        WINDOWSMODE = StandardKeyMode,
        [UnbindEnumExtended]
        [Description("全键")]
        MOUSE = AllKeyKeyMode,
        [UnbindEnumExtended]
        [Description("全键")]
        BMPMODE = AllKeyKeyMode
    }
}
