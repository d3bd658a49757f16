using System.ComponentModel;
using Zenas.ClassLib;

namespace GToolBase.Entity
{
    /// <summary>
    /// 功能
    /// </summary>
    public enum MacroType
    {
        ButtonTable_unkown = 0,

        [Description("宏管理")]
        ButtonTable_macro = 0,

        [Description("左键")]
        ButtonTable_msBtnL = 5,

        [Description("右键")]
        ButtonTable_msBtnR = 6,

        [Description("中键")]
        ButtonTable_msBtnM = 7,

        [Description("后退")]
        ButtonTable_msBtn4 = 8,

        [Description("前进")]
        ButtonTable_msBtn5 = 9,

        [Description("双击")]
        ButtonTable_msBtnLDbClick = 10,

        [Description("火力键")]
        ButtonTable_fireBtn = 11,

        [Description("指派快捷键")]
        ButtonTable_newForm = 12,

        [Description("Windows键")]
        ButtonTable_winKey = 13,

        [Description("智能按键")]
        ButtonTable_userBtnSmartKey = 14,

        [Description("模式切换")]
        ButtonTable_userBtnMacroGroup = 15,

        [Description("预设按键")]
        ButtonTable_KeyDisable = 16,

        [Description("滚轮向上滑动")]
        ButtonTable_scrollUp = 17,

        [Description("滚轮向下滑动")]
        ButtonTable_scrollDown = 18,

        [Description("三连发")]
        ButtonTable_threeTime = 19,

        [Description("打开播放器")]
        ButtonTable_mediaCenter = 100,

        [Description("上一首")]
        ButtonTable_mediaPrevTrack = 101,

        [Description("下一首")]
        ButtonTable_mediaNextTrack = 102,

        [Description("播放/暂停")]
        ButtonTable_mediaPlayPause = 103,

        [Description("停止")]
        ButtonTable_mediaStop = 104,

        [Description("静音")]
        ButtonTable_mediaMute = 105,

        [Description("音量+")]
        ButtonTable_mediaVolInc = 106,

        [Description("音量-")]
        ButtonTable_mediaVolDec = 107,

        [Description("DPI循环")]
        ButtonTable_userBtnDpiCycle = 200,

        [Description("DPI+")]
        ButtonTable_userBtnDpiInc = 201,

        [Description("DPI-")]
        ButtonTable_userBtnDpiDec = 202,

        [Description("特定DPI")]
        ButtonTable_userBtnDpiShift = 203,

        [Description("计算器")]
        ButtonTable_windowCalculator = 300,

        [Description("邮件")]
        ButtonTable_windowEmail = 301,

        [Description("我的最爱")]
        ButtonTable_windowFavorites = 302,

        [Description("浏览器下一页")]
        ButtonTable_windowWebForward = 303,

        [Description("浏览器上一页")]
        ButtonTable_windowWebBack = 304,

        [Description("浏览器停止")]
        ButtonTable_windowWebStop = 305,

        [Description("我的电脑")]
        ButtonTable_windowMyComputer = 306,

        [Description("浏览器重新整理")]
        ButtonTable_windowWebRefresh = 307,

        [Description("浏览器主画面")]
        ButtonTable_windowHome = 308,

        [Description("浏览器搜索")]
        ButtonTable_windowWebSearch = 309,

        [Description("显示桌面")]
        ButtonTable_windowDesktop = 310,

        [Description("剪切")]
        ButtonTable_editorCut = 400,

        [Description("复制")]
        ButtonTable_editorCopy = 401,

        [Description("粘贴")]
        ButtonTable_editorPaste = 402,

        [Description("还原")]
        ButtonTable_editorUndo = 403,

        [Description("全选")]
        ButtonTable_editorSelectAll = 404,

        [Description("查询")]
        ButtonTable_editorFind = 405,

        [Description("新增")]
        ButtonTable_editorNew = 406,

        [Description("保存")]
        ButtonTable_editorSave = 407,

        [Description("开启")]
        ButtonTable_editorOpen = 408,

        ButtonTable_lightSwitch = 20,

