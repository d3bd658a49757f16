/*
 * Holds a fixed catalogue of button assignments. Each assignment is a TMain_ParameterItem built
 * from four small integers and a ushort code array, exposed as a public instance field on one
 * shared instance that getcButtonTable returns. Callers read an entry and pass its values on;
 * nothing here sends, checks or orders the codes. Several arrays place KEY_HOLD_TIME_DELAY between
 * other codes. Many multi-code entries pair a value with the same value with bit 0x4000 set, so
 * the position of each element inside an array matters.
 */
using System.Timers;

using ZCore.Core.Bll;
using ToolLib;

namespace DraraNo.GTool.Main.KeyBoard
{
    /// <summary>
    /// The fields are public and not readonly, and the shared instance gives every caller the same
    /// objects and arrays. Reassigning a field or writing into one of its arrays therefore changes
    /// that entry for all later readers. The class declares no constructor, so new CButtonTable()
    /// also works and builds a separate, independent set of items.
    /// </summary>
    public class CButtonTable : CMainDefine
    {
        /// <summary>
        /// Across the table, the second argument differs for every entry except the macro ones,
        /// which all pass 7. The fourth argument equals the array length wherever it is not 0. It
        /// is 0 only here and on the keyboard, msClick, hotKey and KeyDisable entries, each of
        /// which holds a one-element array. Keep this count in step with the array when adding or
        /// removing codes.
        /// </summary>
        public TMain_ParameterItem ButtonTable_macro = new TMain_ParameterItem(8, 7, 1, 0, new ushort[] { (ushort)(KEY_HOLD_TIME_DELAY) });

        /// <summary>
        /// The keyboard, msClick and hotKey entries hold the same single-element array containing
        /// only KEY_HOLD_TIME_DELAY. They differ only in their first two arguments.
        /// </summary>
        public TMain_ParameterItem ButtonTable_keyboard = new TMain_ParameterItem(4, 17, 0, 0, new ushort[] { (ushort)KEY_HOLD_TIME_DELAY });

        public TMain_ParameterItem ButtonTable_msClick = new TMain_ParameterItem(2, 18, 0, 0, new ushort[] { (ushort)KEY_HOLD_TIME_DELAY });

        public TMain_ParameterItem ButtonTable_hotKey = new TMain_ParameterItem(3, 19, 0, 0, new ushort[] { (ushort)KEY_HOLD_TIME_DELAY });

        /// <summary>
        /// Each plain mouse-button entry holds one code made of 0x2000 plus a single low bit: 0x01,
        /// 0x02 and 0x04 here, 0x08 and 0x10 for the next two, and 0x80 and 0x40 for the tilt
        /// entries. No two of these low bits overlap.
        /// </summary>
        public TMain_ParameterItem ButtonTable_msBtnL = new TMain_ParameterItem(0, 13, 0, 1, new ushort[] { 0x2001 });
        public TMain_ParameterItem ButtonTable_msBtnR = new TMain_ParameterItem(0, 14, 0, 1, new ushort[] { 0x2002 });
        public TMain_ParameterItem ButtonTable_msBtnM = new TMain_ParameterItem(0, 15, 0, 1, new ushort[] { 0x2004 });
        
        public TMain_ParameterItem ButtonTable_msBtn4 = new TMain_ParameterItem(0, 20, 0, 1, new ushort[] { 0x2008 });
        public TMain_ParameterItem ButtonTable_msBtn5 = new TMain_ParameterItem(0, 21, 0, 1, new ushort[] { 0x2010 });

        /// <summary>
        /// This is the only entry whose third argument is 2. Its four codes are 0x2001, then
        /// 0xC014, then 0x6001 (0x2001 with bit 0x4000 set), then 0xC014 again. 0xC014 has the same
        /// 0xC000 high bits as KEY_HOLD_TIME_DELAY. If the sequence changes, the fourth argument
        /// must still match the element count.
        /// </summary>
        public TMain_ParameterItem ButtonTable_msBtnLDbClick = new TMain_ParameterItem(0, 16, 2, 4, new ushort[] { 0x2001, 0xC014, 0x6001, 0xC014 });

