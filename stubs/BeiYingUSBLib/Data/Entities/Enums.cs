// Stand-in for the BeiYing vendor library BeiYingUSBLib (the enums of BeiYingUSBLib.Data.Entities).
// A key value (int) is laid out as the callers read it: byte 1 the type, bytes 2-4 its data
// (COMBINE: modifier keys, key code; MACRO: macro number + 1, LoopType, repeat count; media: usage code).
using System;
using System.ComponentModel;

namespace BeiYingUSBLib.Data.Entities
{
    public enum BeiYingButtonDataType
    {
        NONE = 0x00,
        COMBINE = 0x20,
        FIRE = 0x50,
        MACRO = 0x70,

        MouseLeftClick = 0x0110,
        MouseRightClick = 0x0210,
        MouseWheelClick = 0x0410,
        MouseBackClick = 0x0810,
        MouseForwardClick = 0x1010,
        MouseWheelUp = 0x0111,
        MouseWheelDoen = 0xFF11,
        DpiLoop = 0x0112,
        DpiPlus = 0x0212,
        DpiMinus = 0x0312,
        LedSwitch = 0x0113,
        RapidFire = 0x0114,

        WinKey = 0x0820,
        CtrlA = 0x040120,
        CtrlC = 0x060120,
        CtrlF = 0x090120,
        CtrlN = 0x110120,
        CtrlO = 0x120120,
        CtrlS = 0x160120,
        CtrlV = 0x190120,
        CtrlX = 0x1B0120,
        CtrlZ = 0x1D0120,

        MediaPlayPause = 0xCD30,
        MediaNextTrack = 0xB530,
        MediaPreviousTrack = 0xB630,
        MediaStop = 0xB730,
        MediaMute = 0xE230,
        MediaVolumeUp = 0xE930,
        MediaVolumeDown = 0xEA30,
        MediaPlayer = 0x018330,
        LaunchEmail = 0x018A30,
        LaunchCalculator = 0x019230,
        LaunchMyComputer = 0x019430,
        LaunchBrowserSearch = 0x022130,
        LaunchBrowserHome = 0x022330,
        LaunchBrowserBack = 0x022430,
        LaunchBrowserForward = 0x022530,
        LaunchBrowserStop = 0x022630,
        LaunchBrowserRefresh = 0x022730,
        LaunchBrowserFavorites = 0x022A30,
    }

    /// <summary>
    /// 宏的重复方式（宏键值的第三字节）
    /// </summary>
    public enum LoopType
    {
        times = 0x00,
        loop = 0x01,
        repeat = 0x02,
    }

    /// <summary>
    /// 宏动作的类型（动作第一字节的高4位）
    /// </summary>
    public enum MacroActionButtonType
    {
        None,
        Key,
        LeftClick,
        RightClick,
        WheelClick,
        BackwardsTravel,
        Media,
    }

    [Flags]
    public enum ModifyKey
    {
        None = 0x00,
        LCtrl = 0x01,
        LShift = 0x02,
        LAlt = 0x04,
        LWin = 0x08,
    }

    /// <summary>
    /// 鼠标灯效（4 有方向）
    /// </summary>
    public enum Mouse_EFFECT
    {
        [Description("常亮")]
        NORMAL,
        [Description("呼吸")]
        BREATH,
        [Description("闪烁")]
        BLINK,
        [Description("霓虹")]
        NEON,
        [Description("流光")]
        WAVE,
    }

    /// <summary>
    /// 键盘灯效（8 为自定义键色）
    /// </summary>
    public enum Keyboard_EFFECT
    {
        [Description("常亮")]
        NORMAL,
        [Description("呼吸")]
        BREATH,
        [Description("波浪")]
        WAVE,
        [Description("涟漪")]
        RIPPLE,
        [Description("跑马")]
        MARQUEE,
        [Description("触发")]
        REACTIVE,
        [Description("霓虹")]
        NEON,
        [Description("星光")]
        STARLIGHT,
        [Description("自定义")]
        CUSTOM,
    }

    /// <summary>
    /// 键盘锁定功能（名称同 GameMode）
    /// </summary>
    [Flags]
    public enum KeyboardLockFlag
    {
        DisableWINKey = 0x01,
        DisableAltTabKey = 0x02,
        DisableAltF4Key = 0x04,
        SwitchWASDAndArrowKeys = 0x08,
    }
}
