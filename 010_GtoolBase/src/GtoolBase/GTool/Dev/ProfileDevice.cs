/*
 * Keeps the profiles of one USB device and applies them to the hardware and to Windows settings.
 * ProfileDic is an index of profile slots, built on first use from the index file and the hardware
 * profile count. Profile is the loaded profile for slot CurDevInFile, and assigning CurDevInFile
 * reloads it from disk at once. ProfileLoad rebuilds a profile from DefaultProfile and saves it
 * again whenever the slot's file is missing, fails DataChecked or belongs to another device. The
 * save, cancel, reset, add, import and switch paths replace or reload Profile, apply its setup
 * data to Windows through SetupDataRun, and hand its data to the virtual ParameterToDevice, which
 * here only returns an empty JsonResult.
 */
using USBHIDControl;
using GtoolBase.DevUSBEvent;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenas.ClassLib;
using GToolBase.Entity;
using GToolBase.Entity.Common;
using CStorageLib.XMLConfig;
using CToolClassLib.Sys;
using GToolBase.Entity.Profile;
using CDirectoryDealLib;
using GToolBase.Entity.Common.Profile;

namespace GtoolBase.GTool.Dev
{
    /// <summary>
    /// ProfileDevice
    /// </summary>
    public class ProfileDevice<T> : CUSBDevice
    {
        /// <summary>
        /// Holds no state of its own; every argument goes straight to CUSBDevice.
        /// </summary>
        public ProfileDevice(Device_E device, UInt16 iVID, UInt16 iPID, UInt16 iUSB_USAGE_PAGE, UInt16 iUSB_USAGE, bool bASyncReadTmp, WindowsUSBAPI.CreateDeviceFileMode_E createDevice = WindowsUSBAPI.CreateDeviceFileMode_E.FILE_EXCLUSIVE_READWRITE__FILE_FLAG_OVERLAPPED, WindowsUSBAPI.DeviceFileFinishCheckFState_E checkFState_E = WindowsUSBAPI.DeviceFileFinishCheckFState_E.Close)
        
            : base(device, iVID, iPID, iUSB_USAGE_PAGE, iUSB_USAGE, bASyncReadTmp, createDevice, checkFState_E)
        {
        }

        public virtual JsonResult test(string a, int b,bool c,uint d)
        {
            return new JsonResult();
        }
        public virtual JsonResult Test()
        {
            return new JsonResult();
        }

        public virtual void EquipmentDataClear()
        {
        }

        /// <summary>
        /// Snapshot taken by SoftProfileSave and consumed by SoftProfileCancel; it is null when no
        /// snapshot is pending.
        /// </summary>
        private SoftProfileAssInfo SoftProfileAss
        { get; set; }
        /// <summary>
        /// Records the device, the current slot, the profile file name and the current mode. If
        /// Profile is null, nothing is recorded and any earlier snapshot stays in place.
        /// </summary>
        public void SoftProfileSave()
        {
            if (Profile != null)
            {
                SoftProfileAss = new SoftProfileAssInfo()
                {
                    Device=Device,
                    CurDevInFile = CurDevInFile,
                    ProfileName = Profile.file_name,
                    Model = CurModel,
                };

            }
        }
        /// <summary>
        /// Rebinds the saved slot to the saved file through ProfileUpdate, which also writes the
        /// profile to the device and reloads Profile when that slot is current. It then restores
        /// the saved mode through ModelFileChange. The snapshot is cleared in every case, so a
        /// second call without a new SoftProfileSave returns null.
        /// </summary>
        public SoftProfileAssInfo SoftProfileCancel()
        {
            SoftProfileAssInfo another = null;
            if (SoftProfileAss != null)
            {
                ProfileUpdate(SoftProfileAss.CurDevInFile, SoftProfileAss.ProfileName);
                ModelFileChange(SoftProfileAss.Model);
                another = SoftProfileAss.ToCloning();
            }
            SoftProfileAss = null;
            return another;
        }

        /// <summary>
        /// 配置信息
        /// </summary>
        public ProfileInfo<T> Profile
        {
            get;
            set;
        }
        /// <summary>
        /// Defaults to 0, so slot 0 is used until something assigns CurDevInFile.
        /// </summary>
        private int _CurDevInFile;

