/*
 * Supplies default DPI levels, DPI colours and button assignments for a new profile. It also snaps
 * a requested DPI to the device's range and step and packs the macro list into the fixed-size
 * buffer written to the device. The array properties build new arrays on every read, so entities
 * that use them as defaults never share one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GToolBase.Entity;
using IxleRel.Data.Constraints;
using IxleRel.Data.Entities;

namespace IxleRel.Data
{
    /// <summary>
    /// 鼠标的默认数据与写入设备的数据
    /// </summary>
    public static class DeviceData
    {
        /// <summary>
        /// 默认分辨率（8档）
        /// </summary>
        public static uint[] DefaultDPIValues => new uint[] { 400, 800, 1600, 2400, 3200, 6400, 6400, 6400 };

        /// <summary>
        /// 默认分辨率灯色（8档，R、G、B）
        /// </summary>
        public static byte[][] DefaultDPIColors => new byte[][]
        {
            new byte[] { 0xFF, 0x00, 0x00 }, new byte[] { 0x00, 0xFF, 0x00 }, new byte[] { 0x00, 0x00, 0xFF }, new byte[] { 0xFF, 0xFF, 0x00 },
            new byte[] { 0x00, 0xFF, 0xFF }, new byte[] { 0xFF, 0x00, 0xFF }, new byte[] { 0xFF, 0x00, 0xFF }, new byte[] { 0xFF, 0xFF, 0xFF },
        };

        /// <summary>
        /// 默认按键值，下标为 MelviBexMouseButtonIndex
        /// </summary>
        public static ButtonValue[] GetDefaultButtonData()
        {
            // Every slot starts as no function, so any index not assigned below stays disabled.
            ButtonValue[] values = new ButtonValue[DataAttributes.BUTTON_COUNT];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = ButtonContraint.Default;
            }
            // Each MelviBexMouseButtonIndex value used here must be below BUTTON_COUNT, and each
            // looked-up MacroType is present in ConstantButoonValues, so Find does not return
            // null.
            values[(int)MelviBexMouseButtonIndex.LeftButton] = Find(MacroType.ButtonTable_msBtnL);
            values[(int)MelviBexMouseButtonIndex.BackSideButton] = Find(MacroType.ButtonTable_msBtn4);
            values[(int)MelviBexMouseButtonIndex.RightButton] = Find(MacroType.ButtonTable_msBtnR);
            values[(int)MelviBexMouseButtonIndex.ForwardSideButton] = Find(MacroType.ButtonTable_msBtn5);
            values[(int)MelviBexMouseButtonIndex.DPIButton] = Find(MacroType.ButtonTable_userBtnDpiCycle);
            values[(int)MelviBexMouseButtonIndex.MiddleButton] = Find(MacroType.ButtonTable_msBtnM);
            values[(int)MelviBexMouseButtonIndex.滚轮下] = Find(MacroType.ButtonTable_scrollDown);
            values[(int)MelviBexMouseButtonIndex.LEDToggleButton] = ButtonContraint.LEDToggle;
            return values;
        }

        private static ButtonValue Find(MacroType macroType)
        {
            // ConstantButoonValues builds a new list on every call, so each lookup rebuilds all
            // entries and the returned object belongs to this caller alone.
            return ButtonContraint.ConstantButoonValues.Find(v => v.buttonValueType == macroType);
        }

        /// <summary>
        /// 把界面上的分辨率对齐到设备的范围与步进
        /// </summary>
        public static uint GetDPISetValue(int dpiIndex, int value)
        {
            // For example, 1234 stays 1234 after clamping, while 30 becomes 200 and 9000 becomes
            // 6400.
            uint dpi = (uint)Math.Clamp(value, (int)DataAttributes.DPI_MIN, (int)DataAttributes.DPI_MAX);
            // Rounds to the nearest multiple of 50: (1234 + 25) / 50 * 50 = 1250. Both range ends
            // are multiples of 50, so the result stays within 200 to 6400.
            return (dpi + DataAttributes.DPI_STEP / 2) / DataAttributes.DPI_STEP * DataAttributes.DPI_STEP;
        }

        /// <summary>
        /// 生成写入设备的宏区（MacroDataSize 字节）
        /// </summary>
        public static byte[] GenerateSetMacro(List<MacroData> datas)
        {
            // Bytes after the last macro stay zero.
            byte[] macroBuf = new byte[MacroConstraint.MacroDataSize];
            for (int i = 0; i < datas.Count; i++)
            {
                int start = DataUtils.GetMacroStart(datas, i);
                byte[] name = Encoding.UTF8.GetBytes(datas[i].MacroName ?? string.Empty);
                // Names longer than MacroNameSize bytes are cut, and shorter ones are followed by
                // the buffer's zeros.
                Array.Copy(name, 0, macroBuf, start, Math.Min(name.Length, MacroConstraint.MacroNameSize));
                // If the macros together exceed MacroDataSize, CopyTo throws instead of writing a
                // partial buffer.
                datas[i].Content.ToArray().CopyTo(macroBuf, start + MacroConstraint.MacroNameSize);
            }
            return macroBuf;
        }
    }
}
