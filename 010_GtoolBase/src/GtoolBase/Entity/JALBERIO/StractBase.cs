using USBHIDControl;

namespace GToolBase.Entity.JALBERIO
{
    /// <summary>
    /// 移动平台RGB8x10
    /// </summary>
    public class StractBase
    {
        /// <summary>
        /// USB+EEPROM组合结构体
        /// </summary>
        public struct TUsb_VendorDeviceInfo_T__0x10
        {
            /// <summary>
            /// RGB矩阵键灯-SEG
            /// </summary>
            public byte keyScanRowNum;
            /// <summary>
            /// RGB矩阵键灯-COM
            /// </summary>
            public byte keyScanColNum;
            /// <summary>
            /// RGB矩阵键灯-COM
            /// </summary>
            public byte ledRgbComNum;
            /// <summary>
            /// RGB矩阵键灯-SEG
            /// </summary>
            public byte ledRgbSegNum;

            /// <summary>
            /// 矩阵最大行数
            /// </summary>
            public byte keyboardMaxRow;
            /// <summary>
            /// 矩阵最大列数
            /// </summary>
            public byte keyboardMaxCol;

            /// <summary>
            /// usb info
            /// 1.eeprom_exists
            /// 2.matrix_rgb_exists
            /// </summary>
            public byte UsbVendorDeviceInfo;

            /// <summary>
            /// 获取键盘类型
            /// 0000 ：无模式
            /// 0001 ：A模式
            /// 0010 ：S模式
            /// 0100 ：易语言宏
            /// 1000 ：C模式 专业游戏模式16*8自动测试
            /// </summary>
            public byte keyboardType()
            {
                return (byte)((this.UsbVendorDeviceInfo & (byte)UsbVendorDeviceInfo_E.deviceModeMask) >> 2);

            }

            /// <summary>
            /// 设置键盘类型
            /// </summary>
            /// <param name="byKeyboardType"></param>
            public void setKeyboardType(byte byKeyboardType)
            {
                this.UsbVendorDeviceInfo &= unchecked((byte)~UsbVendorDeviceInfo_E.deviceModeMask);
                this.UsbVendorDeviceInfo = (byte)(this.UsbVendorDeviceInfo | (byKeyboardType << 2));
            }

            public bool deviceEepromValid()
            {
                UsbVendorDeviceInfo_E usbVendorDeviceInfo =(UsbVendorDeviceInfo_E)this.UsbVendorDeviceInfo;
                return usbVendorDeviceInfo.HasFlag(UsbVendorDeviceInfo_E.eepromExists) &&
                                        usbVendorDeviceInfo.HasFlag(UsbVendorDeviceInfo_E.supportEepromState);

            }
        }
    }
}