        /// <summary>
        /// 当前配置
        /// </summary>
        public int CurDevInFile
        {
            get
            {
                return _CurDevInFile;
            }
            // Assigning a slot discards any unsaved edits in Profile, because the setter replaces
            // Profile with whatever ProfileLoad reads or rebuilds for that slot.
            set
            {
                _CurDevInFile = value;
                Profile = ProfileLoad(value);
            }
        }

        public int GetCurDevInFile()
        {
            return CurDevInFile;
        }
        /// <summary>
        /// Public backing field: setting it to null makes the next ProfileDic read rebuild the
        /// index from the file.
        /// </summary>
        public ProfileData _ProfileDic;
        /// <summary>
        /// 配置文件列表
        /// </summary>
        public ProfileData ProfileDic
        {
            // Built on first read: a ProfileData sized by HardwareInformation().ProfileCount is
            // filled by reference from the device's index file. If the load leaves it null, a
            // fresh empty index is used; otherwise DataChecked is run against the same profile
            // count.
            get
            {
                if (_ProfileDic == null)
                {
                    HardwareInformationInfo hard = HardwareInformation();
                    _ProfileDic = new ProfileData(Device, hard.ProfileCount);
                    CXMLConfigManage.LoadTXTConfig(ref _ProfileDic, FilePathConfig.ProfileFile(Device));
                    if (_ProfileDic==null)
                    {
                        _ProfileDic = new ProfileData(Device, hard.ProfileCount);
                    }
                    else
                    {
                        _ProfileDic.DataChecked(hard.ProfileCount);
                    }
                    
                }
                return _ProfileDic;
            }
            set
            {
                _ProfileDic = value;
            }
        }

        /// <summary>
        /// 设备数据
        /// </summary>
        public T DeviceData
        {
            // Both accessors load the current slot first when Profile is null. The setter only
            // changes the in-memory profile; nothing reaches disk until one of the ProfileSave
            // overloads runs.
            get
            {
                if (Profile == null)
                {
                    Profile = ProfileLoad(CurDevInFile);
                }
                return Profile.device;
            }
            set
            {
                if (Profile == null)
                {
                    Profile = ProfileLoad(CurDevInFile);
                }
                Profile.device = value;
            }
        }

        public object ProfileData()
        {
            return DeviceData.ToCloning<T>();
        }
        /// <summary>
        /// 当前模式
        /// </summary>
        public virtual int CurModel
        {
            // The base class has a single mode: it always reports 0 and ignores assignments. As a
            // result, SetupData always uses entry 0 unless a subclass overrides this.
            get
            {
                return 0;
            }
            set
            {
            }
        }
        /// <summary>
        /// SetupData数据
        /// </summary>
        public virtual SensitiveInfo SetupData
        {
            // Reading this fills gaps: it loads Profile if needed, creates the whole setup array
            // if it is missing, and fills the current mode's entry if that entry is null. The
            // setter does none of this and expects Profile and its SetupData array to exist
            // already.
            get
            {
             
                if (Profile == null)
                {
                    Profile = ProfileLoad(CurDevInFile);
                }
                if (Profile.SetupData == null)
                {
                    Profile.SetupData = DefaultSetupData();

                }
                if (Profile.SetupData[CurModel] == null)
                {
                    // Only the current mode's entry is taken from a full default array, so entries
                    // for other modes that were already set are kept.
                    Profile.SetupData[CurModel] = DefaultSetupData()[CurModel];

                }
                return Profile.SetupData[CurModel];
            }
            set
            {
                Profile.SetupData[CurModel] = value;
            }
        }
        /// <summary>
        /// 配置加载
        /// </summary>
        /// <returns></returns>
        public ProfileInfo<T> ProfileLoad(int pid = -1)
        {
          
            // A negative pid, which is the default, means the current slot.
            if (pid < 0)
            {
                pid = CurDevInFile;
            }
            // The profile is first filled from the file that the index names for this slot. If the
            // load yields null, fails DataChecked or carries another device's _Device, a default
            // profile for the slot is built, given that file name and saved with reName false. The
            // file is therefore recreated, and when pid is the current slot, ProfileSave also
            // makes it the new Profile.
            ProfileInfo<T> profile = DefaultProfile();
            CXMLConfigManage.LoadTXTConfig(ref profile, FilePathConfig.DefaultFile(Device, ProfileDic.GetProfile(pid)));
            if (profile == null||!profile.DataChecked()||profile._Device!=Device)
            {
                profile = GetProfile(pid);
                profile.file_name = FilePathConfig.DefaultFile(Device,ProfileDic.GetProfile(pid));
                ProfileSave(profile, pid, false);
            }
            return profile;
        }

