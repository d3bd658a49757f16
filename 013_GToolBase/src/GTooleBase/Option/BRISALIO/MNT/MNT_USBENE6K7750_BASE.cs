/*
 * Drives the ENE6K7750 lighting by building small byte payloads and writing them to fixed
 * registers on every connected device in m_AGONDev through ENEWrapper.Ec_WriteRegs. There are two
 * paths. The Mosart path switches the controller into that mode and sends one 10-byte effect
 * packet. The built-in path leaves Mosart mode, optionally stops the current effect and loads a
 * user color, then writes a mode byte followed by brightness, speed, flashing-time and
 * external-LED settings. ENE6K7750_Set_Lighting_Mode and ENE6K7750_Set_LightColor_Mode route a
 * TMain_ParameterSet to these paths by its light.mode value. The caller must fill the public
 * device array and m_nAGON before any write, and the second namespace declares the marshalled
 * structs that carry brightness, speed, mode, rainbow flag and RGB color.
 */
using CToolClassLib;
using ENELib;
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Gtool.Entity.LightEffect;
using ILoggerLib;
using MNT.USBENE6K7750CSLib;
using Zenas.ClassLib;

namespace GTooleBase.Option.BRISALIO.MNT
{
    public class CUSBENE6K7750Base
    {
        /// <summary>
        /// Tag taken from the declaring type via reflection and passed to the logger when the
        /// follow-up writes in ENE6K7750_Set_Lighting_Mode throw.
        /// </summary>
        private static readonly Type LOG_TAG = MethodBase.GetCurrentMethod().DeclaringType;

        /// <summary>
        /// Win32 tick count in milliseconds since system start; the Mosart setters keep only its
        /// low 16 bits.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern uint GetTickCount();

        /// <summary>
        /// Pause in milliseconds after each write to a connected device, so one register write
        /// costs 100 ms per connected device and a full built-in mode change costs several times
        /// that.
        /// </summary>
        private readonly int ENE_CMD_DELAY = 100;
        public EcDEV[] m_EcDev = new EcDEV[8];
        /// <summary>
        /// Devices driven by ENE6K7750_WriteRegs; only the first m_nAGON entries are visited, so
        /// m_nAGON must stay at or below the array length of 8.
        /// </summary>
        public EcDEV[] m_AGONDev = new EcDEV[8];
        public int m_nEc;
        public int m_nAGON;
        /// <summary>
        /// Effect codes 0x00 to 0x0D line up with the light.mode cases 0 to 13 in
        /// ENE6K7750_Set_Lighting_Mode, and 0x00, 0x01 and 0x0B are the first payload bytes sent by
        /// the three Mosart setters.
        /// </summary>
        public const byte LIGHT_EFFECT_LIGHTENED = 0x00;
        public const byte LIGHT_EFFECT_BREATH = 0x01;
        public const byte LIGHT_EFFECT_SIMPLE_SHIFT = 0x02;
        public const byte LIGHT_EFFECT_GRADIENT_SHIFT = 0x03;
        public const byte LIGHT_EFFECT_SIMPLE_FILLING = 0x04;
        public const byte LIGHT_EFFECT_1_WAY_FILLING = 0x05;
        public const byte LIGHT_EFFECT_2_WAY_FILLING = 0x06;
        public const byte LIGHT_EFFECT_MOTION_POINT = 0x07;
        public const byte LIGHT_EFFECT_ZOOM = 0x08;
        public const byte LIGHT_EFFECT_DISCOLOR = 0x09;
        public const byte LIGHT_EFFECT_WATER_WAVE = 0x0A;
        public const byte LIGHT_EFFECT_FLASHING = 0x0B;
        public const byte LIGHT_EFFECT_AUTO = 0x0C;
        public const byte LIGHT_EFFECT_MUSIC = 0x0D;
        public const byte LIGHT_EFFECT_TOTAL = 0x0E;
        public const byte LIGHT_EFFECT_Baron_Nashor_killed = 0x10;
        public const byte LIGHT_EFFECT_Nexus_Destroyed = 0x11;
        public const byte LIGHT_EFFECT_Elder_Dragon_killed = 0x12;
        public const byte LIGHT_EFFECT_Kill = 0x13;
        public const byte LIGHT_EFFECT_Double_Kill = 0x14;
        public const byte LIGHT_EFFECT_Triple_Kill = 0x15;
        public const byte LIGHT_EFFECT_Quadrakill = 0x16;
        public const byte LIGHT_EFFECT_Pentakill = 0x17;
        public const byte LIGHT_EFFECT_Ocean_Drake_killed = 0x18;
        public const byte LIGHT_EFFECT_Infernal_Drake_killed = 0x19;
        public const byte LIGHT_EFFECT_Cloud_Drake_killed = 0x1A;
        public const byte LIGHT_EFFECT_Mountain_Drake_killed = 0x1B;
        public const byte LIGHT_EFFECT_Rift_Herald_killed = 0x1C;
        public const byte LIGHT_EFFECT_First_blood = 0x1D;
        public const byte LIGHT_EFFECT_First_turret_destroyed = 0x1E;
        public const byte LIGHT_EFFECT_Level_6 = 0x1F;
        public const byte LIGHT_EFFECT_Level_11 = 0x20;
        public const byte LIGHT_EFFECT_Level_18 = 0x21;
        public const byte LIGHT_EFFECT_Turrets_destroyed = 0x22;
        public const byte LIGHT_EFFECT_Beat_the_other_player = 0x23;
        public const byte LIGHT_EFFECT_Level_up_to_2_star = 0x24;
        public const byte LIGHT_EFFECT_Level_up_to_3_star = 0x25;
        public const byte LIGHT_EFFECT_game_start = 0x26;

