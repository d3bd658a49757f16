using System.Collections.Generic;

namespace IxleRel.Data.Entities
{
    /// <summary>
    /// 按键设置：各键的值与宏数据
    /// </summary>
    public class ButtonSetting
    {
        /// <summary>
        /// 按键值，下标为 MelviBexMouseButtonIndex
        /// </summary>
        public ButtonValue[] buttonValues = DeviceData.GetDefaultButtonData();

        /// <summary>
        /// 宏数据，MacroIndex 为其下标
        /// </summary>
        public List<MacroData> macroDatas = new List<MacroData>();
    }
}
