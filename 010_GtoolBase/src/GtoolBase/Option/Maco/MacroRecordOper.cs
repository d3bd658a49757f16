/*
 * Converts between a MacroList of recorded key and mouse actions and the device macro formats, in
 * both directions. MacroRecord starts from the macro template of the shared CButtonTable. For each
 * action it writes an optional delay slot and then a key slot through KeyBoardRecord or
 * MouseRecord, stores the slot count in dataCnt and lets Repeat set type and reptCnt.
 * GM510MacroRecord instead packs each action into a three-byte step with GM510StepRecord. On the
 * reading side, GetMacroType matches an item against every preset from GetDefaultMacro by JSON
 * text, GetRepeat recovers the repeat mode, and GetMacro decodes slots back into a MacroList
 * serialized as JSON.
 */
using System;
using GToolBase.Entity;
using DraraNo.GTool.Main.KeyBoard;
using Evrenor.ClassLib;

namespace GToolBase.Option.Maco
{
    public class MacroRecordOper
    {
        /// <summary>
        /// Step kinds for the GM510 format. GM510StepRecord shifts the value into bits 4 to 6 of
        /// the first byte, so KeyBoard gives 0x50 and MouseKey gives 0x10. Through implicit
        /// numbering, X, Y and Scroll are 2, 3 and 4 and KeyBoardModify is 6, the same 0x60 that
        /// GM510StepRecord sets for modifier keys.
        /// </summary>
        private enum ActionType : int
        {
            MouseKey = 1,
            X,
            Y,
            Scroll,
            KeyBoard = 5,
            KeyBoardModify
        }

        /// <summary>
        /// This is the largest delay that fits the 12 delay bits of a GM510 step: 8 bits in the
        /// second byte plus 4 in the low nibble of the first. Longer delays are clamped to this
        /// value.
        /// </summary>
        public const int MaxValue = 0x0FFF;

        /// <summary>
        /// 按键
        /// </summary>
        private enum ModifyKey
        {
            /// <summary>
            /// 0xE0	KEY_LEFTCTRL
            /// </summary>
            KEY_LEFTCTRL = 0xE0,
            /// <summary>
            /// 0xE1	KEY_LEFTSHIFT
            /// </summary>
            KEY_LEFTSHIFT = 0xE1,
            /// <summary>
            /// 0xE2	KEY_LEFTALT
            /// </summary>
            KEY_LEFTALT = 0xE2,
            /// <summary>
            /// 0xE3	KEY_LEFTMETA
            /// </summary>
            KEY_LEFTMETA = 0xE3,
            /// <summary>
            /// 0xE4	KEY_RIGHTCTRL
            /// </summary>
            KEY_RIGHTCTRL = 0xE4,
            /// <summary>
            /// 0xE5	KEY_RIGHTSHIFT
            /// </summary>
            KEY_RIGHTSHIFT = 0xE5,
            /// <summary>
            /// 0xE6	KEY_RIGHTALT
            /// </summary>
            KEY_RIGHTALT = 0xE6,
            /// <summary>
            /// 0xE7	KEY_RIGHTMETA
            /// </summary>
            KEY_RIGHTMETA = 0xE7,
        }

        /// <summary>
        /// index holds the next free slot and passes through each record helper, which returns the
        /// new next slot. For example, a keyboard press with delay 20 at index 0 puts the delay in
        /// slot 0 and the key in slot 1, and returns 2. Items whose MacroEquipment is neither
        /// KeyBoard nor Mouse add nothing.
        /// </summary>
        public static CMainDefine.TMain_ParameterItem MacroRecord(MacroList macroList, RepeatType repeatType, int repeatCount = 1)
        {
            // Slots are written into the entry returned by ToCloning on the button table macro
            // template, and that entry, with repeat settings applied, is the return value.
            CMainDefine.TMain_ParameterItem macroSteps = CButtonTable.getcButtonTable().ButtonTable_macro.ToCloning();
            byte index = 0;
            foreach (MacroInfo item in macroList.macros_list)
            {
                switch (item.MacroEquipment)
                {
                    case MacroEquipment.KeyBoard:
                        index = KeyBoardRecord(index, item.DelayTime, item.uUsagePageID, item.MacroAction, ref macroSteps);
                        break;
                    case MacroEquipment.Mouse:
                        index = MouseRecord(index, item.DelayTime, item.uUsagePageID, item.MacroAction, ref macroSteps);
                        break;
                    default:
                        break;
                }
            }
            // GetMacro later walks exactly dataCnt slots. An empty list leaves it at 0, which
            // GetRepeat reports as Disable whatever repeat settings were given.
            macroSteps.dataCnt = index;
            return Repeat(macroSteps, repeatType, repeatCount);
        }

