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
        // 北鹰(BeiYing)、MelviBex 设备用的按键名（同义名，不进列表）
        [UnbindEnumExtended]
        宏 = ButtonTable_macro,
        [UnbindEnumExtended]
        组合键 = ButtonTable_newForm,
        [UnbindEnumExtended]
        连射 = ButtonTable_fireBtn,
        [UnbindEnumExtended]
        LED指示灯开关 = ButtonTable_lightSwitch,
        [UnbindEnumExtended]
        默认 = ButtonTable_KeyDisable,
        [UnbindEnumExtended]
        DPI切换 = ButtonTable_userBtnDpiCycle,
        [UnbindEnumExtended]
        不支持 = -1,
        [UnbindEnumExtended]
        Default = ButtonTable_macro,
        [UnbindEnumExtended]
        WebCut = ButtonTable_newForm,
        [UnbindEnumExtended]
        None = ButtonTable_KeyDisable,
        [UnbindEnumExtended]
        HotKey = ButtonTable_newForm,
        [UnbindEnumExtended]
        Fire = ButtonTable_fireBtn,
        [UnbindEnumExtended]
        MacroKW = ButtonTable_macro,
        [UnbindEnumExtended]
        Cut = ButtonTable_editorCut,
        [UnbindEnumExtended]
        Copy = ButtonTable_editorCopy,
        [UnbindEnumExtended]
        Paste = ButtonTable_editorPaste,
        [UnbindEnumExtended]
        SelectAll = ButtonTable_editorSelectAll,
        [UnbindEnumExtended]
        New = ButtonTable_editorNew,
        [UnbindEnumExtended]
        Save = ButtonTable_editorSave,
        [UnbindEnumExtended]
        Open = ButtonTable_editorOpen,
        [UnbindEnumExtended]
        Undo = ButtonTable_editorUndo,
        [UnbindEnumExtended]
        Find = ButtonTable_editorFind,
        [UnbindEnumExtended]
        WinKey = ButtonTable_winKey,
        [UnbindEnumExtended]
        PlayPause = ButtonTable_mediaPlayPause,
        [UnbindEnumExtended]
        NextTrack = ButtonTable_mediaNextTrack,
        [UnbindEnumExtended]
        PreviousTrack = ButtonTable_mediaPrevTrack,
        [UnbindEnumExtended]
        Stop = ButtonTable_mediaStop,
        [UnbindEnumExtended]
        Mute = ButtonTable_mediaMute,
        [UnbindEnumExtended]
        VolumeUp = ButtonTable_mediaVolInc,
        [UnbindEnumExtended]
        VolumeDown = ButtonTable_mediaVolDec,
        [UnbindEnumExtended]
        MediaPlayer = ButtonTable_mediaCenter,
        [UnbindEnumExtended]
        DpiLoop = ButtonTable_userBtnDpiCycle,
        [UnbindEnumExtended]
        DpiUp = ButtonTable_userBtnDpiInc,
        [UnbindEnumExtended]
        DpiDown = ButtonTable_userBtnDpiDec,
        [UnbindEnumExtended]
        Calculator = ButtonTable_windowCalculator,
        [UnbindEnumExtended]
        Email = ButtonTable_windowEmail,
        [UnbindEnumExtended]
        BrowserBack = ButtonTable_windowWebBack,
        [UnbindEnumExtended]
        BrowserFavorites = ButtonTable_windowFavorites,
        [UnbindEnumExtended]
        BrowserStop = ButtonTable_windowWebStop,
        [UnbindEnumExtended]
        BrowserSearch = ButtonTable_windowWebSearch,
        [UnbindEnumExtended]
        BrowserHome = ButtonTable_windowHome,
        [UnbindEnumExtended]
        BrowserRefresh = ButtonTable_windowWebRefresh,
        [UnbindEnumExtended]
        BrowserForward = ButtonTable_windowWebForward,
        [UnbindEnumExtended]
        MyComputer = ButtonTable_windowMyComputer,
        [UnbindEnumExtended]
        LeftButton = ButtonTable_msBtnL,
        [UnbindEnumExtended]
        RightButton = ButtonTable_msBtnR,
        [UnbindEnumExtended]
        WheelButton = ButtonTable_msBtnM,
        [UnbindEnumExtended]
        Backward = ButtonTable_msBtn4,
        [UnbindEnumExtended]
        Forward = ButtonTable_msBtn5,
        [UnbindEnumExtended]
        LedSwitch = ButtonTable_lightSwitch,
        [UnbindEnumExtended]
        RapidFire = ButtonTable_threeTime,
        [UnbindEnumExtended]
        WheelUp = ButtonTable_scrollUp,
        [UnbindEnumExtended]
        WheelDown = ButtonTable_scrollDown,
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
