/*
 * Converts between the app's settings objects and the packed integer and byte layouts the BeiYing
 * device uses, in both directions. A button assignment is one 32-bit value: the byte-pair helpers
 * split it into bytes, the low byte picks the kind (macro, combo key, fire), and the higher bytes
 * carry a macro index, modifier flags, loop type or key. Macros travel as fixed-size byte blocks:
 * ConvertMacroListToBytes and ConvertKeyboardMacroListToBytes pack each entry into three bytes,
 * and _GetMacroList/GetMacro read them back. The class holds no state; apart from the two
 * MapStruct overloads, which fill a caller's ref struct, every method only returns a new value.
 */
using GToolBase.Entity;
using GtoolBase.DevUSBEvent;
using BeiYingUSBLib.Common;
using BeiYingUSBLib.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using BeiYingUSBLib.Data;
using Zenas.ClassLib;
using System.Runtime.CompilerServices;

namespace GToolBase.Option.BeiYing
{
    public static class BeiYingDataConverter
    {
        /// <summary>
        /// Masks that isolate one byte of a 32-bit button value; the fourth is a uint because
        /// 0xff000000 is larger than int.MaxValue.
        /// </summary>
        private const int FirstBytePairMax = 0xff;
        private const int SecondBytePairMax = 0xff00;
        private const int ThirdBytePairMax = 0xff0000;
        private const uint FourthBytePairMax = 0xff000000;

        /// <summary>
        /// Lowest byte, which GetMacroType and GetHotKeyInfo read as the button-data type.
        /// </summary>
        public static int GetFirstBytePair(this int buttonData)
        {
            return (buttonData & FirstBytePairMax);
        }

        public static int GetSecondBytePair(this int buttonData)
        {
            return ((buttonData & SecondBytePairMax) >> 8);
        }

        public static int GetThirdBytePair(this int buttonData)
        {
            return ((buttonData & ThirdBytePairMax) >> 16);
        }

        public static int GetFourthBytePair(this int buttonData)
        {
            // int & uint is evaluated as long, so a negative input still yields 0..255; for
            // example -1 gives 0xff.
            return (int)((buttonData & FourthBytePairMax) >> 24);
        }


        /// <summary>
        /// 使用LED 同步
        /// </summary>
        /// <param name="syncDevFile"></param>
        /// <param name="setData"></param>
        public static void MapStruct(SyncDevFile syncDevFile, ref TMain_ParameterSet setData)
        {
            // Speed is inverted for this struct: 0 becomes 3 and 3 becomes 0, so inputs are
            // expected in 0..3.
            setData.brightness = syncDevFile.Brightness.ToByte();
            setData.speed = (byte)(3 - syncDevFile.Speed);
            // Only the first colour is sent, so ColorList needs at least one entry.
            setData.light.rgb = syncDevFile.ColorList[0].RGB;
            if (syncDevFile.LedEffect == LedEffect.Normal)
            {
                // The light is switched on only for the Normal LED effect; every other effect
                // writes 0.
                setData.light.on = 1;
            }
            else
            {
                setData.light.on = 0;
            }
            setData.light.mode = ((SYNC_EFFECT)syncDevFile.Effect).MapLightEffect();
        }

        /// <summary>
        /// 使用普通指示灯 同步
        /// </summary>
        /// <param name="syncDevFile"></param>
        /// <param name="setData"></param>
        public static void MapStruct(SyncDevFile syncDevFile, ref BeiYingLight setData)
        {
            // Unlike the other overload, speed and brightness pass through unchanged here, and RGB
            // is true only for the Normal LED effect.
            setData.RGB = syncDevFile.LedEffect == LedEffect.Normal;
            // The mapped effect is stored as its enum hash code.
            setData.LightMode = ((SYNC_EFFECT)syncDevFile.Effect).MapLightEffect().GetHashCode();
            setData.Colors[0] = Utils.RGB(syncDevFile.ColorList[0].R, syncDevFile.ColorList[0].G, syncDevFile.ColorList[0].B);
            setData.Speed = syncDevFile.Speed;
            setData.Brightness = syncDevFile.Brightness;
        }