        /// <summary>
        /// Fills a 510-byte buffer. Byte 0 stays 0 and byte 1 holds the number of macros_list
        /// entries. Each keyboard or mouse entry adds a three-byte step starting at offset 2, so
        /// steps sit at 2, 5, 8 and so on. Keyboard entries use ActionType.KeyBoard and mouse
        /// entries use ActionType.MouseKey.
        /// </summary>
        public static byte[] GM510MacroRecord(MacroList macroList)
        {
            byte[] data = new byte[510];
            // 第二个字节为长度
            int count = 2;
            foreach (MacroInfo item in macroList.macros_list)
            {
                switch (item.MacroEquipment)
                {
                    case MacroEquipment.KeyBoard:
                        GM510StepRecord(ActionType.KeyBoard, item.DelayTime, item.uUsagePageID, item.MacroAction).CopyTo(data, count);
                        count += 3;
                        break;
                    case MacroEquipment.Mouse:
                        GM510StepRecord(ActionType.MouseKey, item.DelayTime, item.uUsagePageID, item.MacroAction).CopyTo(data, count);
                        count += 3;
                        break;
                    default:
                        break;
                }
            }
            data[1] = macroList.macros_list.Count.ToByte();
            return data;
        }

        /// <summary>
        /// 宏录制
        /// </summary>
        /// <param name="actionType">类型</param>
        /// <param name="time">time</param>
        /// <param name="uUsagePageID">按键键值</param>
        /// <param name="macroAction">按键动作</param>
        private static byte[] GM510StepRecord(ActionType actionType, int time, ushort uUsagePageID, MacroAction macroAction)
        {
            // Byte 0 holds bit 7 for a key release, bits 4 to 6 for the step kind and bits 0 to 3
            // for delay bits 8 to 11. Byte 1 is the delay's low byte and byte 2 is the low byte of
            // uUsagePageID. For example, keyboard key 0x04 released after 300 (0x012C) gives
            // 0x80|0x50|0x01 = 0xD1, then 0x2C, then 0x04.
            byte[] data = new byte[3];
            if (macroAction == MacroAction.Up)
            {
                data[0] |= 0x80;
            }
            // 是否组合按键
            if (Enum.IsDefined(typeof(ModifyKey), (int)uUsagePageID))
            {
                // Usage IDs 0xE0 to 0xE7 are the ModifyKey values, which are the HID keyboard
                // modifier codes. These get 0x60 in place of the caller's step kind, even when
                // they were recorded as a mouse action.
                data[0] |= 0x60;
            }
            else
            {
                data[0] |= (byte)((byte)actionType << 4);
            }
            // Delays of MaxValue or more saturate to 0x0FFF: 0xFF in byte 1 and 0x0F in the low
            // nibble of byte 0. For example, modifier 0xE1 pressed after 5000 becomes 0x6F, 0xFF,
            // 0xE1.
            if (time >= MaxValue)
            {
                data[1] = 0xFF;
                data[0] |= 0x0F;
            }
            else
            {
                // GetBytes follows machine byte order, so on a little-endian machine bytes[0] is
                // the low byte. bytes[1] supplies delay bits 8 to 11 after masking with 0x0F.
                byte[] bytes = BitConverter.GetBytes(time);
                data[1] = bytes[0];
                if (bytes[1] != 0)
                {
                    data[0] |= (byte)(bytes[1] & 0x0F);
                }
            }
            // Only the low byte of the usage ID is kept.
            data[2] = BitConverter.GetBytes(uUsagePageID)[0];
            return data;
        }

