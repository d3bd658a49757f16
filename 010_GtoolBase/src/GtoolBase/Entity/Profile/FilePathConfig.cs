/*
 * Builds the configuration paths the tool uses, mostly from FileConfig.ConfigPath, joining parts
 * with CSeparator.sPathDiv. Each property is recomputed on every read rather than cached.
 * Device-specific paths all go through GetSuffix, so one device maps to one profile folder, one
 * config file and one file extension, while macro and package paths are keyed by manufacturer,
 * equipment and device name instead.
 */
using System.Linq;
using CDirectoryDealLib;
using GtoolBase.DevUSBEvent;
using System;
using Zenas.ClassLib;

namespace GToolBase.Entity.Profile
{
    public static class FilePathConfig
    {
        public static string BasePath { get { return $"{Zenas.ClassLib.FileConfig.ConfigPath}GToolConfig{CSeparator.sPathDiv}"; } }

        public static string BackPath { get { return $"{Zenas.ClassLib.FileConfig.ConfigPath}GToolConfigBack{CSeparator.sPathDiv}"; } }

        public static string Global { get { return $"{Zenas.ClassLib.FileConfig.ConfigPath}Global.data"; } }

        public static string VersionPath { get { return $"{BasePath}data.version"; } }

        public static string GamePath { get { return $"{BasePath}LastGame.log"; } }

        public static string LastConnection { get { return $"{BasePath}LastConnection.data"; } }

        public static string ProfilePath { get { return $"{BasePath}Profile{CSeparator.sPathDiv}"; } }

        /// <summary>
        /// Unlike the others, this path sits under the roaming folder from GetRoamingPath rather
        /// than ConfigPath.
        /// </summary>
        public static string DTSFile { get { return Zenas.ClassLib.FileConfig.GetRoamingPath("G-MenuDTSServe") + "MisaVex.exe"; } }

        /// <summary>
        /// Gives the device's profile index file, e.g. ProfilePath + "ABC.config" for suffix "ABC".
        /// </summary>
        public static string ProfileFile(Device_E device)
        {
            return $@"{ProfilePath}{GetSuffix(device)}.config";
        }

        public static string DefaultPath(Device_E device)
        {
            return $@"{ProfilePath}{GetSuffix(device)}{CSeparator.sPathDiv}";
        }

        public static string DefaultPath(string device)
        {
            return $@"{ProfilePath}{device}{CSeparator.sPathDiv}";
        }

        /// <summary>
        /// Strips any extension from file_name and uses the device suffix as the extension, so
        /// "Profile1.txt" with suffix "ABC" becomes ProfilePath + "ABC" + separator +
        /// "Profile1.ABC".
        /// </summary>
        public static string DefaultFile(Device_E device, string file_name)
        {
            return $@"{ProfilePath}{GetSuffix(device)}{CSeparator.sPathDiv}{Zenas.ClassLib.FileExtend.GetFileNameWithoutExtension(file_name)}.{GetSuffix(device)}";
        }

        public static string MacroBase { get { return $@"{BasePath}Macro{CSeparator.sPathDiv}"; } }

        public static string MacroFilePath(Facturer_E facturer)
        {
            return $@"{MacroBase}{facturer.ToString()}{CSeparator.sPathDiv}";
        }

        public static string MacroSuff { get { return $@".macro"; } }

        /// <summary>
        /// Any extension on file_name is replaced by .macro inside the manufacturer folder.
        /// </summary>
        public static string MacroFile(Facturer_E facturer, string file_name)
        {
            return $@"{MacroFilePath(facturer)}{Zenas.ClassLib.FileExtend.GetFileNameWithoutExtension(file_name)}{MacroSuff}";
        }

        public static string DiscoverBase { get { return $@"{BasePath}Package{CSeparator.sPathDiv}"; } }

        public static string DiscoverPath(Equipment_E equipment, Facturer_E facturer, string deviceName)
        {
            return $@"{DiscoverBase}{equipment.ToString()}{CSeparator.sPathDiv}{facturer.ToString()}{CSeparator.sPathDiv}{deviceName}{CSeparator.sPathDiv}";
        }

        public static string DiscoverFile(Equipment_E equipment, Facturer_E facturer, string deviceName, string file_name)
        {
            // Passes file_name through GetFileName rather than the extension-stripping call used
            // by DefaultFile and MacroFile.
            return $@"{DiscoverPath(equipment, facturer, deviceName)}{Zenas.ClassLib.FileExtend.GetFileName(file_name)}";
        }


        public static string SoftProfileAssFile
        {
            get
            {
                return $@"{BasePath}SoftProfileAss{CSeparator.sPathDiv}SoftProfile.xml";
            }
        }

        /// <summary>
        /// For this one device the suffix is the connected monitor's EDID name, falling back to
        /// "LANRALIN" when no monitor data or name is present.
        /// </summary>
        public static string GetSuffix(this Device_E device)
        {
            if (device == Device_E.CDeviceLANRALINAgon)
            {
                if (CSDDCHelperLib.DDCHelAPIOper.DeviceLANRALIN_T == null)
                    return "LANRALIN";
                var name = CSDDCHelperLib.DDCHelAPIOper.DeviceLANRALIN_T.stMonitorEDIDInfo_T.sMonitorName;
                return string.IsNullOrEmpty(name) ? "LANRALIN" : name;
            }
            // Other devices take only the second underscore-separated part, or the whole name when
            // there is no underscore, minus "CDevice"; e.g. "X_Foo_Bar" gives "Foo" and
            // "CDeviceBar" gives "Bar".
            return (device.ToString().Split('_').ElementAtOrDefault(1) ?? device.ToString()).Replace("CDevice", "");
        }
    }
}
