/*
 * Gathers USB-related data from three sources: the Windows SetupAPI device-interface list, the
 * DLLs under the application directory, and a fixed table of supported devices. GetUsbList walks
 * the interface set for the GUID that WindowsUSBAPI reports and returns each interface's device
 * path. FileList reads the version resource of each .dll it finds under the application base
 * directory. GetUsbData builds a table pairing each device with its USB IDs, how its file is
 * opened and which firmware libraries it lists. The three methods are static, share no state and
 * can be called in any order.
 */
using GTool.Core.Entity.Common.Dev;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Zenas.ClassLib;
using GtoolBase.DevUSBEvent;
using USBHIDControl;

namespace GTool.Core.Option.Common.Dev
{
    public class UsbOper : WindowsUSBAPI
    {
        /// <summary>
        /// Caps the enumeration in GetUsbList: only interface indices 0 through 63 are probed, so
        /// an interface at index 64 or beyond is never listed.
        /// </summary>
        private const int MAX_USB_DEVICES = 64;

        public static List<string> GetUsbList()
        {
            List<string> usbPaths = new List<string>();

            Guid InterfaceClassGuid = Guid.Empty;
            // GetDeviceGuid fills the GUID in place. That same GUID then selects the
            // device-information set and is passed again to every enumeration call.
            WindowsUSBAPI.GetDeviceGuid(ref InterfaceClassGuid);
            var hDevInfo = WindowsUSBAPI.GetClassDevOfHandle(InterfaceClassGuid);

            // Enumeration happens only when a handle came back; otherwise the method returns an
            // empty list.
            if (hDevInfo != IntPtr.Zero)
            {
                WindowsUSBAPI.SP_DEVICE_INTERFACE_DATA oInterface = new WindowsUSBAPI.SP_DEVICE_INTERFACE_DATA();
                // The enumeration call requires cbSize to hold the marshalled size of the
                // structure before it fills the rest.
                oInterface.cbSize = Marshal.SizeOf(oInterface);
                // A failed call at one index does not end the loop, since every index up to the
                // cap is tried. The returned list therefore keeps the order of the indices that
                // succeeded.
                for (uint i = 0; i < MAX_USB_DEVICES; i++)
                {
                    if (WindowsUSBAPI.GetEnumDeviceInterfaces(hDevInfo, ref InterfaceClassGuid, i, ref oInterface))
                    {
                        int ReqLength = 0;
                        // This first pass uses a null buffer and only reports the needed byte
                        // count in ReqLength. Its result is ignored; the second call below fills a
                        // buffer of that size.
                        WindowsUSBAPI.GetDeviceInterfaceDetail(hDevInfo, ref oInterface, IntPtr.Zero, ref ReqLength);

                        IntPtr oDetailDataBuffer = Marshal.AllocHGlobal(ReqLength);
                        WindowsUSBAPI.SP_DEVICE_INTERFACE_DETAIL_DATA oDetailData = new WindowsUSBAPI.SP_DEVICE_INTERFACE_DETAIL_DATA();

                        // The detail structure's cbSize is written into the head of the unmanaged
                        // buffer, because the API reads it there before writing the path.
                        oDetailData.cbSize = Marshal.SizeOf(typeof(WindowsUSBAPI.SP_DEVICE_INTERFACE_DETAIL_DATA));
                        Marshal.StructureToPtr(oDetailData, oDetailDataBuffer, false);

                        if (WindowsUSBAPI.GetDeviceInterfaceDetail(hDevInfo, ref oInterface, oDetailDataBuffer, ref ReqLength))
                        {
                            // The path string starts right after the 4-byte cbSize field of the
                            // detail structure. The pointer is therefore advanced by 4 and read as
                            // a null-terminated string in the platform's default character set.
                            IntPtr pDevicePathName = IntPtr.Add(oDetailDataBuffer, 4);
                            usbPaths.Add(Marshal.PtrToStringAuto(pDevicePathName));
                        }

                        // Freed on every iteration, whether or not the second detail call
                        // succeeded; a path that was read has already been copied into a managed
                        // string.
                        Marshal.FreeHGlobal(oDetailDataBuffer);
                    }
                }
            }

            WindowsUSBAPI.DestroyDeviceInfoList(hDevInfo);
            return usbPaths;
        }

