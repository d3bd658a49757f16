/*
 * Describes button bindings: each ButtonInfo holds one key's macro, repeat, hot-key and colour
 * settings, while ButtonListInfo gathers the buttons with shared options and lists of enum items
 * for the choices.
 */
using GToolBase.Entity.Common;
using System.Collections.Generic;
using Zenas.ClassLib;

namespace GToolBase.Entity.JsionEntity
{
    public class ButtonInfo
    {
        public int key_id { get; set; }

        public string key_name { get; set; }

        public string macro_name { get; set; }

        public RepeatType RepeatType { get; set; }

        public int RepeatCount { get; set; }
        
        public MacroList MacroList { get; set; }

        /// <summary>
        /// Defaults to MacroType.不支持 until another sub-menu type is assigned.
        /// </summary>
        public MacroType child_menu { get; set; } = MacroType.不支持;

        public HotKeyInfo HotKey { get; set; }

        public ColorInfo BtnColor { get; set; }
    }

    public class ButtonListInfo
    {
        public List<ButtonInfo> ButtonList { get; set; } = new List<ButtonInfo>();

        public int SmartKeyTime { get; set; }

        public LeftHandMode LeftHandMode { get; set; }

        /// <summary>
        /// These two are computed from LeftHandMode on each read: its enum name and its display
        /// text from EnumExtender.
        /// </summary>
        public string LeftHandModeName { get { return this.LeftHandMode.ToString(); } }
        public string LeftHandModeTxt { get { return EnumExtender.GetText(LeftHandMode); } }

        /// <summary>
        /// The EnumItem lists start empty rather than null, so callers can add to them directly.
        /// </summary>
        public List<EnumItem> child_menu { get; set; } = new List<EnumItem>();

        public List<EnumItem> RepeatType { get; set; } = new List<EnumItem>();
        public List<EnumItem> HotKey { get; set; } = new List<EnumItem>();

        public List<EnumItem> Facturer { get; set; } = new List<EnumItem>();
        public List<EnumItem> DelayType { get; set; } = new List<EnumItem>();

        public List<EnumItem> MacroEquipment { get; set; } = new List<EnumItem>();

        public List<EnumItem> MacroAction { get; set; } = new List<EnumItem>();
    }
}
