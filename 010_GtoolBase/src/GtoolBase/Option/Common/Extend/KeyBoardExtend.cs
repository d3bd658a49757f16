/*
 * Builds the colour list that GetButtonColor returns for the keys and the state LEDs.
 * GetButtonColor refreshes the RGB display report, maps each key through the matrix table to a
 * cell, and reads R, G and B from three planes of that buffer. It then appends the state LEDs,
 * whose IDs continue from the key count. Subclasses supply the key list, brightness, Win-lock
 * state and state-LED colour formatting. usbVendorDeviceInfo_e and the matrix table buffer are
 * read as they stand, so they must hold the device's values before a call.
 */
using CSystemLib;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenas.ClassLib;
using ILoggerLib;
using GToolBase.Option.Common.Dev;

namespace GToolBase.Option.Common.Extend
{
    public abstract class KeyBoardExtend<T> : KeyboardDevice<T>
    {
        public KeyBoardExtend(GtoolBase.DevUSBEvent.Device_E device, ushort iVID, ushort iPID, ushort iUSB_USAGE_PAGE, ushort iUSB_USAGE, bool bASyncReadTmp,
     USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E createDevice = USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E.FILE_EXCLUSIVE_READWRITE__FILE_FLAG_OVERLAPPED,
     USBHIDControl.WindowsUSBAPI.DeviceFileFinishCheckFState_E checkFState_E = USBHIDControl.WindowsUSBAPI.DeviceFileFinishCheckFState_E.Close)
     : base(device, iVID, iPID, iUSB_USAGE_PAGE, iUSB_USAGE, bASyncReadTmp, createDevice, checkFState_E)
        {
        }

        /// <summary>
        /// In the state-LED buffer the R, G and B planes sit this many bytes apart.
        /// </summary>
        const int LEDRGB_STATE_LED_NUM = 4;

        #region GameKey

        /// <summary>
        /// Winlock状态
        /// </summary>
        bool _winLock
        {
            get
            {
                // Each read calls the virtual GetWinLock again, so the result is never cached.
                return GetWinLock();
            }
        }

        /// <summary>
        /// true 返回真实的WinKey状态
        /// false 返回软件存储的WinKey状态
        /// </summary>
        /// <returns></returns>
        public virtual bool GetWinLock()
        {
            // This default makes the Win-lock LED black in the fallback path unless a subclass
            // overrides it.
            return false;
        }

        #endregion

        #region lightning

        public virtual int Brightness()
        {
            // A result of 0 turns every key and state LED black in GetButtonColor, so subclasses
            // must override this for real colours to show.
            return 0;
        }

        /// <summary>
        /// 获取指示灯灯光颜色
        /// </summary>
        /// <returns></returns>
        public KeyboardStateLed[] GetStateLedColor()
        {
            // When the refresh fails, the colours come from the OS key states instead of the
            // report.
            return this.BuildKeyboardStateLeds(this.RefreshStateLedBuff()).ToArray();
        }

        /// <summary>
        /// A lazy iterator that runs when ToArray enumerates it. For each enum value idx, R is at
        /// idx, G at idx + 4 and B at idx + 8, so idx 2 reads bytes 2, 6 and 10. If reportBuff
        /// holds 12 bytes, the check allows idx up to 3.
        /// </summary>
        IEnumerable<KeyboardStateLed> BuildKeyboardStateLeds(bool isRefreshStateLedBuff)
        {
            byte[] reportBuff = this.stateLedBuff_Report.reportBuff;
            foreach (KeyboardStateLedName ledName in Enum.GetValues(typeof(KeyboardStateLedName)))
            {
                int idx = ledName.GetHashCode();
                yield return new KeyboardStateLed()
                {
                    Name = ledName.ToString(),
                    LedColor = isRefreshStateLedBuff == true && idx <= reportBuff.Length / LEDRGB_STATE_LED_NUM
                    ? this.FormatStateLedColor(Color.FromArgb(reportBuff[idx], reportBuff[idx + LEDRGB_STATE_LED_NUM], reportBuff[idx + 2 * LEDRGB_STATE_LED_NUM]))
                    : GetKeyStateLedColor(ledName)
                };
            }
        }


        public virtual Color FormatStateLedColor(Color color)
        {
            return color;
        }

        /// <summary>
        /// Used when the report is unavailable. A lock LED shows red when its key is toggled on and
        /// black otherwise, and unknown names are black.
        /// </summary>
        Color GetKeyStateLedColor(KeyboardStateLedName keyboardStateLedName)
        {
            switch (keyboardStateLedName)
            {
                case KeyboardStateLedName.STATE_LED_NUM_LOCK:
                    if (CheckKeyState(CSystemLib.User32.VirtualKeyStates.VK_NUMLOCK) == false)
                        return Color.Black;
                    return Color.Red;
                case KeyboardStateLedName.STATE_LED_CAPS_LOCK:
                    if (CheckKeyState(CSystemLib.User32.VirtualKeyStates.VK_CAPITAL) == false)
                        return Color.Black;
                    return Color.Red;
                case KeyboardStateLedName.STATE_LED_SCROLL_LOCK:
                    if (CheckKeyState(CSystemLib.User32.VirtualKeyStates.VK_SCROLL) == false)
                        return Color.Black;
                    return Color.Red;
                case KeyboardStateLedName.STATE_LED_WIN_LOCK:
                    if (_winLock == false)
                        return Color.Black;
                    return Color.Red;
                default:
                    return Color.Black;
            }

        }