        public TMain_ParameterItem ButtonTable_msBtnTiltL = new TMain_ParameterItem(0, 57, 0, 1, new ushort[] { 0x2080 });
        public TMain_ParameterItem ButtonTable_msBtnTiltR = new TMain_ParameterItem(0, 58, 0, 1, new ushort[] { 0x2040 });
        /// <summary>
        /// Holds the same 0x2001 / 0x6001 pair as the double-click entry but without the 0xC014
        /// values between them, so its count is 2.
        /// </summary>
        public TMain_ParameterItem ButtonTable_fireBtn = new TMain_ParameterItem(0, 61, 0, 2, new ushort[] { 0x2001, 0x6001 });
        /// <summary>
        /// The two scroll entries, 0x2100 and 0x2F00, differ only in the 0x0F00 bits and leave the
        /// low byte zero, unlike the single-bit button codes above.
        /// </summary>
        public TMain_ParameterItem ButtonTable_scrollUp = new TMain_ParameterItem(0, 59, 1, 1, new ushort[] { 0x2100 });
        public TMain_ParameterItem ButtonTable_scrollDown = new TMain_ParameterItem(0, 60, 1, 1, new ushort[] { 0x2F00 });

        /// <summary>
        /// Each media entry passes first argument 5 and one code in the 0x10xx to 0x11xx range.
        /// Their second arguments run consecutively from 22 to 29 in field order.
        /// </summary>
        public TMain_ParameterItem ButtonTable_mediaCenter = new TMain_ParameterItem(5, 22, 0, 1, new ushort[] { 0x1183 });
        public TMain_ParameterItem ButtonTable_mediaPrevTrack = new TMain_ParameterItem(5, 23, 0, 1, new ushort[] { 0x10B6 });
        public TMain_ParameterItem ButtonTable_mediaNextTrack = new TMain_ParameterItem(5, 24, 0, 1, new ushort[] { 0x10B5 });
        public TMain_ParameterItem ButtonTable_mediaPlayPause = new TMain_ParameterItem(5, 25, 0, 1, new ushort[] { 0x10CD });
        public TMain_ParameterItem ButtonTable_mediaStop = new TMain_ParameterItem(5, 26, 0, 1, new ushort[] { 0x10B7 });
        public TMain_ParameterItem ButtonTable_mediaMute = new TMain_ParameterItem(5, 27, 0, 1, new ushort[] { 0x10E2 });
        public TMain_ParameterItem ButtonTable_mediaVolInc = new TMain_ParameterItem(5, 28, 0, 1, new ushort[] { 0x10E9 });
        public TMain_ParameterItem ButtonTable_mediaVolDec = new TMain_ParameterItem(5, 29, 0, 1, new ushort[] { 0x10EA });

        /// <summary>
        /// Every editor entry is a two-element array starting with 0x100, followed by a differing
        /// low value. editorFind uses the same 0x100 prefix but passes 7 as its first argument.
        /// </summary>
        public TMain_ParameterItem ButtonTable_editorCopy = new TMain_ParameterItem(6, 36, 0, 2, new ushort[] { 0x100, 0x06 });
        public TMain_ParameterItem ButtonTable_editorCut = new TMain_ParameterItem(6, 37, 0, 2, new ushort[] { 0x100, 0x1B });
        public TMain_ParameterItem ButtonTable_editorNew = new TMain_ParameterItem(6, 38, 0, 2, new ushort[] { 0x100, 0x11 });
        public TMain_ParameterItem ButtonTable_editorOpen = new TMain_ParameterItem(6, 39, 0, 2, new ushort[] { 0x100, 0x12 });
        public TMain_ParameterItem ButtonTable_editorPaste = new TMain_ParameterItem(6, 40, 0, 2, new ushort[] { 0x100, 0x19 });
        public TMain_ParameterItem ButtonTable_editorPrint = new TMain_ParameterItem(6, 41, 0, 2, new ushort[] { 0x100, 0x13 });
        public TMain_ParameterItem ButtonTable_editorRepeat = new TMain_ParameterItem(6, 42, 0, 2, new ushort[] { 0x100, 0x1C });
        public TMain_ParameterItem ButtonTable_editorSave = new TMain_ParameterItem(6, 43, 0, 2, new ushort[] { 0x100, 0x16 });
        public TMain_ParameterItem ButtonTable_editorSelectAll = new TMain_ParameterItem(6, 44, 0, 2, new ushort[] { 0x100, 0x04 });
        public TMain_ParameterItem ButtonTable_editorUndo = new TMain_ParameterItem(6, 45, 0, 2, new ushort[] { 0x100, 0x1D });
        public TMain_ParameterItem ButtonTable_editorFind = new TMain_ParameterItem(7, 49, 0, 2, new ushort[] { 0x100, 0x09 });

