/*
 * Keeps associations between software and a device's profile in one list, file_list, which callers
 * query, add to or replace entries in, and prune by device, software and profile.
 */
using GtoolBase.DevUSBEvent;
using System.Collections.Generic;
using CStorageLib.XMLConfig;

namespace GToolBase.Entity.Common.Profile
{
    public class SoftProfileAssInfo
    {
        public string SoftwareName { get; set; }

        public string _SoftwareName { get { return Zenas.ClassLib.FileExtend.GetFileNameWithoutExtension(SoftwareName); } }

        public Device_E Device { get; set; }

        public string _Device { get { return Device.ToString(); } }

        public int CurDevInFile { get; set; }

        public string ProfileName { get; set; }

        /// <summary>
        /// 机型
        /// </summary>
        public int Model { get; set; }
    }

    public class SoftProfileAssList
    {
        public List<SoftProfileAssInfo> file_list { get; set; } = new List<SoftProfileAssInfo>();

        public List<SoftProfileAssInfo> GetSoftProfile(Device_E device, string softwareName)
        {
            // Matches any substring of the extension-less file name, ignoring case, so "game"
            // finds "MyGame.exe" for the same device; FindAll gives an empty list when nothing
            // matches.
            return file_list.FindAll(x => x._SoftwareName.ToLower().IndexOf(softwareName.ToLower()) >= 0 && x.Device == device) ?? new List<SoftProfileAssInfo>();
        }

        public void SetSoftProfile(SoftProfileAssInfo info)
        {
            // A device value of -1 first drops every entry for this software name, so the new
            // entry stands in for all devices' associations.
            if ((int)info.Device == -1)
            {
                file_list = file_list.FindAll(x => x.SoftwareName != info.SoftwareName) ?? new List<SoftProfileAssInfo>();
            }
            // Replaces an entry for the same software on the same device, or one stored with
            // device -1; otherwise the entry is appended.
            int inx = file_list.FindIndex(x => x.SoftwareName == info.SoftwareName && (x.Device == info.Device || (int)x.Device == -1));
            if (inx >= 0)
            {
                file_list[inx] = info;
            }
            else
            {
                file_list.Add(info);
            }
        }

        /// <summary>
        /// Narrows by software and profile only when those are non-empty, so with both empty every
        /// entry for the device is removed.
        /// </summary>
        public void RemoveSoftProfile(string softwareName, Device_E device, string profile)
        {
            var temp = file_list.FindAll(x => x.Device == device) ?? new List<SoftProfileAssInfo>();
            if (!string.IsNullOrEmpty(softwareName))
            {
                temp = temp.FindAll(x => x.SoftwareName == softwareName) ?? new List<SoftProfileAssInfo>();
            }
            if (!string.IsNullOrEmpty(profile))
            {
                temp = temp.FindAll(x => x.ProfileName == profile) ?? new List<SoftProfileAssInfo>();
            }
            // The matches sit in a separate list, so removing them from file_list does not disturb
            // the loop being enumerated.
            foreach (var item in temp)
            {
                file_list.Remove(item);
            }
        }

    }
}