        public static Mouse_EFFECT MapLightEffect(this SYNC_EFFECT effect)
        {
            // Any effect other than Blink or Breath ends up as NORMAL.
            switch (effect)
            {
                case SYNC_EFFECT.Blink:
                    return Mouse_EFFECT.BLINK;
                case SYNC_EFFECT.Breath:
                    return Mouse_EFFECT.BREATH;
                case SYNC_EFFECT.Normal:
                    return Mouse_EFFECT.NORMAL;
                default:
                    return Mouse_EFFECT.NORMAL;
            }
        }

        /// <summary>
        /// convert macroList to 510 byte
        /// </summary>
        /// <param name="macroList"></param>
        /// <returns></returns>
        public static byte[] ConvertMacroListToBytes(MacroList macroList)
        {
            // Layout: byte 0 stays zero, byte 1 holds the entry count, and each entry takes three
            // bytes from byte 2 onward, so 510 bytes fit 169 entries and more would run past the
            // array.
            byte[] macroBytes = new byte[510];
            macroBytes[1] = macroList.macros_list.Count().ToByte();  // number of commands
            int nLoopFillIndex = 2;

            for (int i = 0; i < macroList.macros_list.Count; i++)
            {
                var macroInfo = macroList.macros_list[i];
                // Each triple carries the delay of the entry after it, and the last entry gets a
                // zero delay; for example, a keyboard key press with usage 0x04 whose next entry
                // waits 300 (0x012C) encodes as 0x91, 0x2C, 0x04.
                var nextDelayTimeBytes = i + 1 < macroList.macros_list.Count ? macroList.macros_list[i + 1].DelayTime.ToBytes() : new byte[2];
                // Shift binds tighter than OR, so this combines three fields. The high delay byte
                // goes into bits 0-3, the equipment code (5 mouse, 1 keyboard) into bits 4-6, and
                // the press flag 0x80 into bit 7. GetMacro reads back only the low nibble of this
                // byte as delay, so delays up to 4095 round-trip.
                macroBytes[nLoopFillIndex] = (byte)(nextDelayTimeBytes[1] | GetActionType(macroInfo.MacroEquipment, macroInfo.uUsagePageID) << 4 | GetActionType(macroInfo.MacroAction));
                macroBytes[nLoopFillIndex + 1] = nextDelayTimeBytes[0];
                macroBytes[nLoopFillIndex + 2] = macroInfo.uUsagePageID.ToByte();
                nLoopFillIndex += 3;
            }

            return macroBytes;
        }

        /// <summary>
        /// covert keyboard macroList to 512 byte
        /// </summary>
        /// <param name="macroList"></param>
        /// <returns></returns>
        public static byte[] ConvertKeyboardMacroListToBytes(MacroList macroList)
        {
            // Same layout as ConvertMacroListToBytes, but with a 512-byte buffer that fits 170
            // entries.
            byte[] macroBytes = new byte[512];
            macroBytes[1] = macroList.macros_list.Count().ToByte();  // number of commands
            int nLoopFillIndex = 2;

            for (int i = 0; i < macroList.macros_list.Count; i++)
            {
                var macroInfo = macroList.macros_list[i];
                // BitConverter returns bytes in machine order, low byte first on little-endian
                // hosts, which matches indexes 0 (low) and 1 (high) used below.
                var nextDelayTimeBytes = i + 1 < macroList.macros_list.Count ? BitConverter.GetBytes(macroList.macros_list[i + 1].DelayTime) : new byte[2];
                macroBytes[nLoopFillIndex] = (byte)(nextDelayTimeBytes[1] | GetActionType(macroInfo.MacroEquipment, macroInfo.uUsagePageID) << 4 | GetActionType(macroInfo.MacroAction));
                macroBytes[nLoopFillIndex + 1] = nextDelayTimeBytes[0];
                macroBytes[nLoopFillIndex + 2] = macroInfo.uUsagePageID.ToByte();
                nLoopFillIndex += 3;
            }

            return macroBytes;
        }

