/*
 * Language variants numbered 0 to 3 with display text; TOTAL, at 4, equals the count of variants
 * before it.
 */
using System.ComponentModel;

namespace GToolBase.Entity.JALBERIO.KMB
{
    public enum KMB1Type
    {
        [Description("US")]
        US,

        [Description("土耳其文")]
        TURKEY,

        [Description("德文")]
        GERMAN,

        [Description("法文")]
        FRENCH,
        
        [Description("TOTAL")]
        TOTAL
    }
}