        /// <summary>
        /// The base version ignores pid and returns an empty ProfileInfo&lt;T&gt;; subclasses that
        /// override it define the real defaults.
        /// </summary>
        public virtual ProfileInfo<T> DefaultProfile(int pid = -1)
        {
          return new ProfileInfo<T>();
        }

        /// <summary>
        /// Builds one new SensitiveInfo per mode. For example, a ModelCount of 3 gives entries 0, 1
        /// and 2, all with default values.
        /// </summary>
        public SensitiveInfo[] DefaultSetupData()
        {
            SensitiveInfo[] sensitives = new SensitiveInfo[HardwareInformation().ModelCount];
            for (int i= 0; i < sensitives.Length; i++)
            {
                sensitives[i] = new SensitiveInfo();
            }
            return sensitives;
        }

        private ProfileInfo<T> GetProfile(int pid = -1)
        {
            return DefaultProfile(pid);
        }

        /// <summary>
        /// For the current slot, the in-memory Profile is updated first, so Profile must not be
        /// null. The slot is then reloaded from disk, the device data and setup data are
        /// overwritten, and the result is saved. Because that save makes the reloaded object the
        /// new Profile, other unsaved edits in the old Profile are replaced by what is on disk.
        /// </summary>
        public void ProfileSave(T device, SensitiveInfo[] data, int pid = -1)
        {
            if (pid < 0)
            {
                pid = CurDevInFile;
            }
            if (pid == CurDevInFile)
            {
                Profile.device = device;
                Profile.SetupData = data;
            }
            ProfileInfo<T> profile = ProfileLoad(pid);
            profile.device = device;
            profile.SetupData = data;
            ProfileSave(profile, pid);
        }

        /// <summary>
        /// Same sequence as the overload above, but only the device data is replaced; the slot's
        /// setup data comes from disk.
        /// </summary>
        public void ProfileSave(T device, int pid = -1)
        {
            if (pid < 0)
            {
                pid = CurDevInFile;
            }
            if (pid == CurDevInFile)
            {
                Profile.device = device;
            }
            ProfileInfo<T> profile = ProfileLoad(pid);
            profile.device = device;
            ProfileSave(profile, pid);
        }

        /// <summary>
        /// Same sequence, but only the setup data is replaced; the slot's device data comes from
        /// disk.
        /// </summary>
        public void ProfileSave(SensitiveInfo[] data, int pid = -1)
        {
            if (pid < 0)
            {
                pid = CurDevInFile;
            }
            if (pid == CurDevInFile)
            {
                Profile.SetupData = data;
            }
            ProfileInfo<T> profile = ProfileLoad(pid);
            profile.SetupData = data;
            ProfileSave(profile, pid);
        }
        /// <summary>
        /// 保存配置到当前配置
        /// </summary>
        public void ProfileSave(bool reName = false)
        {
            // Writes the current Profile to the current slot; reName is passed on to the index
            // unchanged.
            ProfileSave(Profile, CurDevInFile, reName);
        }
        /// <summary>
        /// 保存配置
        /// </summary>
        /// <param name="profile"></param>
        public void ProfileSave(ProfileInfo<T> profile, int pid = -1, bool reName=false)
        {
            // Saving to the current slot also makes the saved object the live Profile.
            if (pid < 0)
            {
                pid = CurDevInFile;
            }
            if (pid == CurDevInFile)
            {
                Profile = profile;
            }

            // The file name is passed through FilePathConfig.DefaultFile before the profile file
            // is written. The index then records that name for slot pid, with the reName flag, and
            // the index file is rewritten.
            profile.file_name= FilePathConfig.DefaultFile(Device, profile.file_name);
            profile.SaveTXTConfig(profile.file_name);
            ProfileDic.SetProfile(pid, profile.file_name, reName);
            ProfileDic.SaveTXTConfig(FilePathConfig.ProfileFile(Device));

        }