        public static byte GetActionType(MacroEquipment macroEquipment, ushort hid)
        {
            // Anything that is not keyboard, including unused, is encoded as the mouse code.
            switch (macroEquipment)
            {
                case MacroEquipment.mouse:
                    return 0x5;
                case MacroEquipment.keyboard:
                    return 0x1;
                default:
                    return 0x5;
            }
        }

        /// <summary>
        /// Only press sets bit 7; key and any other action leave it clear.
        /// </summary>
        public static byte GetActionType(MacroAction macroAction)
        {
            switch (macroAction)
            {
                case MacroAction.key:
                    return 0x00;
                case MacroAction.press:
                    return 0x80;
                default:
                    return 0x00;
            }
        }

        public static LoopType GetLoopType(int buttonData)
        {
            // The loop type sits in the third byte of the button value.
            try
            {
                return (LoopType)buttonData.GetThirdBytePair();
            }
            catch (Exception)
            {
                return default(LoopType);
            }
        }

        public static RepeatType GetRepeatType(this int buttonData)
        {
            // Inverse of GetLoopType(RepeatType): times→single, loop→infinite, repeat→specified.
            switch (BeiYingDataConverter.GetLoopType(buttonData))
            {
                case LoopType.times:
                    return RepeatType.single;
                case LoopType.loop:
                    return RepeatType.infinite;
                case LoopType.repeat:
                    return RepeatType.specified;
                default:
                    return default(RepeatType);
            }
        }

        public static MacroList GetMacroList(int buttonData, byte[] Macros)
        {
            MacroList macroList = new MacroList();
            macroList.DelayType = DelayType.real;
            macroList.Facturer = Facturer_E.BeiYing;
            // The name is the masked second byte without shifting, so macro index 2 is named
            // "512", while _GetMacroList below uses the shifted index 2.
            macroList.macro_name = (buttonData & SecondBytePairMax).ToString();
            // ToList forces the lazy iterator to run now, so the Macros buffer is read at this
            // point.
            macroList.macros_list = _GetMacroList(buttonData, Macros).ToList();
            return macroList;
        }

        public static IEnumerable<MacroInfo> _GetMacroList(int buttonData, byte[] Macros)
        {
            // The second byte chooses which 510-byte block of Macros holds this macro, so the
            // stride matches ConvertMacroListToBytes.
            int macroIndex = buttonData.GetSecondBytePair();

            // Skip/Take return a shorter or empty slice when Macros is too short, and do not
            // throw.
            byte[] currentMacro = Macros.Skip(macroIndex * 510).Take(510).ToArray();

            // The length test comes first, so a slice of four bytes or fewer ends the loop before
            // byte 1 (the count) is read; otherwise at most count triples are read and a truncated
            // last triple is dropped.
            for (int i = 2; i + 2 < currentMacro.Length && i < 2 + currentMacro[1] * 3; i += 3)
            {
                yield return GetMacro(currentMacro[i], currentMacro[i + 1], currentMacro[i + 2]);
            }
        }

        public static MacroInfo GetMacro(byte macroActionByte1, byte macroActionByte2, byte macroActionByte3)
        {
            MacroInfo macroInfo = new MacroInfo();
            // 12-bit delay: the low nibble of the first byte above the second byte, so 0x91, 0x2C
            // gives 0x12C = 300. The delay is given to the entry read from this triple.
            macroInfo.DelayTime = ((macroActionByte1 & 0x0f) << 8) | (macroActionByte2);
            macroInfo.MacroAction = ((macroActionByte1 & 0x80) == 0x80) ? MacroAction.press : MacroAction.key;
            macroInfo.uUsagePageID = (ushort)macroActionByte3;
            macroInfo.MacroEquipment = GetMacroEquipment(macroActionByte1);
            return macroInfo;
        }

        /// <summary>
        /// Bits 4-6 of the first byte; bit 7 is the press flag and is masked off.
        /// </summary>
        public static MacroActionButtonType GetMacroActionButtonType(byte macroActionByte1)
        {
            try
            {
                return (MacroActionButtonType)((macroActionByte1 >> 4) & 0x7);
            }
            catch (Exception)
            {

                return MacroActionButtonType.None;
            }
        }

