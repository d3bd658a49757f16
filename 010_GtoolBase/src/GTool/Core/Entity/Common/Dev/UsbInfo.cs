/*
 * Describes one USB device for the rest of the program: its maker (Facturer), group and device
 * kind (Equipment, Device), VID and PID, HID usage page and usage, an asynchronous read flag, how
 * its device file is opened (CreateDevice), the file-finish check state (CheckFState) and the
 * firmware types it supports. Each enum property has a Name property that returns the enum
 * identifier through ToString and a Text property that returns its display text through the
 * GetText extension. FirmwareInfo describes one firmware file, and FirmwareData pairs a UsbInfo
 * with a list of FirmwareInfo.
 */
using System.Collections.Generic;
using GtoolBase.DevUSBEvent;
using GToolBase.Entity.Common;
using USBHIDControl;
using static USBHIDControl.WindowsUSBAPI;
using Evrenor.ClassLib;

namespace GTool.Core.Entity.Common.Dev
{
    /// <summary>
    /// Usb相关信息
    /// </summary>
    public class UsbInfo
    {
        /// <summary>
        /// Defaults to FILE_EXCLUSIVE_READWRITE__FILE_FLAG_OVERLAPPED when the parameterless
        /// constructor is used.
        /// </summary>
        public CreateDeviceFileMode_E CreateDevice { get; set; } = CreateDeviceFileMode_E.FILE_EXCLUSIVE_READWRITE__FILE_FLAG_OVERLAPPED;

        /// <summary>
        /// Defaults to Close when the parameterless constructor is used.
        /// </summary>
        public DeviceFileFinishCheckFState_E CheckFState { get; set; } = DeviceFileFinishCheckFState_E.Close;

        /// <summary>
        /// 固件List
        /// </summary>
        public List<FirmwareType> FirmwareList { get; set; } = new List<FirmwareType>();

        /// <summary>
        /// Keeps the defaults: the CreateDevice and CheckFState values above, an empty FirmwareList
        /// and ASyncReadTmp false, with VID, PID and both usage values at 0 and Hardware null.
        /// </summary>
        public UsbInfo()
        {
        }

        /// <summary>
        /// Sets every settable property except Hardware, which stays null.
        /// </summary>
        public UsbInfo(
            Facturer_E facturer,
            Equipment_E equipment,
            Device_E device,
            ushort vID,
            ushort pID,
            ushort uSB_USAGE_PAGE,
            ushort uSB_USAGE,
            bool aSyncReadTmp,
            CreateDeviceFileMode_E createDevice,
            DeviceFileFinishCheckFState_E checkFState,
            List<FirmwareType> firmwareList)
        {
            Facturer = facturer;
            Equipment = equipment;
            Device = device;
            VID = vID;
            PID = pID;
            USB_USAGE_PAGE = uSB_USAGE_PAGE;
            USB_USAGE = uSB_USAGE;
            ASyncReadTmp = aSyncReadTmp;
            CreateDevice = createDevice;
            CheckFState = checkFState;
            // The caller's list is stored as given and replaces the default empty list, so later
            // changes to that list show up here, and a null argument leaves FirmwareList null.
            FirmwareList = firmwareList;
        }

        public Facturer_E Facturer { get; set; }

        /// <summary>
        /// 生产商-名
        /// </summary>
        public string FacturerName
        {
            get
            {
                // Gives the enum identifier, while FacturerText below gives the GetText display
                // text; the other Name and Text pairs work the same way.
                return Facturer.ToString();
            }
        }

        /// <summary>
        /// 生产商-文本
        /// </summary>
        public string FacturerText
        {
            get
            {
                return Facturer.GetText();
            }
        }

        /// <summary>
        /// 设备组-类型
        /// </summary>
        public Equipment_E Equipment { get; set; }

        /// <summary>
        /// 设备组-名
        /// </summary>
        public string EquipmentName
        {
            get
            {
                return Equipment.ToString();
            }
        }

        /// <summary>
        /// 设备组-文本
        /// </summary>
        public string EquipmentText
        {
            get
            {
                return Equipment.GetText();
            }
        }

        /// <summary>
        /// 设备类型
        /// </summary>
        public Device_E Device { get; set; }

        /// <summary>
        /// 设备-名
        /// </summary>
        public string DeviceName
        {
            get
            {
                return Device.ToString();
            }
        }

        /// <summary>
        /// 设备-文本
        /// </summary>
        public string DeviceText
        {
            get
            {
                return Device.GetText();
            }
        }

        /// <summary>
        /// VID
        /// </summary>
        public ushort VID { get; set; }

        /// <summary>
        /// PID
        /// </summary>
        public ushort PID { get; set; }

        /// <summary>
        /// Hid信息
        /// </summary>
        public HardwareInformationInfo Hardware { get; set; }

        /// <summary>
        /// Set together with USB_USAGE, VID and PID by the full constructor, and 0 otherwise.
        /// </summary>
        public ushort USB_USAGE_PAGE { get; set; }

        public ushort USB_USAGE { get; set; }

        /// <summary>
        /// Stays false unless set by the constructor or afterwards.
        /// </summary>
        public bool ASyncReadTmp { get; set; } = false;

        /// <summary>
        /// 文件权限-名
        /// </summary>
        public string CreateDeviceName
        {
            get
            {
                return CreateDevice.ToString();
            }
        }

        /// <summary>
        /// 文件权限-文本
        /// </summary>
        public string CreateDeviceText
        {
            get
            {
                return CreateDevice.GetText();
            }
        }

        /// <summary>
        /// 状态检查状态-名
        /// </summary>
        public string CheckFStateName
        {
            get
            {
                return CheckFState.ToString();
            }
        }

        /// <summary>
        /// 状态检查状态-文本
        /// </summary>
        public string CheckFStateText
        {
            get
            {
                return CheckFState.GetText();
            }
        }
    }

    /// <summary>
    /// 固件信息
    /// </summary>
    public class FirmwareInfo
    {
        public string FileName { get; set; }

        public string InternalName { get; set; }

        public string Version { get; set; }

        /// <summary>
        /// False until set, so a newly built FirmwareInfo counts as present.
        /// </summary>
        public bool IsMissing { get; set; } = false;
    }

    /// <summary>
    /// Usb-固件数据
    /// </summary>
    public class FirmwareData
    {
        /// <summary>
        /// 设备数据
        /// </summary>
        public UsbInfo Usb { get; set; }

        /// <summary>
        /// 固件数据
        /// </summary>
        public List<FirmwareInfo> Firmwares { get; set; } = new List<FirmwareInfo>();
    }
}
