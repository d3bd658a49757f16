using System.ComponentModel;

namespace CSDDCHelperLib.Entity
{
    public enum Orientation
    {
        /// <summary>
        /// 朝上
        /// </summary>
        [Description("0°")]
        Zero = 0,
        /// <summary>
        /// 右90°
        /// </summary>
        [Description("90°")]
        NinetyDegrees = 90,
        /// <summary>
        /// 180°
        /// </summary>
        [Description("180°")]
        HundredEightyDegrees = 180,
        /// <summary>
        /// 左90°
        /// </summary>
        [Description("270°")]
        TwoHundredSeventyDegrees = 270,
    }
}