        ButtonTable_lightEnable = 21,
        // MelviBex、北鹰(BeiYing) 设备用的名（不进列表）：宏、连射、LED指示灯开关与宏管理、火力键、灯开关同值
        [UnbindEnumExtended]
        宏 = ButtonTable_macro,
        [UnbindEnumExtended]
        连射 = ButtonTable_fireBtn,
        [UnbindEnumExtended]
        LED指示灯开关 = ButtonTable_lightSwitch,
        [UnbindEnumExtended]
        MacroKW = ButtonTable_macro,
        [UnbindEnumExtended]
        Default = ButtonTable_macro,
        [UnbindEnumExtended]
        默认 = ButtonTable_macro,
        // 北鹰(BeiYing) 设备的按键功能名：各自的值（HotKey、WebCut 同组合键）
        [UnbindEnumExtended]
        不支持 = -1,
        [UnbindEnumExtended]
        组合键 = 1000,
        [UnbindEnumExtended]
        DPI切换 = 1001,
        [UnbindEnumExtended]
        None = 1002,
        [UnbindEnumExtended]
        Fire = 1003,
        [UnbindEnumExtended]
        Cut = 1004,
        [UnbindEnumExtended]
        Copy = 1005,
        [UnbindEnumExtended]
        Paste = 1006,
        [UnbindEnumExtended]
        SelectAll = 1007,
        [UnbindEnumExtended]
        New = 1008,
        [UnbindEnumExtended]
        Save = 1009,
        [UnbindEnumExtended]
        Open = 1010,
        [UnbindEnumExtended]
        Undo = 1011,
        [UnbindEnumExtended]
        Find = 1012,
        [UnbindEnumExtended]
        WinKey = 1013,
        [UnbindEnumExtended]
        PlayPause = 1014,
        [UnbindEnumExtended]
        NextTrack = 1015,
        [UnbindEnumExtended]
        PreviousTrack = 1016,
        [UnbindEnumExtended]
        Stop = 1017,
        [UnbindEnumExtended]
        Mute = 1018,
        [UnbindEnumExtended]
        VolumeUp = 1019,
        [UnbindEnumExtended]
        VolumeDown = 1020,
        [UnbindEnumExtended]
        MediaPlayer = 1021,
        [UnbindEnumExtended]
        DpiLoop = 1022,
        [UnbindEnumExtended]
        DpiUp = 1023,
        [UnbindEnumExtended]
        DpiDown = 1024,
        [UnbindEnumExtended]
        Calculator = 1025,
        [UnbindEnumExtended]
        Email = 1026,
        [UnbindEnumExtended]
        BrowserBack = 1027,
        [UnbindEnumExtended]
        BrowserFavorites = 1028,
        [UnbindEnumExtended]
        BrowserStop = 1029,
        [UnbindEnumExtended]
        BrowserSearch = 1030,
        [UnbindEnumExtended]
        BrowserHome = 1031,
        [UnbindEnumExtended]
        BrowserRefresh = 1032,
        [UnbindEnumExtended]
        BrowserForward = 1033,
        [UnbindEnumExtended]
        MyComputer = 1034,
        [UnbindEnumExtended]
        LeftButton = 1035,
        [UnbindEnumExtended]
        RightButton = 1036,
        [UnbindEnumExtended]
        WheelButton = 1037,
        [UnbindEnumExtended]
        Backward = 1038,
        [UnbindEnumExtended]
        Forward = 1039,
        [UnbindEnumExtended]
        LedSwitch = 1040,
        [UnbindEnumExtended]
        RapidFire = 1041,
        [UnbindEnumExtended]
        WheelUp = 1042,
        [UnbindEnumExtended]
        WheelDown = 1043,
        [UnbindEnumExtended]
        HotKey = 组合键,
        [UnbindEnumExtended]
        WebCut = 组合键,
    }

    /// <summary>
    /// 宏重复方式
    /// </summary>
    public enum RepeatType
    {
        /// <summary>
        /// 错误
        /// </summary>
        [UnbindEnumExtendedAttribute()]
        [Description("错误")]
        RepeatError = -1,

        /// <summary>
        /// 默认
        /// </summary>
        [Description("默认")]
        RepeatSingle = 0,

        /// <summary>
        /// 多次重复
        /// </summary>
        [Description("多次重复")]
        RepeatMultiple = 1,

        /// <summary>
        /// 重复到触发键放开
        /// </summary>
        [Description("重复到触发键放开")]
        RepeatKeyUp = 2,

        /// <summary>
        /// 重复到触发键按下
        /// </summary>
        [Description("重复到触发键按下")]
        RepeatKeyDown = 3,
        // 北鹰(BeiYing)、MelviBex 设备用的重复方式名
        [UnbindEnumExtended]
        single = RepeatSingle,
        [UnbindEnumExtended]
        specified = RepeatMultiple,
        [UnbindEnumExtended]
        infinite = RepeatKeyDown,
        [UnbindEnumExtended]
        不重复 = RepeatSingle,
    }

}
