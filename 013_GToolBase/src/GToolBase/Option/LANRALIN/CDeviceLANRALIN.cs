/*
 * Pushes a monitor's settings over DDC/CI and keeps a cached copy of what the monitor holds. The
 * whole-device ParameterToDevice splits the incoming settings into groups and hands each group to
 * the generic ParameterToDevice<T>. That method walks the group's AttributeInfo properties by
 * reflection and writes only those that differ from the cache, with special handling for DCBModel.
 * The cache on DDCHelAPIOper is the reference for every comparison, and after each push DeviceData
 * becomes a clone of it. DeviceDataCheck loads the profile and pushes DeviceData, and Reset
 * restores factory defaults and saves the resulting cache as the profile.
 */
using System;
using System.Collections.Generic;
using GMenuBase.Entity;
using GTool.Core;
using GToolBase.Entity.Common;
using Zenas.ClassLib;
using GToolBase.Entity;
using CSDDCHelperLib;
using CSDDCHelperLib.Entity;
using CSDDCHelperLib.Entity.GmenuBase;
using CSDDCHelperAPILib.VCPCodeCmd;
using System.Threading;
using GToolBase.Entity.Profile;
using System.Runtime.CompilerServices;
using GameModeInfo = GMenuBase.Entity.GameModeInfo;
using HotKeyInfo = GMenuBase.Entity.HotKeyInfo;