        /// <summary>
        /// Lists version data for the files FileExtend.GetAllFilesInDirectory returns for
        /// AppContext.BaseDirectory; if no DLL is found, the list is empty.
        /// </summary>
        public static List<FirmwareInfo> FileList()
        {
            List<FileInfo> fileFullInfos = FileExtend.GetAllFilesInDirectory(AppContext.BaseDirectory);

            // A file is kept only when FileExtend.GetExtension returns text equal to ".dll" under
            // an ordinal string comparison.
            List<FileInfo> firmwareInfos = fileFullInfos.FindAll(x => FileExtend.GetExtension(x.FullName) == ".dll");
            List<FirmwareInfo> result = new List<FirmwareInfo>();
            foreach (var item in firmwareInfos)
            {
               System.Diagnostics.FileVersionInfo v = System.Diagnostics.FileVersionInfo.GetVersionInfo(item.FullName);
                result.Add(new FirmwareInfo() 
                {  
                   FileName= v.FileName,
                   InternalName = v.InternalName??FileExtend.GetFileNameWithoutExtension(v.FileName),
                   Version = v.FileVersion??"1.0.0.0"
                });
            }
            return result;
        }

        /// <summary>
        /// Builds a new list on each call, so callers may change it without affecting later calls.
        /// Each row gives manufacturer, equipment and device, then four numbers in the same
        /// positions as the vendor ID, product ID, usage page and usage arguments of the
        /// HeadSetDevice constructor. These are followed by the async-read flag, file open mode,
        /// finish-check state and the firmware libraries for that row.
        /// </summary>
        public static List<UsbInfo> GetUsbData()
        {
            List<UsbInfo> usbInfos = new List<UsbInfo>();
            // This row and the LANRALIN row carry 0 for all four IDs, so only their device enum
            // values and firmware lists set them apart.
            usbInfos.Add(new UsbInfo(Facturer_E.ESPORT, Equipment_E.NULL, Device_E.NULL, 0, 0, 0, 0, true, USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E.FILE_EXCLUSIVE_READWRITE__FILE_FLAG_OVERLAPPED,USBHIDControl.WindowsUSBAPI.DeviceFileFinishCheckFState_E.Close, new List<FirmwareType>() { FirmwareType.GToolBase}));
            // Every row with the async flag false opens the file with write-through, except the
            // MELVIBEX row, which pairs false with overlapped I/O.
            usbInfos.Add(new UsbInfo(Facturer_E.ESPORT, Equipment_E.NULL, Device_E.A3_CDeviceMNTENE6K7750, 3314, 0x7750, 0xFF72, 0xa1, false, USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E.FILE_EXCLUSIVE_READWRITE__FILE_FLAG_WRITE_THROUGH, USBHIDControl.WindowsUSBAPI.DeviceFileFinishCheckFState_E.Close, new List<FirmwareType>() {  FirmwareType.GToolBase, FirmwareType.EneEc, FirmwareType.USBENE6K7750Lib }));
            usbInfos.Add(new UsbInfo(Facturer_E.ESPORT,Equipment_E.NULL, Device_E.LANRALIN, 0, 0, 0, 0, true, USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E.FILE_EXCLUSIVE_READWRITE__FILE_FLAG_OVERLAPPED, USBHIDControl.WindowsUSBAPI.DeviceFileFinishCheckFState_E.Close, new List<FirmwareType>() {  FirmwareType.GToolBase, FirmwareType.CSDDCHelperLib, FirmwareType.DDCHelperLib }));
            
            // The SENICON rows give the vendor ID in decimal (14648) while other rows write theirs
            // in hex. Every SENICON row uses the Open finish-check state.
            usbInfos.Add(new UsbInfo(Facturer_E.SENICON, Equipment_E.MK330, Device_E.HEADSET_Groins, 14648, 0x1160, 0xFF19, 0xFF19, true, USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E.FILE_EXCLUSIVE_READWRITE__FILE_FLAG_OVERLAPPED, USBHIDControl.WindowsUSBAPI.DeviceFileFinishCheckFState_E.Open, new List<FirmwareType>() { FirmwareType.GToolBase }));
            usbInfos.Add(new UsbInfo(Facturer_E.SENICON, Equipment_E.MK330, Device_E.HEADSET_Nahanni, 14648, 0x1227, 0xFF19, 0xFF19, true, USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E.FILE_EXCLUSIVE_READWRITE__FILE_FLAG_OVERLAPPED, USBHIDControl.WindowsUSBAPI.DeviceFileFinishCheckFState_E.Open, new List<FirmwareType>() { FirmwareType.GToolBase }));
            usbInfos.Add(new UsbInfo(Facturer_E.SENICON, Equipment_E.MK330, Device_E.HEADSET_Pegasus, 14648, 0x1228, 0xFF19, 0xFF19, true, USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E.FILE_EXCLUSIVE_READWRITE__FILE_FLAG_OVERLAPPED, USBHIDControl.WindowsUSBAPI.DeviceFileFinishCheckFState_E.Open, new List<FirmwareType>() { FirmwareType.GToolBase }));
            usbInfos.Add(new UsbInfo(Facturer_E.SENICON, Equipment_E.MK330, Device_E.KEYBOARD_GARNET, 14648, 0x1178, 0xFF19, 0xFF19, true, USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E.FILE_EXCLUSIVE_READWRITE__FILE_FLAG_OVERLAPPED, USBHIDControl.WindowsUSBAPI.DeviceFileFinishCheckFState_E.Open, new List<FirmwareType>() { FirmwareType.GToolBase }));
            usbInfos.Add(new UsbInfo(Facturer_E.SENICON, Equipment_E.MK330, Device_E.KEYBOARD_DIAMOND, 14648, 0x1229, 0xFF19, 0xFF19, true, USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E.FILE_EXCLUSIVE_READWRITE__FILE_FLAG_OVERLAPPED, USBHIDControl.WindowsUSBAPI.DeviceFileFinishCheckFState_E.Open, new List<FirmwareType>() { FirmwareType.GToolBase }));
            usbInfos.Add(new UsbInfo(Facturer_E.SENICON, Equipment_E.MK321, Device_E.MOUSE_AZ2, 14648, 0x1161, 0xFF32, 0xFF32, true, USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E.FILE_EXCLUSIVE_READWRITE__FILE_FLAG_OVERLAPPED, USBHIDControl.WindowsUSBAPI.DeviceFileFinishCheckFState_E.Open, new List<FirmwareType>() { FirmwareType.GToolBase }));
            usbInfos.Add(new UsbInfo(Facturer_E.SENICON, Equipment_E.MK321, Device_E.AZ7, 14648, 0x1179, 0xFF19, 0xFF19, true, USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E.FILE_EXCLUSIVE_READWRITE__FILE_FLAG_OVERLAPPED, USBHIDControl.WindowsUSBAPI.DeviceFileFinishCheckFState_E.Open, new List<FirmwareType>() { FirmwareType.GToolBase }));
            usbInfos.Add(new UsbInfo(Facturer_E.SENICON, Equipment_E.MK322, Device_E.MOUSEPAD, 14648, 0x1162, 0xFF19, 0xFF19, true, USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E.FILE_EXCLUSIVE_READWRITE__FILE_FLAG_OVERLAPPED, USBHIDControl.WindowsUSBAPI.DeviceFileFinishCheckFState_E.Open, new List<FirmwareType>() { FirmwareType.GToolBase }));

            usbInfos.Add(new UsbInfo(Facturer_E.AKEKO, Equipment_E.HS_AS100, Device_E.HEADSET_SROG, 0x2582, 0x6C, 0xff00, 0x01, false, USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E.FILE_EXCLUSIVE_READWRITE__FILE_FLAG_WRITE_THROUGH, USBHIDControl.WindowsUSBAPI.DeviceFileFinishCheckFState_E.Close, new List<FirmwareType>() { FirmwareType.GToolBase, FirmwareType.BeiYingUSBLib, FirmwareType.KBAccess_GK530 }));
            usbInfos.Add(new UsbInfo(Facturer_E.AKEKO, Equipment_E.HS_AS100, Device_E.AGK600, 0x2582, 0x82, 0xFF00, 0x01, false, USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E.FILE_EXCLUSIVE_READWRITE__FILE_FLAG_WRITE_THROUGH, USBHIDControl.WindowsUSBAPI.DeviceFileFinishCheckFState_E.Close, new List<FirmwareType>() { FirmwareType.GToolBase, FirmwareType.BeiYingUSBLib, FirmwareType.KBAccess_GK530 }));
            usbInfos.Add(new UsbInfo(Facturer_E.AKEKO, Equipment_E.HS_AS200, Device_E.HEADSET_RUGER, 0x2582, 0x6D, 0xFF00, 0x01, false, USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E.FILE_EXCLUSIVE_READWRITE__FILE_FLAG_WRITE_THROUGH, USBHIDControl.WindowsUSBAPI.DeviceFileFinishCheckFState_E.Close, new List<FirmwareType>() { FirmwareType.GToolBase, FirmwareType.BeiYingUSBLib, FirmwareType.MSAccess_GM510 }));
            usbInfos.Add(new UsbInfo(Facturer_E.AKEKO, Equipment_E.HS_AS200, Device_E.HEADSET_MK808, 0x2582, 0x72, 0xFF00, 0x01, false, USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E.FILE_EXCLUSIVE_READWRITE__FILE_FLAG_WRITE_THROUGH, USBHIDControl.WindowsUSBAPI.DeviceFileFinishCheckFState_E.Close, new List<FirmwareType>() { FirmwareType.GToolBase, FirmwareType.BeiYingUSBLib, FirmwareType.MSAccess_GM530 }));
            usbInfos.Add(new UsbInfo(Facturer_E.AKEKO, Equipment_E.HS_AS200, Device_E.HEADSET_GLOCK, 0x2582, 0x71, 0xFF00, 0x01, false, USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E.FILE_EXCLUSIVE_READWRITE__FILE_FLAG_WRITE_THROUGH, USBHIDControl.WindowsUSBAPI.DeviceFileFinishCheckFState_E.Close, new List<FirmwareType>() { FirmwareType.GToolBase, FirmwareType.BeiYingUSBLib, FirmwareType.MSAccess_GM300 }));
            usbInfos.Add(new UsbInfo(Facturer_E.AKEKO, Equipment_E.HS_AS200, Device_E.HEADSET_COLT, 0x2582, 0x81, 0xFF00, 0x01, false, USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E.FILE_EXCLUSIVE_READWRITE__FILE_FLAG_WRITE_THROUGH, USBHIDControl.WindowsUSBAPI.DeviceFileFinishCheckFState_E.Close, new List<FirmwareType>() { FirmwareType.GToolBase, FirmwareType.BeiYingUSBLib, FirmwareType.MSAccess_AGM600 }));
            // HEADSET_MAGNIL and HEADSET_YQKS share vendor, product, usage page and usage values,
            // so a lookup by those IDs alone cannot tell them apart. The ASMUSSELN rows open the
            // file in shared rather than exclusive read/write mode.
            usbInfos.Add(new UsbInfo(Facturer_E.ASMUSSELN, Equipment_E.H510I, Device_E.HEADSET_MAGNIL, 0xd8c, 0x24, 0x0C, 0x01, true, USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E.FILE_SHARE_READWRITE__FILE_FLAG_OVERLAPPED,USBHIDControl.WindowsUSBAPI.DeviceFileFinishCheckFState_E.Open, new List<FirmwareType>() { FirmwareType.GToolBase, FirmwareType.ObmeFen }));
            usbInfos.Add(new UsbInfo(Facturer_E.ASMUSSELN, Equipment_E.H510I, Device_E.HEADSET_YQKS, 0xd8c, 0x24, 0x0C, 0x01, true, USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E.FILE_SHARE_READWRITE__FILE_FLAG_OVERLAPPED,USBHIDControl.WindowsUSBAPI.DeviceFileFinishCheckFState_E.Open, new List<FirmwareType>() { FirmwareType.GToolBase, FirmwareType.ObmeFen }));
            usbInfos.Add(new UsbInfo(Facturer_E.ASMUSSELN, Equipment_E.H510I, Device_E.GM211, 0xd8c, 0x1F3, 0x0C, 0x01, true, USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E.FILE_SHARE_READWRITE__FILE_FLAG_OVERLAPPED, USBHIDControl.WindowsUSBAPI.DeviceFileFinishCheckFState_E.Open, new List<FirmwareType>() { FirmwareType.GToolBase, FirmwareType.ObmeFen }));

            usbInfos.Add(new UsbInfo(Facturer_E.MELVIBEX, Equipment_E.HS_AS200, Device_E.SPEAKER_CHESPIN, 0x1BCF, 0x8B8, 0xFF00, 0x01, false, USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E.FILE_EXCLUSIVE_READWRITE__FILE_FLAG_OVERLAPPED, USBHIDControl.WindowsUSBAPI.DeviceFileFinishCheckFState_E.Close, new List<FirmwareType>() { FirmwareType.GToolBase, FirmwareType.IxleRel, FirmwareType.MelvibexITMCU_x86, FirmwareType.MelvibexITMCU_x64 }));
            
            // The two OKSE rows repeat the same IDs and differ only in device and firmware list.
            // They are the only rows whose firmware list leaves out GToolBase.
            usbInfos.Add(new UsbInfo(Facturer_E.OKSE, Equipment_E.FEATURE_REPORT, Device_E.HEADSET_TEAMC, 0x195D, 0xA005, 0x0C, 0x01, true, USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E.FILE_SHARE_READWRITE__FILE_FLAG_OVERLAPPED, USBHIDControl.WindowsUSBAPI.DeviceFileFinishCheckFState_E.Open, new List<FirmwareType>() { FirmwareType.VelneRex }));
            usbInfos.Add(new UsbInfo(Facturer_E.OKSE, Equipment_E.FEATURE_REPORT, Device_E.HEADSET_DAVIDA, 0x195D, 0xA005, 0x0C, 0x01, true, USBHIDControl.WindowsUSBAPI.CreateDeviceFileMode_E.FILE_SHARE_READWRITE__FILE_FLAG_OVERLAPPED, USBHIDControl.WindowsUSBAPI.DeviceFileFinishCheckFState_E.Open, new List<FirmwareType>() { FirmwareType.EqumentOpenBase }));
            return usbInfos;
        }

    
    }
}
