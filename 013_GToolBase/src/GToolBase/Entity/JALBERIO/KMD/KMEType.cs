/*
 * French, Italian, Spanish, PT and Nordic variants numbered 0 to 4, mostly labelled in Chinese
 * text.
 */
using System.ComponentModel;

namespace GToolBase.Entity.JALBERIO.KMD
{
    public enum KMEType
    {
        [Description("法文")]
        FRENCH,
        [Description("意大利文")]
        ITALIAN,
        [Description("西班牙文")]
        SPANISH,
        [Description("PT")]
        PT,
        [Description("北欧文")]
        NORDIC,
    }
}
