/*
 * Writes one HID output report through the device's already opened handle. The report is padded
 * with zeros to the device's output report length, and an IOException is thrown when the handle is
 * not open or WriteFile fails.
 */
using GtoolBase.GTool.Dev;
using System;
using System.IO;
using USBHIDControl;

namespace GToolBase.Option.Cmedia
{
    /// <summary>
    /// 通过设备已打开的HID设备文件写输出报告(GH300线控灯报文), 报告不足输出报告长度时补0
    /// </summary>
    public class HidStream
    {
        private readonly CUSBDevice device;

        public HidStream(CUSBDevice device)
        {
            this.device = device;
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            // For example, count 5 with a 65-byte output report length gives a 65-byte report
            // whose bytes 5 to 64 are zero; a count longer than that length is sent without
            // padding.
            byte[] report = new byte[Math.Max(count, (int)device.hIDP_CAPS.OutputReportByteLength)];
            Array.Copy(buffer, offset, report, 0, count);
            int written = 0;
            if (device.G_HidDeviceObject == IntPtr.Zero || !WindowsUSBAPI.WriteFile(device.G_HidDeviceObject, report, report.Length, ref written, IntPtr.Zero))
            {
                throw new IOException(device.Device.ToString() + " HID输出报告写入失败");
            }
        }
    }
}
