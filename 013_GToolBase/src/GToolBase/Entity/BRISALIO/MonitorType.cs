/*
 * Lists monitor types by numeric code: OTHERS is 0, AG2 to AG5 carry 2 to 5, and no member uses 1.
 */
using System.ComponentModel;
using Zenas.ClassLib;

namespace GToolBase.Entity.BRISALIO
{
    public enum MonitorType
    {
        [Description("其他类型")]
        [UnbindEnumExtended]
        OTHERS = 0,

        [Description("AG2")]
        AG2 = 2,
        [Description("AG3")]
        AG3 = 3,
        [Description("AG4")]
        AG4 = 4,
        [Description("AG5")]
        AG5 = 5,
    }
}