        public static MacroEquipment GetMacroEquipment(byte macroActionByte1)
        {
            MacroActionButtonType macroActionButtonType = GetMacroActionButtonType(macroActionByte1);

            // Click and back-travel button types count as mouse, key and media as keyboard, and
            // all others as unused.
            switch (macroActionButtonType)
            {
                case MacroActionButtonType.LeftClick:
                case MacroActionButtonType.RightClick:
                case MacroActionButtonType.WheelClick:
                case MacroActionButtonType.BackwardsTravel:
                    return MacroEquipment.mouse;
                case MacroActionButtonType.Key:
                case MacroActionButtonType.Media:
                    return MacroEquipment.keyboard;
                default:
                    return MacroEquipment.unused;
            }
        }

        /// <summary>
        /// Turns a RepeatType name into the numeric LoopType the device stores in the third byte.
        /// </summary>
        public static int GetRepeatTypeDeviceValue(this string repeatType)
        {
            return (int)GetLoopType(repeatType.Parse<RepeatType>());
        }

        public static LoopType GetLoopType(RepeatType repeatType)
        {
            // Unknown repeat types fall back to times.
            switch (repeatType)
            {
                case RepeatType.single:
                    return LoopType.times;
                case RepeatType.infinite:
                    return LoopType.loop;
                case RepeatType.specified:
                    return LoopType.repeat;
                default:
                    return LoopType.times;
            }
        }


        #region MacroButton


        /// <summary>
        /// generate media button data
        /// <br>第四字节 0x00 Mouse 第三字节 Data的倍数  第二字节 Data index -1  第一字节 键盘鼠标宏类型</br>
        /// </summary>
        /// <param name="keyId"></param>
        /// <param name="repeatType"></param>
        /// <param name="repeatCount"></param>
        /// <returns></returns>
        public static int GenerateMacroButtonData(int keyId, string repeatType, int repeatCount)
        {
            return ButtonData.GetMacroValue(keyId, repeatType.GetRepeatTypeDeviceValue(), repeatCount);
        }

        public static int GetHotKeyButtonData(int KeyHid, List<HotKeyType> modifyKeys)
        {
            // The key HID and the OR of the modifier flags are packed by ButtonData.
            return ButtonData.GetCombineButtonValue(KeyHid, GetModifyValue(modifyKeys));
        }

        public static int GetModifyValue(this List<HotKeyType> hotKeyList)
        {
            int modifyKeyValue = 0;
            // OR-ing makes duplicates harmless, and an empty list gives 0 (no modifier).
            foreach (HotKeyType hotKeyType in hotKeyList)
            {
                modifyKeyValue |= GetModifyValue(hotKeyType);
            }
            return modifyKeyValue;
        }

        public static int GetModifyValue(HotKeyType hotKeyType)
        {
            return (int)GetModifyKey(hotKeyType);
        }

        public static ModifyKey GetModifyKey(HotKeyType hotKeyType)
        {
            // Only the four left-hand modifiers are mapped; every other value gives
            // ModifyKey.None.
            switch (hotKeyType)
            {
                case HotKeyType.LCtr:
                    return ModifyKey.LCtrl;
                case HotKeyType.LShift:
                    return ModifyKey.LShift;
                case HotKeyType.LAlt:
                    return ModifyKey.LAlt;
                case HotKeyType.LWin:
                    return ModifyKey.LWin;
                default:
                    return ModifyKey.None;
            }
        }


        public static HotKeyInfo GetHotKeyInfo(this int buttonData)
        {
            var hotKeyInfo = new HotKeyInfo();

            // Only COMBINE values are decoded; any other value returns the freshly built
            // HotKeyInfo untouched.
            if (buttonData.GetFirstBytePair() == (int)BeiYingButtonDataType.COMBINE)
            {
                ModifyKey modify = (ModifyKey)buttonData.GetSecondBytePair();
                // Distinct drops enum aliases that share a value, so no hot key is added twice.
                foreach (HotKeyType hotKeyType in Enum.GetValues(typeof(HotKeyType)).Cast<HotKeyType>().Distinct())
                {
                    // HasFlag is true only when every bit of the mapped modifier is set in the
                    // second byte.
                    if (hotKeyType != HotKeyType.None && modify.HasFlag(GetModifyKey(hotKeyType)))
                    {
                        hotKeyInfo.HotKeyList.Add(hotKeyType);
                    }
                }
                // The third byte holds the key that goes with the modifiers.
                hotKeyInfo.WinKey = buttonData.GetThirdBytePair();
            }
            return hotKeyInfo;
        }

