/*
 * Manages profile names and saved profile data per device. ProfileData loads a device's
 * ProfileDataDetail from its ProfileFile and answers name lookups by index, sending indexes past
 * the end to slot zero; DataChecked resizes the list to an expected count. ProfileInfo<T> wraps a
 * device settings object and a SensitiveInfo array together with JSON strings of both, and its
 * DataChecked rebuilds missing objects from those strings.
 */
using CStorageLib.XMLConfig;
using CToolClassLib;
using GtoolBase.DevUSBEvent;
using System.Collections.Generic;
using Zenas.ClassLib;

namespace GToolBase.Entity.Profile
{
    [System.Serializable]
    public class ProfileDicInfo
    {
        public ProfileDicInfo() { }

        /// <summary>
        /// Names are 1-based while ids are 0-based: index 2 gives ProfileId 2 and name "Profile3".
        /// </summary>
        public ProfileDicInfo(int index)
        {
            ProfileId = index;
            ProfileName = $"Profile{index + 1}";
        }

        public int ProfileId { get; set; }

        public string ProfileName { get; set; }

        public string _ProfileName { get { return Zenas.ClassLib.FileExtend.GetFileNameWithoutExtension(ProfileName); } }
    }

    [System.Serializable]
    public class ProfileData
    {
        public ProfileData(Device_E device, int profileCount)
        {
            // The default list goes in by ref; if loading leaves it null, fresh defaults of
            // profileCount entries are used instead.
            var profileData = new ProfileDataDetail(profileCount);
            CXMLConfigManage.LoadTXTConfig(ref profileData, FilePathConfig.ProfileFile(device));
            if (profileData == null)
            {
                profileData = new ProfileDataDetail(profileCount);
            }
            ProfileDicList = profileData;
        }

        //当前ProFile条目
        public ProfileDataDetail ProfileDicList { get; set; }

        public string GetProfile(int index)
        {
            // With no entries the name is made up from the index, e.g. index 0 gives "Profile1";
            // an index at or past the count returns entry 0's name.
            if (ProfileCoun == 0)
            {
                return $"Profile{index + 1}";
            }
            else
            {
                if (index >= ProfileCoun)
                {
                    return ProfileDicList.Datas[0].ProfileName;
                }
                return ProfileDicList.Datas[index].ProfileName;
            }
        }

        public void SetProfile(int index, string profileName, bool reName = false)
        {
            // Does nothing when there are no entries, and an index at or past the count is
            // redirected to entry 0.
            if (ProfileCoun == 0)
            {
                return;
            }
            if (index >= ProfileCoun)
            {
                index = 0;
            }
            if (reName == false)
            {
                ProfileDicList.Datas[index].ProfileName = profileName;
            }
            else
            {
                // With reName, every entry sharing the indexed entry's old name is renamed, e.g.
                // two entries named "A" both take the new name.
                string fileName = ProfileDicList.Datas[index].ProfileName;
                foreach (var item in ProfileDicList.Datas)
                {
                    if (item.ProfileName == fileName)
                        item.ProfileName = profileName;
                }
            }
        }

        /// <summary>
        /// Returns a new default entry for the index instead of null when the list is empty or the
        /// slot holds null.
        /// </summary>
        public ProfileDicInfo GetProfileData(int index)
        {
            if (ProfileCoun == 0)
            {
                return new ProfileDicInfo(index);
            }
            if (index >= ProfileCoun)
            {
                index = 0;
            }
            return ProfileDicList.Datas[index] ?? new ProfileDicInfo(index);
        }

        public List<string> GetFileList()
        {
            List<string> list = new List<string>();
            foreach (var item in ProfileDicList.Datas)
            {
                list.Add(Zenas.ClassLib.FileExtend.GetFileNameWithoutExtension(item.ProfileName));
            }

            return list;
        }

        /// <summary>
        /// A count of zero is what sends GetProfile, SetProfile and GetProfileData down their
        /// fallback paths.
        /// </summary>
        public int ProfileCoun { get => ProfileDicList.Datas.Count; }

