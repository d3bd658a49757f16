using CSDDCHelperLib;
using GToolBase.Entity;
using Zenas.ClassLib;

namespace DraraNo.GTool.Main.KeyBoard
{
    /// <summary>
    /// 按键定义表
    /// </summary>
    public class CBaseTabDefine
    {
        #region 定义BIT信息 Define
        /// <summary>
        /// define bit0
        /// </summary>
        public const uint BIT0 = 0x00000001;
        /// <summary>
        /// define bit1
        /// </summary>
        public const uint BIT1 = 0x00000002;
        /// <summary>
        /// define bit2
        /// </summary>
        public const uint BIT2 = 0x00000004;
        /// <summary>
        /// define bit3
        /// </summary>
        public const uint BIT3 = 0x00000008;
        /// <summary>
        /// define bit4
        /// </summary>
        public const uint BIT4 = 0x00000010;
        /// <summary>
        /// define bit5
        /// </summary>
        public const uint BIT5 = 0x00000020;
        /// <summary>
        /// define bit6
        /// </summary>
        public const uint BIT6 = 0x00000040;
        /// <summary>
        /// define bit7
        /// </summary>
        public const uint BIT7 = 0x00000080;
        /// <summary>
        /// define bit8
        /// </summary>
        public const uint BIT8 = 0x00000100;
        /// <summary>
        /// define bit9
        /// </summary>
        public const uint BIT9 = 0x00000200;
        /// <summary>
        /// define bit10
        /// </summary>
        public const uint BIT10 = 0x00000400;
        /// <summary>
        /// define bit11
        /// </summary>
        public const uint BIT11 = 0x00000800;
        /// <summary>
        /// define bit12
        /// </summary>
        public const uint BIT12 = 0x00001000;
        /// <summary>
        /// define bit13
        /// </summary>
        public const uint BIT13 = 0x00002000;
        /// <summary>
        /// define bit14
        /// </summary>
        public const uint BIT14 = 0x00004000;
        /// <summary>
        /// define bit15
        /// </summary>
        public const uint BIT15 = 0x00008000;
        /// <summary>
        /// define bit16
        /// </summary>
        public const uint BIT16 = 0x00010000;
        /// <summary>
        /// define bit17
        /// </summary>
        public const uint BIT17 = 0x00020000;
        /// <summary>
        /// define bit18
        /// </summary>
        public const uint BIT18 = 0x00040000;
        /// <summary>
        /// define bit19
        /// </summary>
        public const uint BIT19 = 0x00080000;
        /// <summary>
        /// define bit20
        /// </summary>
        public const uint BIT20 = 0x00100000;
        /// <summary>
        /// define bit21
        /// </summary>
        public const uint BIT21 = 0x00200000;
        /// <summary>
        /// define bit22
        /// </summary>
        public const uint BIT22 = 0x00400000;
        /// <summary>
        /// define bit23
        /// </summary>
        public const uint BIT23 = 0x00800000;
        /// <summary>
        /// define bit24
        /// </summary>
        public const uint BIT24 = 0x01000000;
        /// <summary>
        /// define bit25
        /// </summary>
        public const uint BIT25 = 0x02000000;
        /// <summary>
        /// define bit26
        /// </summary>
        public const uint BIT26 = 0x04000000;
        /// <summary>
        /// define bit27
        /// </summary>
        public const uint BIT27 = 0x08000000;
        /// <summary>
        /// define bit28
        /// </summary>
        public const uint BIT28 = 0x10000000;
        /// <summary>
        /// define bit29
        /// </summary>
        public const uint BIT29 = 0x20000000;
        /// <summary>
        /// define bit30
        /// </summary>
        public const uint BIT30 = 0x40000000;
        /// <summary>
        /// define bit31
        /// </summary>
        public const uint BIT31 = 0x80000000;
         #endregion
    }

}
