/*
 * Exposes a mouse's settings to a JSON-based caller: modes, button assignments (default functions,
 * recorded macros, hot keys), DPI and polling sensitivity, calibration and lighting. Reads build
 * info objects from the in-memory DeviceData, mostly indexing its per-mode arrays by CurModel.
 * Writes edit that same DeviceData and then push it to the device, through ParameterToDevice for
 * buttons, modes and sensitivity, or ParameterNvrToDeviceTemp for lighting. Most writes return a
 * fresh read of the settings they touched, so the caller always sees the state the device was
 * sent. The IEqument members at the end only forward to the base class.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using GtoolBase.DevUSBEvent;
using GTool.Core;
using GTool.Core.Option;
using GToolBase.Option.Maco;
using GToolBase.Option.Common.Profile;
using GToolBase.Entity;
using Evrenor.ClassLib;
using DraraNo.GTool.Dev;
using DraraNo.GTool.DevUSBEvent;
using GtoolBase.GTool.Dev;
using GToolBase.Entity.JsionEntity;
using GToolBase.Entity.Common.Profile;
using GToolBase.Entity.Common.Light;
using static DraraNo.GTool.Dev.CDevice10AZ2Info;

namespace GToolBase.Option.Mouse
{
    /// <summary>
    /// Button and hot-key reads and GetModelFile index by golbal.bParamterGroupIdx, while every
    /// write and the sensitivity and light reads index by CurModel.
    /// </summary>
    public class MouseAZ2Oper : CDevice10AZ2, IEqument, IHedSet, IDTS, IDisPlay
    {
        readonly HotKeyOper HotKey = new HotKeyOper();
        private static MouseAZ2Oper _Equipment { get; set; }
        /// <summary>
        /// Created on first read and reused afterwards, so all callers share one DeviceData and one
        /// CurModel.
        /// </summary>
        public static MouseAZ2Oper Equipment
        {
            get
            {
                if (_Equipment == null)
                {
                    _Equipment = new MouseAZ2Oper();
                }
                return _Equipment;
            }
        }

        #region 模式
        /// <summary>
        /// Returns a fixed list of three mode names whatever the device state.
        /// </summary>
        public override JsonResult GetModelList()
        {
            List<string> modelList = new List<string>() { "Mode1", "Mode2", "Mode3" };
            return new JsonResult()
            {
                Tag = modelList,
            };
        }
        /// <summary>
        /// Reports the group index held in the global block, not CurModel.
        /// </summary>
        public override JsonResult GetModelFile()
        {
            return new JsonResult()
            {
                Tag = this.DeviceData.golbal.bParamterGroupIdx,
            };
        }
        /// <summary>
        /// The device is written only when the requested mode differs from CurModel; an equal value
        /// skips straight to SetupDataRun.
        /// </summary>
        public override JsonResult ModelFileChange(int modelFile)
        {
            if (modelFile != CurModel)
            {
                CurModel = ConvertExtender.ToByte(modelFile);

                // The global block's checksum is taken over its marshalled size minus two bytes,
                // so for a 64-byte block the first 62 bytes count. It must be recomputed after
                // CurModel changes and before the push.
                this.DeviceData.golbal.checksum = CalcChecksum(this.DeviceData.golbal, Marshal.SizeOf(this.DeviceData.golbal) - 2);
                // A positive err_code returns at once, so SetupDataRun is not reached when the
                // push fails.
                JsonResult result = ParameterToDevice(this.DeviceData);
                if (result.err_code > 0)
                {
                    return result;
                }
            }
            this.SetupDataRun();
            return new JsonResult()
            {
                Tag = this.CurModel,
            };
        }
        #endregion
        #region 按键下拉列表
        /// <summary>
        /// The smart-key time is stored per mode in the NVR settings, so each mode can hold its own
        /// value.
        /// </summary>
        public override JsonResult GetSmartKeyTime()
        {
            return new JsonResult()
            {
                Tag = this.DeviceData.parameterNvr[this.CurModel].set.smartKeyTime
            };
        }
        /// <summary>
        /// Builds one entry per EnumMouseIndex value, using that value both as the key id and as
        /// the index into the button array of the active group.
        /// </summary>
        public override JsonResult GetBottonList()
        {
            List<ButtonInfo> btList = new List<ButtonInfo>();
            string macro_name = null;
            int repeatCount = 0;

            foreach (EnumItem key in EnumExtender.GetDatas(typeof(EnumMouseIndex)))
            {
                ButtonInfo bt = new ButtonInfo()
                {
                    key_id = key.Value,
                };
                TMain_ProfileItem button = this.DeviceData.parameter[this.DeviceData.golbal.bParamterGroupIdx].button[bt.key_id];
                // A button with stored item data is described from that data. One without it falls
                // back to the DefaultButton table entry for the same key id.
                if (button.item.data != null)
                {
                    bt.child_menu = MacroRecordOper.GetMacroType(button.item, out macro_name);
                    // A NONE type from stored data means a user macro. Its display name is looked
                    // up under the GT_ZALTANEX manufacturer and stripped of its file extension.
                    // Any other type uses the name that GetMacroType returned.
                    if (bt.child_menu == MacroType.NONE)
                    {
                        MacroList macro = ConvertExtender.JsonDeserialize<MacroList>(MacroOper.GetMacoName(Facturer_E.GT_ZALTANEX, macro_name));
                        bt.macro_name = macro.macro_name.GetFileNameWithoutExtension();
                    }
                    else
                    {
                        bt.macro_name = macro_name;
                    }
                }
                else
                {
                    // For default buttons the display name is just the enum name of the macro
                    // type.
                    bt.child_menu = MacroRecordOper.GetMacroType(DefaultButton[bt.key_id], out macro_name);
                    bt.macro_name = bt.child_menu.ToString();
                }

                // Repeat settings are read from the stored item even when the default-table path
                // was taken above.
                bt.RepeatType = MacroRecordOper.GetRepeat(button.item, out repeatCount);
                bt.RepeatCount = repeatCount;

                bt.key_name = EnumExtender.Parse<EnumMouseIndex>(bt.key_id).ToString();
                btList.Add(bt);
            }
            ButtonListInfo btInfo = new ButtonListInfo()
            {
                ButtonList = btList
            };

            return new JsonResult()
            {
                Tag = btInfo,
            };
        }

        /// <summary>
        /// Assigns a built-in function to a key. smartKeyTime is used only when child_menu parses
        /// to SmartKey.
        /// </summary>
        public override JsonResult KeyMacroSet(int key_id, string key_name, string child_menu, int smartKeyTime = 20)
        {
            byte btnMax = ConvertExtender.ToByte(key_id);
            MacroType macroType = EnumExtender.Parse<MacroType>(child_menu);
            // Types for which Belongs(type, NONE, LightMode) holds are refused with err_code 9,
            // and nothing is changed or sent.
            if (!EnumExtender.Belongs(macroType, MacroType.NONE, MacroType.LightMode))
            {
                //是默认宏菜单
                this.DeviceData.parameter[this.CurModel].button[btnMax].item = MacroRecordOper.GetDefaultMacro(macroType);
                if (macroType == MacroType.SmartKey)//改变Smart Key时间
                {
                    this.DeviceData.parameterNvr[this.CurModel].set.smartKeyTime = ConvertExtender.ToByte(smartKeyTime);
                }
                else
                {
                    // Any non-SmartKey assignment resets the mode's smart-key time to 20, the same
                    // value as the parameter default.
                    this.DeviceData.parameterNvr[this.CurModel].set.smartKeyTime = 20;
                }
                // Only this button's checksum is recomputed, over its marshalled size minus two
                // bytes, after its item has been replaced. btnMax and key_id address the same
                // slot.
                this.DeviceData.parameter[this.CurModel].button[key_id].checksum = CalcChecksum(this.DeviceData.parameter[this.CurModel].button[key_id], Marshal.SizeOf(this.DeviceData.parameter[this.CurModel].button[key_id].GetType()) - 2);
                JsonResult result = ParameterToDevice(this.DeviceData);
                if (result.err_code > 0)
                {
                    return result;
                }

                // On success the caller receives the whole refreshed button list, not just the
                // changed key.
                return GetBottonList();
            }
            else
            {
                return new JsonResult() { err_code = 9, err_msg = "不是默认宏菜单" };
            }
        }

        /// <summary>
        /// Binds a recorded macro file to a key. repeatType must parse as a RepeatType name, and
        /// repeatCount goes with it into the recorded item.
        /// </summary>
        public override JsonResult MacroSumbit(int key_id, string key_name, string macro_name, string repeatType, int repeatCount = 1)
        {
            JsonResult MacroRes = MacroOper.GetMacro(Facturer_E.GT_ZALTANEX.ToString(), macro_name);
            if (MacroRes.err_code == 0)
            {//取得宏文件
                // The macro file is looked up first, so a lookup failure is returned even for a
                // negative key_id.
                if (key_id < 0)
                {
                    return new JsonResult() { err_code = 9, err_msg = "不是可设置的键" };
                }

                MacroList macro = (MacroList)MacroRes.Tag;
                byte btnMax = ConvertExtender.ToByte(key_id);
                //宏设置
                this.DeviceData.parameter[this.CurModel].button[btnMax].item = MacroRecordOper.MacroRecord(macro, EnumExtender.Parse<RepeatType>(repeatType), repeatCount).ToCloning();
                // The checksum is recomputed after the new macro item is stored, so it matches the
                // bytes sent by ParameterToDevice.
                this.DeviceData.parameter[this.CurModel].button[key_id].checksum = CalcChecksum(this.DeviceData.parameter[this.CurModel].button[key_id], Marshal.SizeOf(this.DeviceData.parameter[this.CurModel].button[key_id].GetType()) - 2);
                MacroRes = ParameterToDevice(this.DeviceData);
                if (MacroRes.err_code > 0)
                {
                    return MacroRes;
                }
                return GetBottonList();
            }
            return MacroRes;
        }
        #endregion
        #region 热键设定
        public override JsonResult GetHotKeyList(int key_id)
        {
            // key_id is narrowed to a byte and read from the active group, the same indexing
            // GetBottonList uses.
            HotKeyInfo hotkey = HotKeyOper.GetHotKey(this.DeviceData.parameter[this.DeviceData.golbal.bParamterGroupIdx].button[ConvertExtender.ToByte(key_id)].item);
            return new JsonResult()
            {
                Tag = hotkey,
            };
        }
        public override JsonResult HotKeySumbit(int key_id, string key_name, string hotKeys)
        {
            // A hotKeys string that deserializes to null becomes an empty HotKeyInfo, so SetHotKey
            // always gets an object.
            HotKeyInfo hotKeyInfo = hotKeys.JsonDeserialize<HotKeyInfo>() ?? new HotKeyInfo();
            this.DeviceData.parameter[this.CurModel].button[ConvertExtender.ToByte(key_id)].item = HotKeyOper.SetHotKey(hotKeyInfo).ToCloning();
            this.DeviceData.parameter[this.CurModel].button[key_id].checksum = CalcChecksum(this.DeviceData.parameter[this.CurModel].button[key_id], Marshal.SizeOf(this.DeviceData.parameter[this.CurModel].button[key_id].GetType()) - 2);
            JsonResult result = ParameterToDevice(this.DeviceData);
            if (result.err_code > 0)
            {
                return result;
            }

            return GetBottonList();
        }
        #endregion
        #region 灵敏度设定
        /// <summary>
        /// Builds the same SensitiveInfo as GetSensitiveData, including the ranges: double click
        /// 200–900, pointer speed 0–20, scroll speed 0–10.
        /// </summary>
        public SensitiveInfo MouseSensitive
        {
            get
            {
                SensitiveInfo sensitive = new SensitiveInfo
                {
                    DPIList = GetDPIList(),
                    PollingType = EnumExtender.Parse<PollingType>(DeviceData.parameterNvr[CurModel].set.reportRateTime),
                    DoubleClick = SetupData.DoubleClick,
                    MinDoubleClick = 200,
                    MaxDoubleClick = 900,
                    PointEnhance = SetupData.PointEnhance,
                    PointSpeed = SetupData.PointSpeed,
                    MinPointSpeed = 0,
                    MaxPointSpeed = 20,
                    ScrollOnePage = SetupData.ScrollOnePage,
                    ScrollSpeed = this.SetupData.ScrollSpeed.ToInt32(),
                    MinScrollSpeed = 0,
                    MaxScrollSpeed = 10,
                    SensitivityCheck = true,//是否支持校准
                };
                return sensitive;
            }
        }
        /// <summary>
        /// PollingType comes from the NVR report-rate byte of the current mode. The other values
        /// come from SetupData.
        /// </summary>
        public override JsonResult GetSensitiveData()
        {
            SensitiveInfo sensitive = new SensitiveInfo
            {
                DPIList = GetDPIList(),
                PollingType = EnumExtender.Parse<PollingType>(DeviceData.parameterNvr[CurModel].set.reportRateTime),
                DoubleClick = SetupData.DoubleClick,
                MinDoubleClick = 200,
                MaxDoubleClick = 900,
                PointEnhance = SetupData.PointEnhance,
                PointSpeed = SetupData.PointSpeed,
                MinPointSpeed = 0,
                MaxPointSpeed = 20,
                ScrollOnePage = SetupData.ScrollOnePage,
                ScrollSpeed = this.SetupData.ScrollSpeed.ToInt32(),
                MinScrollSpeed = 0,
                MaxScrollSpeed = 10,
                SensitivityCheck = true,//是否支持校准
            };
            return new JsonResult()
            {
                Tag = sensitive
            };
        }

        /// <summary>
        /// Produces one entry per DPIType, reading the level and enabled flag from the dpi slot
        /// whose index is the enum item's value. The advertised range is 200–16000 in steps of 50.
        /// </summary>
        List<DPIInfo> GetDPIList()
        {
            List<DPIInfo> dpiList = new List<DPIInfo>();
            foreach (EnumItem item in EnumExtender.GetDatas(typeof(DPIType)))
            {
                dpiList.Add(new DPIInfo()
                {
                    DPIType = EnumExtender.Parse<DPIType>(item.Name),
                    DpiValue = DeviceData.parameterNvr[CurModel].set.dpi[item.Value.ToInt32()].fnGetLevel(),
                    MaxDpiValue = 16000,
                    MinDpiValue = 200,
                    DpiStep = 50,
                    isChecked = DeviceData.parameterNvr[CurModel].set.mouseCpi == item.Value.ToInt32(),
                    isEnable = DeviceData.parameterNvr[CurModel].set.dpi[item.Value.ToInt32()].get_bool_enabled()
                });
            }
            return dpiList;
        }

        public override JsonResult DPIChange(string dPIType, int ivaule)
        {
            DPIType DPI = EnumExtender.Parse<DPIType>(dPIType);
            List<DPIInfo> dpiList = this.GetDPIList();
            // The list position, not the enum value, becomes the slot index and the mouseCpi
            // selection below. A type not in the list gives -1, and indexing the list with -1
            // throws ArgumentOutOfRangeException.
            int index = dpiList.FindIndex(x => x.DPIType == DPI);
            if (ivaule != dpiList[index].DpiValue)
            {
                // Setting a new level also enables the slot, so a changed DPI can always be
                // selected.
                DeviceData.parameterNvr[CurModel].set.dpi[index].set_bool_enabled(true);
                DeviceData.parameterNvr[CurModel].set.dpi[index].fnSetLevel(ivaule);
            }
            // The chosen slot becomes the active DPI even when its level was unchanged. The push
            // below always happens.
            DeviceData.parameterNvr[CurModel].set.mouseCpi = ConvertExtender.ToByte(index);
            JsonResult result = ParameterToDevice(DeviceData);
            if (result.err_code > 0)
            {
                return result;
            }
            return GetSensitiveData();
        }

        /// <summary>
        /// Only the enabled flag is touched, and only when it differs. The whole DeviceData is
        /// still pushed in either case.
        /// </summary>
        public override JsonResult DPIEnabled(string dPIType, bool is_enabled)
        {
            DPIType DPI = EnumExtender.Parse<DPIType>(dPIType);
            List<DPIInfo> dpiList = this.GetDPIList();
            int index = dpiList.FindIndex(x => x.DPIType == DPI);
            if (is_enabled != dpiList[index].isEnable)
            {
                DeviceData.parameterNvr[CurModel].set.dpi[index].set_bool_enabled(is_enabled);
            }
            JsonResult result = ParameterToDevice(DeviceData);
            if (result.err_code > 0)
            {
                return result;
            }
            return GetSensitiveData();
        }
        public override JsonResult PollingTypeChange(string pollingType)
        {
            PollingType ReportRateTime = EnumExtender.Parse<PollingType>(pollingType);

            // The stored byte is parsed back to PollingType for the comparison, so an unchanged
            // rate sends nothing and returns current data.
            if (ReportRateTime != EnumExtender.Parse<PollingType>(DeviceData.parameterNvr[CurModel].set.reportRateTime))
            {
                DeviceData.parameterNvr[CurModel].set.reportRateTime = ConvertExtender.ToByte(ReportRateTime.ToInt32());
                // SetupData.PollingType is kept in step with the NVR byte, so later reads through
                // SetupData match the device.
                this.SetupData.PollingType = ReportRateTime;
                JsonResult result = ParameterToDevice(DeviceData);
                if (result.err_code > 0)
                {
                    return result;
                }
            }
            return GetSensitiveData();
        }
        /// <summary>
        /// Starts sensor calibration and returns the name of the first calibration step, A1_Step1,
        /// for the caller to show.
        /// </summary>
        public override JsonResult Calibration()
        {
            SensorCalibrationCtrl(true);
            return new JsonResult()
            {
                Tag = CDeviceAZ2Event.ECalibrationEvent.A1_Step1.ToString()
            };
        }
        /// <summary>
        /// Runs fnResetCheck, then returns sensitivity data read after it.
        /// </summary>
        public override JsonResult CheckReset()
        {
            fnResetCheck();
            return GetSensitiveData();
        }
        #endregion
        #region 光效设置
        /// <summary>
        /// Every effect shows main light, side light and brightness controls. Speed is switched on
        /// only for Respiration and LightingMode and left unset for the rest.
        /// </summary>
        public List<EffectModeInfo> GetEffectModeList()
        {
            List<EffectModeInfo> effectModeList = new List<EffectModeInfo>();
            foreach (EnumItem item in EnumExtender.GetDatas(typeof(SYNC_EFFECT)))
            {
                EffectModeInfo effectMode = new EffectModeInfo()
                {
                    Text = item.Text,
                    Name = item.Name,
                    Value = item.Value,
                    MainLightDisPlay = true,
                    SideLightDisPlay = true,
                    BrightnessDisPlay = true,
                };
                SYNC_EFFECT sYNC_EFFECT = EnumExtender.Parse<SYNC_EFFECT>(effectMode.Name);
                if (sYNC_EFFECT == SYNC_EFFECT.Respiration || sYNC_EFFECT == SYNC_EFFECT.LightingMode)
                {
                    effectMode.SpeedDisPlay = true;
                }
                effectModeList.Add(effectMode);
            }
            return effectModeList;
        }
        /// <summary>
        /// LedEffect is derived from the rgbMode flag: true gives RGB模式, false gives 关闭模式.
        /// </summary>
        public override JsonResult GetLightData()
        {
            LightBaseInfo lightData = new LightBaseInfo
            {
                Effect = (int)DeviceData.parameterNvr[CurModel].set.tlight.fnGet_mode(),
                Effect_Mode_List = GetEffectModeList(),
                Speed = DeviceData.parameterNvr[CurModel].set.tlight.fnGet_speed(),
                Brightness = DeviceData.parameterNvr[CurModel].set.tlight.fnGet_brightness(),
                LedEffect = DeviceData.parameterNvr[CurModel].set.tlight.fnGet_rgbMode() == true ? LedEffect.RGB模式 : LedEffect.关闭模式,
                LightType = SetupData.LightType,
                ColorList = GetColorList(),
            };
            return new JsonResult()
            {
                Tag = lightData
            };
        }
        /// <summary>
        /// val is parsed as a SYNC_EFFECT and compared through its integer value with the stored
        /// mode byte.
        /// </summary>
        public override JsonResult EffectChanged(int val)
        {
            SYNC_EFFECT mode = EnumExtender.Parse<SYNC_EFFECT>(val);
            //灯效模式
            if (mode.ToInt32() != DeviceData.parameterNvr[CurModel].set.tlight.fnGet_mode())
            {
                DeviceData.parameterNvr[CurModel].set.tlight.fnSet_mode(ConvertExtender.ToByte(mode.ToInt32()));
                JsonResult result = ParameterNvrToDeviceTemp();
                // Only err_code 9 from the light push returns early. Any other code falls through
                // to the fresh light data.
                if (result.err_code == 9)
                {
                    return result;
                }
            }

            return GetLightData();
        }
        /// <summary>
        /// One colour per LightType, with the enum item's value as the tlight2 slot and ERGB
        /// selecting the R, G or B channel.
        /// </summary>
        private List<ColorInfo> GetColorList()
        {
            List<ColorInfo> colorList = new List<ColorInfo>();
            foreach (EnumItem item in EnumExtender.GetDatas(typeof(LightType)))
            {
                ColorInfo color = new ColorInfo
                {
                    R = DeviceData.parameterNvr[CurModel].set.tlight2.fnGet_rgb(item.Value, ERGB.R.ToInt32()),
                    G = DeviceData.parameterNvr[CurModel].set.tlight2.fnGet_rgb(item.Value, ERGB.G.ToInt32()),
                    B = DeviceData.parameterNvr[CurModel].set.tlight2.fnGet_rgb(item.Value, ERGB.B.ToInt32()),
                    LightType = EnumExtender.Parse<LightType>(item.Name)
                };
                colorList.Add(color);
            }
            return colorList;
        }
        public override JsonResult TrackBarColorChanged(List<ColorInfo> colors)
        {
            try
            {
                // Comparing JSON serializations skips the push when every colour already matches.
                // Since the whole list is compared, any difference rewrites all supplied entries.
                if (ConvertExtender.JsonSerialize(colors) != ConvertExtender.JsonSerialize(GetColorList()))
                {
                    foreach (var color in colors)
                    {
                        // Each colour is written to the slot given by its LightValue. R, G and B
                        // are narrowed to bytes.
                        DeviceData.parameterNvr[CurModel].set.tlight2.fnSet_rgb(color.LightValue, ERGB.R.ToInt32(), ConvertExtender.ToByte(color.R));
                        DeviceData.parameterNvr[CurModel].set.tlight2.fnSet_rgb(color.LightValue, ERGB.G.ToInt32(), ConvertExtender.ToByte(color.G));
                        DeviceData.parameterNvr[CurModel].set.tlight2.fnSet_rgb(color.LightValue, ERGB.B.ToInt32(), ConvertExtender.ToByte(color.B));
                    }
                    JsonResult result = ParameterNvrToDeviceTemp();
                    if (result.err_code == 9)
                    {
                        return result;
                    }
                }
                return GetLightData();
            }
            catch (Exception ex)
            {
                // Any exception returns the current light data with err_code 9 and the exception
                // text, instead of throwing to the caller.
                JsonResult json = GetLightData();
                json.err_code = 9;
                json.err_msg = ex.ToString();
                return json;
            }
        }
        public override JsonResult LightSpeedChanged(int iValue)
        {
            // The speed is written and pushed only when it differs from the stored value.
            if (iValue != DeviceData.parameterNvr[CurModel].set.tlight.fnGet_speed())
            {
                DeviceData.parameterNvr[CurModel].set.tlight.fnSet_speed(iValue);
                JsonResult result = ParameterNvrToDeviceTemp();
                if (result.err_code == 9)
                {
                    return result;
                }
            }
            return GetLightData();
        }

        public override JsonResult BrightnessChanged(int iValue)
        {
            // The brightness is handled like speed: no change means no push.
            if (iValue != DeviceData.parameterNvr[CurModel].set.tlight.fnGet_brightness())
            {
                DeviceData.parameterNvr[CurModel].set.tlight.fnSet_brightness(iValue);
                JsonResult result = ParameterNvrToDeviceTemp();
                if (result.err_code == 9)
                {
                    return result;
                }
            }
            return GetLightData();
        }

        public override JsonResult LedChanged(string ledEffect)
        {
            //LED关闭//LED长亮
            LedEffect led = EnumExtender.Parse<LedEffect>(ledEffect);
            LedEffect cur_led = DeviceData.parameterNvr[CurModel].set.tlight.fnGet_rgbMode() == true ? LedEffect.RGB模式 : LedEffect.关闭模式;
            // A requested effect equal to the current rgbMode state sends nothing.
            if (led != cur_led)
            {
                switch (led)
                {
                    case LedEffect.RGB模式:
                        DeviceData.parameterNvr[CurModel].set.tlight.fnSet_rgbMode(true);
                        break;
                    case LedEffect.关闭模式:
                        DeviceData.parameterNvr[CurModel].set.tlight.fnSet_rgbMode(false);
                        break;
                    // A value that is neither listed effect leaves rgbMode as it is, but the push
                    // below still runs.
                    default:
                        break;
                }
                JsonResult result = ParameterNvrToDeviceTemp();
                if (result.err_code == 9)
                {
                    return result;
                }
            }
            return GetLightData();
        }

        /// <summary>
        /// Only SetupData.LightType changes here. The NVR block is pushed unchanged, and
        /// GetLightData then reports the new type.
        /// </summary>
        public override JsonResult LightTypeChanged(string lightType)
        {
            LightType Type = EnumExtender.Parse<LightType>(lightType);
            if (Type != this.SetupData.LightType)
            {
                this.SetupData.LightType = Type;
                JsonResult result = ParameterNvrToDeviceTemp();
                if (result.err_code == 9)
                {
                    return result;
                }
            }
            return GetLightData();
        }
        #endregion
        #region IEqument 成员
        /// <summary>
        /// Explicit IEqument implementations send interface calls straight to the base class, with
        /// no mouse-specific behaviour added.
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

        /// <summary>
        /// The parameterless interface push goes to the base overload, not to the
        /// JsonResult-returning ParameterToDevice(DeviceData) used by the setters above.
        /// </summary>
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
        #endregion IEqument 成员

    }
}