        public TMain_ParameterItem ButtonTable_windowMyComputer = new TMain_ParameterItem(7, 46, 0, 1, new ushort[] { 0x1194 });
        public TMain_ParameterItem ButtonTable_windowHome = new TMain_ParameterItem(7, 47, 0, 1, new ushort[] { 0x1223 });

        /// <summary>
        /// The order is a, b, delay, b with 0x4000, a with 0x4000. Traced: 0x400, 0x3D,
        /// KEY_HOLD_TIME_DELAY, 0x403D, 0x4400. The pair that opens last closes first, so the
        /// 0x4000 form of 0x400 comes at the end. The count of 5 matches the five elements.
        /// </summary>
        public TMain_ParameterItem ButtonTable_windowClose = new TMain_ParameterItem(7, 48, 1, 5, new ushort[] { 0x400, 0x3D, (ushort)(KEY_HOLD_TIME_DELAY), 0x403D, 0x4400 });
        /// <summary>
        /// windowMax and windowMin start with the same five-element shape as windowClose, using
        /// 0x2C in place of 0x3D. Each then adds a delay, a third code, another delay and that code
        /// with 0x4000 set: 0x1B / 0x401B for Max, 0x11 / 0x4011 for Min. Both total 9 elements and
        /// pass 9.
        /// </summary>
        public TMain_ParameterItem ButtonTable_windowMax = new TMain_ParameterItem(7, 50, 1, 9, new ushort[] { 0x400, 0x2C, (ushort)(KEY_HOLD_TIME_DELAY), 0x402C, 0x4400, (ushort)(KEY_HOLD_TIME_DELAY), 0x1B, (ushort)(KEY_HOLD_TIME_DELAY), 0x401B });
        public TMain_ParameterItem ButtonTable_windowMin = new TMain_ParameterItem(7, 51, 1, 9, new ushort[] { 0x400, 0x2C, (ushort)(KEY_HOLD_TIME_DELAY), 0x402C, 0x4400, (ushort)(KEY_HOLD_TIME_DELAY), 0x11, (ushort)(KEY_HOLD_TIME_DELAY), 0x4011 });

        /// <summary>
        /// windowDesktop and windowExecute both begin with 0x800, the value that winKey below holds
        /// on its own.
        /// </summary>
        public TMain_ParameterItem ButtonTable_windowDesktop = new TMain_ParameterItem(7, 52, 0, 2, new ushort[] { 0x800, 0x07 });
        public TMain_ParameterItem ButtonTable_windowExecute = new TMain_ParameterItem(7, 53, 0, 2, new ushort[] { 0x800, 0x15 });
        public TMain_ParameterItem ButtonTable_windowCalculator = new TMain_ParameterItem(7, 63, 0, 1, new ushort[] { 0x1192 });
        public TMain_ParameterItem ButtonTable_windowEmail = new TMain_ParameterItem(7, 64, 0, 1, new ushort[] { 0x118A });
        public TMain_ParameterItem ButtonTable_windowFavorites = new TMain_ParameterItem(7, 65, 0, 1, new ushort[] { 0x122A });
        public TMain_ParameterItem ButtonTable_windowWebForward = new TMain_ParameterItem(7, 66, 0, 1, new ushort[] { 0x1225 });
        public TMain_ParameterItem ButtonTable_windowWebBack = new TMain_ParameterItem(7, 67, 0, 1, new ushort[] { 0x1224 });
        public TMain_ParameterItem ButtonTable_windowWebStop = new TMain_ParameterItem(7, 68, 0, 1, new ushort[] { 0x1226 });
        public TMain_ParameterItem ButtonTable_windowWebRefresh = new TMain_ParameterItem(7, 69, 0, 1, new ushort[] { 0x1227 });
        public TMain_ParameterItem ButtonTable_windowWebSearch = new TMain_ParameterItem(7, 70, 0, 1, new ushort[] { 0x1221 });

        /// <summary>
        /// The userBtn entries hold single 0x30xx codes with first argument 9. All pass third
        /// argument 1 except userBtnLightEffectKey, which passes 0.
        /// </summary>
        public TMain_ParameterItem ButtonTable_userBtnDpiCycle = new TMain_ParameterItem(9, 30, 1, 1, new ushort[] { 0x3004 });
        public TMain_ParameterItem ButtonTable_userBtnDpiInc = new TMain_ParameterItem(9, 31, 1, 1, new ushort[] { 0x3005 });
        public TMain_ParameterItem ButtonTable_userBtnDpiDec = new TMain_ParameterItem(9, 32, 1, 1, new ushort[] { 0x3006 });
        public TMain_ParameterItem ButtonTable_userBtnDpiShift = new TMain_ParameterItem(9, 173, 1, 1, new ushort[] { 0x300A });
        public TMain_ParameterItem ButtonTable_userBtnMacroGroup = new TMain_ParameterItem(9, 174, 1, 1, new ushort[] { 0x300B });