        /// <summary>
        /// 重复类型
        /// </summary>
        private static CMainDefine.TMain_ParameterItem Repeat(CMainDefine.TMain_ParameterItem tMain_ParameterItem, RepeatType repeatType, int repeatCount = 1)
        {
            // Count and Cycle both use type 8 and differ only in reptCnt, where 0 means endless.
            // PressDown uses type 0x88 with reptCnt 0. Any other RepeatType leaves type and
            // reptCnt as the template had them. GetRepeat reverses this mapping, but Count with
            // repeatCount 1 reads back as Disable.
            switch (repeatType)
            {
                case RepeatType.Count:
                    tMain_ParameterItem.type = 8;
                    tMain_ParameterItem.reptCnt = repeatCount.ToByte();
                    break;
                case RepeatType.Cycle:
                    tMain_ParameterItem.type = 8;
                    tMain_ParameterItem.reptCnt = 0;
                    break;
                case RepeatType.PressDown:
                    tMain_ParameterItem.type = 0x88;
                    tMain_ParameterItem.reptCnt = 0;
                    break;
                default:
                    break;
            }
            return tMain_ParameterItem;
        }

        /// <summary>
        /// 延时时间
        /// </summary>
        private static byte DelayTimeRecord(byte index, int time, ref CMainDefine.TMain_ParameterItem tMain_ParameterItem)
        {
            // A delay of zero or less adds no slot and returns index unchanged. A positive delay
            // fills slot index as a 0xC000 delay slot and returns index + 1, which is where the
            // key slot then goes.
            if (time > 0)
            {
                tMain_ParameterItem.fnSetdataMAIN_PARAMETER_DATA_TYPE_DELAY(0xC000, index, time.ToUInt16());
                return ++index;
            }
            return index;
        }

        /// <summary>
        /// 键盘录制
        /// </summary>
        private static byte KeyBoardRecord(byte index, int time, ushort uUsagePageID, MacroAction macroAction, ref CMainDefine.TMain_ParameterItem tMain_ParameterItem)
        {
            // The limit is 123 because one call can fill two slots. From 122 it writes the delay
            // at 122 and the key at 123 and returns 124, after which every later call returns at
            // once, so dataCnt never exceeds 124.
            if (index >= 123)
            {
                return index;
            }
            // In the slot's action bits, 0x0000 marks a key press and 0x4000 a release; these are
            // the values GetMacro tests after masking. An action that is neither adds no slot, not
            // even its delay.
            ushort dataType = 0;
            switch (macroAction)
            {
                case MacroAction.Dowm:
                    dataType = 0x0000;
                    break;
                case MacroAction.Up:
                    dataType = 0x4000;
                    break;
                default:
                    return index;
            }
            index = DelayTimeRecord(index, time, ref tMain_ParameterItem);
            // The second argument 0 marks a keyboard slot. MouseRecord passes 0x2000, which
            // GetMacro reads back from bits 0x3000.
            tMain_ParameterItem.fnSetdataMAIN_PARAMETER_DATA_TYPE_KEY(dataType, 0, index, uUsagePageID);
            return ++index;
        }

        /// <summary>
        /// 鼠标录制
        /// </summary>
        private static byte MouseRecord(byte index, int time, ushort uUsagePageID, MacroAction macroAction, ref CMainDefine.TMain_ParameterItem tMain_ParameterItem)
        {
            if (index >= 123)
            {
                return index;
            }
            // Same as KeyBoardRecord except for the 0x2000 device bits. An action other than Dowm
            // or Up keeps dataType 0 and is written as a press with its delay.
            ushort dataType = 0;
            switch (macroAction)
            {
                case MacroAction.Dowm:
                    dataType = 0x0000;
                    break;
                case MacroAction.Up:
                    dataType = 0x4000;
                    break;
            }
            index = DelayTimeRecord(index, time, ref tMain_ParameterItem);
            tMain_ParameterItem.fnSetdataMAIN_PARAMETER_DATA_TYPE_KEY(dataType, 0x2000, index, uUsagePageID);
            return ++index;
        }