        /// <summary>
        /// A count mismatch discards every stored name and rebuilds defaults; with a matching count
        /// only null slots are refilled, e.g. slot 1 becomes "Profile2".
        /// </summary>
        public void DataChecked(int profileCount)
        {
            if (profileCount != ProfileCoun)
            {
                ProfileDicList = new ProfileDataDetail(profileCount);
            }
            for (int i = 0; i < ProfileCoun; i++)
            {
                if (ProfileDicList.Datas[i] == null)
                {
                    ProfileDicList.Datas[i] = new ProfileDicInfo(i);
                }
            }
        }
    }

    public class ProfileDataDetail
    {
        public List<ProfileDicInfo> Datas { get; set; } = new List<ProfileDicInfo>();

        public ProfileDataDetail() { }

        /// <summary>
        /// Fills ids 0 to profileCount-1 with default names; a count of zero or less leaves the
        /// list empty.
        /// </summary>
        public ProfileDataDetail(int profileCount)
        {
            Datas = new List<ProfileDicInfo>();
            for (int i = 0; i < profileCount; i++)
            {
                Datas.Add(new ProfileDicInfo(i));
            }
        }
    }

    [System.Serializable]
    public class ProfileInfo<T>
    {

        public ProfileInfo() { }

        /// <summary>
        /// Holds the device as the enum value's GetHashCode result, and _Device parses it back into
        /// Device_E.
        /// </summary>
        public int Device { get; set; } = Device_E.Null.GetHashCode();

        public ProfileInfo(GtoolBase.DevUSBEvent.Device_E device_E, T t, SensitiveInfo[] data, int profile)
        {
            // JSON copies are kept next to the live objects so DataChecked can rebuild them when
            // the objects are missing.
            deviceStr = ConvertExtender.JsonSerialize(t);
            pcApStr = ConvertExtender.JsonSerialize(data);
            device = t;
            SetupData = data;
            Device = device_E.GetHashCode();
            // Device must already be set, since _Device reads it to pick the folder; profile 0
            // gives ProfilePath + suffix folder + "Profile1." + suffix.
            file_name = FilePathConfig.DefaultFile(_Device, $"Profile{profile + 1}");
        }

        /// <summary>
        /// This overload sets no file name and no pcApStr; SetupData gets a single default
        /// SensitiveInfo.
        /// </summary>
        public ProfileInfo(GtoolBase.DevUSBEvent.Device_E device_E, T t)
        {
            deviceStr = ConvertExtender.JsonSerialize(t);
            device = t;
            SetupData = new SensitiveInfo[] { new SensitiveInfo() };
            Device = device_E.GetHashCode();
        }

        public GtoolBase.DevUSBEvent.Device_E _Device { get { return EnumExtender.Parse<Device_E>(Device); } }

        private string deviceStr { get; set; }

        public string pcApStr { get; set; }

        /// <summary>
        /// Restores missing objects from their JSON strings and returns false only when the
        /// settings object is still null afterwards; the SetupData step never affects the result.
        /// </summary>
        public bool DataChecked()
        {
            if (SetupData == null)
            {
                if (!string.IsNullOrEmpty(pcApStr))
                {
                    SetupData = ConvertExtender.JsonDeserialize<SensitiveInfo[]>(pcApStr);
                }
                // Falls back to reading pcApStr as one SensitiveInfo wrapped in a one-element
                // array.
                if (SetupData == null)
                {
                    SetupData = new SensitiveInfo[1];
                    SetupData[0] = ConvertExtender.JsonDeserialize<SensitiveInfo>(pcApStr);
                }

            }
            if (device == null)
            {
                if (!string.IsNullOrEmpty(deviceStr))
                {
                    device = ConvertExtender.JsonDeserialize<T>(deviceStr);
                    if (device != null)
                    {
                        return true;
                    }
                }
                return false;
            }
            return true;
        }

        public string file_name { get; set; }

        public T device { get; set; }

        public SensitiveInfo[] SetupData { get; set; }
    }
}
