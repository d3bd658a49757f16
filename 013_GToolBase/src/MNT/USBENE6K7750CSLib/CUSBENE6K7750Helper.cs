/*
 * Attaches the HID handle this object has already opened as the single EC device by filling slot 0
 * of the shared EC and AGON device arrays in cUSBENE6K7750Base and setting both counts to 1.
 * Detaching resets those slots and counts. Plug returns 1 and changes nothing when no handle is
 * open.
 */
using ENELib;
using System;

namespace MNT.USBENE6K7750CSLib
{
    public partial class CUSBENE6K7750
    {
        /// <summary>
        /// 挂接 6K7750: 以已打开的设备句柄作为 EC 设备 (m_EcDev / m_AGONDev), 0 = 成功
        /// </summary>
        public int USBENE6K7750HelperPlug()
        {
            if (G_HidDeviceObject == IntPtr.Zero)
            {
                return 1;
            }
            // The same EcDEV is placed in both arrays, so EC and AGON access go through one
            // handle.
            EcDEV ecDev = new EcDEV { hEc = G_HidDeviceObject, IsConnected = true };
            cUSBENE6K7750Base.m_EcDev[0] = ecDev;
            cUSBENE6K7750Base.m_AGONDev[0] = ecDev;
            cUSBENE6K7750Base.m_nEc = 1;
            cUSBENE6K7750Base.m_nAGON = 1;
            return 0;
        }

        /// <summary>
        /// 释放 6K7750 的 EC 设备, 0 = 成功
        /// </summary>
        public int USBENE6K7750HelperUnPlug()
        {
            cUSBENE6K7750Base.m_nEc = 0;
            cUSBENE6K7750Base.m_nAGON = 0;
            // Fresh EcDEV values replace the slots so that they no longer hold the released
            // handle.
            cUSBENE6K7750Base.m_EcDev[0] = new EcDEV();
            cUSBENE6K7750Base.m_AGONDev[0] = new EcDEV();
            return 0;
        }
    }
}
