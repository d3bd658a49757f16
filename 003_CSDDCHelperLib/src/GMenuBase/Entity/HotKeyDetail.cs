/*
 * Holds one hotkey: its type, the type's name and display text, and an assigned value, which
 * defaults to an empty string when none is given.
 */
using CSDDCHelperLib.Entity;
using Evrenor.ClassLib;

namespace GMenuBase.Entity
{
    public class HotKeyDetail
    {

        public HotKeyDetail(HotKeyType hotKeyType)
        {
            this.HotKeyType = hotKeyType;
            HotKeyValue = string.Empty;
        }

        public HotKeyDetail(HotKeyType hotKeyType, string hotKeyValue)
        {
            this.HotKeyType = hotKeyType;
            HotKeyValue = hotKeyValue;
        }

        public HotKeyType HotKeyType { get; set; }

        public string HotKeyName
        {
            // The enum member name, which stays fixed even if the display text changes.
            get { return this.HotKeyType.ToString(); }
        }

        public string HotKeyTxt { get { return HotKeyType.GetText(); } }


        public string HotKeyValue { get; set; }
    }
}