        /// <summary>
        /// 获取默认宏值
        /// </summary>
        public static CMainDefine.TMain_ParameterItem GetDefaultMacro(MacroType macroType)
        {
            // Maps each preset MacroType to its fixed entry in the shared button table;
            // GetMacroType compares items against these entries. A type without a preset, such as
            // Macro, gets a new empty item.
            switch(macroType)
            {
                case MacroType.Media_CenterMenu:
                    return CButtonTable.getcButtonTable().ButtonTable_mediaCenter;
                case MacroType.Media_PrevTrack:
                    return CButtonTable.getcButtonTable().ButtonTable_mediaPrevTrack;
                case MacroType.Media_NextTrack:
                    return CButtonTable.getcButtonTable().ButtonTable_mediaNextTrack;
                case MacroType.Media_PlayPause:
                    return CButtonTable.getcButtonTable().ButtonTable_mediaPlayPause;
                case MacroType.Media_Stop:
                    return CButtonTable.getcButtonTable().ButtonTable_mediaStop;
                case MacroType.Media_Mute:
                    return CButtonTable.getcButtonTable().ButtonTable_mediaMute;
                case MacroType.Media_VolInc:
                    return CButtonTable.getcButtonTable().ButtonTable_mediaVolInc;
                case MacroType.Media_VolDec:
                    return CButtonTable.getcButtonTable().ButtonTable_mediaVolDec;
                case MacroType.UserBtn_DpiCycle:
                    return CButtonTable.getcButtonTable().ButtonTable_userBtnDpiCycle;
                case MacroType.UserBtn_DpiInc:
                    return CButtonTable.getcButtonTable().ButtonTable_userBtnDpiInc;
                case MacroType.UserBtn_DpiDec:
                    return CButtonTable.getcButtonTable().ButtonTable_userBtnDpiDec;
                case MacroType.UserBtn_DpiShift:
                    return CButtonTable.getcButtonTable().ButtonTable_userBtnDpiShift;
                case MacroType.Window_WebSearch:
                    return CButtonTable.getcButtonTable().ButtonTable_windowWebSearch;
                case MacroType.Window_Home:
                    return CButtonTable.getcButtonTable().ButtonTable_windowHome;
                case MacroType.Window_WebRefresh:
                    return CButtonTable.getcButtonTable().ButtonTable_windowWebRefresh;
                case MacroType.Window_MyComputer:
                    return CButtonTable.getcButtonTable().ButtonTable_windowMyComputer;
                case MacroType.Window_WebStop:
                    return CButtonTable.getcButtonTable().ButtonTable_windowWebStop;
                case MacroType.Window_Desktop:
                    return CButtonTable.getcButtonTable().ButtonTable_windowDesktop;
                case MacroType.Window_WebForward:
                    return CButtonTable.getcButtonTable().ButtonTable_windowWebForward;
                case MacroType.Window_Favorites:
                    return CButtonTable.getcButtonTable().ButtonTable_windowFavorites;
                case MacroType.Window_Email:
                    return CButtonTable.getcButtonTable().ButtonTable_windowEmail;
                case MacroType.Window_Calculator:
                    return CButtonTable.getcButtonTable().ButtonTable_windowCalculator;
                case MacroType.Window_WebBack:
                    return CButtonTable.getcButtonTable().ButtonTable_windowWebBack;
                case MacroType.Editor_Open:
                    return CButtonTable.getcButtonTable().ButtonTable_editorOpen;
                case MacroType.Editor_Save:
                    return CButtonTable.getcButtonTable().ButtonTable_editorSave;
                case MacroType.Editor_Find:
                    return CButtonTable.getcButtonTable().ButtonTable_editorFind;
                case MacroType.Editor_SelectAll:
                    return CButtonTable.getcButtonTable().ButtonTable_editorSelectAll;
                case MacroType.Editor_New:
                    return CButtonTable.getcButtonTable().ButtonTable_editorNew;
                case MacroType.Editor_Paste:
                    return CButtonTable.getcButtonTable().ButtonTable_editorPaste;
                case MacroType.Editor_Copy:
                    return CButtonTable.getcButtonTable().ButtonTable_editorCopy;
                case MacroType.Editor_Cut:
                    return CButtonTable.getcButtonTable().ButtonTable_editorCut;
                case MacroType.Editor_Undo:
                    return CButtonTable.getcButtonTable().ButtonTable_editorUndo;
                case MacroType.MsBtn_L:
                    return CButtonTable.getcButtonTable().ButtonTable_msBtnL;
                case MacroType.MsBtn_R:
                    return CButtonTable.getcButtonTable().ButtonTable_msBtnR;
                case MacroType.MsBtn_M:
                    return CButtonTable.getcButtonTable().ButtonTable_msBtnM;
                case MacroType.MsBtn_4:
                    return CButtonTable.getcButtonTable().ButtonTable_msBtn4;
                case MacroType.MsBtn_5:
                    return CButtonTable.getcButtonTable().ButtonTable_msBtn5;
                case MacroType.MsBtn_L_DbClick:
                    return CButtonTable.getcButtonTable().ButtonTable_msBtnLDbClick;
                case MacroType.FireBtn:
                    return CButtonTable.getcButtonTable().ButtonTable_fireBtn;
                case MacroType.WinKey:
                    return CButtonTable.getcButtonTable().ButtonTable_winKey;
                case MacroType.UserBtn_MacroGroup:
                    return CButtonTable.getcButtonTable().ButtonTable_userBtnMacroGroup;
                case MacroType.KeyDisable:
                    return CButtonTable.getcButtonTable().ButtonTable_KeyDisable;
                case MacroType.UserBtn_SmartKey:
                    return CButtonTable.getcButtonTable().ButtonTable_userBtnSmartKey;
                default:
                    return new CMainDefine.TMain_ParameterItem();
            }
        }

