/*
 * Registers the monitor with the SensitiveDevice base as the LANRALIN device type. It passes the
 * class's USB identifier constants and true for the final flag, which CDeviceGM210's constructor
 * names bASyncReadTmp. Connection state comes from DDC/CI support, not from these USB values.
 */
using GMenuBase.Entity;
using GtoolBase.DevUSBEvent;
using GToolBase.Entity.Profile;
using GtoolBase.GTool.Dev;
using GTool.Core;
using Zenas.ClassLib;
using USBHIDControl;

namespace GToolBase.Option.LANRALIN
{
    public class CDeviceLANRALINInfo : SensitiveDevice<CSDDCHelperLib.Entity.GmenuBase.DeviceLANRALIN_T>
    {
        /// <summary>
        ///  USB的VID
        /// </summary>
        private const ushort USB_VID = 0x0000;
        /// <summary>
        ///  USB的PID
        /// </summary>
        private const ushort USB_PID = 0x0000;
        /// <summary>
        /// USB的链路层
        /// </summary>
        private const ushort USB_USAGE_PAGE = 0x0000;
        /// <summary>
        /// USB的应用层
        /// </summary>
        private const ushort USB_USAGE = 0x0000;

        public CDeviceLANRALINInfo() :base(Device_E.LANRALIN, USB_VID, USB_PID, USB_USAGE_PAGE, USB_USAGE, true) { }

        /// <summary>
        /// 检测获取设备连接状态
        /// </summary>
        /// <returns></returns>
        public override bool GetConnectionState()
        {
            // The device counts as connected exactly when the DDC/CI helper reports that the
            // current monitor accepts DDC/CI commands.
            return CSDDCHelperLib.DDCHelAPIOper.G_bSupportDDCCICommand;
        }
    }
}
