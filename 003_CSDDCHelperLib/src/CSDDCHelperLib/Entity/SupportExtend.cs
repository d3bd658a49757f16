/*
 * Lists two extra display settings, screen orientation and resolution, with Chinese labels.
 */
using System.ComponentModel;

namespace CSDDCHelperLib.Entity
{
    public enum SupportExtend
    {
        [Description("屏幕方向")]
        curOrientation,
        [Description("分辨率")]
        curResolutionDisplayFrequency,
    }
}