        /// <summary>
        /// 宏类型
        /// </summary>
        public static MacroType GetMacroType(CMainDefine.TMain_ParameterItem main_ParameterItem, out string maco_name)
        {
            // If data is null the result stays KeyDisable, and maco_name is the enum identifier,
            // not its display text.
            MacroType macroType = MacroType.KeyDisable;
            maco_name = macroType.ToString();
            if (main_ParameterItem.data != null)
            {
                // Each MacroType member is tried in declaration order. An item whose JSON text
                // equals that type's preset returns at once with the type's display text. Members
                // without a preset are compared against an empty item.
                foreach (var item in typeof(MacroType).GetDatas())
                {
                    macroType = item.Name.Parse<MacroType>();
                    if (main_ParameterItem.JsonSerialize() == GetDefaultMacro(macroType).JsonSerialize())
                    {
                        maco_name = macroType.GetText();
                        return macroType;
                    }
                }
                // When no preset matches, type 3 is reported as the generic MacroType.Macro. Any
                // other type returns the enum's default value and puts the decoded macro list, as
                // JSON, in maco_name.
                if (main_ParameterItem.type == 3)
                {
                    macroType = MacroType.Macro;
                    maco_name = macroType.GetText();
                }
                else
                {
                    macroType = default;
                    maco_name = GetMacro(main_ParameterItem);
                }
            }
            return macroType;
        }

