/*
 * Exposes the light-sync device to the UI as one shared SyncOper instance. Each change handler
 * updates one field of DeviceData and, only when the value actually changed, pushes the whole file
 * through ParameterToDevice; it then returns the refreshed state built by GetLightData. SyncAdd
 * adds categories to the list and pushes the current settings to their devices. The explicit
 * IEqument members forward to the base class.
 */
using GTool.Core;
using GToolBase.Entity;
using GToolBase.Entity.Common.Light;
using GToolBase.Entity.Common.Profile;
using GToolBase.Entity.Profile;
using GToolBase.Option.Common.Profile;
using GtoolBase.DevUSBEvent;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Evrenor.ClassLib;

namespace GToolBase.Option.Sync
{
    public class SyncOper : CDeviceSync, IEqument, IHedSet, IDTS, IDisPlay
    {
        /// <summary>
        /// Backing field for Equipment; the instance is created on the first read of Equipment and
        /// reused after that.
        /// </summary>
        private static SyncOper _Equipment { get; set; }
        public static SyncOper Equipment
        {
            get
            {
                if (_Equipment == null)
                {
                    _Equipment = new SyncOper();
                }
                return _Equipment;
            }
        }

        /* 获取器件列表 */
        public List<EnumItem> GetEquipmentList()
        {
            // Keeps only the categories from the setup list that currently have at least one
            // connected device. Categories with no connected device are left out of the result but
            // stay in the stored list.
            List<EnumItem> enumItems = this.SetupData.deviceList.ToList();
            List<EnumItem> list = new List<EnumItem>();

            foreach (EnumItem item in enumItems)
            {
                Equipment_E equipment = item.Name.Parse<Equipment_E>();
                List<Device_E> devices = GetDevice(equipment);
                if (devices.Count > 0)
                {
                    list.Add(item);
                }
            }
            return list;
        }
        /* 获取_特效模式_列表 */
        public List<EffectModeInfo> GetEffectModeList()
        {
            // Builds one entry per SYNC_EFFECT value, with the color, speed and brightness
            // controls shown for every effect.
            List<EffectModeInfo> effectModes = new List<EffectModeInfo>();
            List<EnumItem> enumItems = typeof(SYNC_EFFECT).GetDatas();

            foreach (EnumItem item in enumItems)
            {
                EffectModeInfo effectMode = new EffectModeInfo()
                {
                    Text = item.Text,
                    Name = item.Name,
                    Value = item.Value,
                    TrackBarColorDisPlay = true,
                    SpeedDisPlay = true,
                    BrightnessDisPlay = true,
                };
                effectModes.Add(effectMode);
            }
            return effectModes;
        }
        public override JsonResult SyncAdd(string equiments)
        {
            // Adds each comma-separated category that is not yet in the setup list, then pushes
            // the current DeviceData to its connected devices in parallel; categories already
            // present are skipped with no push. GetDevice is called with add true, but the
            // ConnectionState test below still limits the tasks to connected devices. After all
            // pushes finish, a tick is sent and the refreshed light data is returned.
            string[] equementArr = equiments.Split(',');
            List<Task> tasks = new List<Task>();
            foreach (var item in equementArr)
            {
                Equipment_E equipment = item.Parse<Equipment_E>();
                List<EnumItem> temps = SetupData.deviceList.ToList();
                int iIndex = temps.FindIndex(x => x.Name == equipment.ToString());
                if (iIndex < 0)
                {
                    temps.Add(new EnumItem() { Name = equipment.ToString(), Value = equipment.GetHashCode(), Text = equipment.GetText() });
                    SetupData.DeviceList = temps.ToArray();

                    List<Device_E> devices = GetDevice(equipment, true);
                    foreach (var device in devices)
                    {
                        if (GToolBase.Option.Equment.EquimentBase.ConnectionState(device))
                        {
                            tasks.Add(Task.Run(() =>
                            {
                                GToolBase.Option.Equment.EquimentBase.EqumentDic[device].fnSyncLight(DeviceData);
                            }));
                        }
                    }
                }
            }
            Task.WaitAll(tasks.ToArray());
            SysTickCountToDevice();
            return GetLightData();
        }
        public override JsonResult GetLightData()
        {
            // Reports speed and brightness capped at their maxima without changing the stored
            // values. For example, Speed 12 with MaxSpeed 10 is reported as 10.
            LightBaseInfo lightBaseInfo = new LightBaseInfo()
            {
                Effect = DeviceData.Effect,
                Effect_Mode_List = GetEffectModeList(),
                Speed = DeviceData.Speed > DeviceData.MaxSpeed ? DeviceData.MaxSpeed : DeviceData.Speed,
                Brightness = DeviceData.Brightness > DeviceData.MaxBrightness ? DeviceData.MaxBrightness : DeviceData.Brightness,
                LedEffect = DeviceData.LedEffect,
                ColorList = DeviceData.ColorList,
                EquipmentList = GetEquipmentList(),
            };
            return new JsonResult() { Tag = lightBaseInfo };
        }
        public override JsonResult EffectChanged(int effect)
        {
            // Only a different effect triggers a push, and EffectList is refreshed to all
            // SYNC_EFFECT entries first. A push error (err_code > 0) is returned as is; otherwise
            // the current light data is returned.
            if (effect != DeviceData.Effect)
            {
                DeviceData.Effect = effect;
                DeviceData.EffectList = typeof(SYNC_EFFECT).GetDatas();

                JsonResult jsonResult = this.ParameterToDevice(DeviceData);
                if (jsonResult.err_code > 0)
                {
                    return jsonResult;
                }
            }
            return GetLightData();
        }
        public override JsonResult TrackBarColorChanged(List<ColorInfo> colors)
        {
            // Colors are compared by their JSON text, so a list with the same colors and values in
            // the same order counts as unchanged and is not pushed.
            if (colors.JsonSerialize() != DeviceData.ColorList.JsonSerialize())
            {
                DeviceData.ColorList = colors;
                JsonResult jsonResult = this.ParameterToDevice(DeviceData);
                if (jsonResult.err_code > 0)
                {
                    return jsonResult;
                }
            }
            return GetLightData();
        }
        public override JsonResult LightSpeedChanged(int iValue)
        {
            // The value is stored as given; it is capped to MaxSpeed only when GetLightData
            // reports it.
            if (iValue != DeviceData.Speed)
            {
                DeviceData.Speed = iValue;
                JsonResult jsonResult = this.ParameterToDevice(DeviceData);
                if (jsonResult.err_code > 0)
                {
                    return jsonResult;
                }
            }
            return GetLightData();
        }
        public override JsonResult BrightnessChanged(int iValue)
        {
            // Follows the same rule as speed: it is capped against MaxBrightness only in
            // GetLightData.
            if (iValue != DeviceData.Brightness)
            {
                DeviceData.Brightness = iValue;
                JsonResult jsonResult = this.ParameterToDevice(DeviceData);
                if (jsonResult.err_code > 0)
                {
                    return jsonResult;
                }
            }
            return GetLightData();
        }
        public override JsonResult LedChanged(string effect)
        {
            // Parses the name into LedEffect before comparing, and refreshes LedEffectList before
            // the push.
            LedEffect endEffect = effect.Parse<LedEffect>();
            if (endEffect != DeviceData.LedEffect)
            {
                DeviceData.LedEffect = endEffect;
                DeviceData.LedEffectList = typeof(LedEffect).GetDatas();
                JsonResult jsonResult = this.ParameterToDevice(DeviceData);
                if (jsonResult.err_code > 0)
                {
                    return jsonResult;
                }
            }
            return GetLightData();
        }


