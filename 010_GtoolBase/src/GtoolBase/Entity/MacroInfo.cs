/*
 * Describes recorded macros. MacroList names one macro for a facturer, carries its delay mode and
 * fixed time, and holds the ordered MacroInfo steps. Each step records a delay, the kind of input
 * device, a usage page and an action. The underscore properties expose enum names as strings.
 * MacroResult pairs a facturer with a list of macro names.
 */
using GtoolBase.DevUSBEvent;
using System;
using System.Collections.Generic;

namespace GToolBase.Entity
{
    [Serializable]
    public class MacroList
    {
        public Facturer_E Facturer { get; set; }

        public string _Facturer
        {
            get
            {
                return Facturer.ToString();
            }
        }

        public string macro_name { get; set; }

        public DelayType DelayType { get; set; }

        public string _DelayType
        {
            get
            {
                return this.DelayType.ToString();
            }
        }

        public int FixedTime { get; set; }

        /// <summary>
        /// Starts empty rather than null, so callers can add steps straight away.
        /// </summary>
        public List<MacroInfo> macros_list { get; set; } = new List<MacroInfo>();
    }

    [Serializable]
    public class MacroInfo
    {
        public int DelayTime { get; set; }

        public MacroEquipment MacroEquipment { get; set; }

        public string _MacroEquipment
        {
            get
            {
                return this.MacroEquipment.ToString();
            }
        }

        public ushort uUsagePageID { get; set; }

        public MacroAction MacroAction { get; set; }

        public string _MacroAction
        {
            get
            {
                return this.MacroAction.ToString();
            }
        }
    }

    public class MacroResult
    {
        public Facturer_E Facturer { get; set; }

        public string _Facturer
        {
            get
            {
                return Facturer.ToString();
            }
        }

        public List<string> MacroList { get; set; } = new List<string>();
    }
}
