/*
 * Defines MacroType, the codes a button can be assigned, and RepeatType, the ways a macro repeats.
 * Every member has an explicit value, so member order never affects numbering, but many names
 * share a value. The ButtonTable_ members set base codes with Chinese descriptions, and later
 * UnbindEnumExtended members either alias those codes or add a separate 1000-range. Code that maps
 * names to numbers must expect several names per number, and names differing only in case, such as
 * None and NONE, can stand for different numbers.
 */
using System.ComponentModel;
using Zenas.ClassLib;

namespace GToolBase.Entity
{
    /// <summary>
    /// 功能
    /// </summary>
    public enum MacroType
    {
        /// <summary>
        /// ButtonTable_unkown and ButtonTable_macro are both 0, and NONE, MACRO, LMO, 宏, MacroKW,
        /// Default and 默认 alias the same 0. A stored 0 therefore cannot tell ButtonTable_unkown
        /// from ButtonTable_macro. ToString on 0 may return any of these nine names, and only some
        /// of them carry a Description.
        /// </summary>
        ButtonTable_unkown = 0,

        [Description("宏管理")]
        ButtonTable_macro = 0,

        /// <summary>
        /// Mouse-button codes run from 5 to 19, and 1 to 4 are unassigned. The other groups start
        /// at round hundreds: media at 100, DPI at 200, window at 300 and editor at 400.
        /// </summary>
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

        /// <summary>
        /// 19 is the last code in this run, but 20 and 21 are taken further down by
        /// ButtonTable_lightSwitch and ButtonTable_lightEnable, so a new low code must avoid them.
        /// </summary>
        [Description("三连发")]
        ButtonTable_threeTime = 19,

        /// <summary>
        /// Each media code from 100 to 107 also gets a Media_ alias and a separate 1000-range name.
        /// For example, Media_PlayPause is 103 but PlayPause is 1014.
        /// </summary>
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

        /// <summary>
        /// These two have no Description; apart from ButtonTable_unkown, they are the only
        /// ButtonTable_ members without one. LED指示灯开关 aliases 20, while LedSwitch is 1040, a
        /// different code.
        /// </summary>
        ButtonTable_lightSwitch = 20,

