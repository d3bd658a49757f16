/*
 * One light effect value, with a Description attribute giving its display text.
 */
using System.ComponentModel;

namespace EqumentOpenBase.Entity
{
    public enum AGH600Effect
    {
        [Description("全亮")]
        LIGHT_EFFECT_FullLight
    }
}
