/*
 * Describes discovered hardware in two shapes. DiscoverInfo is a flat serializable record that
 * pairs equipment, facturer and device enums with display strings, a model and file names.
 * EquipmentInfo, FacturerInfo and DeviceDeatil form a three-level tree in which each node owns a
 * list of children that callers fill. When a DeviceDeatil is built from a Device_E, it derives its
 * name, text, model string and profile file list from that value. GetModel and GetProfile are
 * public, so other code can call them for any device.
 */
using GtoolBase.DevUSBEvent;
using GToolBase.Entity.Profile;
using System;
using System.Collections.Generic;
using System.IO;
using Zenas.ClassLib;

namespace GToolBase.Entity.DisCover
{
    [Serializable]
    public class DiscoverInfo
    {
        public Equipment_E Equipment { get; set; }

        /// <summary>
        /// Worked out from Equipment on every read, so it always follows the current enum value and
        /// is never stored on its own.
        /// </summary>
        public string EquipmentName { get { return Equipment.ToString(); } }

        public string EquipmentTxt { get { return Equipment.GetText(); } }
        public Facturer_E Facturer { get; set; }

        public string FacturerName
        {
            get
            {
                return Facturer.ToString();
            }
        }

        public string FacturerTxt
        {
            get
            {
                return Facturer.GetText();
            }
        }

        public Device_E Device { get; set; }
        /// <summary>
        /// 设备名
        /// </summary>
        public string DeviceName { get; set; }
        /// <summary>
        /// 设备中文名
        /// </summary>
        public string DeviceTxt { get; set; }

        /// <summary>
        /// 型号
        /// </summary>
        public string Model { get; set; }

        public string file_name { get; set; }
        
        public string discover_name { get; set; }
    }

    /// <summary>
    /// 必须有设备的信息，产品信息页显示的时候需要Equipment
    /// </summary>
    public class EquipmentInfo
    {
        public List<FacturerInfo> FacturerList { get; set; } = new List<FacturerInfo>();
        public EquipmentInfo(Equipment_E equipment)
        {
            this.Equipment = equipment;
        }
        public Equipment_E Equipment { get; set; }
        public string EquipmentName { get { return Equipment.ToString(); } }

        public string EquipmentTxt { get { return Equipment.GetText(); } }
    }
    /// <summary>
    /// 必须有设备的信息，光效Faturer
    /// </summary>
    public class FacturerInfo
    {
        public List<DeviceDeatil> DeviceList { get; set; } = new List<DeviceDeatil>();
        public FacturerInfo(Facturer_E facturer)
        {
            this.Facturer = facturer;
        }
        public Facturer_E Facturer { get; set; }
        public string FacturerName
        {
            get
            {
                return Facturer.ToString();
            }
        }

        public string FacturerTxt
        {
            get
            {
                return Facturer.GetText();
            }
        }
    }

    public class DeviceDeatil
    {
        public Device_E Device { get; set; }
        public string Model { get; set; }
        /// <summary>
        /// These defaults stay in place when the string constructor is used. That constructor
        /// overwrites only DeviceName, so DeviceTxt keeps the Default text, and Device, Model and
        /// Profile keep their type defaults.
        /// </summary>
        public string DeviceName { get; set; } = Device_E.Default.ToString();
        public string DeviceTxt { get; set; } = Device_E.Default.GetText();

        public DeviceDeatil()
        {

        }
        /// <summary>
        /// 设备描述路径
        /// </summary>
        public List<string> Profile
        {
            get;
            set;
        }
        /// <summary>
        /// 按名称列出的设备(如多个显示器)
        /// </summary>
        public DeviceDeatil(string deviceName)
        {
            this.DeviceName = deviceName;
        }
        /// <summary>
        /// Model and Profile are computed from the parameter rather than from the property, so the
        /// order of these assignments does not affect them.
        /// </summary>
        public DeviceDeatil(Device_E device)
        {
            this.Device = device;
            this.DeviceName = device.ToString();
            this.DeviceTxt = device.GetText();
            this.Model = GetModel(device);
            this.Profile = this.GetProfile(device);
        }

        /// <summary>
        /// Maps the listed devices to fixed model strings, and several enum values share a family
        /// (for example _8_A_1R1 gives "GK500" and _8_A_1R1_1 gives "GK500_1"). Every other device
        /// falls back to whatever GetSuffix returns for the enum value.
        /// </summary>
        public string GetModel(Device_E device)
        {
            switch (device)
            {
                case Device_E.AGK700:
                    return "AGK700";
                case Device_E._8_A_RGB:
                    return "AGK700_1";
                case Device_E._8_A_RGB_MACRO:
                    return "AGK700_2";
                case Device_E._8_A_1R1:
                    return "GK500";
                case Device_E._8_A_1R1_1:
                    return "GK500_1";
                case Device_E._8_A_MIX:
                    return "AMM700";
                case Device_E.AGM700:
                    return "AGM700";
                case Device_E.GM500:
                    return "GM500";
                case Device_E.XH885:
                    return "AG273Q1S4R4+";
                default:
                    return device.GetSuffix();
            }
        }

        /// <summary>
        /// Returns an empty list, never null, when Belongs reports the device among Default, XH885
        /// and CDevice_VENDOR_X_USB_EP2, or when the device's directory does not exist.
        /// </summary>
        public List<string> GetProfile(Device_E device)
        {
            var files = new List<string>() { };
            if (!device.Belongs(Device_E.Default,Device_E.XH885, Device_E.CDevice_VENDOR_X_USB_EP2))
            {
                var path = FilePathConfig.DefaultPath(device);
                if (Directory.Exists(path))
                {
                    // Directory.GetFiles with no search option lists only the top directory, so
                    // files in subfolders never appear as profiles.
                    var fileNames = Directory.GetFiles(path);
                    foreach (var file in fileNames)
                    {
                        // Stores the value that GetFileName gives for each full path, not the path
                        // itself.
                        files.Add(file.GetFileName());
                    }
                }
            }

            return files;
        }
    }
}
