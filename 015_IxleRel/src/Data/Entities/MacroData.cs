using System.Collections.Generic;

namespace IxleRel.Data.Entities
{
    /// <summary>
    /// 一条宏
    /// </summary>
    public class MacroData
    {
        public string MacroName { get; set; }

        /// <summary>
        /// 宏内容（0xFD 次数，0xFE 延时 动作…，0xFC 0x00 结尾）
        /// </summary>
        public List<byte> Content { get; set; } = new List<byte>();

        public int RepeatCount { get; set; } = 1;

        /// <summary>
        /// 在宏列表中的下标
        /// </summary>
        public int MacroIndex { get; set; }
    }
}
