/*
 * Holds the settings for one device picked out by its Vid and Pid strings: a connection flag,
 * effect switches, an operating mode, a room, a stereo preference and ten graphic-EQ band gains.
 * The ten gains are stored as separate properties and GEQ_Band_Gain reads or writes them together
 * as an array. The enums give each value a Description attribute.
 */
using Zenas.ClassLib;
using System;
using System.ComponentModel;

namespace MisaVex.Tools
{
    public class RalmedexUIString
    {        
        private RalmedexUIStringSingle[] sDevices { get; set; }
    }
    public class RalmedexUIStringSingle
    {
        public BoolType GetOrSet { get; set; } = BoolType.Set;
        public RalmedexUIStringSingle() { }

        /// <summary>
        /// Only Pid and Vid are set here. The int properties stay 0 and the enum properties take
        /// their 0 members: OFF, ENTERTAINMENT and NULL.
        /// </summary>
        public RalmedexUIStringSingle(string pid, string vid)
        {
            Pid = pid;
            Vid = vid;
        }
        //是否链接
        public bool IsConnection { get; set; }
        public string Vid { get; set; }
        public string Pid { get; set; }
        public Int32 APO { get; set; }
        public Int32 AutoContentMode { get; set; }

        public Int32 Spatial { get; set; }

        public CurrentOperateMode CurrentOperateMode { get; set; }

        public Int32 SFX_VIRTUALIZATION { get; set; }

        public Int32 SFX_LOUDNESS_CONTROL { get; set; }

        public Int32 SFX_DIALOG_ENHANCEMENT { get; set; }

        public Rooms Rooms { get; set; }

        public Int32 MFX_BASS_TBHDX { get; set; }

        public Int32 MFX_HEADPHONE_EQ { get; set; }

        public StereoPreference StereoPreference { get; set; }

        public Int32 GRAPHIC_EQ_ON_OFF { get; set; }

        /// <summary>
        /// Index n maps to GEQ_BandN_Gain, so index 0 is Band0 and index 9 is Band9.
        /// </summary>
        public Int32[] GEQ_Band_Gain
        {
            // Each get builds a new array. Changing one of its elements leaves the band properties
            // unchanged; the whole array must be assigned back.
            get { return new Int32[] { GEQ_Band0_Gain, GEQ_Band1_Gain, GEQ_Band2_Gain, GEQ_Band3_Gain, GEQ_Band4_Gain, GEQ_Band5_Gain ,GEQ_Band6_Gain,GEQ_Band7_Gain,GEQ_Band8_Gain, GEQ_Band9_Gain }; }
            // Reads only value[0] to value[9], so extra elements are ignored. A shorter array is
            // partly applied before it throws: with length 4, bands 0 to 3 are set and then
            // value[4] throws IndexOutOfRangeException.
            set
            {
                GEQ_Band0_Gain = value[0];
                GEQ_Band1_Gain=value[1];
                GEQ_Band2_Gain = value[2];
                GEQ_Band3_Gain = value[3];
                GEQ_Band4_Gain = value[4];
                GEQ_Band5_Gain = value[5];
                GEQ_Band6_Gain = value[6];
                GEQ_Band7_Gain = value[7];
                GEQ_Band8_Gain = value[8];
                GEQ_Band9_Gain = value[9];
            }
        }

        public Int32 GEQ_Band0_Gain { get; set; }

        public Int32 GEQ_Band1_Gain { get; set; }

        public Int32 GEQ_Band2_Gain { get; set; }

        public Int32 GEQ_Band3_Gain { get; set; }

        public Int32 GEQ_Band4_Gain { get; set; }

        public Int32 GEQ_Band5_Gain { get; set; }

        public Int32 GEQ_Band6_Gain { get; set; }

        public Int32 GEQ_Band7_Gain { get; set; }

        public Int32 GEQ_Band8_Gain { get; set; }

        public Int32 GEQ_Band9_Gain { get; set; }
    }
    /// <summary>
    /// OFF = 0 is the value a new RalmedexUIStringSingle starts with.
    /// </summary>
    public enum CurrentOperateMode
    {
        [Description("OFF")]
        OFF = 0,
        [Description("Music")]
        Music = 1,
        [Description("Movie")]
        Movie = 2,
        [Description("Voice")]
        Voice = 3,
        [Description("Game1")]
        Game1 = 4,
        [Description("Game2")]
        Game2 = 5,
        [Description("Game3")]
        Game3 = 6,
        [Description("Custom")]
        Custom = 7,
    }
    public enum Rooms
    {
        [Description("ENTERTAINMENT")]
        ENTERTAINMENT = 0,
        [Description("GAME")]
        GAME = 1,
        [Description("SPORTS")]
        SPORTS = 2,
    }
    public enum StereoPreference
    {
        //default value, not available
        [UnbindEnumExtended]
        [Description("NULL, Default Value, not available")]
        NULL = 0,
        [Description("FRONT")]
        FRONT = 1,
        [Description("WIDE")]
        WIDE = 2,
        [Description("TRADITIONAL")]
        TRADITIONAL = 3
    }
}