        public TMain_ParameterItem ButtonTable_userBtnReportRateCycle = new TMain_ParameterItem(9, 33, 1, 1, new ushort[] { 0x3001 });
        public TMain_ParameterItem ButtonTable_userBtnReportRateInc = new TMain_ParameterItem(9, 34, 1, 1, new ushort[] { 0x3002 });
        public TMain_ParameterItem ButtonTable_userBtnReportRateDec = new TMain_ParameterItem(9, 35, 1, 1, new ushort[] { 0x3003 });
        public TMain_ParameterItem ButtonTable_userBtnShift = new TMain_ParameterItem(9, 56, 1, 1, new ushort[] { 0x3007 });
        /// <summary>
        /// Holds one 0x00 code under first argument 7. Its fourth argument is 0 rather than the
        /// array length of 1.
        /// </summary>
        public TMain_ParameterItem ButtonTable_KeyDisable = new TMain_ParameterItem(7, 77, 1, 0, new ushort[] {0x00});
        public TMain_ParameterItem ButtonTable_winKey = new TMain_ParameterItem(7, 62, 0, 1, new ushort[] { 0x800 });

        public TMain_ParameterItem ButtonTable_userBtnOpenDriver = new TMain_ParameterItem(9, 71, 1, 1, new ushort[] { 0x30C0 });
        public TMain_ParameterItem ButtonTable_userBtnProfileCycle = new TMain_ParameterItem(9, 73, 1, 1, new ushort[] { 0x30C1 });
        public TMain_ParameterItem ButtonTable_userBtnProfileUp = new TMain_ParameterItem(9, 74, 1, 1, new ushort[] { 0x30C2 });
        public TMain_ParameterItem ButtonTable_userBtnProfileDown = new TMain_ParameterItem(9, 75, 1, 1, new ushort[] { 0x30C3 });
        public TMain_ParameterItem ButtonTable_userBtnAssignLaunch = new TMain_ParameterItem(9, 76, 1, 1, new ushort[] { 0x3080 });
        public TMain_ParameterItem ButtonTable_userBtnSmartKey = new TMain_ParameterItem(9, 78, 1, 1, new ushort[] { 0x3008 });
        public TMain_ParameterItem ButtonTable_userBtnLightEffectKey = new TMain_ParameterItem(9, 197, 0, 1, new ushort[] { 0x3009 });