        /// <summary>
        /// 获取重复类型
        /// </summary>
        public static RepeatType GetRepeat(CMainDefine.TMain_ParameterItem main_ParameterItem, out int repeatCount)
        {
            // repeatCount is set to reptCnt before any test. Cases: type 8 with reptCnt 5 gives
            // Count, type 8 with 0 gives Cycle, and type 0x88 with 0 gives PressDown. An empty
            // macro, or type 8 with reptCnt 1, gives Disable.
            repeatCount = main_ParameterItem.reptCnt;
            if (main_ParameterItem.dataCnt == 0)
                return RepeatType.Disable;
            if (repeatCount == 1 && main_ParameterItem.type == 8)
            {
                return RepeatType.Disable;
            }
            if (repeatCount > 1 && main_ParameterItem.type == 8)
            {
                return RepeatType.Count;
            }
            if (repeatCount == 0)
            {
                if (main_ParameterItem.type == 8)
                {
                    return RepeatType.Cycle;
                }
                if (main_ParameterItem.type == 0x88)
                {
                    return RepeatType.PressDown;
                }
            }
            // Any other combination, such as type 0x88 with a nonzero reptCnt, returns -1 cast to
            // RepeatType, so callers must handle a value that matches none of the cases above.
            return (RepeatType)(-1);
        }

        /// <summary>
        /// 宏录制数值
        /// </summary>
        private static string GetMacro(CMainDefine.TMain_ParameterItem main_ParameterItem)
        {
            MacroList macroList = new MacroList();
            MacroInfo macro = new MacroInfo();
            // Walks the first dataCnt slots. A 0xC000 delay slot starts a new MacroInfo holding
            // the delay, and the next press (0x0000) or release (0x4000) slot completes and
            // appends it, so the delay-then-key pairs that DelayTimeRecord writes come back as one
            // MacroInfo. 0x8000 slots and other values are skipped, and a key slot with no delay
            // before it keeps the fresh MacroInfo's default delay.
            for (byte byIdex = 0; byIdex < main_ParameterItem.dataCnt; byIdex++)
            {
                uint type = (uint)(CMainDefine.MAIN_PARAMETER_DATA_ACTION_MASK & main_ParameterItem.data[byIdex]);
                switch (type)
                {
                    case 0x8000:
                        {
                            continue;
                        }
                    case 0x0000:
                        {
                            macro = GetMacro(macro, main_ParameterItem, byIdex, true);
                            macroList.macros_list.Add(macro);
                            macro = new MacroInfo();
                            break;
                        }
                    case 0x4000:
                        {
                            macro = GetMacro(macro, main_ParameterItem, byIdex, false);
                            macroList.macros_list.Add(macro);
                            macro = new MacroInfo();
                            break;
                        }
                    case 0xC000:
                        {
                            macro = new MacroInfo()
                            {
                                DelayTime = main_ParameterItem.fnGetdataMAIN_PARAMETER_DATA_TYPE_DELAY(byIdex)
                            };
                            break;
                        }
                    default:
                        break;
                }
            }
            return macroList.JsonSerialize();
        }

        /// <summary>
        /// Fills action, usage ID and equipment into the given MacroInfo and returns it. Bits
        /// 0x3000 of the slot pick the equipment: 0 means keyboard and 0x2000 means mouse, the
        /// values KeyBoardRecord and MouseRecord write. For 0x1000 and 0x3000, MacroEquipment keeps
        /// whatever value it had.
        /// </summary>
        private static MacroInfo GetMacro(MacroInfo macro, CMainDefine.TMain_ParameterItem main_ParameterItem, byte byIdex, bool bMake)
        {
            macro.MacroAction = bMake ? MacroAction.Dowm : MacroAction.Up;
            macro.uUsagePageID = main_ParameterItem.fnGetdataMAIN_PARAMETER_DATA_TYPE_KEY(byIdex);
            int type = 0x3000 & main_ParameterItem.data[byIdex];
            switch (type)
            {
                case 0x0000:
                    macro.MacroEquipment = MacroEquipment.KeyBoard;
                    break;
                case 0x2000:
                    macro.MacroEquipment = MacroEquipment.Mouse;
                    break;
                case 0x1000:
                    break;
                case 0x3000:
                    break;
            }
            return macro;
        }
    }
}