        /// <summary>
        /// 轻量取消操作
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult LightCancel(string device)
        {
            // The device argument is ignored. Only the device data is reloaded from the current
            // slot's file; setup data and other profile fields in memory are kept.
            DeviceData = ProfileLoad().device;
            return ParameterNvrToDeviceTemp();
        }
        /// <summary>
        /// 取消操作
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult Cancel()
        {
          
            // Reloads the whole current profile and reapplies its Windows settings. The Main
            // device then uses ParameterNvrToDeviceTemp, while every other device writes the
            // reloaded device data to the current slot.
            Profile = ProfileLoad(CurDevInFile);
            SetupDataRun();
            if (Device == Device_E.Main)
            {
                return ParameterNvrToDeviceTemp();
            }
            return ParameterToDevice(Profile.device, CurDevInFile);
        }

        /// <summary>
        /// 全部取消
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult CancelAll()
        {
            return new JsonResult();
        }

        /// <summary>
        /// 当前配置应用最新
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult Apply()
        {
            // Saves first and then sends the saved device data for the current slot.
            ProfileSave();
            return ParameterToDevice(Profile.device, CurDevInFile);
            
        }

        /// <summary>
        /// 重置当前配置
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult Reset()
        {
            // The file name is kept across the reset, so the defaults overwrite the same file and
            // the index slot stays bound to it. The device write passes no slot index, so
            // iFileIndex keeps its default of -1.
            string file_name = Profile.file_name;
            Profile = DefaultProfile(CurDevInFile);
            Profile.file_name = file_name;
            SetupDataRun();
            ProfileSave();
           return ParameterToDevice(Profile.device);
        }

        /// <summary>
        /// 获取配置名称列表
        /// </summary>
        /// <returns></returns>
        public JsonResult GetProfileList()
        {
          return new JsonResult() { Tag =ProfileDic.GetFileList() };
        }

        /// <summary>
        /// 获取配置名称列表
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult GetProlist()
        {
            
            // Lists the profile directory and keeps each file name without its extension once, so
            // two files that differ only in extension give one entry.
            List<string> profile_list = new List<string>();
            var files= CDirDeal.GetFiles(FilePathConfig.DefaultPath(Device));
            foreach (string file in files)
            {
                string name = FileExtend.GetFileNameWithoutExtension(file);
                if (!profile_list.Contains(name)) {
                    profile_list.Add(name);
                }
            }
            // When no file exists, ProfileLoad rebuilds and saves the current slot's profile,
            // which creates a file, and the listing runs again.
            if (profile_list.Count==0)
            {
                Profile = ProfileLoad();
                return GetProlist();
            }
            return new JsonResult() { Tag = profile_list };
        }
   

        /// <summary>
        /// 获取配置ID
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult GetProfile()
        {
            return new JsonResult() { Tag = ProfileDic.GetProfileData(CurDevInFile) };
        }

        public string ProtileName()
        {
            return Profile.file_name.GetFileNameWithoutExtension();
        }