        bool CheckKeyState(CSystemLib.User32.VirtualKeyStates nVirtKey)
        {
            // GetKeyState sets its low bit while a toggle key is on, so BIT0 (1) tests the toggle
            // rather than whether the key is pressed.
            return (CSystemLib.User32.User32Helper.GetKeyStateWithCatch(nVirtKey) & BIT0) != 0;
        }

        /// <summary>
        /// 获取按键颜色主方法
        /// </summary>
        /// <returns></returns>
        public override JsonResult GetButtonColor()
        {
            try
            {
                // If the display buffer cannot be read, this returns NOTSUPPORT before any key is
                // examined.
                if (!RefreshLedRgbDisplayBuff())
                {
                    return new JsonResult() { err_code = (int)ErrorCode.NOTSUPPORT, err_msg = "Does not support this feature" };
                }
                List<KeyLed> list = BuildKeyboardButtonColors().ToList<KeyLed>();
                KeyboardStateLed[] stateLedColor = GetStateLedColor();
                if (stateLedColor == null)
                {
                    return new JsonResult() { err_code = (int)ErrorCode.NOTSUPPORT, err_msg = "Does not support this feature" };
                }
                // Brightness is read again here, so a level of 0 also blacks out the state LEDs.
                int brightness = Brightness();
                foreach (KeyboardStateLed color in stateLedColor)
                {
                    KeyLed keyLed = new KeyLed()
                    {
                        KeyID = list.Count,
                        Name = color.Name,
                        LedColor = brightness == 0 ? Color.Black : color.LedColor
                    };
                    list.Add(keyLed);
                }
                return new JsonResult() { Tag = list };
            }
            catch(Exception ex)
            {
                // Any exception is written to the console, and to CILogger when one is set, then
                // returned as NOTSUPPORT with the exception text.
                ConsoleExtend.WriteLine("GetButtonColor error" + ex.ToString(), true);
                if(CILogger.Logger !=null)
                {
                    CILogger.Logger.LogDebug(GtoolBase.GTool.Dev.CUSBDevice.LOG_TAG, "GetButtonColor error" + ex.ToString());
                }
                return new JsonResult() { err_code = (int)ErrorCode.NOTSUPPORT, err_msg = ex.ToString() };
            }
        }

        IEnumerable<KeyLed> BuildKeyboardButtonColors()
        {
            byte[] ledRgbDisplayBuff = this.ledRgbDisplayBuff_Report.reportBuff;
            // The size of one colour plane. R starts at 0, G at singleColorMax and B at twice it.
            int singleColorMax = this.usbVendorDeviceInfo_e.ledRgbSegNum * this.usbVendorDeviceInfo_e.ledRgbComNum;
            int nLightLevel = Brightness();
            foreach (EnumItem enumItem in GetButtonEnumItems())
            {
                int nIndex = enumItem.Value;
                // Keeps only indexes from 0 to the table length minus 1, so out-of-range enum
                // values are skipped rather than throwing.
                if (Enumerable.Range(0, this.ledRgbMatrixTab_Report.reportBuff.Length).Contains(nIndex))
                {
                    byte byMatrixTab = this.ledRgbMatrixTab_Report.reportBuff[nIndex];
                    int col = 0, row = 0;
                    // Table entries are stored one higher, with 0 meaning no LED. An entry of 22
                    // becomes 21, which decodes to column 2 and row 5. Keys with a 0 entry or an
                    // invalid index are left out of the result.
                    if (!byMatrixTab.Equals(0) && IsLedRgbIdxValValid((byte)(byMatrixTab - 1), ref col, ref row))
                    {
                        // Row-major position within a plane. With 21 SEG, row 5 and column 2 give
                        // 5 × 21 + 2 = 107.
                        int idx = row * this.usbVendorDeviceInfo_e.ledRgbSegNum + col;
                        yield return new KeyLed()
                        {
                            KeyID = nIndex,
                            Name = enumItem.Name,
                            LedColor = nLightLevel == 0 ? Color.Black : Color.FromArgb(ledRgbDisplayBuff[idx], ledRgbDisplayBuff[singleColorMax + idx], ledRgbDisplayBuff[singleColorMax * 2 + idx])
                        };
                    }
                }
            }
        }

        /// <summary>
        /// Each item's Value must be the key's index into the matrix table, and its Name becomes
        /// the key's label.
        /// </summary>
        public abstract List<EnumItem> GetButtonEnumItems();
        #endregion


    }

    public class KeyboardStateLed
    {
        public string Name { get; set; }

        public Color LedColor { get; set; }
    }

    public class KeyLed
    {
        public int KeyID { get; set; }

        public string Name { get; set; }

        public Color LedColor { get; set; }
    }
}