        #endregion


        #region MacroType

        /// <summary>
        /// Any exception from GetMacroType is turned into MacroType.None with false.
        /// </summary>
        public static bool TryGetMacroType(this int buttonData, out MacroType macroType)
        {
            try
            {
                macroType = GetMacroType(buttonData);
                return true;
            }
            catch (Exception)
            {
                macroType = MacroType.None;
                return false;
            }
        }

        public static MacroType GetMacroType(this int buttonData)
        {
            // An exact match to a named BeiYingButtonDataType is mapped by name, so that enum name
            // must also exist in MacroType or Enum.Parse throws and None is returned.
            if (Enum.IsDefined(typeof(BeiYingButtonDataType), buttonData))
            {
                try
                {
                    return (MacroType)Enum.Parse(typeof(MacroType), Enum.GetName(typeof(BeiYingButtonDataType), buttonData));
                }
                catch (Exception)
                {
                    return MacroType.None;
                }
            }
            else
            {
                // Packed values such as a COMBINE byte with modifiers are not defined as a whole,
                // so only the low byte is classified.
                var structType = Enum.ToObject(typeof(BeiYingButtonDataType), buttonData.GetFirstBytePair());
                // Enum.ToObject returns a boxed BeiYingButtonDataType, so this test passes.
                if (structType is BeiYingButtonDataType)
                {
                    switch ((BeiYingButtonDataType)structType)
                    {
                        case BeiYingButtonDataType.NONE:
                            return MacroType.None;
                        case BeiYingButtonDataType.COMBINE:
                            return MacroType.HotKey;
                        case BeiYingButtonDataType.FIRE:
                            return MacroType.Fire;
                        case BeiYingButtonDataType.MACRO:
                            return MacroType.MacroKW;
                        default:
                            return MacroType.None;
                    }
                }
            }
            return MacroType.None;
        }

        public static int GetButtonData(this MacroType macroType)
        {
            // Fire is not in _GetButtonData's table, so its value is built by ButtonData from
            // fixed arguments.
            if (macroType == MacroType.Fire)
            {
                return ButtonData.GetFireButtonValue(1, 55, 30);
            }
            return (int)_GetButtonData(macroType);
        }