        /// <summary>
        /// 新添配置
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult ProfileAdd(string file_name)
        {
            // Finds a free name by trying numbered suffixes. For example, if the name "Game" is
            // taken, it tries "Game_1", then "Game_2", and so on until a file does not exist.
            string new_file = FilePathConfig.DefaultFile(Device, file_name);
            if (File.Exists(new_file))
            {
                int i = 1;
                while(true)
                {
                  new_file = FilePathConfig.DefaultFile(Device, file_name + "_" + i.ToString());
                    if (!File.Exists(new_file))
                    {
                        break;
                    }
                    i++;
                }
            }
            // The new default profile takes over the current slot: the save rebinds the slot to
            // the new file before the settings are applied and the device is written. The device
            // write's own result is dropped, and the profile list is returned.
            Profile = DefaultProfile(CurDevInFile);
            Profile.file_name = new_file;
            ProfileSave();
            SetupDataRun();
            ParameterToDevice(Profile.device);
            return GetProlist();
        }

      
        /// <summary>
        /// 导入配置文件
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult ProfileImport(string file_name)
        {
            // Reads an arbitrary file. If nothing matching is loaded, the method returns error
            // code 9 without changing the current profile.
            ProfileInfo<T> profile = DefaultProfile();
            CXMLConfigManage.LoadTXTConfig(ref profile, file_name);
            if (profile == null)
            {
                ConsoleExtend.WriteLine(DateTime.Now.ToString("HH:mm:ss") + ": " + Device.ToString() + "导入文件不匹配！");
                return new JsonResult() { err_code = 9, Tag = "The file does not match!", err_msg = "文件不匹配！" };
            }
      
            // The imported profile becomes the current slot's profile and is saved under the name
            // produced by DefaultFile.
            profile.file_name = FilePathConfig.DefaultFile(Device,file_name);
            Profile = profile;
            ProfileSave();
            SetupDataRun();
            ParameterToDevice();
            return GetProlist();
        }

        /// <summary>
        /// 输出配置文件
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult ProfileExport(string file_name, string export_name)
        {
            // If the named profile cannot be loaded, the current Profile is exported instead.
            ProfileInfo<T> profile= DefaultProfile();
            CXMLConfigManage.LoadTXTConfig(ref profile, FilePathConfig.DefaultFile(Device, file_name));
            (profile ?? Profile).SaveTXTConfig(export_name);
            return new JsonResult();
        }

