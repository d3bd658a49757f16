/*
 * Variants US, RUSSIA, UK and BR numbered 0 to 3; BR's description is Chinese for Brazilian
 * Portuguese.
 */
using System.ComponentModel;

namespace GToolBase.Entity.JALBERIO.KMB
{
    public enum KMBType
    {
        [Description("US")]
        US,
        [Description("RUSSIA")]
        RUSSIA,
        [Description("UK")]
        UK,

        [Description("葡萄牙文-巴西")] BR,
    }
}
