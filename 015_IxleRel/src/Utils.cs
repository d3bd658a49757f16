/*
 * Checks driver result codes and keeps a ButtonSetting's macro list consistent with its macro
 * buttons. A macro button refers to its macro both by MacroIndex and by the device address of the
 * macro content, and both depend on list position. After macros are removed, the indexes are
 * therefore rewritten and every macro button's address is recomputed.
 */
using System.Collections.Generic;
using System.Linq;
using GToolBase.Entity;
using IxleRel.Data;
using IxleRel.Data.Entities;

namespace IxleRel
{
    /// <summary>
    /// 驱动返回码与宏数据的处理
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// 驱动返回码是否为成功
        /// </summary>
        public static bool ResultHandle(int result)
        {
            return result == DataAttributes.RESULT_OK;
        }

        /// <summary>
        /// 当前宏区已用大小
        /// </summary>
        public static int GetCurMacroDataSize(ButtonSetting buttonSetting)
        {
            // Passing Count as the index sums every macro, which gives the position where a new
            // macro would start.
            return DataUtils.GetMacroStart(buttonSetting.macroDatas, buttonSetting.macroDatas.Count);
        }

        /// <summary>
        /// 指向第 address 条宏的按键值
        /// </summary>
        public static ButtonValue GenerateMacroButtonValue(int address, List<MacroData> macroDatas)
        {
            uint contentAddress = DataUtils.GetMacroContentAddress(macroDatas, address);
            // The address is split with the high byte in data1 and the low byte in data2, so
            // 0x1234 gives 0x12 and 0x34; bits above 16 are dropped.
            return new ButtonValue(DataAttributes.KEY_TYPE_MACRO, (byte)(contentAddress >> 8), (byte)contentAddress, 0)
            {
                buttonValueType = MacroType.ButtonTable_macro,
                MacroIndex = address
            };
        }

        /// <summary>
        /// 按键 keyIndex 将换成新宏：删去除它以外没有按键使用的宏，其余宏与按键重新编号
        /// </summary>
        public static void CleanMacroData(ButtonSetting buttonSetting, int keyIndex)
        {
            List<MacroData> old = buttonSetting.macroDatas.ToList();
            // The macro each button points to is looked up in old, a copy taken before anything is
            // removed.
            MacroData[] used = buttonSetting.buttonValues.Select(v => IsMacro(v, old) ? old[v.MacroIndex] : null).ToArray();
            // The key being reassigned stops counting as a user, so its macro is dropped unless
            // another button shares it.
            used[keyIndex] = null;
            buttonSetting.macroDatas.RemoveAll(m => !used.Contains(m));
            for (int i = 0; i < used.Length; i++)
            {
                if (used[i] != null)
                {
                    // Surviving macros are found by reference, so each index follows the shortened
                    // list.
                    buttonSetting.buttonValues[i].MacroIndex = buttonSetting.macroDatas.IndexOf(used[i]);
                }
                else if (IsMacro(buttonSetting.buttonValues[i], old))
                {
                    // Only the key at keyIndex can reach this branch; it gets its default value
                    // back.
                    buttonSetting.buttonValues[i] = DeviceData.GetDefaultButtonData()[i];
                }
            }
            // Addresses are recomputed because removing earlier macros shifts the content of later
            // ones.
            ReCalculateMacroButtonValue(buttonSetting);
        }

        /// <summary>
        /// 宏的下标与宏按键指向的地址按当前宏列表重新计算
        /// </summary>
        public static void ReCalculateMacroButtonValue(ButtonSetting buttonSetting)
        {
            for (int i = 0; i < buttonSetting.macroDatas.Count; i++)
            {
                buttonSetting.macroDatas[i].MacroIndex = i;
            }
            for (int i = 0; i < buttonSetting.buttonValues.Length; i++)
            {
                if (IsMacro(buttonSetting.buttonValues[i], buttonSetting.macroDatas))
                {
                    buttonSetting.buttonValues[i] = GenerateMacroButtonValue(buttonSetting.buttonValues[i].MacroIndex, buttonSetting.macroDatas);
                }
            }
        }

        private static bool IsMacro(ButtonValue value, List<MacroData> macroDatas)
        {
            // A MacroIndex at or past Count is not treated as a macro, which keeps
            // old[v.MacroIndex] within range for non-negative indexes.
            return value.data0 == DataAttributes.KEY_TYPE_MACRO && value.MacroIndex < macroDatas.Count;
        }
    }
}