        /// <summary>
        /// Brightness levels at or above 3 are sent as device value 4, both by the Mosart setters
        /// and by the default case of ENE6K7750_Setup_Brightness.
        /// </summary>
        public static readonly byte LIGHT_BRIGHTNESS_MAX_LEVEL = 3;
        private static readonly byte ENE6K7750_BRIGHTNESS_MAX_VALUE = 4;

        /// <summary>
        /// Set when Mosart mode is requested and cleared only after a leave write succeeds.
        /// </summary>
        private bool G_bEnterMosartMode;

        /// <summary>
        /// Sends the same register write to each connected device among the first m_nAGON entries
        /// and returns true if at least one accepted it, so a partial failure still reports
        /// success, while no connected device at all reports false. Disconnected entries are
        /// skipped without a delay.
        /// </summary>
        private bool ENE6K7750_WriteRegs(uint reg, byte[] buf, int len)
        {
            bool ret = false;

            for (int i = 0; i < m_nAGON; i++)  // Control all devices
            {
                if (m_AGONDev[i].IsConnected)
                {
                    if (ENEWrapper.Ec_WriteRegs(m_AGONDev[i].hEc, reg, buf, len))
                    {
                        ret = true;
                    }
                    // The pause follows every attempt on a connected device, failed ones included,
                    // so consecutive commands stay spaced out per device.
                    Thread.Sleep(ENE_CMD_DELAY);
                }
            }

            return ret;
        }

        public bool ENE6K7750_Attach_DLL_Statue()
        {
            bool ret = false;

            // Only the first device slot is checked; a non-zero handle there counts as attached
            // regardless of the other slots or of IsConnected.
            if (m_AGONDev[0].hEc == IntPtr.Zero) // Get ENO
            {
                ret = false;
            }
            else
            {
                ret = true;
            }

            return ret;
        }

        public bool ENE6K7750_Enter_Mosart_Mode()
        {
            byte[] MoaseartIdx = new byte[2];
            MoaseartIdx[0] = 0x01;
            MoaseartIdx[1] = 0x8D;

            // Payload is the mode value 0x01 followed by a fixed trailing byte; leaving writes the
            // same register with 0x00.
            bool bRet = ENE6K7750_WriteRegs((uint)0xB2BF, MoaseartIdx, 2);
            G_bEnterMosartMode = true;
            return bRet;
        }

        public bool ENE6K7750_Leaving_Mosart_Mode()
        {
            byte[] MoaseartIdx = new byte[2];
            MoaseartIdx[0] = 0x00;
            MoaseartIdx[1] = 0x8D;

            bool bRet = ENE6K7750_WriteRegs((uint)0xB2BF, MoaseartIdx, 2);

            // Clearing only on success keeps the flag set when no device accepted the leave
            // command.
            if (bRet)
            {
                G_bEnterMosartMode = false;
            }
            return bRet;
        }