        ButtonTable_lightEnable = 21,
        // 键盘/鼠标 (JALBERIO) 设备类与 MacroRecordOper 使用的名称
        [UnbindEnumExtended]
        None = 1002,
        /// <summary>
        /// NONE is 0 while None, just above, is 1002. The two names differ only by case, so a
        /// case-insensitive name lookup cannot separate them.
        /// </summary>
        [UnbindEnumExtended]
        NONE = ButtonTable_unkown,
        [UnbindEnumExtended]
        [Description("宏管理")]
        MACRO = ButtonTable_macro,
        /// <summary>
        /// Macro is 12 (指派快捷键), not MACRO's 0, so changing the case of the name changes the code.
        /// </summary>
        [UnbindEnumExtended]
        [Description("指派快捷键")]
        Macro = ButtonTable_newForm,
        /// <summary>
        /// From here to Editor_Open, each alias repeats the value and the Description of its
        /// ButtonTable_ member, so a description lookup gives the same text for either name.
        /// Several values have more than one alias; for example, 5 is reached as MsBtn_L,
        /// MacroKey_msBtnL and MouseLeft.
        /// </summary>
        [UnbindEnumExtended]
        [Description("左键")]
        MsBtn_L = ButtonTable_msBtnL,
        [UnbindEnumExtended]
        [Description("右键")]
        MsBtn_R = ButtonTable_msBtnR,
        [UnbindEnumExtended]
        [Description("中键")]
        MsBtn_M = ButtonTable_msBtnM,
        [UnbindEnumExtended]
        [Description("后退")]
        MsBtn_4 = ButtonTable_msBtn4,
        [UnbindEnumExtended]
        [Description("前进")]
        MsBtn_5 = ButtonTable_msBtn5,
        [UnbindEnumExtended]
        [Description("双击")]
        MsBtn_L_DbClick = ButtonTable_msBtnLDbClick,
        [UnbindEnumExtended]
        [Description("左键")]
        MacroKey_msBtnL = ButtonTable_msBtnL,
        [UnbindEnumExtended]
        [Description("右键")]
        MacroKey_msBtnR = ButtonTable_msBtnR,
        [UnbindEnumExtended]
        [Description("中键")]
        MacroKey_msBtnM = ButtonTable_msBtnM,
        [UnbindEnumExtended]
        [Description("后退")]
        MacroKey_msBtn4 = ButtonTable_msBtn4,
        [UnbindEnumExtended]
        [Description("前进")]
        MacroKey_msBtn5 = ButtonTable_msBtn5,
        [UnbindEnumExtended]
        [Description("左键")]
        MouseLeft = ButtonTable_msBtnL,
        [UnbindEnumExtended]
        [Description("右键")]
        MouseRight = ButtonTable_msBtnR,
        [UnbindEnumExtended]
        [Description("中键")]
        MouseMiddle = ButtonTable_msBtnM,
        [UnbindEnumExtended]
        [Description("后退")]
        MouseBack = ButtonTable_msBtn4,
        [UnbindEnumExtended]
        [Description("前进")]
        MouseForward = ButtonTable_msBtn5,
        [UnbindEnumExtended]
        [Description("火力键")]
        FireBtn = ButtonTable_fireBtn,
        [UnbindEnumExtended]
        [Description("Windows键")]
        WinKey = ButtonTable_winKey,
        [UnbindEnumExtended]
        [Description("智能按键")]
        SmartKey = ButtonTable_userBtnSmartKey,
        [UnbindEnumExtended]
        [Description("智能按键")]
        UserBtn_SmartKey = ButtonTable_userBtnSmartKey,
        [UnbindEnumExtended]
        [Description("模式切换")]
        UserBtn_MacroGroup = ButtonTable_userBtnMacroGroup,
        [UnbindEnumExtended]
        [Description("预设按键")]
        KeyDisable = ButtonTable_KeyDisable,
        [UnbindEnumExtended]
        [Description("打开播放器")]
        Media_CenterMenu = ButtonTable_mediaCenter,
        [UnbindEnumExtended]
        [Description("上一首")]
        Media_PrevTrack = ButtonTable_mediaPrevTrack,
        [UnbindEnumExtended]
        [Description("下一首")]
        Media_NextTrack = ButtonTable_mediaNextTrack,
        [UnbindEnumExtended]
        [Description("播放/暂停")]
        Media_PlayPause = ButtonTable_mediaPlayPause,
        [UnbindEnumExtended]
        [Description("停止")]
        Media_Stop = ButtonTable_mediaStop,
        [UnbindEnumExtended]
        [Description("静音")]
        Media_Mute = ButtonTable_mediaMute,
        [UnbindEnumExtended]
        [Description("音量+")]
        Media_VolInc = ButtonTable_mediaVolInc,
        [UnbindEnumExtended]
        [Description("音量-")]
        Media_VolDec = ButtonTable_mediaVolDec,
        /// <summary>
        /// 200 is named by both UserBtn_DpiCycle and DpiLoop, and 203 by UserBtn_DpiShift and
        /// DpiFixed. DpiUp and DpiDown (1023/1024) are new numbers, not aliases of 201/202.
        /// </summary>
        [UnbindEnumExtended]
        [Description("DPI循环")]
        UserBtn_DpiCycle = ButtonTable_userBtnDpiCycle,
        [UnbindEnumExtended]
        [Description("DPI循环")]
        DpiLoop = ButtonTable_userBtnDpiCycle,
        [UnbindEnumExtended]
        [Description("DPI+")]
        UserBtn_DpiInc = ButtonTable_userBtnDpiInc,
        [UnbindEnumExtended]
        [Description("DPI-")]
        UserBtn_DpiDec = ButtonTable_userBtnDpiDec,
        [UnbindEnumExtended]
        [Description("特定DPI")]
        UserBtn_DpiShift = ButtonTable_userBtnDpiShift,
        [UnbindEnumExtended]
        [Description("特定DPI")]
        DpiFixed = ButtonTable_userBtnDpiShift,
        [UnbindEnumExtended]
        [Description("计算器")]
        Window_Calculator = ButtonTable_windowCalculator,
        [UnbindEnumExtended]
        [Description("邮件")]
        Window_Email = ButtonTable_windowEmail,
        [UnbindEnumExtended]
        [Description("我的最爱")]
        Window_Favorites = ButtonTable_windowFavorites,
        [UnbindEnumExtended]
        [Description("浏览器下一页")]
        Window_WebForward = ButtonTable_windowWebForward,
        [UnbindEnumExtended]
        [Description("浏览器上一页")]
        Window_WebBack = ButtonTable_windowWebBack,
        [UnbindEnumExtended]
        [Description("浏览器停止")]
        Window_WebStop = ButtonTable_windowWebStop,
        [UnbindEnumExtended]
        [Description("我的电脑")]
        Window_MyComputer = ButtonTable_windowMyComputer,
        [UnbindEnumExtended]
        [Description("浏览器重新整理")]
        Window_WebRefresh = ButtonTable_windowWebRefresh,
        [UnbindEnumExtended]
        [Description("浏览器主画面")]
        Window_Home = ButtonTable_windowHome,
        [UnbindEnumExtended]
        [Description("浏览器主画面")]
        BrowserHome = ButtonTable_windowHome,
        [UnbindEnumExtended]
        [Description("浏览器搜索")]
        Window_WebSearch = ButtonTable_windowWebSearch,
        [UnbindEnumExtended]
        [Description("显示桌面")]
        Window_Desktop = ButtonTable_windowDesktop,
        [UnbindEnumExtended]
        [Description("剪切")]
        Editor_Cut = ButtonTable_editorCut,
        [UnbindEnumExtended]
        [Description("复制")]
        Editor_Copy = ButtonTable_editorCopy,
        [UnbindEnumExtended]
        [Description("粘贴")]
        Editor_Paste = ButtonTable_editorPaste,
        [UnbindEnumExtended]
        [Description("还原")]
        Editor_Undo = ButtonTable_editorUndo,
        [UnbindEnumExtended]
        [Description("全选")]
        Editor_SelectAll = ButtonTable_editorSelectAll,
        [UnbindEnumExtended]
        [Description("查询")]
        Editor_Find = ButtonTable_editorFind,
        [UnbindEnumExtended]
        [Description("新增")]
        Editor_New = ButtonTable_editorNew,
        [UnbindEnumExtended]
        [Description("保存")]
        Editor_Save = ButtonTable_editorSave,
        [UnbindEnumExtended]
        [Description("开启")]
        Editor_Open = ButtonTable_editorOpen,
        /// <summary>
        /// LightMode is 1108 and is declared before the 1100–1107 entries; 1101 is not assigned.
        /// </summary>
        [UnbindEnumExtended]
        [Description("灯光模式")]
        LightMode = 1108,
        /// <summary>
        /// 不支持 is -1, the only negative MacroType value.
        /// </summary>
        [UnbindEnumExtended]
        [Description("不支持")]
        不支持 = -1,
        /// <summary>
        /// NULL is 1100, and NoAssigned and MacroKeyMax alias it, all described as 未设置. This is
        /// distinct from NONE (0) and None (1002).
        /// </summary>
        [UnbindEnumExtended]
        [Description("未设置")]
        NULL = 1100,
        [UnbindEnumExtended]
        [Description("未设置")]
        NoAssigned = NULL,
        [UnbindEnumExtended]
        [Description("未设置")]
        MacroKeyMax = NULL,
        [UnbindEnumExtended]
        [Description("宏管理")]
        LMO = ButtonTable_macro,
        [UnbindEnumExtended]
        [Description("启用/禁用")]
        ENDISABLE = 1102,
        /// <summary>
        /// 1102 to 1107 have no ButtonTable_ counterpart, and each exists under one name only.
        /// </summary>
        [UnbindEnumExtended]
        [Description("重力感应")]
        MacroKeyGrvitiy = 1103,
        [UnbindEnumExtended]
        [Description("智能平移")]
        MacroKey_SmartPanImmunity = 1104,
        [UnbindEnumExtended]
        [Description("Windows上一页")]
        MacroKey_WinPageUp = 1105,
        [UnbindEnumExtended]
        [Description("Windows下一页")]
        Macrokey_WinPageDown = 1106,
        [UnbindEnumExtended]
        [Description("Fn键")]
        MacroKey_FnEnable = 1107,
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
        /// <summary>
        /// The 1000-range is a second numbering, separate from the ButtonTable_ codes. Cut is 1004
        /// while Editor_Cut is 400, and RapidFire 1041 is not 连射's 11, so casting a number does not
        /// carry one set's meaning to the other.
        /// </summary>
        [UnbindEnumExtended]
        组合键 = 1000,
        [UnbindEnumExtended]
        DPI切换 = 1001,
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
        /// <summary>
        /// 1013, 1022 and 1031 are not assigned, and 1002 is taken by None, so the numbers in this
        /// block are not contiguous.
        /// </summary>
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
        /// <summary>
        /// HotKey and WebCut both alias 组合键, giving 1000 three names. Because they refer to 组合键
        /// rather than a literal, they follow it if its number changes.
        /// </summary>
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
        // 键盘/鼠标 (JALBERIO) MacroRecordOper 使用的名称
        [UnbindEnumExtended]
        [Description("默认")]
        Disable = RepeatSingle,
        /// <summary>
        /// Count is 1, the same as RepeatMultiple. Together with Disable (0), PressDown (2) and
        /// Cycle (3), it gives every value from 0 to 3 a second name, while RepeatError (-1) has
        /// none.
        /// </summary>
        [UnbindEnumExtended]
        [Description("多次重复")]
        Count = RepeatMultiple,
        /// <summary>
        /// PressDown is 2, RepeatKeyUp's value, and carries RepeatKeyUp's description (重复到触发键放开).
        /// </summary>
        [UnbindEnumExtended]
        [Description("重复到触发键放开")]
        PressDown = RepeatKeyUp,
        [UnbindEnumExtended]
        [Description("重复到触发键按下")]
        Cycle = RepeatKeyDown,
        // 北鹰(BeiYing)、MelviBex 设备用的重复方式名
        [UnbindEnumExtended]
        single = RepeatSingle,
        /// <summary>
        /// specified is 1. Together with single and 不重复 (both 0) and infinite (3), this naming set
        /// has no name for 2, so RepeatKeyUp cannot be expressed through it.
        /// </summary>
        [UnbindEnumExtended]
        specified = RepeatMultiple,
        /// <summary>
        /// infinite is 3, the same as RepeatKeyDown and Cycle.
        /// </summary>
        [UnbindEnumExtended]
        infinite = RepeatKeyDown,
        [UnbindEnumExtended]
        不重复 = RepeatSingle,
    }

}
