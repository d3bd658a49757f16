/*
 * Carries a device's software, firmware and model details; unless set otherwise, sync counts as
 * supported and both profile and model counts start at one.
 */
using System.Collections.Generic;
using Zenas.ClassLib;

namespace GToolBase.Entity.Common
{
    public class HardwareInformationInfo
    {
        public string SW { get; set; }

        public string FW { get; set; }

        public string MaxFW { get; set; }

        public string Model { get; set; }

        public List<EnumItem> EqumentTypeList { get; set; }

        public string Type { get; set; }

        public bool SyncSupport { get; set; } = true;

        public int ProfileCount { get; set; } = 1;

        public int ModelCount { get; set; } = 1;
    }
}