        public bool ENE6K7750_Setup_Leaving_Mosart_Mode()
        {
            return ENE6K7750_Leaving_Mosart_Mode();
        }

        /// <summary>
        /// Writes 0x08 to register 0xB240, the same register the built-in mode byte later goes to;
        /// the built-in paths call it before loading a user color or static color.
        /// </summary>
        private bool ENE6K7750_Stop()
        {
            byte[] bData = new byte[1];
            bData[0] = 0x08;

            return ENE6K7750_WriteRegs((uint)0xB240, bData, 1);
        }

        public void ENE6K7750_Set_Mosart_Lightened(bool fForceModeSet, TMain_ParameterSet set)
        {
            // Packet layout: effect, rainbow flag, brightness, speed, R, G, B, low and high byte
            // of the tick count, fixed trailing byte.
            byte[] bData = new byte[10];

            // Nothing is sent when no device accepted the switch into Mosart mode, and the result
            // of the packet write itself is not returned.
            if (ENE6K7750_Enter_Mosart_Mode())
            {
                bData[0] = 0x00;
                if (set.light.rainbow)
                {
                    bData[1] = 0x01;
                }
                else
                {
                    bData[1] = 0x00;
                }

                // Levels 0 to 2 pass through unchanged and anything from 3 up becomes 4, so
                // brightness 5 is sent as 4.
                if (set.brightness >= LIGHT_BRIGHTNESS_MAX_LEVEL)
                {
                    bData[2] = ENE6K7750_BRIGHTNESS_MAX_VALUE;
                }
                else
                {
                    bData[2] = set.brightness;
                }

                bData[3] = set.speed;
                bData[4] = set.light.rgb[0];
                bData[5] = set.light.rgb[1];
                bData[6] = set.light.rgb[2];
                // Only the low 16 bits of the tick count are sent: 0x00123456 gives bData[7] =
                // 0x56 and bData[8] = 0x34.
                uint dwTicks = GetTickCount();
                bData[7] = (byte)(dwTicks & 0xFF);
                bData[8] = (byte)((dwTicks >> 8) & 0xFF);
                bData[9] = 0x8E;
                ENE6K7750_WriteRegs((uint)0xB2B7, bData, 10);
            }
        }

        public void ENE6K7750_Set_Mosart_Breath(bool fForceModeSet, TMain_ParameterSet set)
        {
            byte[] bData = new byte[10];

            if (ENE6K7750_Enter_Mosart_Mode())
            {
                // Same layout as the lightened packet; only the effect byte differs.
                bData[0] = 0x01;
                if (set.light.rainbow)
                {
                    bData[1] = 0x01;
                }
                else
                {
                    bData[1] = 0x00;
                }

                if (set.brightness >= LIGHT_BRIGHTNESS_MAX_LEVEL)
                {
                    bData[2] = ENE6K7750_BRIGHTNESS_MAX_VALUE;
                }
                else
                {
                    bData[2] = set.brightness;
                }

                bData[3] = set.speed;
                bData[4] = set.light.rgb[0];
                bData[5] = set.light.rgb[1];
                bData[6] = set.light.rgb[2];
                uint dwTicks = GetTickCount();
                bData[7] = (byte)(dwTicks & 0xFF);
                bData[8] = (byte)((dwTicks >> 8) & 0xFF);
                bData[9] = 0x8E;
                ENE6K7750_WriteRegs((uint)0xB2B7, bData, 10);
            }
        }
        public void ENE6K7750_Set_Mosart_Flashing(bool fForceModeSet, TMain_ParameterSet set)
        {
            byte[] bData = new byte[10];

            if (ENE6K7750_Enter_Mosart_Mode())
            {
                // Flashing uses effect byte 0x0B, matching LIGHT_EFFECT_FLASHING.
                bData[0] = 0x0B;
                if (set.light.rainbow)
                {
                    bData[1] = 0x01;
                }
                else
                {
                    bData[1] = 0x00;
                }

                if (set.brightness >= LIGHT_BRIGHTNESS_MAX_LEVEL)
                {
                    bData[2] = ENE6K7750_BRIGHTNESS_MAX_VALUE;
                }
                else
                {
                    bData[2] = set.brightness;
                }

                bData[3] = set.speed;
                bData[4] = set.light.rgb[0];
                bData[5] = set.light.rgb[1];
                bData[6] = set.light.rgb[2];
                uint dwTicks = GetTickCount();
                bData[7] = (byte)(dwTicks & 0xFF);
                bData[8] = (byte)((dwTicks >> 8) & 0xFF);
                bData[9] = 0x8E;
                ENE6K7750_WriteRegs((uint)0xB2B7, bData, 10);
            }
        }