        /// <summary>
        /// The IEqument members from here on are explicit implementations that delegate to the
        /// inherited members of the same name.
        /// </summary>
        Device_E IEqument.GetDevice()
        {
            return base.GetDevice();
        }

        object IEqument.ProfileData()
        {
            return base.ProfileData();
        }

        void IEqument.USBIni()
        {
            base.USBIni();
        }

        void IEqument.ParameterToDevice()
        {
            base.ParameterToDevice();
        }

        void IEqument.SethIDD_ATTRIBUTES_VersionNumber()
        {
            base.SethIDD_ATTRIBUTES_VersionNumber();
        }

        string IEqument.ProtileName()
        {
            return base.ProtileName();
        }

        int IEqument.GetCurDevInFile()
        {
            return base.GetCurDevInFile();
        }

        void IEqument.SoftProfileSave()
        {
            base.SoftProfileSave();
        }

        SoftProfileAssInfo IEqument.SoftProfileCancel()
        {
            return base.SoftProfileCancel();
        }

        JsonResult IEqument.GetProfileList()
        {
            return base.GetProfileList();
        }

        void IEqument.DiscoverFile(string file_name, string discover_name)
        {
            base.DiscoverFile(file_name, discover_name);
        }

        void IEqument.ProfileSave(bool reName)
        {
            base.ProfileSave(reName);
        }
    }
}