        /// <summary>
        /// SetupDataRun
        /// </summary>
        public void SetupDataRun()
        {
            // Every SetupData read goes through its getter, so missing entries are filled before
            // use. Only the texts "Keyboard" and "Mouse" change Windows settings; keyboards get
            // repeat delay and repeat speed, mice get double-click time, pointer enhancement,
            // pointer speed and scroll settings. Any other device text changes nothing.
            if (SetupData == null)
            {
                Profile.SetupData = DefaultSetupData();
            }
            switch (Device.GetText())
            {
                case "Keyboard":
                    CWinSysInfo.setOsKeyboardRepeatDelay(SetupData.delayTime,true);
                    CWinSysInfo.setOsKeyboardRepeatSpeed(SetupData.speed, true);
                    break;
                case "Mouse":
                    CWinSysInfo.setOsMouseDoubleClickTime(SetupData.doubleClick,true);
                    CWinSysInfo.setOsMouse(SetupData.PointEnhance,true);
                    CWinSysInfo.setOsMouseSpeed(SetupData.pointSpeed);
                    CWinSysInfo.setOsMouseDoubleOnePage(SetupData.ScrollOnePage,SetupData.scrollSpeed,true);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 切换配置
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult ProfileUpdate(int index, string file_name)
        {
            // Rebinds slot index to the file and rewrites the index before loading, so ProfileLoad
            // reads the new file, or rebuilds it if the file is unusable. The device is written
            // for that slot. Only when the slot is current does Profile become a ToCloning copy
            // and the Windows settings get reapplied.
            string new_file = FilePathConfig.DefaultFile(Device, file_name);
            ProfileDic.SetProfile(index, new_file);
            ProfileDic.SaveTXTConfig(FilePathConfig.ProfileFile(Device));
            ProfileInfo<T> profile = ProfileLoad(index);
            ParameterToDevice(profile.device, index);
            if (index == CurDevInFile)
            {
                Profile = profile.ToCloning<ProfileInfo<T>>();
                SetupDataRun();
            }
            return GetProlist();
        }

        /// <summary>
        /// 切换配置
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult ProfileChange(string file_name)
        {
          
            return ProfileUpdate(CurDevInFile, file_name);
        }

        /// <summary>
        /// 发现配置文件
        /// </summary>
        /// <returns></returns>
        public void DiscoverFile(string file_name,string discover_name)
        {
            // If loading the file yields null, the method falls back to DefaultProfile.
            ProfileInfo<T> profile = new ProfileInfo<T>();
            CXMLConfigManage.LoadTXTConfig(ref profile, file_name);
            if (profile == null)
            {
                profile = DefaultProfile();
            }
     
            string new_file = FilePathConfig.DefaultFile(Device, discover_name.GetFileNameWithoutExtension());
            if (File.Exists(new_file))
            {
                // Unlike ProfileAdd, numbering starts at 0. For example, if the name "x" is taken,
                // the first candidate tried is "x_0".
                int i = 0;
                while (true)
                {
                    new_file = FilePathConfig.DefaultFile(Device, discover_name.GetFileNameWithoutExtension() + "_" + i.ToString());
                    if (!File.Exists(new_file))
                    {
                        break;
                    }
                    i++;
                }
            }
            profile.file_name = new_file;
            // The loaded profile takes over the current slot and is sent to the device and Windows
            // before it is saved.
            Profile = profile;
            ParameterToDevice(Profile.device, CurDevInFile);
            SetupDataRun();
            ProfileSave(Profile, CurDevInFile, false);
        }

        /// <summary>
        /// 重命名配置文件
        /// </summary>
        /// <param name="old_name"></param>
        /// <param name="new_name"></param>
        /// <returns></returns>
        public virtual JsonResult ProfileRename(string old_name, string new_name)
        {
          
            // Only the current Profile is renamed, whatever old_name is. It is saved under the new
            // name with reName true, and the old file is deleted afterwards. The comparison
            // ignores case, so a case-only rename skips the delete, which on a case-insensitive
            // file system would otherwise remove the file just written.
            Profile.file_name = FilePathConfig.DefaultFile(Device, new_name);
            ProfileSave(true);
            return string.Equals(old_name, new_name, StringComparison.OrdinalIgnoreCase) ? GetProlist() : ProfileDel(old_name);

        }
        /// <summary>
        /// 删除配置文件
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult ProfileDel(string file_name)
        {
            // Only the file is deleted; the index is not changed here, so a slot may still name
            // the deleted file until ProfileLoad rebuilds it.
            CDirectoryDealLib.CDirDeal.DeleteFile(FilePathConfig.DefaultFile(Device, file_name));
            return GetProlist();

        }
        /// <summary>
        /// 获取配置文件后缀
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult ProfileSuffix()
        {
          
            return new JsonResult() { Tag = FilePathConfig.GetSuffix(Device) };

        }

        /// <summary>
        /// 获取模式文件列表
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult GetModelList()
        {
            return new JsonResult() { Tag = new List<string>() };
        }

        /// <summary>
        /// 获取模式文件
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult GetModelFile()
        {
            return new JsonResult();
        }

        
        /// <summary>
        /// 切换模式文件
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult ModelFileChange(int modelFile)
        {
            return new JsonResult();
        }


        /// <summary>
        /// 获取SmartKey Time 时间
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult GetSmartKeyTime()
        {
            return new JsonResult();
        }

        /// <summary>
        /// 获取按键列表
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult GetBottonList()
        {
            return new JsonResult();
        }

        /// <summary>
        /// 左手模式配置
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult LeftHandModeChange(string model)
        {
            return new JsonResult();
        }

        /// <summary>
        /// 宏配置配置
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult KeyMacroSet(int key_id, string key_name, string child_menu, int smartKeyTime=20)
        {
            return new JsonResult();
        }

        /// <summary>
        /// 宏配置配置提交
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult MacroSumbit(int key_id, string key_name, string macro_name, string repeatType,int repeatCount=1)
        {
            return new JsonResult();
        }

        /// <summary>
        /// 获取快捷键配置配置
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult GetHotKeyList(int key_id)
        {
            return new JsonResult();
        }

        /// <summary>
        /// 快捷键配置提交
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult HotKeySumbit(int key_id, string key_name, string hotKeys)
        {
            return new JsonResult();
        }

        /// <summary>
        /// 获取游戏模式
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult GetGameMode()
        {
            return new JsonResult();
        }
        /// <summary>
        /// 设置游戏模式
        /// </summary>
        ///  gameMode win-lock prtsc-lock fn-lock shift-lock context-menu
        /// <returns></returns>
        public virtual JsonResult SetGameMode(string gameMode, bool is_checked)
        {
            return new JsonResult();
        }

        /// <summary>
        /// 获取灯光信息
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult GetLightData()
        {
            return new JsonResult();
        }
        /// <summary>
        /// 同步添加设备
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult SyncAdd(string device)
        {
            return new JsonResult();
        }

        /// <summary>
        /// 灯光模式菜单修改
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult EffectChanged(int effect)
        {
            return new JsonResult();
        }

        /// <summary>
        /// TrackBar修改颜色
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult TrackBarColorChanged(List<ColorInfo> colors)
        {
            return new JsonResult();
        }



        /// <summary>
        /// 修改灯光速度
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult LightSpeedChanged(int iValue)
        {
            return new JsonResult();
        }

        /// <summary>
        /// 修改灯光亮度
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult BrightnessChanged(int iValue)
        {
            return new JsonResult();
        }


        /// <summary>
        /// 停留时间修改 int_value = ms/100
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult StopTimeChanged(int iValue)
        {
            // The setting is not stored here; the base version only returns GetLightData, which is
            // empty unless a subclass overrides it.
            return GetLightData();
        }

        /// <summary>
        /// 修改渐变方向 false 向左； true 向右
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult DirectionChanged(bool wise)
        {
            return GetLightData();
        }
        /// <summary>
        /// 单灯动态
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult LedChanged(string ledEffect)
        {
            return GetLightData();
        }
        /// <summary>
        /// 灯光种类修改
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult LightTypeChanged(string lightType)
        {
            return GetLightData();
        }

        /// <summary>
        /// 获取DPI灯光颜色
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult GetDPIColor()
        {
            return new JsonResult();
        }

        /// <summary>
        /// 获取灯光颜色
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult GetKeyColors()
        {
            return new JsonResult();
        }
        /// <summary>
        /// 设置按键颜色
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult SetKeyColors(int key_id, string key_name, int r, int g, int b)
        {
            return new JsonResult();
        }
        /// <summary>
        /// 设置彩虹关灯
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult RainbowChanged(bool rainbow)
        {
            return new JsonResult();
        }



        /// <summary>
        /// 灯光临时文件夹文件转dev格式
        /// </summary>
        /// <returns></returns>
        public virtual void fnSyncLight(SyncDevFile syncDevFile)
        {
        }

        /// <summary>
        /// 灯光临时配置写入设备
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult ParameterNvrToDeviceTemp()
        {
            return new JsonResult();
        }

        /// <summary>
        /// 灯光临时配置写入设备
        /// </summary>
        /// <returns></returns>
        public virtual void ParameterToDevLightColor(SyncDevFile syncDevFile)
        {
           
        }


        /// <summary>
        /// 配置写入设备
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult ParameterToDevice(object deviceData, int iFileIndex=-1)
        {
            return new JsonResult();
        }
        /// <summary>
        /// 配置写入设备
        /// </summary>
        /// <returns></returns>
        public void ParameterToDevice()
        {
            // Does nothing when no profile is loaded; otherwise the current profile goes to the
            // current slot.
            if (Profile == null)
                return;
            ParameterToDevice(Profile.device, CurDevInFile);
        }


        /// <summary>
        /// 获取硬件信息
        /// </summary>
        /// <returns></returns>
        public virtual HardwareInformationInfo HardwareInformation()
        {
            return new HardwareInformationInfo();
        }

        //同步系统时间到设备
        public virtual void SysTickCountToDevice()
        {
            // Forwards to the overload with Device_E.NON; the base version of that overload does
            // nothing.
            SysTickCountToDevice(Device_E.NON);
        }

        //同步系统时间到设备
        public virtual void SysTickCountToDevice(Device_E device = Device_E.NON)
        {

        }

        public virtual JsonResult LeavingMosart()
        {
            return new JsonResult();
        }

        public virtual JsonResult Calibration(bool active)
        {
            return new JsonResult();
        }

        public virtual void fnResetCheck()
        {
            
        }

        /// <summary>
        /// 获取按键颜色
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult GetButtonColor()
        {
            return new JsonResult();
        }

        /// <summary>
        /// 更新固件
        /// </summary>
        /// <returns></returns>
        public virtual JsonResult UpdateFirmware(string filePath)
        {
            return new JsonResult();
        }

    }
}