        /// <summary>
        /// Returns true unconditionally, so modes 0, 1 and 11 in ENE6K7750_Set_Lighting_Mode go
        /// through the Mosart setters.
        /// </summary>
        private bool IsLightSynchronizeSelected()
        {
            return true;
        }

        /// <summary>
        /// Sends the three color bytes twice followed by a fixed trailing byte, so red
        /// {0xFF,0x00,0x00} becomes {0xFF,0x00,0x00,0xFF,0x00,0x00,0x81}. Callers pass a three-byte
        /// array so both copies fit positions 0–2 and 3–5.
        /// </summary>
        private bool ENE6K7750_Setup_UserDefine_Color(byte[] clUser)
        {
            byte[] bData = new byte[7];
            Array.Copy(clUser, 0, bData, 0, clUser.Length);
            Array.Copy(clUser, 0, bData, 3, clUser.Length);

            bData[6] = 0x81;   // User define color cmd

            return ENE6K7750_WriteRegs((uint)0xB2BA, bData, 7);
        }

        /// <summary>
        /// Builds a one-byte mode value from the mode in the high nibble, 0x08, and color bits in
        /// the low three bits, then writes it to 0xB240 after leaving Mosart mode. A non-rainbow
        /// color first stops the effect and loads set.light.rgb as the user color; if either step
        /// fails the method returns false and the mode byte is never written.
        /// </summary>
        private bool ENE6K7750_Set_Original_BuildIn_Mode(byte bMode, TMain_ParameterSet set)
        {
            bool ret = false;

            byte[] bData = new byte[1];
            byte[] bColor = new byte[3];

            if (ENE6K7750_Leaving_Mosart_Mode())
            {
                // The cast keeps only eight bits, so modes 16 and above lose their high nibble:
                // 0x13 << 4 is 0x130 and becomes 0x30.
                bData[0] = (byte)(bMode << 4);
                bData[0] |= 0x08;

                // Discolor swaps the low bits compared with other effects: rainbow sets 0x07 and a
                // user color leaves them 0, so mode 0x09 gives 0x9F or 0x98.
                if (bMode == 0x09)   // Discolor mode
                {
                    if(set.light.rainbow)
                    {
                        bData[0] |= 0x07;
                    }
                    else
                    {
                        bData[0] |= 0x00;

                        // Stop for user define config
                        if (ENE6K7750_Stop())
                        {
                            // set.light.rgb must hold at least three bytes or Array.Copy throws.
                            Array.Copy(set.light.rgb, bColor, bColor.Length);
                            if (!ENE6K7750_Setup_UserDefine_Color(bColor))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else    // Normal effect
                {
                    // For other effects rainbow sets 0x03 and a user color 0x07, so simple shift
                    // (0x01) becomes 0x1B or 0x1F.
                    if (set.light.rainbow)
                    {
                        bData[0] |= 0x03;
                    }
                    else
                    {
                        bData[0] |= 0x07;

                        // Stop for user define config
                        if (ENE6K7750_Stop())
                        {
                            Array.Copy(set.light.rgb, bColor, bColor.Length);
                            if (!ENE6K7750_Setup_UserDefine_Color(bColor))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

                ret = ENE6K7750_WriteRegs((uint)0xB240, bData, 1);
            }

            return ret;
        }

        /// <summary>
        /// Static color path: leave Mosart mode, stop the running effect, then write R, G, B and a
        /// fixed trailing byte to 0xB2B5; it returns false if any step found no accepting device.
        /// </summary>
        private bool ENE6K7750_Set_Static(TMain_ParameterSet set)
        {
            bool ret = false;
            byte[] bData = new byte[4];
            if (ENE6K7750_Leaving_Mosart_Mode())
            {
                if (ENE6K7750_Stop())
                {
                    bData[0] = set.light.rgb[0];
                    bData[1] = set.light.rgb[1];
                    bData[2] = set.light.rgb[2];
                    bData[3] = 0x86;

                    ret = ENE6K7750_WriteRegs((uint)0xB2B5, bData, 4);
                }
            }
            return ret;
        }

        /// <summary>
        /// Each wrapper below only supplies the built-in mode number, which differs from the
        /// light.mode index for the first entries: mode 1 uses code 0x06 while modes 2 to 6 use
        /// 0x01 to 0x05.
        /// </summary>
        private bool ENE6K7750_Set_Breathing(TMain_ParameterSet set)
        {
            return ENE6K7750_Set_Original_BuildIn_Mode(0x06, set);
        }

        private bool ENE6K7750_Set_Simple_Shift(TMain_ParameterSet set)
        {
            return ENE6K7750_Set_Original_BuildIn_Mode(0x01, set);
        }

        private bool ENE6K7750_Set_Gradient_Shift(TMain_ParameterSet set)
        {
            return ENE6K7750_Set_Original_BuildIn_Mode(0x02, set);
        }

        private bool ENE6K7750_Set_Simple_Filling(TMain_ParameterSet set)
        {
            return ENE6K7750_Set_Original_BuildIn_Mode(0x03, set);
        }

        private bool ENE6K7750_Set_1_Way_Filling(TMain_ParameterSet set)
        {
            return ENE6K7750_Set_Original_BuildIn_Mode(0x04, set);
        }

        private bool ENE6K7750_Set_2_Way_Filling(TMain_ParameterSet set)
        {
            return ENE6K7750_Set_Original_BuildIn_Mode(0x05, set);
        }

        private bool ENE6K7750_Set_Motion_Point(TMain_ParameterSet set)
        {
            return ENE6K7750_Set_Original_BuildIn_Mode(0x07, set);
        }

        private bool ENE6K7750_Set_Zoom(TMain_ParameterSet set)
        {
            return ENE6K7750_Set_Original_BuildIn_Mode(0x08, set);
        }

        private bool ENE6K7750_Set_Discolor(TMain_ParameterSet set)
        {
            return ENE6K7750_Set_Original_BuildIn_Mode(0x09, set);
        }

        private bool ENE6K7750_Set_Water_Wave(TMain_ParameterSet set)
        {
            return ENE6K7750_Set_Original_BuildIn_Mode(0x0A, set);
        }

        private bool ENE6K7750_Set_Flashing(TMain_ParameterSet set)
        {
            return ENE6K7750_Set_Original_BuildIn_Mode(0x0B, set);
        }

        private bool ENE6K7750_Set_Auto(TMain_ParameterSet set)
        {
            return ENE6K7750_Set_Original_BuildIn_Mode(0x0C, set);
        }

        private bool ENE6K7750_Set_Music(TMain_ParameterSet set)
        {
            return ENE6K7750_Set_Original_BuildIn_Mode(0x0D, set);
        }

        /// <summary>
        /// Maps levels 0, 1 and 2 to device values 0, 1 and 3 and any higher level to 4, then
        /// writes it with a fixed trailing byte to 0xB2BF.
        /// </summary>
        public bool ENE6K7750_Setup_Brightness(byte bBrightnessSet)
        {
            byte[] bData = new byte[2];

            switch (bBrightnessSet)
            {
                case 0:
                    bData[0] = 0x00;
                    break;
                case 1:
                    bData[0] = 0x01;
                    break;
                case 2:
                    bData[0] = 0x03;
                    break;
                default:
                    bData[0] = 0x04;
                    break;
            }

            bData[1] = 0x83;

            return ENE6K7750_WriteRegs((uint)0xB2BF, bData, 2);
        }

        /// <summary>
        /// Sends the speed byte as given, with a fixed trailing byte, to 0xB2BF; only the result of
        /// the final write is returned.
        /// </summary>
        public bool ENE6K7750_Setup_Speed(byte bSpeedSet)
        {
            byte[] bData = new byte[2];
            bData[0] = bSpeedSet;
            bData[1] = 0x84;
            ENE6K7750_WriteRegs((uint)0xB2BF, bData, 2);

            bData[1] = 0x84;
            return ENE6K7750_WriteRegs((uint)0xB2BF, bData, 2);
        }

        /// <summary>
        /// Payload is two fixed values of 50 followed by a trailing byte, written to 0xB2BE.
        /// </summary>
        public bool ENE6K7750_Setup_Flashing_Time(byte bSpeedSet)
        {
            byte[] bData = new byte[3];
            bData[0] = 50;
            bData[1] = 50;
            bData[2] = 0x85;

            return ENE6K7750_WriteRegs((uint)0xB2BE, bData, 3);
        }

        /// <summary>
        /// ENE6K7750_Set_Lighting_Mode passes 0x01 here after a successful built-in mode change.
        /// </summary>
        public bool ENE6K7750_Setup_External_Led(byte bExtLedCtl)
        {
            byte[] bData = new byte[2];
            bData[0] = bExtLedCtl;
            bData[1] = 0x89;

            return ENE6K7750_WriteRegs((uint)0xB2BF, bData, 2);
        }

        /// <summary>
        /// Routes by set.light.mode: modes 0, 1 and 11 use the Mosart packet, the other listed
        /// modes the built-in mode byte, and unknown values go straight to
        /// ENE6K7750_Set_Original_BuildIn_Mode. fForce is only forwarded to the Mosart setters.
        /// </summary>
        public void ENE6K7750_Set_Lighting_Mode(TMain_ParameterSet set, bool fForce)
        {
            bool ret = false;
            bool bModeSetFlag = false;
            byte mode = set.light.mode;

            switch (mode)
            {
                case 0:
                    if (IsLightSynchronizeSelected())
                    {
                        bModeSetFlag = false;
                        ENE6K7750_Set_Mosart_Lightened(fForce, set);
                    }
                    else
                    {
                        bModeSetFlag = true;
                        ret = ENE6K7750_Set_Static(set);
                    }
                    break;

                case 1:
                    if (IsLightSynchronizeSelected())
                    {
                        bModeSetFlag = false;
                        ENE6K7750_Set_Mosart_Breath(fForce, set);
                    }
                    else
                    {
                        bModeSetFlag = true;
                        ret = ENE6K7750_Set_Breathing(set);
                    }
                    break;

                case 2:
                    bModeSetFlag = true;
                    ret = ENE6K7750_Set_Simple_Shift(set);
                    break;

                case 3:
                    bModeSetFlag = true;
                    ret = ENE6K7750_Set_Gradient_Shift(set);
                    break;

                case 4:
                    bModeSetFlag = true;
                    ret = ENE6K7750_Set_Simple_Filling(set);
                    break;

                case 5:
                    bModeSetFlag = true;
                    ret = ENE6K7750_Set_1_Way_Filling(set);
                    break;

                case 6:
                    bModeSetFlag = true;
                    ret = ENE6K7750_Set_2_Way_Filling(set);
                    break;

                case 7:
                    bModeSetFlag = true;
                    ret = ENE6K7750_Set_Motion_Point(set);
                    break;

                case 8:
                    bModeSetFlag = true;
                    ret = ENE6K7750_Set_Zoom(set);
                    break;

                case 9:
                    bModeSetFlag = true;
                    ret = ENE6K7750_Set_Discolor(set);
                    break;

                case 10:
                    bModeSetFlag = true;
                    ret = ENE6K7750_Set_Water_Wave(set);
                    break;

                case 11:
                    if (IsLightSynchronizeSelected())
                    {
                        bModeSetFlag = false;
                        ENE6K7750_Set_Mosart_Flashing(fForce, set);
                    }
                    else
                    {
                        bModeSetFlag = true;
                        ret = ENE6K7750_Set_Flashing(set);
                    }
                    break;

                case 12:
                    bModeSetFlag = true;
                    ret = ENE6K7750_Set_Auto(set);
                    break;

                case 13:
                    bModeSetFlag = true;
                    ret = ENE6K7750_Set_Music(set);
                    break;

                default:
                    bModeSetFlag = true;
                    ret = ENE6K7750_Set_Original_BuildIn_Mode(mode, set);
                    break;
            }

            // Follow-up settings run only for built-in modes that succeeded. A non-rainbow simple
            // shift costs nine writes per device (leave, stop, user color, mode, brightness, two
            // speed, flashing time, external LED), about 900 ms per connected device with the 100
            // ms delay.
            try
            {
                if (bModeSetFlag)
                {
                    if (ret)
                    {
                        ENE6K7750_Setup_Brightness(set.brightness);
                        ENE6K7750_Setup_Speed(set.speed);
                        ENE6K7750_Setup_Flashing_Time(set.speed);
                        ENE6K7750_Setup_External_Led(0x01);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only exceptions from the follow-up writes are caught and logged; exceptions
                // raised inside the mode switch above reach the caller.
                CILogger.Logger?.LogError(LOG_TAG, ex.ToString());
            }
        }

        /// <summary>
        /// Five-byte payload of R, G, B, the mode byte and a fixed trailing byte, written to
        /// 0xB2BC; the mode byte comes from set.light.mode.
        /// </summary>
        public bool ENE6K7750_Set_Original_BuildInLightColor_Mode(byte bMode, TMain_ParameterSet set)
        {
            byte[] bData = new byte[5];
            bData[0] = set.light.rgb[0];
            bData[1] = set.light.rgb[1];
            bData[2] = set.light.rgb[2];
            bData[3] = set.light.mode;
            bData[4] = 0x91;

            return ENE6K7750_WriteRegs((uint)0xB2BC, bData, 5);
        }

        /// <summary>
        /// Three writes in order: a two-byte prefix to 0xB2BF, the color with its complement to
        /// 0xB2BA, then 0x07, bMode and a trailing byte to 0xB2BE. Only the last write's result is
        /// returned.
        /// </summary>
        public bool ENE6K7750_Set_Default_BuildInLightColor_Mode(byte bMode, TMain_ParameterSet set)
        {
            byte[] bData1 = new byte[2];
            byte[] bData2 = new byte[7];
            byte[] bData = new byte[3];

            bData1[0] = 0x00;
            bData1[1] = 0x91;

            ENE6K7750_WriteRegs((uint)0xB2BF, bData1, 2);

            bData2[0] = set.light.rgb[0];
            bData2[1] = set.light.rgb[1];
            bData2[2] = set.light.rgb[2];
            // The second color is the per-channel complement, so {0xFF,0x00,0x20} gives
            // {0x00,0xFF,0xDF}.
            bData2[3] = (byte)(0xFF - set.light.rgb[0]);
            bData2[4] = (byte)(0xFF - set.light.rgb[1]);
            bData2[5] = (byte)(0xFF - set.light.rgb[2]);
            bData2[6] = 0x81;
            ENE6K7750_WriteRegs((uint)0xB2BA, bData2, 7);

            bData[0] = 0x07;
            bData[1] = bMode;
            bData[2] = 0x91;

            return ENE6K7750_WriteRegs((uint)0xB2BE, bData, 3);
        }

        /// <summary>
        /// Leaves Mosart mode first without checking the result, then maps light.mode 1 to 0x06,
        /// 2–6 to 0x01–0x05 and 7–14 unchanged, the same codes the built-in setters use. Mode 0 and
        /// values above 14 use the five-byte 0xB2BC payload instead.
        /// </summary>
        public bool ENE6K7750_Set_LightColor_Mode(bool fForce, TMain_ParameterSet set)
        {
            bool ret = false;
            byte mode = set.light.mode;

            ENE6K7750_Leaving_Mosart_Mode();

            switch (mode)
            {
                case 0:
                    ret = ENE6K7750_Set_Original_BuildInLightColor_Mode(0x00, set);
                    break;

                case 1:
                    ret = ENE6K7750_Set_Default_BuildInLightColor_Mode(0x06, set);
                    break;

                case 2:
                    ret = ENE6K7750_Set_Default_BuildInLightColor_Mode(0x01, set);
                    break;

                case 3:
                    ret = ENE6K7750_Set_Default_BuildInLightColor_Mode(0x02, set);
                    break;

                case 4:
                    ret = ENE6K7750_Set_Default_BuildInLightColor_Mode(0x03, set);
                    break;

                case 5:
                    ret = ENE6K7750_Set_Default_BuildInLightColor_Mode(0x04, set);
                    break;

                case 6:
                    ret = ENE6K7750_Set_Default_BuildInLightColor_Mode(0x05, set);
                    break;

                case 7:
                    ret = ENE6K7750_Set_Default_BuildInLightColor_Mode(0x07, set);
                    break;

                case 8:
                    ret = ENE6K7750_Set_Default_BuildInLightColor_Mode(0x08, set);
                    break;

                case 9:
                    ret = ENE6K7750_Set_Default_BuildInLightColor_Mode(0x09, set);
                    break;

                case 10:
                    ret = ENE6K7750_Set_Default_BuildInLightColor_Mode(0x0A, set);
                    break;

                case 11:
                    ret = ENE6K7750_Set_Default_BuildInLightColor_Mode(0x0B, set);
                    break;

                case 12:
                    ret = ENE6K7750_Set_Default_BuildInLightColor_Mode(0x0C, set);
                    break;

                case 13:
                    ret = ENE6K7750_Set_Default_BuildInLightColor_Mode(0x0D, set);
                    break;

                case 14:
                    ret = ENE6K7750_Set_Default_BuildInLightColor_Mode(0x0E, set);
                    break;

                default:
                    ret = ENE6K7750_Set_Original_BuildInLightColor_Mode(mode, set);
                    break;
            }

            return ret;
        }
    }
}

namespace MNT.USBENE6K7750CSLib
{
    /// <summary>
    /// Sequential layout with one-byte bools and rgb marshalled as exactly three bytes, so rgb must
    /// hold three elements when passed to native code. A default-constructed light has a null rgb,
    /// which every setter above indexes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct light
    {
        [MarshalAs(UnmanagedType.I1)]
        public bool on;
        public byte mode;
        [MarshalAs(UnmanagedType.I1)]
        public bool rainbow;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] rgb;
        /// <summary>
        /// Whatever the argument, the result is on, the FIXED effect as mode, no rainbow and red.
        /// </summary>
        public light(bool bSet)
        {
            on = true;
            mode = MNTLightEffect.FIXED.GetHashCode().ToByte();
            rainbow = false;
            rgb = new byte[3] { 0xff, 0x00, 0x00 };
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct TMain_ParameterSet
    {
        public byte brightness;
        public byte speed;
        public light light;

        /// <summary>
        /// Sets brightness and speed to 3 and the light to its constructor values.
        /// </summary>
        public TMain_ParameterSet(bool bSet)
        {
            brightness = 3;
            speed = 3;
            this.light = new light(true);
        }

        /// <summary>
        /// Stores the inverse of the given value, so 0 becomes 3 and 1 becomes 2. Values above 3
        /// wrap in the byte cast; in an unchecked context 4 gives 255.
        /// </summary>
        public void fnSet_speed(int iValue)
        {
            speed = (byte)(3 - iValue);
        }

        /// <summary>
        /// Reverses fnSet_speed, so a stored speed of 2 reads back as 1.
        /// </summary>
        public int fnGet_speed()
        {
            int i = (byte)(3 - speed);
            if (i >= 0)
            {
                return i;
            }
            else
            {
                return 0;
            }
        }

        public int fnGet_brightness()
        {
            if (brightness >= 0)
            {
                return brightness;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Doubles the stored level, so 3 returns 6.
        /// </summary>
        public byte Get_brightness()
        {
            return (brightness.ToInt32() * 2).ToByte();
        }
    }

    /// <summary>
    /// Holds one parameter set created with its constructor values; SyncTick starts true.
    /// </summary>
    [Serializable]
    public class USBENE6K7750_T
    {
        public bool SyncTick { get; set; } = true;

        public TMain_ParameterSet parameterSet;

        public USBENE6K7750_T(bool bCreate)
        {
            parameterSet = new TMain_ParameterSet(true);
        }
    }
}
