/*
 * Describes a supported item as a tree: name, value, a support flag defaulting to true, and an
 * initially empty child list.
 */
using System.Collections.Generic;

namespace CSDDCHelperLib.Entity
{
    public class SupportInfo
    {
        public string Name { get; set; }
        public int value { get; set; }

        public bool IsSupport { get; set; } = true;

        public List<SupportInfo> SupportChild { get; set; } = new List<SupportInfo>();
    }
}
