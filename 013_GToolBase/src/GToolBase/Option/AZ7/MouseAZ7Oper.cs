/*
 * Exposes one mouse's settings (button assignments, macros, hot keys, DPI slots, polling rate and
 * lighting) as JsonResult calls over a single shared DeviceData image. Most setters follow the
 * same pattern: change a field in DeviceData, push it to the device, then return a fresh view of
 * the affected section. Button and sensitivity changes are sent with ParameterToDevice. Lighting
 * changes are sent with ParameterNvrToDeviceTemp. Button calls pass UI key ids through GetKeyid so
 * that left-hand mode swaps the mirrored keys both on the way in and on the way out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using DraraNo.GTool.Dev;
using DraraNo.GTool.Main.KeyBoard;

using GtoolBase.DevUSBEvent;
using GtoolBase.GTool.Dev;
using GTool.Core.Option;
using GTool.Core;

using GToolBase.Entity;
using GToolBase.Entity.JsionEntity;
using GToolBase.Entity.Common.Light;
using GToolBase.Option.Maco;
using GToolBase.Option.JALBERIO.FWUpdate.M08Flash;
using GToolBase.Option.Common.Profile;
using GToolBase.Option.JALBERIO.FWUpdate;
using Zenas.ClassLib;


namespace GToolBase.Option.AZ7
{
    /// <summary>
    /// One instance is reached through the static Equipment property, and every call reads and
    /// mutates the inherited DeviceData and SetupData of that instance.
    /// </summary>
    public class MouseAZ7Oper : CDevice10AZ7, IEqument, IHedSet, IDTS, IDisPlay
    {
        /// <summary>
        /// Created on the first UpdateFirmware call and reused for later ones.
        /// </summary>
        private JalberioFWUpdaterBase _fwUpdater;
        private static MouseAZ7Oper _Equipment { get; set; }

        /// <summary>
        /// Creates the instance on first access and returns that same object on every later access.
        /// </summary>
        public static MouseAZ7Oper Equipment
        {
            get
            {
                if (_Equipment == null)
                {
                    _Equipment = new MouseAZ7Oper();
                }
                return MouseAZ7Oper._Equipment;
            }
        }

        /// <summary>
        /// Returns the smart-key time stored in the NVR settings, which KeyMacroSet writes.
        /// </summary>
        public override JsonResult GetSmartKeyTime()
        {
            return new JsonResult()
            {
                Tag = DeviceData.parameterNvr.set.smartKeyTime,
            };
        }

        /// <summary>
        /// Any exception from creating the updater or from DoUpdate is logged and reported as Tag
        /// false instead of being thrown; a normal return reports Tag true.
        /// </summary>
        public override JsonResult UpdateFirmware(string filePath)
        {
            try
            {
                if (_fwUpdater == null)
                {
                    _fwUpdater = new GToolBase.Option.JALBERIO.FWUpdate.M08Flash.M80Updater(this);
                }
                _fwUpdater.DoUpdate(filePath);
                return new JsonResult()
                {
                    Tag = true,
                };
            }
            catch (Exception ex)
            {
                ILoggerLib.CILogger.Logger?.LogError(LOG_TAG, ex.Message);
                return new JsonResult()
                {
                    Tag = false,
                };
            }
        }

        /// <summary>
        /// Maps between UI key ids and device button indexes. In left-hand mode it swaps 0 with 1,
        /// 3 with 6 and 4 with 7; for example, 3 becomes 6 and 6 becomes 3. Every other id,
        /// negative ones included, is returned unchanged. Because each swap is its own inverse, the
        /// same method converts in both directions.
        /// </summary>
        public int GetKeyid(int key_id)
        {
            if (DeviceData.parameterNvr.set.leftHandMode.Parse<LeftHandMode>() == LeftHandMode.LeftHand)
            {
                switch (key_id)
                {
                    case 0: return 1;
                    case 1: return 0;

                    case 3: return 6;
                    case 6: return 3;

                    case 4: return 7;
                    case 7: return 4;
                }
            }
            return key_id;
        }

        /// <summary>
        /// Builds one ButtonInfo per EnumMouseIndex value, reading each assignment by device index
        /// and then relabelling it with the left-hand-adjusted id and name.
        /// </summary>
        public override JsonResult GetBottonList()
        {
            var list = new List<ButtonInfo>();
            ButtonInfo buttonInfo;
            foreach (var key in EnumExtender.GetDatas(typeof(CDevice10AZ7Info.EnumMouseIndex)))
            {
                buttonInfo = new ButtonInfo()
                {
                    key_id = key.Value,
                };
                // The raw enum value indexes the device button table here, before any left-hand
                // remapping.
                var item = DeviceData.parameter.button[buttonInfo.key_id];
                // A button with no stored macro data falls back to the DefaultButton table, and
                // its display name becomes the macro type name.
                if (item.item.data != null)
                {
                    string name = string.Empty;
                    buttonInfo.child_menu = MacroRecordOper.GetMacroType(item.item, out name);
                    // For LMO macros the stored name is looked up as a macro file, and only its
                    // file name without extension is shown.
                    if (buttonInfo.child_menu == MacroType.LMO)
                    {
                        MacroList macroList = MacroOper.GetMacoName(Facturer_E.AZ7, name).JsonDeserialize<MacroList>();
                        buttonInfo.macro_name = macroList.macro_name.GetFileName().GetFileNameWithoutExtension();
                    }
                    else
                    {
                        buttonInfo.macro_name = name;
                    }
                }
                else
                {
                    string name = string.Empty;
                    buttonInfo.child_menu = MacroRecordOper.GetMacroType(CDevice10AZ7Info.DefaultButton[buttonInfo.key_id], out name);
                    buttonInfo.macro_name = buttonInfo.child_menu.ToString();
                }
                int repeatCount;
                // Repeat settings are read from the stored item even when the default-button
                // branch was taken.
                buttonInfo.RepeatType = MacroRecordOper.GetRepeat(item.item, out repeatCount);
                buttonInfo.RepeatCount = repeatCount;
                // Remapping after the read means that in left-hand mode, device button 1's
                // assignment is reported under key 0 and named after key 0.
                buttonInfo.key_id = GetKeyid(buttonInfo.key_id);
                buttonInfo.key_name = buttonInfo.key_id.Parse<CDevice10AZ7Info.EnumMouseIndex>().ToString();
                list.Add(buttonInfo);
            }
            // Sorting by the remapped id keeps the list in key order after left-hand swaps.
            var buttonListInfo = new ButtonListInfo()
            {
                ButtonList = list.OrderBy(x => x.key_id).ToList(),
            };
            buttonListInfo.LeftHandMode = DeviceData.parameterNvr.set.leftHandMode.Parse<LeftHandMode>();
            return new JsonResult()
            {
                Tag = buttonListInfo,
            };
        }

        /// <summary>
        /// Stores the mode as a byte and pushes the whole parameter set. On success it returns the
        /// button list, which already reflects the new key swapping.
        /// </summary>
        public override JsonResult LeftHandModeChange(string model)
        {
            var left = model.Parse<LeftHandMode>();
            DeviceData.parameterNvr.set.leftHandMode = left.ToByte();
            var json = ParameterToDevice(DeviceData);
            // A positive err_code from the push is returned as is, and the button list is not
            // rebuilt.
            if (json.err_code > 0)
            {
                return json;
            }
            else
            {
                return GetBottonList();
            }
        }

        /// <summary>
        /// Only a macro type other than None and NoAssigned is applied. Anything else returns
        /// err_code 9 without touching DeviceData. The UI key id is converted to a device index
        /// before writing.
        /// </summary>
        public override JsonResult KeyMacroSet(int key_id, string key_name, string child_menu, int smartKeyTime = 20)
        {
            var macroType = child_menu.Parse<MacroType>();
            if (!macroType.Belongs(MacroType.None, MacroType.NoAssigned))
            {
                DeviceData = KeyMacroSet(DeviceData, GetKeyid(key_id), macroType, smartKeyTime);
                var json = ParameterToDevice(DeviceData);
                if (json.err_code > 0)
                {
                    return json;
                }
                else
                {
                    return GetBottonList();
                }
            }
            return new JsonResult()
            {
                err_code = 9,
                err_msg = "不是默认宏菜单",
            };
        }

        /// <summary>
        /// Replaces the button's item with the default macro for the type and then recomputes that
        /// button's checksum. The length passed is the marshalled size of the button entry minus
        /// two. The checksum must be recomputed after the item changes, because it covers the new
        /// contents.
        /// </summary>
        private CDevice10AZ7Info.DeviceAZ7_T KeyMacroSet(CDevice10AZ7Info.DeviceAZ7_T device, int key_id, MacroType macroType, int smartKeyTime = 20)
        {
            device.parameter.button[key_id].item = MacroRecordOper.GetDefaultMacro(macroType);
            // The smart-key time is shared by all buttons, so assigning any other type resets it
            // to 20.
            if (macroType == MacroType.SmartKey)
            {
                device.parameterNvr.set.smartKeyTime = smartKeyTime.ToByte();
            }
            else
            {
                device.parameterNvr.set.smartKeyTime = 20;
            }
            device.parameter.button[key_id].checksum = CDevice10AZ7Info.CalcChecksum(device.parameter.button[key_id], Marshal.SizeOf(device.parameter.button[key_id].GetType()) - 2);
            return device;
        }

        /// <summary>
        /// Loads the named macro for this device family. A lookup error is returned unchanged.
        /// Otherwise the macro is converted into a button item, the checksum is recomputed and the
        /// parameters are pushed.
        /// </summary>
        public override JsonResult MacroSumbit(int key_id, string key_name, string macro_name, string repeatType, int repeatCount = 1)
        {
            var json = MacroOper.GetMacro(Facturer_E.AZ7.ToString(), macro_name);
            if (json.err_code==0)
            {
                key_id = GetKeyid(key_id);
                // GetKeyid passes negative ids through unchanged, so a negative key id reaches
                // this check and gets err_code 9.
                if (key_id < 0)
                {
                    return new JsonResult()
                    {
                        err_code = 9,
                        err_msg = "不是可设置的键",
                    };
                }
                MacroList list = (MacroList)json.Tag;
                // The recorded item is cloned into the keyboard TMain_ParameterItem type that the
                // button table stores.
                DeviceData.parameter.button[key_id].item = MacroRecordOper.MacroRecord(list, repeatType.Parse<RepeatType>(), repeatCount).ToCloning<CMainDefine.TMain_ParameterItem>();
                DeviceData.parameter.button[key_id].checksum = CDevice10AZ7Info.CalcChecksum(DeviceData.parameter.button[key_id], Marshal.SizeOf(DeviceData.parameter.button[key_id].GetType()) - 2);
                json = ParameterToDevice(DeviceData);
                if (json.err_code > 0)
                {
                    return json;
                }
                else
                {
                    return GetBottonList();
                }
            }
            else
            {
                return json;
            }
        }

        private readonly HotKeyOper HotKey = new HotKeyOper();

        /// <summary>
        /// Decodes the hot key currently assigned to the button at the left-hand-adjusted index.
        /// </summary>
        public override JsonResult GetHotKeyList(int key_id)
        {
            key_id = GetKeyid(key_id);
            var json = HotKeyOper.GetHotKey(DeviceData.parameter.button[key_id.ToByte()].item);
            return new JsonResult()
            {
                Tag= json,
            };
        }

        /// <summary>
        /// A hotKeys string that deserializes to null is treated as an empty HotKeyInfo. The
        /// encoded item replaces the button's assignment, and the checksum is recomputed before the
        /// push, as in MacroSumbit.
        /// </summary>
        public override JsonResult HotKeySumbit(int key_id, string key_name, string hotKeys)
        {
            key_id = GetKeyid(key_id);
            HotKeyInfo hotKey = hotKeys.JsonDeserialize<HotKeyInfo>() ?? new HotKeyInfo();
            DeviceData.parameter.button[key_id.ToByte()].item = HotKeyOper.SetHotKey(hotKey).ToCloning<DraraNo.GTool.Main.KeyBoard.CMainDefine.TMain_ParameterItem> ();
            DeviceData.parameter.button[key_id].checksum = CDevice10AZ7Info.CalcChecksum(DeviceData.parameter.button[key_id], Marshal.SizeOf(DeviceData.parameter.button[key_id].GetType()) - 2);
            var json = ParameterToDevice(DeviceData);
            if (json.err_code > 0)
            {
                return json;
            }
            else
            {
                return GetBottonList();
            }
        }

        /// <summary>
        /// Builds a new snapshot on each access. It combines DPI slots and polling rate from the
        /// device NVR settings with double-click, pointer and scroll values from SetupData. The
        /// allowed ranges are fixed: double click 200–900, point speed 1–20, scroll speed 0–10.
        /// </summary>
        public SensitiveInfo Sensitive
        {
            get
            {
                return new SensitiveInfo()
                {
                    DPIList = DPIList(),
                    PollingType = DeviceData.parameterNvr.set.reportRateTime.Parse<PollingType>(),
                    DoubleClick = SetupData.DoubleClick.ToInt32(),
                    MaxDoubleClick = 900,
                    MinDoubleClick = 200,
                    PointEnhance = this.SetupData.PointEnhance,
                    PointSpeed = SetupData.PointSpeed,
                    MaxPointSpeed = 20,
                    MinPointSpeed = 1,
                    ScrollOnePage = SetupData.ScrollOnePage,
                    ScrollSpeed = SetupData.ScrollSpeed.ToInt32(),
                    MaxScrollSpeed = 10,
                    MinScrollSpeed = 0,
                };
            }
        }

        public override JsonResult GetSensitiveData()
        {
            return new JsonResult()
            {
                Tag = Sensitive,
            };
        }


        /// <summary>
        /// Produces one entry per DPIType value. Each entry reads the dpi slot indexed by that
        /// value and is marked checked when mouseCpi equals that value. Every slot shares the
        /// 200–5000 range with steps of 100.
        /// </summary>
        private List<DPIInfo> DPIList()
        {
            List<DPIInfo> dpiList = new List<DPIInfo>();
            foreach (var item in EnumExtender.GetDatas(typeof(DPIType)))
            {
                dpiList.Add(
                new DPIInfo()
                {
                    DPIType = item.Name.Parse<DPIType>(),
                    DpiValue = DeviceData.parameterNvr.set.dpi[item.Value.ToInt32()].fnGetLevel(),
                    MaxDpiValue = 5000,
                    MinDpiValue = 200,
                    DpiStep = 100,
                    isChecked = DeviceData.parameterNvr.set.mouseCpi == item.Value.ToInt32(),
                    isEnable = DeviceData.parameterNvr.set.dpi[item.Value.ToInt32()].bool_enabled,
                    DpiColor = new ColorInfo(DeviceData.parameterNvr.set.dpi[item.Value.ToInt32()].rgb),
                });
            }
            return dpiList;
        }

        /// <summary>
        /// The slot index is the position of the matching DPIType in the list built by DPIList.
        /// Each use of Sensitive rebuilds that list.
        /// </summary>
        public override JsonResult DPIChange(string dPIType, int ivaule)
        {
            DPIType DPI = dPIType.Parse<DPIType>();
            int index = Sensitive.DPIList.FindIndex((x) => x.DPIType == DPI);
            // The level is rewritten, and the slot is force-enabled, only when the requested value
            // differs from the current one.
            if (ivaule != Sensitive.DPIList[index].DpiValue)
            {
                DeviceData.parameterNvr.set.dpi[index].bool_enabled = true;
                DeviceData.parameterNvr.set.dpi[index].fnSetLevel(ivaule);
            }
            // The active slot switches to this index even when its level was unchanged, so the
            // call also works as "select this DPI".
            DeviceData.parameterNvr.set.mouseCpi = index.ToByte();
            var json = ParameterToDevice(DeviceData);
            if (json.err_code > 0)
            {
                return json;
            }
            else
            {
                foreach (var item in DPIList())
                {
                    item.isChecked=false;
                }
                return GetSensitiveData();
            }
        }

        /// <summary>
        /// Writes the enabled flag only on a change, but pushes the parameters and returns the
        /// sensitivity view in every case.
        /// </summary>
        public override JsonResult DPIEnabled(string dPIType, bool is_enabled)
        {
            DPIType DPI = dPIType.Parse<DPIType>();
            int index = Sensitive.DPIList.FindIndex((x) => x.DPIType == DPI);
            if (is_enabled != Sensitive.DPIList[index].isEnable)
            {
                DeviceData.parameterNvr.set.dpi[index].bool_enabled = is_enabled;
            }
            var json = ParameterToDevice(DeviceData);
            if (json.err_code > 0)
            {
                return json;
            }
            else
            {
                return GetSensitiveData();
            }
        }

        /// <summary>
        /// Overwrites the slot's colour bytes in R, G, B order. ToByte is applied to each channel
        /// before the whole parameter set is pushed.
        /// </summary>
        public override JsonResult DPIColor(string dPIType, int r, int g, int b)
        {
            DPIType DPI = dPIType.Parse<DPIType>();
            int index = Sensitive.DPIList.FindIndex((x) => x.DPIType == DPI);
            DeviceData.parameterNvr.set.dpi[index].rgb[0] = r.ToByte();
            DeviceData.parameterNvr.set.dpi[index].rgb[1] = g.ToByte();
            DeviceData.parameterNvr.set.dpi[index].rgb[2] = b.ToByte();

            var json = ParameterToDevice(DeviceData);
            if (json.err_code > 0)
            {
                return json;
            }
            else
            {
                return GetSensitiveData();
            }
        }


        /// <summary>
        /// When the requested rate equals the stored one, nothing is written or pushed, and the
        /// current sensitivity view is returned.
        /// </summary>
        public override JsonResult PollingTypeChange(string pollingType)
        {
            var type = pollingType.Parse<PollingType>();
            if (type != DeviceData.parameterNvr.set.reportRateTime.Parse<PollingType>())
            {
                // The rate goes both into the device NVR byte and into SetupData.PollingType,
                // which keeps them in step.
                DeviceData.parameterNvr.set.reportRateTime = type.ToInt32().ToByte();
                SetupData.PollingType = type;
                var json = ParameterToDevice(DeviceData);
                if (json.err_code > 0)
                {
                    return json;
                }
            }
            return GetSensitiveData();
        }


        /// <summary>
        /// Snapshot of the lighting state. Mode, speed, brightness, on/off and direction come from
        /// the device light block, colours come from GetColorList, and the light type comes from
        /// SetupData.
        /// </summary>
        public LightBaseInfo LightData
        {
            get
            {
                return new LightBaseInfo()
                {
                    Effect = (int)DeviceData.parameterNvr.set.tlight.fnGet_mode(),
                    Effect_Mode_List = GetEffectModeList(),
                    Speed = (int)DeviceData.parameterNvr.set.tlight.fnGet_speed(),
                    Brightness = (int)DeviceData.parameterNvr.set.tlight.fnGet_brightness(),
                    LedEffect = DeviceData.parameterNvr.set.tlight.fnGet_rgbMode() ? LedEffect.Bright : LedEffect.BrightOff,
                    LightType = SetupData.LightType,
                    ColorList = GetColorList(),
                    Direction = DeviceData.parameterNvr.set.tlight.bool_direction,
                };
            }
        }

        /// <summary>
        /// Lists every AZ7_EFFECT with flags that tell the UI which controls to show. Main light
        /// and brightness are always shown. FullLight adds side light. BreathCycle and Blink add
        /// speed and side light. WaveColorVertical adds direction. Flags not set here keep their
        /// defaults.
        /// </summary>
        public List<EffectModeInfo> GetEffectModeList()
        {
            List<EffectModeInfo> effectModeInfos = new List<EffectModeInfo>();
            foreach (var item in EnumExtender.GetDatas(typeof(CDevice10AZ7Info.AZ7_EFFECT)))
            {
                var effectModeInfo = new EffectModeInfo
                {
                    Text = item.Text,
                    Name = item.Name,
                    Value = item.Value,
                    MainLightDisPlay = true,
                    BrightnessDisPlay = true,
                };
                switch (effectModeInfo.Name.Parse<CDevice10AZ7Info.AZ7_EFFECT>())
                {
                    case CDevice10AZ7Info.AZ7_EFFECT.LIGHT_EFFECT_FullLight:
                        effectModeInfo.SideLightDisPlay = true;
                        break;
                    case CDevice10AZ7Info.AZ7_EFFECT.LIGHT_EFFECT_BreathCycle:
                    case CDevice10AZ7Info.AZ7_EFFECT.LIGHT_EFFECT_Blink:
                        effectModeInfo.SpeedDisPlay = true;
                        effectModeInfo.SideLightDisPlay = true;
                        break;
                    case CDevice10AZ7Info.AZ7_EFFECT.LIGHT_EFFECT_modeWaveColorVertical:
                        effectModeInfo.DirectionDisPlay = true;
                        break;
                    default:
                        break;
                }
                effectModeInfos.Add(effectModeInfo);
            }
            return effectModeInfos;
        }

        /// <summary>
        /// 获取灯光信息
        /// </summary>
        public override JsonResult GetLightData()
        {
            return new JsonResult()
            {
                Tag = LightData,
            };
        }

        /// <summary>
        /// 更改灯效
        /// </summary>
        public override JsonResult EffectChanged(int iValue)
        {
            // Unchanged modes skip the push. Otherwise the NVR block is sent, and only err_code 9
            // is returned instead of the refreshed light data.
            if (iValue != DeviceData.parameterNvr.set.tlight.fnGet_mode())
            {
                DeviceData.parameterNvr.set.tlight.fnSet_mode(iValue.ToByte());
                var json = ParameterNvrToDeviceTemp();
                if (json.err_code == 9)
                {
                    return json;
                }
            }
            return GetLightData();
        }

        /// <summary>
        /// Reads one colour per LightType value from tlight2, using the enum value as the channel
        /// group and ERGB for the component.
        /// </summary>
        private List<ColorInfo> GetColorList()
        {
            List<ColorInfo> colorInfos = new List<ColorInfo>();
            foreach (var item in EnumExtender.GetDatas(typeof(LightType)))
            {
                colorInfos.Add(
                    new ColorInfo()
                    {
                        R = (int)DeviceData.parameterNvr.set.tlight2.fnGet_rgb(item.Value, (int)ERGB.R),
                        G = (int)DeviceData.parameterNvr.set.tlight2.fnGet_rgb(item.Value, (int)ERGB.G),
                        B = (int)DeviceData.parameterNvr.set.tlight2.fnGet_rgb(item.Value, (int)ERGB.B),
                        LightType = item.Name.Parse<LightType>()
                    }
                    );
            }

            return colorInfos;
        }

        public override JsonResult TrackBarColorChanged(List<ColorInfo> colors)
        {
            // Changes are detected by comparing the JSON of the incoming list with the JSON of the
            // stored colours. Nothing is written or pushed when they match.
            if (colors.JsonSerialize() != GetColorList().JsonSerialize() )
            {
                foreach (var item in colors)
                {
                    switch (DeviceData.parameterNvr.set.tlight.fnGet_mode().Parse<CDevice10AZ7Info.AZ7_EFFECT>())
                    {
                        case CDevice10AZ7Info.AZ7_EFFECT.LIGHT_EFFECT_modeWaveColorVertical:
                            DeviceData.parameterNvr.set.tlight2.fnSet_rgb(item.LightValue, (int)ERGB.R, item.R.ToByte());
                            DeviceData.parameterNvr.set.tlight2.fnSet_rgb(item.LightValue, (int)ERGB.G, item.G.ToByte());
                            DeviceData.parameterNvr.set.tlight2.fnSet_rgb(item.LightValue, (int)ERGB.B, item.B.ToByte());
                            break;
                        // In DPI mode each incoming colour is written into the currently active
                        // DPI slot, so with several entries the last one in the list remains.
                        case CDevice10AZ7Info.AZ7_EFFECT.LIGHT_EFFECT_DPI:
                            int iLevel = DeviceData.parameterNvr.set.mouseCpi;
                            DeviceData.parameterNvr.set.dpi[iLevel].rgb[0] = item.R.ToByte();
                            DeviceData.parameterNvr.set.dpi[iLevel].rgb[1] = item.G.ToByte();
                            DeviceData.parameterNvr.set.dpi[iLevel].rgb[2] = item.B.ToByte();
                            break;
                        default:
                            // In all other modes each colour is stored in tlight2 under the
                            // entry's LightValue.
                            DeviceData.parameterNvr.set.tlight2.fnSet_rgb(item.LightValue, (int)ERGB.R, item.R.ToByte());
                            DeviceData.parameterNvr.set.tlight2.fnSet_rgb(item.LightValue, (int)ERGB.G, item.G.ToByte());
                            DeviceData.parameterNvr.set.tlight2.fnSet_rgb(item.LightValue, (int)ERGB.B, item.B.ToByte());
                            break;
                    }
                }
                var json = ParameterNvrToDeviceTemp();
                if (json.err_code == 9)
                {
                    return json;
                }
            }
            return GetLightData();
        }

        /// <summary>
        /// Returns the colour of the DPI slot selected by mouseCpi, the same slot that
        /// TrackBarColorChanged writes in DPI mode.
        /// </summary>
        public override JsonResult GetDPIColor()
        {
            int iLevel = DeviceData.parameterNvr.set.mouseCpi;
            return new JsonResult() { Tag = new ColorInfo(DeviceData.parameterNvr.set.dpi[iLevel].rgb) };
        }

        /// <summary>
        /// Follows the same pattern as EffectChanged: write only on change, return only err_code 9
        /// early, otherwise return GetLightData.
        /// </summary>
        public override JsonResult LightSpeedChanged(int iValue)
        {
            if (iValue != DeviceData.parameterNvr.set.tlight.fnGet_speed())
            {
                DeviceData.parameterNvr.set.tlight.fnSet_speed(iValue);
                var json = ParameterNvrToDeviceTemp();
                if (json.err_code == 9)
                {
                    return json;
                }
            }
            return GetLightData();
        }

        /// <summary>
        /// Brightness uses the same write-on-change pattern as speed.
        /// </summary>
        public override JsonResult BrightnessChanged(int iValue)
        {
            if (iValue != DeviceData.parameterNvr.set.tlight.fnGet_brightness())
            {
                DeviceData.parameterNvr.set.tlight.fnSet_brightness(iValue);
                var json = ParameterNvrToDeviceTemp();
                if (json.err_code == 9)
                {
                    return json;
                }
            }
            return GetLightData();
        }

        /// <summary>
        /// The device keeps a single boolean, so Bright maps to true and BrightOff to false. Any
        /// other parsed value leaves the flag alone but still causes a push when it differs from
        /// the current state.
        /// </summary>
        public override JsonResult LedChanged(string ledEffect)
        {
            var effect = ledEffect.Parse<LedEffect>();
            var _effect = DeviceData.parameterNvr.set.tlight.fnGet_rgbMode() ? LedEffect.Bright : LedEffect.BrightOff;
            if (effect != _effect)
            {
                switch (effect)
                {
                    case LedEffect.Bright:
                        DeviceData.parameterNvr.set.tlight.fnSet_rgbMode(true);
                        break;
                    case LedEffect.BrightOff:
                        DeviceData.parameterNvr.set.tlight.fnSet_rgbMode(false);
                        break;
                    default:
                        break;
                }
                var json = ParameterNvrToDeviceTemp();
                if (json.err_code == 9)
                {
                    return json;
                }
            }
            return GetLightData();
        }

        /// <summary>
        /// Light type is held only in SetupData, yet a change still sends the NVR block to the
        /// device.
        /// </summary>
        public override JsonResult LightTypeChanged(string lightType)
        {
            var type = lightType.Parse<LightType>();
            if (type != SetupData.LightType)
            {
                SetupData.LightType = type;
                var json = ParameterNvrToDeviceTemp();
                if (json.err_code == 9)
                {
                    return json;
                }
            }
            return GetLightData();
        }

        /// <summary>
        /// Reads the direction flag straight from the device light block, the same value LightData
        /// reports.
        /// </summary>
        public bool Direction { get { return DeviceData.parameterNvr.set.tlight.bool_direction; } }
        /// <summary>
        /// Writes the new direction only when it differs and pushes the NVR block. Only err_code 9
        /// is returned early.
        /// </summary>
        public override JsonResult DirectionChanged(bool wise)
        {
            if (wise != DeviceData.parameterNvr.set.tlight.bool_direction)
            {
                DeviceData.parameterNvr.set.tlight.bool_direction = wise;
                var json = ParameterNvrToDeviceTemp();
                if (json.err_code == 9)
                {
                    return json;
                }
            }
            return GetLightData();
        }
    }
}
