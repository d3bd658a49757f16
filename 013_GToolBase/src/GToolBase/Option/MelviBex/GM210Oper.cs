/*
 * Exposes one mouse model's button, macro, hot-key, lighting, DPI and polling settings to the tool
 * as JsonResult objects, and writes changes back to the device. Each change method updates the
 * shared DeviceData or SetupData state, pushes it to the device through ParameterToDevice or a
 * related call, and then returns a fresh read such as GetBottonList or GetSensitiveData, so the
 * caller sees the state after the write. Button ids from the caller first go through
 * GetMelviBexMouseButton to become slot indexes in buttonValues. MelviBexUtils turns macros and
 * hot keys into the byte lists and ButtonValue entries stored in that data.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CToolClassLib;
using Gtool.Entity;
using GToolBase.Entity;
using GToolBase.Entity.Common.Light;
using GToolBase.Entity.JsionEntity;
using GToolBase.Entity.MelviBex;
using GToolBase.Entity.Common.Profile;

using GTool.Core;
using GTool.Core.Option;

using GtoolBase.DevUSBEvent;
using GtoolBase.GTool.Dev;

using ILoggerLib;

using IxleRel;
using IxleRel.Data;
using IxleRel.Data.Constraints;
using IxleRel.Data.Entities;

using Evrenor.ClassLib;


using DPIType = GToolBase.Entity.DPIType;
using IEqument = GToolBase.Option.Common.Profile.IEqument;
using KeyUsagePageIDs = Gtool.Entity.Constraints.KeyUsagePageIDs;



namespace GToolBase.Option.MelviBex
{
    /// <summary>
    /// Builds on CDeviceGM210 for device access and also implements IEqument by forwarding each of
    /// its members to the inherited method of the same name.
    /// </summary>
    public class GM210Oper : CDeviceGM210, IEqument, IHedSet, IDTS, IDisPlay
    {
        /// <summary>
        /// Backing store for Equipment. It stays null until the first read of Equipment.
        /// </summary>
        static GM210Oper _Equipment { get; set; }
        public static GM210Oper Equipment
        {
            get
            {
                // The instance is created lazily on first access with Device_E.SPEAKER_CHESPIN,
                // and the same object is returned on every later access.
                if (_Equipment is null)
                {
                    _Equipment = new GM210Oper(Device_E.SPEAKER_CHESPIN);
                }
                return _Equipment;
            }
        }
        public GM210Oper(Device_E device) : base(device)
        {
        }
        public override JsonResult GetBottonList()
        {
            List<ButtonInfo> buttonInfos = new List<ButtonInfo>();
            // Produces one ButtonInfo for each entry of the GM210Button enum, reading the stored
            // value from the matching buttonValues slot.
            foreach (var x in EnumExtender.GetDatas(typeof(GM210Button)))
            {
                try
                {
                    int key_Index = (int)GetMelviBexMouseButton(x.Value);
                    ButtonInfo buttonInfo = new ButtonInfo()
                    {
                        key_id = x.Value,
                        key_name = x.Name
                    };
                    // An out-of-range slot throws here, and the catch below logs it and skips only
                    // this button, so the returned list can be shorter than the enum.
                    ButtonValue buttonValue = DeviceData.ButtonInfo.buttonValues[key_Index];
                    //根据实际设置值获取宏
                    buttonInfo.child_menu = buttonValue.buttonValueType;
                    if (MacroType.宏 == buttonInfo.child_menu)
                    {
                        try
                        {
                            // For a macro button the name is taken from the macroDatas entry at
                            // the button's MacroIndex. If that lookup throws, macro_name is left
                            // null rather than dropping the button.
                            buttonInfo.macro_name = DeviceData.ButtonInfo.macroDatas[buttonValue.MacroIndex].MacroName;
                        }
                        catch (Exception)
                        {
                            buttonInfo.macro_name = null;
                        }

                    }
                    else
                    {
                        // Any non-macro type reports its own enum member name as macro_name.
                        buttonInfo.macro_name = Enum.GetName(buttonInfo.child_menu.GetType(), buttonInfo.child_menu);
                    }
                    buttonInfo.RepeatType = RepeatType.不重复;

                    // RepeatCount is copied only when MacroIndex points inside macroDatas.
                    // Otherwise it keeps the ButtonInfo default.
                    if(buttonValue.MacroIndex< DeviceData.ButtonInfo.macroDatas.Count)
                    {
                        buttonInfo.RepeatCount = DeviceData.ButtonInfo.macroDatas[buttonValue.MacroIndex].RepeatCount;
                    }
                    buttonInfos.Add(buttonInfo);

                }
                catch (Exception e)
                {
                    CILogger.Logger?.LogError(CUSBDevice.LOG_TAG, e.Message);
                }

            }

            ButtonListInfo buttonInfoList = new ButtonListInfo
            {
                ButtonList = buttonInfos
            };
            JsonResult result = new JsonResult
            {
                Tag = buttonInfoList,
            };
            return result;
        }
        public MelviBexMouseButtonIndex GetMelviBexMouseButton(int keyId)
        {
            // Maps a caller-side key id to a slot index in buttonValues. Ids 0 to 6 each have
            // their own slot, and any other id, negative ones included, falls back to the same
            // slot as id 1.
            switch (keyId)
            {
                case 0:
                    return MelviBexMouseButtonIndex.鼠标左键;
                case 1:
                    return MelviBexMouseButtonIndex.鼠标右键;
                case 2:
                    return MelviBexMouseButtonIndex.切换DPI;
                case 3:
                    return MelviBexMouseButtonIndex.背键;
                case 4:
                    return MelviBexMouseButtonIndex.鼠标中键;
                case 5:
                    return MelviBexMouseButtonIndex.前进键;
                case 6:
                    return MelviBexMouseButtonIndex.滚轮下;
                default:
                    return MelviBexMouseButtonIndex.鼠标右键;
            }
        }
        /// <summary>
        /// Returns through address the position of the macro to bind. A macro already stored under
        /// the same name is reused with its MacroIndex. A new one is added only if it fits the size
        /// limit, and false means it did not fit or something threw, with address left at 0.
        /// </summary>
        public bool TrySetMacro(int key_id, string macroNname, MacroList macroList, out int address, int repeatCount = 1)
        {
            address = 0;
            try
            {
                ButtonSetting buttonSetting = DeviceData.ButtonInfo;
                // Matching is by exact name only, so a same-named macro with different content or
                // repeat count is reused unchanged.
                MacroData macroData = buttonSetting.macroDatas.Where(d => d.MacroName == macroNname).FirstOrDefault();
                if (macroData != null)
                {
                    address = macroData.MacroIndex;
                    return true;
                }
                else
                {
                    MacroData temp = new MacroData()
                    {
                        MacroName = macroNname,
                        Content = MelviBexUtils.ConvertMacroListToBytes(macroList, repeatCount),
                        RepeatCount = repeatCount
                    };
                    // This cleanup runs before the size check, so it has already taken effect when
                    // the method then returns false.
                    Utils.CleanMacroData(buttonSetting, key_id);
                    // The new macro needs its name block plus its encoded bytes. For example, a
                    // one-step keyboard macro encodes to 9 bytes, and it is rejected if the
                    // current used size plus MacroNameSize plus 9 exceeds MacroDataSize.
                    if (Utils.GetCurMacroDataSize(buttonSetting) + MacroConstraint.MacroNameSize + temp.Content.Count > MacroConstraint.MacroDataSize)
                    {
                        return false;
                    }
                    else
                    {
                        buttonSetting.macroDatas.Add(temp);
                        // Adding a macro can change stored positions, so the button values that
                        // refer to macros are recalculated before the new index is read back.
                        Utils.ReCalculateMacroButtonValue(buttonSetting);
                        address = buttonSetting.macroDatas.IndexOf(temp);
                        return true;
                    }
                }
            }
            catch (Exception)
            {

                return false;
            }
        }
        public JsonResult GetOutOfMacroSizeResult()
        {
            // Reuses the normal button list and only sets err_code to 10, so the caller gets both
            // the error and the unchanged buttons.
            JsonResult result = GetBottonList();
            result.err_code = 10;
            return result;
        }
        public override JsonResult MacroSumbit(int key_id, string key_name, string macro_name, string repeatType, int repeatCount = 1)
        {
            // If the named macro cannot be loaded (err_code not 0), nothing is changed and the
            // current button list is returned.
            JsonResult macroJson = MacroOper.GetMacro(Facturer_E.MelviBex.ToString(), macro_name);
            if (macroJson.err_code == 0)
            {
                MacroList macroList = (MacroList)macroJson.Tag;
                int key_Index = (int)GetMelviBexMouseButton(key_id);
                // The mapped slot index, not the raw key_id, is what TrySetMacro receives.
                if (TrySetMacro(key_Index, macro_name, macroList, out int address, repeatCount))
                {
                    // The button slot is only rebound after the macro is stored, using the address
                    // from TrySetMacro.
                    DeviceData.ButtonInfo.buttonValues[key_Index] = Utils.GenerateMacroButtonValue(address, DeviceData.ButtonInfo.macroDatas);
                    //先写进临时Nvr
                    JsonResult result = ParameterToDevice(DeviceData);
                    // Device write errors are returned as they are, and the updated DeviceData
                    // stays in memory.
                    if (result.err_code > 0)
                    {
                        return result;
                    }
                    return GetBottonList();
                }
                else
                {
                    return GetOutOfMacroSizeResult();
                }
            }
            return GetBottonList();
        }
        public override JsonResult KeyMacroSet(int key_id, string key_name, string child_menu, int smartKeyTime = 20)
        {
            MacroType macroType = child_menu.Parse<MacroType>();
            // Macro and hot-key types are rejected here because MacroSumbit and HotKeySumbit build
            // their button values from macro or hot-key data, which this path does not have.
            if (macroType.Belongs(MacroType.宏, MacroType.组合键))
            {
                //不是默认宏菜单
                return new JsonResult()
                {
                    err_code = 9,
                    err_msg = "不是默认宏菜单"
                };
            }
            int key_Index = (int)GetMelviBexMouseButton(key_id);
            // The button value comes from the fixed table in MelviBexUtils.GetButtonValue for the
            // parsed type.
            DeviceData.ButtonInfo.buttonValues[key_Index] = macroType.GetButtonValue();
            //先写进临时Nvr
            JsonResult result = ParameterToDevice(DeviceData);
            if (result.err_code > 0)
            {
                return result;
            }
            return GetBottonList();
        }
        public override JsonResult GetHotKeyList(int key_id)
        {
            int key_Index = (int)GetMelviBexMouseButton(key_id);
            var buttonData = DeviceData.ButtonInfo.buttonValues[key_Index];
            // A slot that does not hold a hot-key value yields an empty HotKeyInfo rather than an
            // error.
            var hotKeyInfo = buttonData.GetHotKeyInfo();
            JsonResult result = new JsonResult
            {
                Tag = hotKeyInfo,
            };
            return result;
        }


        public override JsonResult HotKeySumbit(int key_id, string key_name, string hotKeys)
        {

            // Invalid or null JSON falls back to an empty HotKeyInfo, which stores a hot key with
            // no modifiers.
            HotKeyInfo hotKeyInfo = hotKeys.JsonDeserialize<HotKeyInfo>() ?? new HotKeyInfo();
            int key_Index = (int)GetMelviBexMouseButton(key_id);
            DeviceData.ButtonInfo.buttonValues[key_Index] = hotKeyInfo.GetHotKeyButtonData();
            //先写进临时Nvr
            JsonResult result = ParameterToDevice(DeviceData);
            if (result.err_code > 0)
            {
                return result;
            }
            return GetBottonList();
        }


        public override JsonResult GetLightData()
        {
            // SingleColorSupport and RandomSupport are fixed at false for this model, and only the
            // effect and speed come from device data.
            LightBaseInfo lightBaseInfo = new LightBaseInfo
            {
                Effect = DeviceData.LightInfo.LEDBreathMode.ToInt32(),
                Effect_Mode_List = GetEffectModeList(),
                Speed = DeviceData.LightInfo.BreathRate.ToInt32(),
                SingleColorSupport = false,
                RandomSupport = false
            };
            JsonResult result = new JsonResult
            {
                Tag = lightBaseInfo,
            };
            return result;


        }
        public List<EffectModeInfo> GetEffectModeList()
        {
            var effectModeInfos = new List<EffectModeInfo>();
            var datas = EnumExtender.GetDatas(typeof(IxleRel.Data.Constraints.Mouse_EFFECT));
            foreach (var v in datas)
            {
                // Every effect shows the main light and speed controls, and hides brightness,
                // direction and colour controls.
                var data = new EffectModeInfo
                {
                    Text = v.Text,
                    Name = v.Name,
                    Value = v.Value,
                    MainLightDisPlay = true,
                    BrightnessDisPlay = false,
                    DirectionDisPlay = false,
                    SpeedDisPlay = true,
                    TrackBarColorDisPlay = false
                };
                effectModeInfos.Add(data);
            }
            return effectModeInfos;
        }
        public override JsonResult EffectChanged(int val)
        {
            // The LED is only written when the effect actually changes, and this path sends
            // LightInfo through _controller.SetLed rather than the full parameter write.
            if (val != (int)DeviceData.LightInfo.LEDBreathMode)
            {
                DeviceData.LightInfo.LEDBreathMode = (uint)val;
                _controller.SetLed(DeviceData.LightInfo);
            }
            return GetLightData();
        }
        //灯光速度
        public override JsonResult LightSpeedChanged(int iValue)
        {
            if (iValue != (int)DeviceData.LightInfo.BreathRate)
            {
                DeviceData.LightInfo.BreathRate = (uint)iValue;
                // Speed changes go through ParameterNvrToDeviceTemp, and only an err_code of 9
                // from it is returned to the caller.
                JsonResult result = ParameterNvrToDeviceTemp();
                if (result.err_code == 9)
                {
                    return result;
                }
            }
            return GetLightData();
        }


        public override JsonResult GetSensitiveData()
        {
            // The min and max limits here are fixed in code: double click 200 to 900, point speed
            // 1 to 20, scroll speed 0 to 10.
            SensitiveInfo sensitiveInfo = new SensitiveInfo
            {
                DPIList = GetDPIList(),
                PollingType = SetupData.PollingType,
                DoubleClick = SetupData.DoubleClick,
                MaxDoubleClick = 900,
                MinDoubleClick = 200,
                PointEnhance = SetupData.PointEnhance,
                PointSpeed = SetupData.PointSpeed,
                MaxPointSpeed = 20,
                MinPointSpeed = 1,
                ScrollOnePage = SetupData.ScrollOnePage,
                ScrollSpeed = SetupData.ScrollSpeed,
                MaxScrollSpeed = 10,
                MinScrollSpeed = 0
            };
            JsonResult result = new JsonResult
            {
                Tag = sensitiveInfo,
            };
            return result;

        }

        private List<DPIInfo> GetDPIList()
        {
            var datas = EnumExtender.GetDatas(typeof(DPIType));
            var DpiInfos = new List<DPIInfo>();
            // Each DPIType entry's Value indexes DPIValues and DPIColors. An entry whose index is
            // out of range, or whose name fails to parse, is skipped silently.
            foreach (var v in datas)
            {
                try
                {
                    var dpiInfo = new DPIInfo
                    {

                        DPIType = v.Name.Parse<DPIType>(),
                        DpiValue = DeviceData.DPIInfo.DPIValues[v.Value].ToInt32(),
                        MaxDpiValue = (int)DataAttributes.DPI_MAX,
                        MinDpiValue = (int)DataAttributes.DPI_MIN,
                        DpiStep = (int)DataAttributes.DPI_STEP,

                        isChecked = DeviceData.DPIInfo.CurDPI == v.Value,
                        isEnable = DeviceData.DPIInfo.CurDPI == v.Value,
                        DpiColor = new ColorInfo(DeviceData.DPIInfo.DPIColors[v.Value], LightType.常亮),
                    };
                    // The Xdpi entry is reported to the caller as D1plus.
                    if (dpiInfo.DPIType == DPIType.Xdpi)
                    {
                        dpiInfo.DPIType = DPIType.D1plus;
                    }
                    DpiInfos.Add(dpiInfo);
                }
                catch (Exception)
                {
                }
            }
            return DpiInfos;
        }

        public override JsonResult PollingTypeChange(string pollingType)
        {
            PollingType newPollingType = pollingType.Parse<PollingType>();
            // The device is written only when the polling type differs from the stored one.
            // Otherwise the current data is returned with no device call.
            if (newPollingType != SetupData.PollingType)
            {
                SetupData.PollingType = newPollingType;
                JsonResult result = ParameterToDevice(DeviceData);
                if (result.err_code > 0)
                {
                    return result;
                }
            }
            return GetSensitiveData();
        }


        public override JsonResult DPIChange(string dPIType, int ivaule)
        {
            DPIType DPI = dPIType.Parse<DPIType>();
            var dpiInfos = GetDPIList();
            // The slot index used below is the position in the list built by GetDPIList, found by
            // matching DPIType.
            int dpiIndex = dpiInfos.FindIndex(x => x.DPIType == DPI);
            // The stored value is rewritten only if it differs, but the chosen slot is always made
            // current and the full data is pushed either way.
            if (ivaule != dpiInfos[dpiIndex].DpiValue)
            {
                DeviceData.DPIInfo.DPIValues[dpiIndex] = IxleRel.Data.DeviceData.GetDPISetValue(dpiIndex, ivaule);
            }

            DeviceData.DPIInfo.CurDPI = (uint)dpiIndex;

            JsonResult result = ParameterToDevice(DeviceData);
            if (result.err_code > 0)
            {
                return result;
            }
            return GetSensitiveData();
        }


        /// <summary>
        /// The explicit IEqument members below each forward directly to the inherited method with
        /// the same name and arguments.
        /// </summary>
        Device_E IEqument.GetDevice()
        {
            return GetDevice();
        }

        object IEqument.ProfileData()
        {
            return ProfileData();
        }

        void IEqument.USBIni()
        {
            USBIni();
        }

        void IEqument.ParameterToDevice()
        {
            ParameterToDevice();
        }

        void IEqument.SethIDD_ATTRIBUTES_VersionNumber()
        {
            SethIDD_ATTRIBUTES_VersionNumber();
        }

        string IEqument.ProtileName()
        {
            return ProtileName();
        }

        int IEqument.GetCurDevInFile()
        {
            return GetCurDevInFile();
        }

        void IEqument.SoftProfileSave()
        {
            SoftProfileSave();
        }

        SoftProfileAssInfo IEqument.SoftProfileCancel()
        {
            return SoftProfileCancel();
        }

        JsonResult IEqument.GetProfileList()
        {
            return GetProfileList();
        }

        void IEqument.DiscoverFile(string file_name, string discover_name)
        {
            DiscoverFile(file_name, discover_name);
        }

        void IEqument.ProfileSave(bool reName)
        {
            ProfileSave(reName);
        }
    }
    /// <summary>
    /// Helpers that encode macros into the device byte form and convert between button values,
    /// macro types and hot-key settings.
    /// </summary>
    internal static class MelviBexUtils
    {
        public static byte GetMacroMouseData(ushort uUsagePageID, MacroAction macroAction)
        {
            // Each mouse button has a press code and a release code, and the press code is always
            // the release code plus 128 (0x80). Unlisted buttons give 0x00.
            switch ((MousePID)uUsagePageID)
            {
                case MousePID.鼠标左:
                    return (byte)(macroAction.IsDownAction() ? 161 : 33);
                case MousePID.鼠标中:
                    return (byte)(macroAction.IsDownAction() ? 164 : 36);
                case MousePID.鼠标右:
                    return (byte)(macroAction.IsDownAction() ? 162 : 34);
                case MousePID.鼠标侧键1:
                    return (byte)(macroAction.IsDownAction() ? 168 : 40);
                case MousePID.鼠标滚轮:
                    return (byte)(macroAction.IsDownAction() ? 176 : 48);
                default:
                    return 0x00;
            }
        }
        public static byte GetMacroKeyboardData(ushort uUsagePageID, MacroAction macroAction)
        {

            // Keyboard ids at or above 0xE0 use one code pair and all others use another. In both
            // pairs the press code is the release code with 0x80 added.
            if (uUsagePageID >= 0xE0)
            {
                return (byte)(macroAction.IsDownAction() ? 0x81 : 0x01);
            }
            else
            {
                return (byte)(macroAction.IsDownAction() ? 0x82 : 0x02);
            }


        }
        public static bool IsDownAction(this MacroAction macroAction)
        {
            return MacroAction.按下 == macroAction;
        }
        /// <summary>
        /// Encodes a macro as 0xFD and the repeat count, then one step per entry, then 0xFC, 0x00.
        /// For example, one keyboard step gives FD, count, FE, delay high, delay low, action, key
        /// code, FC, 00, which is 9 bytes.
        /// </summary>
        public static List<byte> ConvertMacroListToBytes(MacroList macroList, int repeatCount = 1)
        {
            List<Byte> content = new List<byte>
            {
                0xFD, repeatCount.ToByte()
            };
            foreach (MacroInfo m in macroList.macros_list)
            {
                content.Add(0xFE);
                // Only the first two bytes of the delay are written, in reverse order. On a
                // little-endian machine a delay of 300 (0x012C) is written as 0x01, 0x2C.
                var delayTimeBytes = BitConverter.GetBytes(m.DelayTime);
                content.Add(delayTimeBytes[1]);
                content.Add(delayTimeBytes[0]);
                try
                {
                    // Keyboard steps add an action byte and a key code. Mouse steps add only the
                    // action byte. Other equipment adds nothing after the delay.
                    if (m.MacroEquipment == MacroEquipment.键盘)
                    {
                        content.Add(GetMacroKeyboardData(m.uUsagePageID, m.MacroAction));
                        content.Add(GetKeyCode(m.uUsagePageID));
                    }
                    else if (m.MacroEquipment == MacroEquipment.鼠标)
                    {
                        content.Add(GetMacroMouseData(m.uUsagePageID, m.MacroAction));
                    }
                }

                catch (Exception)
                {
                }

            }

            content.Add(0xFC);
            content.Add(0x00);
            return content;
        }
        public static byte GetKeyCode(ushort uUsagePageID)
        {
            // Modifier keys become single-bit values from 0x01 to 0x80. Any other id is converted
            // to a byte with ToByte.
            return (KeyUsagePageIDs)uUsagePageID switch
            {
                KeyUsagePageIDs.key_ModifyLeftControl => 0x01,
                KeyUsagePageIDs.key_ModifyLeftShift => 0x02,
                KeyUsagePageIDs.key_ModifyLeftAlt => 0x04,
                KeyUsagePageIDs.key_ModifyLeftGUI => 0x08,
                KeyUsagePageIDs.key_ModifyRightControl => 0x10,
                KeyUsagePageIDs.key_ModifyRightShift => 0x20,
                KeyUsagePageIDs.key_ModifyRightAlt => 0x40,
                KeyUsagePageIDs.key_ModifyRightGUI => 0x80,
                _ => uUsagePageID.ToByte(),
            };
        }
        public static ButtonValue GetButtonValue(this MacroType macroType)
        {
            // 连射 builds a fire value with 0x37 and LED指示灯开关 uses the fixed LEDToggle value. Every
            // other type is looked up by _GetButtonValue.
            return macroType switch
            {
                MacroType.连射 => ButtonContraint.CreateFireButtonValue(0x37),
                MacroType.LED指示灯开关 => ButtonContraint.LEDToggle,
                _ => macroType._GetButtonValue(),
            };
        }
        public static ButtonValue _GetButtonValue(this MacroType macroType)
        {
            // Finds the first constant whose buttonValueType equals the given type, and falls back
            // to ButtonContraint.Default when none matches.
            var v = ButtonContraint.ConstantButoonValues.Find(v => macroType.Equals(v.buttonValueType));
            return v ?? ButtonContraint.Default;

        }
        public static ModifyKey GetModifyKey(HotKeyType hotKeyType)
        {
            // Uses the same mapping as ConvertTo below. Any type other than the four modifiers
            // gives ModifyKey.NONE.
            return hotKeyType switch
            {
                HotKeyType.Ctrl => ModifyKey.Ctrl,
                HotKeyType.Shift => ModifyKey.Shift,
                HotKeyType.Alt => ModifyKey.Alt,
                HotKeyType.Win => ModifyKey.Win,
                _ => ModifyKey.NONE,
            };
        }

        public static HotKeyInfo GetHotKeyInfo(this ButtonValue buttonData)
        {
            HotKeyInfo hotKeyInfo = new HotKeyInfo();
            // Only hot-key values are decoded: data1 is read as the ModifyKey flags and data2 as
            // WinKey. This is the reverse of GetHotKeyButtonData.
            if (buttonData.buttonValueType == MacroType.组合键)
            {
                ModifyKey modifyKeys = (ModifyKey)buttonData.data1;
                // Distinct stops enum members that share a value from adding the same type twice,
                // and None is skipped explicitly.
                foreach (HotKeyType type in typeof(HotKeyType).GetEnumValues().Cast<HotKeyType>().Distinct())
                {
                    if (type != HotKeyType.None && modifyKeys.HasFlag(GetModifyKey(type)))
                    {
                        hotKeyInfo.HotKeyList.Add(type);
                    }
                }
                hotKeyInfo.WinKey = buttonData.data2;
            }
            return hotKeyInfo;
        }

        public static ModifyKey ConvertTo(this HotKeyType hotKeyType)
        {
            return hotKeyType switch
            {
                HotKeyType.Ctrl => ModifyKey.Ctrl,
                HotKeyType.Shift => ModifyKey.Shift,
                HotKeyType.Alt => ModifyKey.Alt,
                HotKeyType.Win => ModifyKey.Win,
                _ => ModifyKey.NONE,
            };
        }
        public static ButtonValue GetHotKeyButtonData(this HotKeyInfo hotKeyInfo)
        {
            byte modifyKey = 0;
            // Each selected modifier's ModifyKey flag is ORed into one byte, so duplicates in
            // HotKeyList have no extra effect and an empty list gives 0.
            foreach (var h in hotKeyInfo.HotKeyList)
            {
                modifyKey |= (byte)h.ConvertTo();
            }
            // The modifier byte goes into data1 and WinKey into data2, the same places
            // GetHotKeyInfo reads them from. buttonValueType is set to 组合键 so that GetHotKeyInfo
            // will decode it.
            return new ButtonValue(DataAttributes.KEY_TYPE_KEYBOARD, modifyKey, (byte)hotKeyInfo.WinKey, 0)
            {
                buttonValueType = MacroType.组合键
            };
        }
    }
}