namespace GToolBase.Option.LANRALIN
{
    public class CDeviceLANRALIN:CDeviceLANRALINExtend
    {
        /// <summary>
        /// 生成默认描述信息
        /// </summary>
        /// <param name="pid">配置ID</param>
        /// <returns></returns>
        public override ProfileInfo<DeviceLANRALIN_T> DefaultProfile(int pid)
        {
            // The pid argument is not used; the default profile is a clone of the current cached
            // monitor state.
            return new ProfileInfo<DeviceLANRALIN_T>(Device, DDCHelAPIOper.DeviceLANRALIN_T.ToCloning());
        }
        /// <summary>
        /// 显示器初始化数据上位机数据
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void DeviceDataCheck()
        {
             ConsoleExtend.WriteLine("显示器初始化数据");
            var start = DateTime.Now;
            // Nothing is loaded or written when the monitor does not accept DDC/CI commands, but
            // the elapsed time is still logged.
            if (DDCHelAPIOper.G_bSupportDDCCICommand)
            {
                Profile = this.ProfileLoad();
                // Pushes DeviceData rather than the loaded Profile object, and the two-second
                // pause inside ParameterToDevice is included in the logged time.
                this.ParameterToDevice(this.DeviceData);
            }
            var end = DateTime.Now;
            var ts = end.Subtract(start);
            ConsoleExtend.WriteLine($"显示器初始化花费{ts.TotalMilliseconds}ms.");
        }
        /// <summary>
        /// 更新参数到设备临时区
        /// </summary>
        /// <param name="deviceData">设备配置参数</param>
        /// <param name="iFileIndex">配置序号</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override JsonResult ParameterToDevice(object deviceData, int iFileIndex = 0)
        {
            try
            {
                if (DDCHelAPIOper.G_bSupportDDCCICommand)
                {
                    // The cast throws for any other type, and the catch below turns that into a
                    // failure result. A null input skips the per-group writes but still refreshes
                    // the display-mode fields and DeviceData.
                    DeviceLANRALIN_T newDevice = (DeviceLANRALIN_T)deviceData;
                    if (newDevice != null)
                    {
                        // This is a live reference to the shared cache, not a copy: the generic
                        // writer compares against it, and the hot-key assignment below changes it
                        // in place.
                        DeviceLANRALIN_T cacheDevice = DDCHelAPIOper.DeviceLANRALIN_T;

                        this.ParameterToDevice(newDevice.DisPlayInfo, cacheDevice.DisPlayInfo);
                        this.ParameterToDevice(newDevice.GameSyncData, cacheDevice.GameSyncData);
                        this.ParameterToDevice(newDevice.ECOModeInfo, cacheDevice.ECOModeInfo);

                        // Movies, RTS and RPG are matched by hash code, which for an enum value is
                        // its underlying number. For these modes the display application code
                        // itself is written, and only when its JSON differs from the cached one;
                        // for any other or null value the GameModeInfo group is pushed instead.
                        if (newDevice.DisPlayInfo.OP_DC_DisplayApplication.Value != null &&
                            newDevice.DisPlayInfo.OP_DC_DisplayApplication.Value.GetHashCode().Belongs(StandardGameModes_E.Movies.GetHashCode(), StandardGameModes_E.RTS.GetHashCode(), StandardGameModes_E.RPG.GetHashCode()))
                        {
                            if (newDevice.DisPlayInfo.OP_DC_DisplayApplication.Value.JsonSerialize() != cacheDevice.DisPlayInfo.OP_DC_DisplayApplication.Value.JsonSerialize())
                                DDCHelperAttrOper.SetValue(newDevice.DisPlayInfo.OP_DC_DisplayApplication);
                        }
                        else
                        {
                            this.ParameterToDevice<GameModeInfo>(newDevice.GameModeInfo, cacheDevice.GameModeInfo);
                        }

                        // Hot keys are not written to the monitor. A null set becomes an empty
                        // HotKeyInfo, and the cache then shares the same object as the input.
                        if (newDevice.HotKeyInfo == null)
                        {
                            newDevice.HotKeyInfo = new HotKeyInfo();

                        }
                        cacheDevice.HotKeyInfo = newDevice.HotKeyInfo;

                        this.ParameterToDevice(newDevice.LightFXInfo, cacheDevice.LightFXInfo);
                        // A missing pattern is copied from the cache only after the light group
                        // has been pushed, so it changes the input object, not what was written.
                        if (newDevice.LightFXInfo.Pattern.Value == null)
                        {
                            newDevice.LightFXInfo.Pattern.Value = cacheDevice.LightFXInfo.Pattern.Value;
                        }
                        if (newDevice.LightFXInfo.Pattern.Value != null)
                        {
                            // When the pattern is the 外部输入控制 mode, PatternUserDefine is turned
                            // into a list through a JSON round trip, and a null result becomes an
                            // empty list.
                            if (newDevice.LightFXInfo.Pattern.Value.GetHashCode() == Pattern_E.外部输入控制.GetHashCode())
                            {
                                var valueTmp = newDevice.LightFXInfo.PatternUserDefine.Value.JsonSerialize().JsonDeserialize<List<AttributeInfo>>() ?? new List<AttributeInfo>();
                                if (valueTmp.Count == 0)
                                {
                                    // An empty list is filled by reading one value from the
                                    // monitor for each PatternUserDefine_E member, looked up by
                                    // member name, and the result replaces the input's
                                    // PatternUserDefine.
                                    foreach (EnumItem item in EnumExtender.GetDatas(typeof(CSDDCHelperAPILib.VCPCodeCmd.PatternUserDefine_E)))
                                    {
                                        valueTmp.Add(DDCHelperAttrOper.GetValue(item.Name));
                                    }
                                    newDevice.LightFXInfo.PatternUserDefine = new AttributeInfo(nameof(newDevice.LightFXInfo.PatternUserDefine), valueTmp);
                                }
                            }
                        }
                    }

                    // The resolution list, refresh rate and orientation are refreshed from Windows
                    // into the cache only when the current display has a known Windows device
                    // name. The generic writer skips these names, so they only ever flow this way.
                    if (CSDDCHelperAPILib.DDCHelperAPI.dicDisplayAndDeviceName.TryGetValue(DDCHelAPIOper.G_CurDisplayName, out string deviceName))
                    {
                        DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.curResolutionDisplayList = new AttributeInfo("curResolutionDisplayList", CToolClassLib.Sys.CWinSysDisplay.getAllDisplaySetting(deviceName) ?? new List<string>());
                        CToolClassLib.Sys.CWinSysDisplay.getCurDisplaySetting(ref CToolClassLib.Sys.CWinSysDisplay.CCurDisplaySetting_c, deviceName);
                        DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.curResolutionDisplayFrequency = new AttributeInfo("curResolutionDisplayFrequency", CToolClassLib.Sys.CWinSysDisplay.CCurDisplaySetting_c.curResolutionDisplayFrequency);
                        DDCHelAPIOper.DeviceLANRALIN_T.DisPlayInfo.curOrientation = new AttributeInfo("curOrientation", CToolClassLib.Sys.CWinSysDisplay.CCurDisplaySetting_c.curOrientation);
                    }
                    // The sleep runs inside the synchronized method, so other synchronized calls
                    // on this instance also wait the full two seconds.
                    Thread.Sleep(2000);
                }
                // This runs even when DDC/CI is not supported, so DeviceData always ends up as a
                // clone of the cache rather than of the input. When an exception is thrown, this
                // line is skipped and DeviceData keeps its old value.
                this.DeviceData = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
                return new JsonResult();
            }

            catch (Exception ex)
            {
                // Any failure, including the cast or a failed write, is logged and returned as a
                // failure result carrying the exception text; it is not rethrown.
                ConsoleExtend.WriteLine($"AOC强制写入出错:{ex.ToString()}");
                return new JsonResult() { err_code = (int)JsonResultStatus.失败, err_msg = ex.ToString() };
            }
        }
        /// <summary>
        /// AOC恢复出厂设置
        /// </summary>
        /// <returns></returns>
        public override JsonResult Reset()
        {
            try
            {
                DDCHelperAttrOper.RestoreFactoryDefaults();
                string file_name = Profile.file_name;
                // The cache snapshot is taken after the factory-defaults call, and the profile's
                // file_name is put back afterwards so the saved profile keeps its file name.
                Profile.device = DDCHelAPIOper.DeviceLANRALIN_T.ToCloning();
                Profile.file_name = file_name;
                this.ProfileSave(false);
                return new JsonResult();
            }
            catch (Exception ex)
            {
                ConsoleExtend.WriteLine($"AOC恢复出厂设置出错:{ex.ToString()}");
                return new JsonResult() { err_code = (int)JsonResultStatus.失败, err_msg = ex.ToString() };
            }
        }

