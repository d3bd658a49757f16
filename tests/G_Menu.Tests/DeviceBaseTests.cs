/*
 * Checks the HID layer without the host: listing plugged devices, opening one path for a given
 * vendor and product id, echoing feature reports, and delivering input reports through
 * DataReceived once USBIni has run. Each test closes every device it opened.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GTool.Core.Option.Common.Dev;
using GtoolBase.DevUSBEvent;
using GtoolBase.GTool.Dev;
using GToolBase.Entity;
using USBHIDControl;
using Xunit;

namespace G_Menu.Tests
{
    /// <summary>
    /// xUnit runs the classes of the Host collection one at a time, so these tests never use the
    /// devices while another class does.
    /// </summary>
    [Collection("Host")]
    public class DeviceBaseTests
    {
        [Fact]
        public void GetUsbListReturnsOnePathPerPluggedDevice()
        {
            List<string> paths = UsbOper.GetUsbList();

            // The expected count is every non-empty line of devices.txt that does not start with
            // #, so editing that list changes this number.
            int plugged = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "devices.txt")).Count(l => l.Trim().Length > 0 && !l.StartsWith("#"));
            Assert.Equal(plugged, paths.Count);
            // A set built from the paths has the same size only if no path appears twice.
            Assert.Equal(paths.Count, new HashSet<string>(paths).Count);
            Assert.Contains(paths, p => p.Contains("vid_3938&pid_1161"));
        }

        [Fact]
        public void ADeviceOpensItsOwnPathOnlyAndReadsBackTheFeatureReportItWrote()
        {
            ProfileDevice<SyncDevFile> mouse = new ProfileDevice<SyncDevFile>(Device_E.MOUSE_AZ2, 0x3938, 0x1161, 0xFF32, 0xFF32, true, WindowsUSBAPI.CreateDeviceFileMode_E.FILE_SHARE_READWRITE__FILE_FLAG_OVERLAPPED);
            List<string> paths = UsbOper.GetUsbList();

            // A path with a different product id is refused. The 0x1161 path is opened, and
            // opening it fills in the device's attributes.
            Assert.False(mouse.ConnectionCkecked(paths.Find(p => p.Contains("pid_1179"))));
            Assert.True(mouse.ConnectionCkecked(paths.Find(p => p.Contains("pid_1161"))));
            Assert.True(mouse.GetConnectionState());
            Assert.Equal(0x1161, mouse.hIDD_ATTRIBUTES.ProductID);

            WindowsUSBAPI.Report written = new WindowsUSBAPI.Report(0x20, new byte[] { 1, 2, 3 });
            // A feature report with id 0x20 is written, then read into a new three-byte buffer
            // with the same id. The bytes must come back unchanged.
            Assert.True(WindowsUSBAPI.HidD_SetFeatureReport(mouse.G_HidDeviceObject, ref written));
            WindowsUSBAPI.Report read = new WindowsUSBAPI.Report(0x20, new byte[3]);
            Assert.True(WindowsUSBAPI.HidD_GetFeatureReport(mouse.G_HidDeviceObject, ref read));
            Assert.Equal(new byte[] { 1, 2, 3 }, read.reportBuff);

            mouse.CloseDevice();
            Assert.Equal(IntPtr.Zero, mouse.G_HidDeviceObject);
        }

        [Fact]
        public void TwoChecksOfOnePathBothOpenIt()
        {
            // detection checks every family at once; each opens the path with the file mode of its own (here the default)
            string path = UsbOper.GetUsbList().Find(p => p.Contains("pid_1161"));
            ProfileDevice<SyncDevFile> first = new ProfileDevice<SyncDevFile>(Device_E.MOUSE_AZ2, 0x3938, 0x1161, 0xFF32, 0xFF32, false);
            ProfileDevice<SyncDevFile> second = new ProfileDevice<SyncDevFile>(Device_E.MOUSE_AZ2, 0x3938, 0x1161, 0xFF32, 0xFF32, false);

            // The second open succeeds while the first still holds the path, so opening is not
            // exclusive.
            Assert.True(first.ConnectionCkecked(path));
            Assert.True(second.ConnectionCkecked(path));
            first.CloseDevice();
            second.CloseDevice();
        }

        [Fact]
        public void InputReportsArriveThroughDataReceivedAfterUSBIni()
        {
            ProfileDevice<SyncDevFile> mouse = new ProfileDevice<SyncDevFile>(Device_E.MOUSE_AZ2, 0x3938, 0x1161, 0xFF32, 0xFF32, true, WindowsUSBAPI.CreateDeviceFileMode_E.FILE_SHARE_READWRITE__FILE_FLAG_OVERLAPPED);
            Assert.True(mouse.ConnectionCkecked(UsbOper.GetUsbList().Find(p => p.Contains("pid_1161"))));
            List<byte[]> received = new List<byte[]>();
            // The handler may run on a different thread from the test, so the list is locked both
            // here and where it is read.
            mouse.DataReceived += (sender, e) => { lock (received) received.Add(((WindowsUSBAPI.Report)e).reportBuff); };
            mouse.USBIni();

            Assert.True(mouse.WriteUSBHID(0x04, 4, 0, 0x2120, 2, new byte[] { 7, 9 }));
            // The first call writes 7 and 9 at 0x2120, and the second asks for two bytes from
            // there. The expected reply is command 0x03, the address low byte first (0x20, 0x21),
            // the length 2, then 7 and 9.
            Assert.True(mouse.WriteUSBHID(0x03, 4, 50, 0x2120, 2));
            mouse.CloseDevice();

            lock (received)
            {
                byte[] answer = received.Find(r => r[0] == 0x03);
                Assert.NotNull(answer);
                Assert.Equal(new byte[] { 0x03, 0x20, 0x21, 2, 7, 9 }, answer[..6]);
            }
        }
    }
}
