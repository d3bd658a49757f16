/*
 * Builds the mouse's fixed button functions as ButtonValue objects. Each one is tagged with the
 * MacroType used by the interface and carries a function type in data0 and two parameter bytes in
 * data1 and data2. Every property and list entry is made through Create, so each read returns new
 * objects that callers may change without affecting later reads. Media entries split a 16-bit
 * usage into a low and a high byte, and Ctrl entries pair the left Ctrl modifier with a key code.
 * DeviceData looks entries up in ConstantButoonValues by MacroType to fill the default button
 * table, so a MacroType missing from the list cannot be found there.
 */
using System.Collections.Generic;
using GToolBase.Entity;
using IxleRel.Data.Entities;
using static IxleRel.Data.DataAttributes;

namespace IxleRel.Data.Constraints
{
    /// <summary>
    /// 固定功能的按键值（data0 为 DataAttributes.KEY_TYPE_*）
    /// </summary>
    public static class ButtonContraint
    {
        /// <summary>
        /// 无功能
        /// </summary>
        public static ButtonValue Default => Create(MacroType.ButtonTable_KeyDisable, KEY_TYPE_NONE, 0, 0);

        /// <summary>
        /// 灯效开关
        /// </summary>
        public static ButtonValue LEDToggle => Create(MacroType.ButtonTable_lightSwitch, KEY_TYPE_LED, 0, 0);

        /// <summary>
        /// 连射左键
        /// </summary>
        /// <param name="interval">间隔</param>
        public static ButtonValue CreateFireButtonValue(int interval)
        {
            // The interval passes through a byte cast in Create, so only 0 to 255 is kept as
            // given; 300, for example, would be stored as 44.
            return Create(MacroType.ButtonTable_fireBtn, KEY_TYPE_FIRE, (int)MousePID.KEY_Left, interval);
        }

        /// <summary>
        /// 各固定功能
        /// </summary>
        public static List<ButtonValue> ConstantButoonValues => new List<ButtonValue>
        {
            Create(MacroType.ButtonTable_msBtnL, KEY_TYPE_MOUSE, (int)MousePID.KEY_Left, 0),
            Create(MacroType.ButtonTable_msBtnR, KEY_TYPE_MOUSE, (int)MousePID.KEY_Right, 0),
            Create(MacroType.ButtonTable_msBtnM, KEY_TYPE_MOUSE, (int)MousePID.KEY_Middle, 0),
            Create(MacroType.ButtonTable_msBtn4, KEY_TYPE_MOUSE, (int)MousePID.KEY_SideBack, 0),
            Create(MacroType.ButtonTable_msBtn5, KEY_TYPE_MOUSE, (int)MousePID.KEY_SideForward, 0),
            Create(MacroType.ButtonTable_userBtnDpiCycle, KEY_TYPE_DPI, 1, 0),
            Create(MacroType.ButtonTable_userBtnDpiInc, KEY_TYPE_DPI, 2, 0),
            Create(MacroType.ButtonTable_userBtnDpiDec, KEY_TYPE_DPI, 3, 0),
            Create(MacroType.ButtonTable_scrollUp, KEY_TYPE_WHEEL, 0x01, 0),
            Create(MacroType.ButtonTable_scrollDown, KEY_TYPE_WHEEL, 0xFF, 0),
            Create(MacroType.ButtonTable_winKey, KEY_TYPE_KEYBOARD, (int)ModifyKey.KEY_LWIN, 0),
            Create(MacroType.ButtonTable_windowDesktop, KEY_TYPE_KEYBOARD, (int)ModifyKey.KEY_LWIN, 0x07),
            Media(MacroType.ButtonTable_mediaCenter, 0x0183),
            Media(MacroType.ButtonTable_mediaPrevTrack, 0x00B6),
            Media(MacroType.ButtonTable_mediaNextTrack, 0x00B5),
            Media(MacroType.ButtonTable_mediaPlayPause, 0x00CD),
            Media(MacroType.ButtonTable_mediaStop, 0x00B7),
            Media(MacroType.ButtonTable_mediaMute, 0x00E2),
            Media(MacroType.ButtonTable_mediaVolInc, 0x00E9),
            Media(MacroType.ButtonTable_mediaVolDec, 0x00EA),
            Media(MacroType.ButtonTable_windowCalculator, 0x0192),
            Media(MacroType.ButtonTable_windowEmail, 0x018A),
            Media(MacroType.ButtonTable_windowFavorites, 0x022A),
            Media(MacroType.ButtonTable_windowWebForward, 0x0225),
            Media(MacroType.ButtonTable_windowWebBack, 0x0224),
            Media(MacroType.ButtonTable_windowWebStop, 0x0226),
            Media(MacroType.ButtonTable_windowMyComputer, 0x0194),
            Media(MacroType.ButtonTable_windowWebRefresh, 0x0227),
            Media(MacroType.ButtonTable_windowHome, 0x0223),
            Media(MacroType.ButtonTable_windowWebSearch, 0x0221),
            Ctrl(MacroType.ButtonTable_editorCut, 0x1B),
            Ctrl(MacroType.ButtonTable_editorCopy, 0x06),
            Ctrl(MacroType.ButtonTable_editorPaste, 0x19),
            Ctrl(MacroType.ButtonTable_editorUndo, 0x1D),
            Ctrl(MacroType.ButtonTable_editorSelectAll, 0x04),
            Ctrl(MacroType.ButtonTable_editorFind, 0x09),
            Ctrl(MacroType.ButtonTable_editorNew, 0x11),
            Ctrl(MacroType.ButtonTable_editorSave, 0x16),
            Ctrl(MacroType.ButtonTable_editorOpen, 0x12),
            LEDToggle,
            Default,
        };

        /// <summary>
        /// MacroIndex keeps its default, and data3 is always 0, so only data0 to data2 describe the
        /// function.
        /// </summary>
        private static ButtonValue Create(MacroType macroType, int type, int data1, int data2)
        {
            // Only the low eight bits of data1 and data2 survive these casts, which is why Media
            // splits wider usages before calling here.
            return new ButtonValue(type, (byte)data1, (byte)data2, 0) { buttonValueType = macroType };
        }

        /// <summary>
        /// 多媒体键：用途码低、高字节
        /// </summary>
        private static ButtonValue Media(MacroType macroType, int usage)
        {
            // Usage 0x0183 gives data1 0x83 and data2 0x01; every usage listed above is below
            // 0x10000, so the shift leaves a single byte.
            return Create(macroType, KEY_TYPE_MEDIA, usage & 0xFF, usage >> 8);
        }

        /// <summary>
        /// Ctrl 组合键：键盘用途码
        /// </summary>
        private static ButtonValue Ctrl(MacroType macroType, int keyCode)
        {
            // The modifier goes in data1 and the key code in data2, as KEY_TYPE_KEYBOARD expects,
            // so editorCopy becomes left Ctrl with 0x06; winKey uses the same layout with no key
            // code.
            return Create(macroType, KEY_TYPE_KEYBOARD, (int)ModifyKey.KEY_LCTRL, keyCode);
        }
    }
}
