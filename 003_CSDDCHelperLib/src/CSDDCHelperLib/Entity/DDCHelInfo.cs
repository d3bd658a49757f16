/*
 * Groups support entries with the list of display names, the current display name and a display
 * index.
 */
using System.Collections.Generic;

namespace CSDDCHelperLib.Entity
{
    public class DDCHelInfo
    {
        public List<SupportInfo> SupportList { get; set; }
        public List<string> G_aListDisplayName { get; set; }
        public string G_CurDisplayName { get; set; }
        public int G_DisplayIDIndex { get; set; }
    }
}