        /// <summary>
        /// Writes one settings group by pairing the i-th property of device with the i-th property
        /// of cache. Both must therefore have the same runtime type, every property must be an
        /// AttributeInfo, and cache and its items must not be null. A null device does nothing.
        /// </summary>
        public void ParameterToDevice<T>(T device, T cache)
        {
            if (device == null)
            {
                return;
            }
            var devicePropertyInfos = (device).GetType().GetProperties();
            var cacheDevicePropertyInfos = (cache).GetType().GetProperties();

            for (int i = 0; i < devicePropertyInfos.Length; i++)
            {
                AttributeInfo EmployeeItem = (AttributeInfo)devicePropertyInfos[i].GetValue(device, null);
                AttributeInfo CacheEmployeeItem = (AttributeInfo)cacheDevicePropertyInfos[i].GetValue(cache, null);
                // An item is skipped when its new value is null, when the cached item's err_code
                // is above the success status, or when its opcode is input source, display
                // scaling, or one of the resolution or orientation fields set elsewhere.
                if (EmployeeItem != null && EmployeeItem.Value != null && CacheEmployeeItem.err_code <= (int)JsonResultStatus.成功 && !EmployeeItem.EVCPOpCode.Belongs("OP_60_InputSource", "curResolutionDisplayFrequency", "curResolutionDisplayList", "curOrientation", "OP_86_DisplayScaling"))
                {
                    // DCB modes are separate on/off attributes named after the DCBModel members,
                    // so changing mode switches the old one off and the new one on. For example,
                    // going from mode A to mode B writes off to A, on to B, then B to DCBModel;
                    // going to 关闭 only switches A off.
                    if (EmployeeItem.EVCPOpCode == "DCBModel")
                    {
                        EnumExtender.GetDatas(typeof(DCBModel));
                        DCBModel curDCBModel = EnumExtender.Parse<DCBModel>(CacheEmployeeItem.Value.ToInt32());
                        DCBModel dcbModel = EnumExtender.Parse<DCBModel>(EmployeeItem.Value.ToInt32());
                        if (curDCBModel != dcbModel)
                        {
                            if (curDCBModel != DCBModel.关闭)
                            {
                                DDCHelperAttrOper.SetValue(new AttributeInfo(curDCBModel.ToString()), ((int)StandardFunFlag.关).ToInt32());
                            }
                            if (dcbModel != DCBModel.关闭)
                            {
                                DDCHelperAttrOper.SetValue(new AttributeInfo(dcbModel.ToString()), ((int)StandardFunFlag.开).ToInt32());
                            }
                        }
                        // The DCBModel value itself is written even when it matches the cache.
                        DDCHelperAttrOper.SetValue(CacheEmployeeItem, EmployeeItem.Value);
                    }
                    else if (EmployeeItem.Value.JsonSerialize() != CacheEmployeeItem.Value.JsonSerialize())
                    {
                        // All other attributes are written only when their JSON differs from the
                        // cached value, so unchanged settings are not rewritten.
                        DDCHelperAttrOper.SetValue(CacheEmployeeItem, EmployeeItem.Value);
                    }
                }

            }
        }

    }

    public class CDeviceLANRALINExtend : CDeviceLANRALINInfo
    {
        public CDeviceLANRALINExtend() { }


        /// <summary>
        /// 获取当前设备基本信息
        /// </summary>
        /// <returns></returns>
        public override HardwareInformationInfo HardwareInformation()
        {
            // SW and FW are empty strings, and the model is the current display name reported by
            // the DDC/CI helper.
            return new HardwareInformationInfo()
            {
                SW = "",
                FW = "",
                Model = CSDDCHelperLib.DDCHelAPIOper.G_CurDisplayName
            };
        }

    }
}
