/*
 * Holds the four bytes a button sends to the device, together with the interface function and the
 * macro index kept alongside them.
 */
using GToolBase.Entity;
using IxleRel.Data.Constraints;

namespace IxleRel.Data.Entities
{
    /// <summary>
    /// 一个按键的值：data0 为功能类型（DataAttributes.KEY_TYPE_*），data1～data3 为其参数
    /// </summary>
    public class ButtonValue
    {
        public ButtonValue(int data0, byte data1, byte data2, int data3)
        {
            // data0 and data3 arrive as int and keep only their low byte, so 0x108 becomes 0x08.
            this.data0 = (byte)data0;
            this.data1 = data1;
            this.data2 = data2;
            this.data3 = (byte)data3;
        }

        /// <summary>
        /// 界面上的功能
        /// </summary>
        public MacroType buttonValueType { get; set; }

        /// <summary>
        /// 宏下标；不是宏时为 MaxMacroCount
        /// </summary>
        public int MacroIndex { get; set; } = MacroConstraint.MaxMacroCount;

        public byte data0 { get; set; }

        public byte data1 { get; set; }

        public byte data2 { get; set; }

        public byte data3 { get; set; }
    }
}
