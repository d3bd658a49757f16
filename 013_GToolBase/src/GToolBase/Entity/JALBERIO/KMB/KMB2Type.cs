/*
 * Italian, Spanish, Brazilian Portuguese and Nordic variants numbered 0 to 3, each with Chinese
 * display text.
 */
using System.ComponentModel;

namespace GToolBase.Entity.JALBERIO.KMB
{
    public enum KMB2Type
    {
        [Description("意大利")]
        ITALIAN,

        [Description("西班牙语")]
        SPANISH,

        [Description("葡萄牙文-巴西")]
        PT,

        [Description("北欧文")]
        NORDIC,
    }
}