        /// <summary>
        /// Each macro entry is two pairs, each pair a code followed by that code with 0x4000 set.
        /// The letter in the field name selects the first pair (0x12, 0x0E, 0x10, 0x13, 0x0F for O,
        /// K, M, P, L) and the digit selects the second (0x1E through 0x22 for 1 through 5). For
        /// example, macroP3 is 0x13, 0x4013, 0x20, 0x4020.
        /// </summary>
        public TMain_ParameterItem ButtonTable_macroO1 = new TMain_ParameterItem(8, 7, 1, 4, new ushort[] { 0x12, 0x4012, 0x1E, 0x401E });
        public TMain_ParameterItem ButtonTable_macroK1 = new TMain_ParameterItem(8, 7, 1, 4, new ushort[] { 0x0E, 0x400E, 0x1E, 0x401E });
        public TMain_ParameterItem ButtonTable_macroM1 = new TMain_ParameterItem(8, 7, 1, 4, new ushort[] { 0x10, 0x4010, 0x1E, 0x401E });
        public TMain_ParameterItem ButtonTable_macroP1 = new TMain_ParameterItem(8, 7, 1, 4, new ushort[] { 0x13, 0x4013, 0x1E, 0x401E });
        public TMain_ParameterItem ButtonTable_macroL1 = new TMain_ParameterItem(8, 7, 1, 4, new ushort[] { 0x0F, 0x400F, 0x1E, 0x401E });
        public TMain_ParameterItem ButtonTable_macroO2 = new TMain_ParameterItem(8, 7, 1, 4, new ushort[] { 0x12, 0x4012, 0x1F, 0x401F });
        public TMain_ParameterItem ButtonTable_macroK2 = new TMain_ParameterItem(8, 7, 1, 4, new ushort[] { 0x0E, 0x400E, 0x1F, 0x401F });
        public TMain_ParameterItem ButtonTable_macroM2 = new TMain_ParameterItem(8, 7, 1, 4, new ushort[] { 0x10, 0x4010, 0x1F, 0x401F });
        public TMain_ParameterItem ButtonTable_macroP2 = new TMain_ParameterItem(8, 7, 1, 4, new ushort[] { 0x13, 0x4013, 0x1F, 0x401F });
        public TMain_ParameterItem ButtonTable_macroL2 = new TMain_ParameterItem(8, 7, 1, 4, new ushort[] { 0x0F, 0x400F, 0x1F, 0x401F });
        public TMain_ParameterItem ButtonTable_macroO3 = new TMain_ParameterItem(8, 7, 1, 4, new ushort[] { 0x12, 0x4012, 0x20, 0x4020 });
        public TMain_ParameterItem ButtonTable_macroK3 = new TMain_ParameterItem(8, 7, 1, 4, new ushort[] { 0x0E, 0x400E, 0x20, 0x4020 });
        public TMain_ParameterItem ButtonTable_macroM3 = new TMain_ParameterItem(8, 7, 1, 4, new ushort[] { 0x10, 0x4010, 0x20, 0x4020 });
        public TMain_ParameterItem ButtonTable_macroP3 = new TMain_ParameterItem(8, 7, 1, 4, new ushort[] { 0x13, 0x4013, 0x20, 0x4020 });
        public TMain_ParameterItem ButtonTable_macroL3 = new TMain_ParameterItem(8, 7, 1, 4, new ushort[] { 0x0F, 0x400F, 0x20, 0x4020 });
        public TMain_ParameterItem ButtonTable_macroO4 = new TMain_ParameterItem(8, 7, 1, 4, new ushort[] { 0x12, 0x4012, 0x21, 0x4021 });
        public TMain_ParameterItem ButtonTable_macroK4 = new TMain_ParameterItem(8, 7, 1, 4, new ushort[] { 0x0E, 0x400E, 0x21, 0x4021 });
        public TMain_ParameterItem ButtonTable_macroM4 = new TMain_ParameterItem(8, 7, 1, 4, new ushort[] { 0x10, 0x4010, 0x21, 0x4021 });
        public TMain_ParameterItem ButtonTable_macroP4 = new TMain_ParameterItem(8, 7, 1, 4, new ushort[] { 0x13, 0x4013, 0x21, 0x4021 });
        public TMain_ParameterItem ButtonTable_macroL4 = new TMain_ParameterItem(8, 7, 1, 4, new ushort[] { 0x0F, 0x400F, 0x21, 0x4021 });
        public TMain_ParameterItem ButtonTable_macroO5 = new TMain_ParameterItem(8, 7, 1, 4, new ushort[] { 0x12, 0x4012, 0x22, 0x4022 });
        public TMain_ParameterItem ButtonTable_macroK5 = new TMain_ParameterItem(8, 7, 1, 4, new ushort[] { 0x0E, 0x400E, 0x22, 0x4022 });
        public TMain_ParameterItem ButtonTable_macroM5 = new TMain_ParameterItem(8, 7, 1, 4, new ushort[] { 0x10, 0x4010, 0x22, 0x4022 });
        public TMain_ParameterItem ButtonTable_macroP5 = new TMain_ParameterItem(8, 7, 1, 4, new ushort[] { 0x13, 0x4013, 0x22, 0x4022 });
        public TMain_ParameterItem ButtonTable_macroL5 = new TMain_ParameterItem(8, 7, 1, 4, new ushort[] { 0x0F, 0x400F, 0x22, 0x4022 });

        #region 靜態實例宣告

        /// <summary>
        /// Created once during type initialization and never replaced. KEY_HOLD_TIME_DELAY is a
        /// const whose value is compiled into the instance's field initializers, so declaring it
        /// after this field does not leave those arrays holding 0.
        /// </summary>
        private static readonly CButtonTable cButtonTable = new CButtonTable();

        /// <summary>
        /// Declared as uint, but every use in the table casts it to ushort. Because those are
        /// constant conversions, a value above 0xFFFF would fail to compile at each cast instead of
        /// being truncated. 0xC00A fits in 16 bits, so the arrays hold it unchanged.
        /// </summary>
        public const uint KEY_HOLD_TIME_DELAY = 0xC00A;

        /// <summary>
        /// Every call returns the same instance, so all callers see the same TMain_ParameterItem
        /// objects and arrays, including any changes made to them.
        /// </summary>
        public static CButtonTable getcButtonTable()
        {
            return cButtonTable;
        }

        #endregion
    }
}
