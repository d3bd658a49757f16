/*
 * Eight language variants numbered 0 to 7, US through GERMAN, described in English or Chinese;
 * US_INT is labelled as the international edition.
 */
using System.ComponentModel;

namespace GToolBase.Entity.JALBERIO.KMD
{
    public enum KMDType
    {
        [Description("US")]
        US,
        [Description("UK")]
        UK,
        [Description("RUSSIA")]
        RUSSIA,
        [Description("韓文")]
        KOREAN,
        [Description("葡萄牙文-巴西")]
        BR,
        [Description("國際版")]
        US_INT,
        [Description("土耳其文")]
        TURKEY,
        [Description("德文")]
        GERMAN,
    }
}
