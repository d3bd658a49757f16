/*
 * Computes offsets in the packed macro area from the sizes of the macros before a given index, so
 * changing an earlier macro's content shifts every later one.
 */
using System.Collections.Generic;
using IxleRel.Data.Constraints;
using IxleRel.Data.Entities;

namespace IxleRel.Data
{
    /// <summary>
    /// 宏区的布局：每条宏为 MacroNameSize 字节的名称，后接内容，依次排放
    /// </summary>
    public static class DataUtils
    {
        /// <summary>
        /// 第 index 条宏在宏区中的起始位置
        /// </summary>
        public static int GetMacroStart(List<MacroData> macroDatas, int index)
        {
            int start = 0;
            for (int i = 0; i < index; i++)
            {
                // With earlier contents of 10 and 4 bytes, index 2 starts at 2 × MacroNameSize +
                // 14. Index 0 returns 0, and index may equal Count to get the total size.
                start += MacroConstraint.MacroNameSize + macroDatas[i].Content.Count;
            }
            return start;
        }

        /// <summary>
        /// 第 index 条宏内容在设备中的地址
        /// </summary>
        public static uint GetMacroContentAddress(List<MacroData> macroDatas, int index)
        {
            // MacroNameSize is added again so that the address skips the name and points at the
            // content.
            return MacroConstraint.MacroContentOffset + (uint)(GetMacroStart(macroDatas, index) + MacroConstraint.MacroNameSize);
        }
    }
}
