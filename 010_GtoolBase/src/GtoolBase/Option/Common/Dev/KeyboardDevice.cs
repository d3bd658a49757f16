/*
 * Base for keyboards that expose three HID feature reports. These are a 256-byte matrix table
 * under ID 0x11, a 12-byte state-LED report under ID 24, and an RGB display buffer under ID 0x13
 * sized for 8 COM by 32 SEG by 3 bytes. usbVendorDeviceInfo_e holds the COM and SEG counts that
 * size the display read and bound index checks. A matrix index packs the column above three row
 * bits.
 */
using GToolBase.Entity.JALBERIO;
using USBHIDControl;

namespace GToolBase.Option.Common.Dev
{
    public abstract class KeyboardDevice<T> : GtoolBase.GTool.Dev.SensitiveDevice<T>
    {
        /// <summary>
        /// 支持最大的SEG(col)
        /// </summary>
        public StractBase.TUsb_VendorDeviceInfo_T__0x10 usbVendorDeviceInfo_e = new StractBase.TUsb_VendorDeviceInfo_T__0x10();

        public WindowsUSBAPI.Report ledRgbMatrixTab_Report = new WindowsUSBAPI.Report((byte)ReportID.LEDRGB_MATRIX_TAB_NAME_0X11, new byte[MAX_BUFF]);

        /// <summary>
        /// Report.ID:填充数据
        /// </summary>
        public const int MAX_BUFF = 256;

        /// <summary>
        /// 单色键盘参数
        /// </summary>
        public WindowsUSBAPI.Report stateLedBuff_Report = new WindowsUSBAPI.Report((byte)USB_VENDOR_S_KB_TEST_MODE_STATE_LED_ID, new byte[12]);

        /// <summary>
        /// LEDRGB_SUPPORT_MAX_SIZE is 8 × 32 × 3 = 768 bytes, room for three colour planes at the
        /// largest supported matrix.
        /// </summary>
        public WindowsUSBAPI.Report ledRgbDisplayBuff_Report = new WindowsUSBAPI.Report((byte)ReportID.LEDRGB_RGB_DISPLAY_BUFF_NAME_0X13, new byte[LEDRGB_SUPPORT_MAX_SIZE]);

        public byte BIT0 = 1 << 0;

        public byte BIT1 = 1 << 1;

        public byte BIT2 = 1 << 2;


        /// <summary>
        /// These two marker values are rejected by IsLedRgbIdxValValid before any range check.
        /// </summary>
        public byte LEDRGB_LED_NONE = 0xFF;
        public byte LEDRGB_LED_SKIP = 0xFE;

        //用于测试键盘支持模式
        const int USB_VENDOR_S_KB_TEST_MODE_STATE_LED_ID = 24;

        const int LEDRGB_STATE_LED_NUM = 4;
        public const int LEDRGB_SUPPORT_MAX_COM = 8;
        public const int LEDRGB_SUPPORT_MAX_SEG = 32;
        public const int LEDRGB_SUPPORT_MAX_SIZE = LEDRGB_SUPPORT_MAX_COM * LEDRGB_SUPPORT_MAX_SEG * 3;

        public KeyboardDevice(GtoolBase.DevUSBEvent.Device_E device, ushort iVID, ushort iPID, ushort iUSB_USAGE_PAGE, ushort iUSB_USAGE, bool bASyncReadTmp,
            WindowsUSBAPI.CreateDeviceFileMode_E createDevice = WindowsUSBAPI.CreateDeviceFileMode_E.FILE_EXCLUSIVE_READWRITE__FILE_FLAG_OVERLAPPED,
            WindowsUSBAPI.DeviceFileFinishCheckFState_E checkFState_E = WindowsUSBAPI.DeviceFileFinishCheckFState_E.Close)
            : base(device, iVID, iPID, iUSB_USAGE_PAGE, iUSB_USAGE, bASyncReadTmp, createDevice, checkFState_E)
        {
        }

        #region methods
        /// <summary>
        /// The row keeps only its low three bits (0–7), and the column is shifted above them. For
        /// example, row 5 and column 2 give (2 &lt;&lt; 3) | 5 = 21.
        /// </summary>
        public int LedRgb_MakeColRowItem(byte row, byte col)
        {
            return (col << 3) | (row & (BIT2 | BIT1 | BIT0));
        }

        /// <summary>
        /// 刷新state键盘buff
        /// </summary>
        /// <returns></returns>
        public bool RefreshStateLedBuff()
        {
            return WindowsUSBAPI.HidD_GetFeatureReport(G_HidDeviceObject, ref this.stateLedBuff_Report, 0);
        }

        /// <summary>
        /// 刷新颜色command
        /// </summary>
        /// <returns></returns>
        public bool RefreshLedRgbDisplayBuff()
        {
            // Asks for COM × SEG × 3 bytes, so a 6 × 21 matrix reads 378 bytes of the 768-byte
            // buffer.
            return WindowsUSBAPI.HidD_GetFeatureReport(G_HidDeviceObject, ref this.ledRgbDisplayBuff_Report, (
                (this.usbVendorDeviceInfo_e.ledRgbComNum * this.usbVendorDeviceInfo_e.ledRgbSegNum) * 3));
        }

        /// <summary>
        /// 灯光Buff colrow
        /// </summary>
        /// <param name="value"></param>
        /// <param name="col"></param>
        /// <param name="row"></param>
        /// <returns></returns>
        public bool IsLedRgbIdxValValid(byte value, ref int col, ref int row)
        {
            // Undoes LedRgb_MakeColRowItem, so 21 gives column 2 and row 5. 0xFF would decode to
            // column 31, row 7, which is why the markers are checked explicitly.
            col = (value >> 3);
            row = (value & (BIT2 | BIT1 | BIT0));
            // Struct assignment copies the value, so the check uses a snapshot of the current
            // matrix sizes.
            StractBase.TUsb_VendorDeviceInfo_T__0x10 sInfoRsp = this.usbVendorDeviceInfo_e;

            if (((value != this.LEDRGB_LED_NONE) && (value != this.LEDRGB_LED_SKIP)) && (((col < sInfoRsp.ledRgbSegNum) && (row < sInfoRsp.ledRgbComNum))))
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