        public static BeiYingButtonDataType _GetButtonData(MacroType macroType)
        {
            // One-to-one table from app macro types to device codes; None, Fire and any unlisted
            // type give the enum's zero value.
            switch (macroType)
            {
                case MacroType.Cut:
                    return BeiYingButtonDataType.CtrlX;
                case MacroType.Copy:
                    return BeiYingButtonDataType.CtrlC;
                case MacroType.Paste:
                    return BeiYingButtonDataType.CtrlV;
                case MacroType.SelectAll:
                    return BeiYingButtonDataType.CtrlA;
                case MacroType.New:
                    return BeiYingButtonDataType.CtrlN;
                case MacroType.Save:
                    return BeiYingButtonDataType.CtrlS;
                case MacroType.Open:
                    return BeiYingButtonDataType.CtrlO;
                case MacroType.Undo:
                    return BeiYingButtonDataType.CtrlZ;
                case MacroType.Find:
                    return BeiYingButtonDataType.CtrlF;
                case MacroType.WinKey:
                    return BeiYingButtonDataType.WinKey;
                case MacroType.PlayPause:
                    return BeiYingButtonDataType.MediaPlayPause;
                case MacroType.NextTrack:
                    return BeiYingButtonDataType.MediaNextTrack;
                case MacroType.PreviousTrack:
                    return BeiYingButtonDataType.MediaPreviousTrack;
                case MacroType.Stop:
                    return BeiYingButtonDataType.MediaStop;
                case MacroType.Mute:
                    return BeiYingButtonDataType.MediaMute;
                case MacroType.VolumeUp:
                    return BeiYingButtonDataType.MediaVolumeUp;
                case MacroType.VolumeDown:
                    return BeiYingButtonDataType.MediaVolumeDown;
                case MacroType.MediaPlayer:
                    return BeiYingButtonDataType.MediaPlayer;
                case MacroType.DpiLoop:
                    return BeiYingButtonDataType.DpiLoop;
                case MacroType.DpiUp:
                    return BeiYingButtonDataType.DpiPlus;
                case MacroType.DpiDown:
                    return BeiYingButtonDataType.DpiMinus;
                case MacroType.MacroKW:
                    return BeiYingButtonDataType.MACRO;
                case MacroType.Calculator:
                    return BeiYingButtonDataType.LaunchCalculator;
                case MacroType.Email:
                    return BeiYingButtonDataType.LaunchEmail;
                case MacroType.BrowserBack:
                    return BeiYingButtonDataType.LaunchBrowserBack;
                case MacroType.BrowserFavorites:
                    return BeiYingButtonDataType.LaunchBrowserFavorites;
                case MacroType.BrowserStop:
                    return BeiYingButtonDataType.LaunchBrowserStop;
                case MacroType.BrowserSearch:
                    return BeiYingButtonDataType.LaunchBrowserSearch;
                case MacroType.BrowserHome:
                    return BeiYingButtonDataType.LaunchBrowserHome;
                case MacroType.BrowserRefresh:
                    return BeiYingButtonDataType.LaunchBrowserRefresh;
                case MacroType.BrowserForward:
                    return BeiYingButtonDataType.LaunchBrowserForward;
                case MacroType.MyComputer:
                    return BeiYingButtonDataType.LaunchMyComputer;
                case MacroType.LeftButton:
                    return BeiYingButtonDataType.MouseLeftClick;
                case MacroType.RightButton:
                    return BeiYingButtonDataType.MouseRightClick;
                case MacroType.WheelButton:
                    return BeiYingButtonDataType.MouseWheelClick;
                case MacroType.Backward:
                    return BeiYingButtonDataType.MouseBackClick;
                case MacroType.Forward:
                    return BeiYingButtonDataType.MouseForwardClick;
                case MacroType.LedSwitch:
                    return BeiYingButtonDataType.LedSwitch;
                case MacroType.RapidFire:
                    return BeiYingButtonDataType.RapidFire;
                case MacroType.WheelUp:
                    return BeiYingButtonDataType.MouseWheelUp;
                case MacroType.WheelDown:
                    return BeiYingButtonDataType.MouseWheelDoen;
                case MacroType.None:
                default:
                    return default(BeiYingButtonDataType);
            }
        }

        #endregion

        #region enum GetColors
        /// <summary>
        /// Lazy: each device colour becomes a ColorInfo with the default light type when
        /// enumerated.
        /// </summary>
        public static IEnumerable<ColorInfo> GetColors(this uint[] effectColors)
        {
            foreach (var item in effectColors)
            {
                yield return new ColorInfo(Utils.ConvertToColor(item), default(LightType));
            }
        }
        #endregion


        public static int GetPollingRate(this PollingType pollingType)
        {
            // Each case returns a hex literal whose digits spell the rate (P125 gives 0x125, which
            // is 293 decimal), while the fallback returns decimal 125.
            switch (pollingType)
            {
                case GToolBase.Entity.PollingType.P125: return 0x125;
                case GToolBase.Entity.PollingType.P250: return 0x250;
                case GToolBase.Entity.PollingType.P500: return 0x500;
                case GToolBase.Entity.PollingType.P1000: return 0x1000;
                default:
                    return 125;
            }
        }

        public static string GetEnumName<T>(this T t) where T : Enum
        {
            // Enum.GetName returns null for a value that has no name.
            return Enum.GetName(t.GetType(), t);
        }
    }
}
