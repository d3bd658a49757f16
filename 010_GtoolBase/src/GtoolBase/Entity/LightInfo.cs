/*
 * Holds the lighting and key settings that the tool passes around. GameModeInfo pairs a game mode
 * with an on flag, and HotKeyInfo pairs a Win key value with a hot key list. LightBaseInfo extends
 * SyncDevFile and uses its filling constructor, so a new instance already has default colours and
 * effect lists. ColorInfo stores one RGB triple plus the light zone it belongs to, and turns it
 * into a byte array for device reports.
 */
using GtoolBase.DevUSBEvent;
using GToolBase.Entity.Profile;
using System.Collections.Generic;
using System.Drawing;
using Zenas.ClassLib;

namespace GToolBase.Entity
{
    public class GameModeInfo
    {
        public GameModeInfo()
        {

        }
        public GameModeInfo(GameMode gameMode, bool is_checked)
        {
            this.gameMode = gameMode;
            this.is_checked = is_checked;
        }
        /// <summary>
        /// 游戏类型
        /// </summary>
        public GameMode gameMode { get; set; }

        /// <summary>
        /// 是否打开游戏模式
        /// </summary>
        public bool is_checked { get; set; }
    }

    public class HotKeyInfo
    {
        public int WinKey { get; set; }
        public List<HotKeyType> HotKeyList { get; set; } = new List<HotKeyType>() { };
    }

    public class LightBaseInfo : SyncDevFile
    {
        public List<string> DaviceList { get; set; }=new List<string>();
        public bool SingleColorSupport { get; set; } = true;
        public bool RandomSupport { get; set; } = true;
        /// <summary>
        /// base(true) runs SyncDevFile.DataChecked and sets Effect to full light, so a new
        /// LightBaseInfo starts with a red main entry, a red side entry and filled effect lists.
        /// </summary>
        public LightBaseInfo() : base(true)
        {
        }
        public bool Direction
        {
            get;
            set;
        }
        public LightType LightType
        {
            get;
            set;
        }
        public List<EnumItem> LightTypeList
        {
            get;
            set;
        }
        //状态
        public bool On
        {
            get;
            set;
        }
        //七彩
        public bool Rainbow
        {
            get;
            set;
        }

        public List<EnumItem> EquipmentList
        {
            get;
            set;
        }
    }

    public class ColorInfo
    {
        /// <summary>
        /// Only R has a non-zero default, so a ColorInfo built with no arguments is pure red (255,
        /// 0, 0) with the default LightType.
        /// </summary>
        public int R { get; set; } = 255;

        public ColorInfo()
        {
        }

        public ColorInfo(Color color, LightType lightType = LightType.MainLight)
        {
            this.R = color.R;
            this.G = color.G;
            this.B = color.B;
            this.LightType = lightType;
        }

        /// <summary>
        /// Reads indexes 0 to 2 only. An array shorter than three bytes throws
        /// IndexOutOfRangeException, and any extra bytes are ignored.
        /// </summary>
        public ColorInfo(byte[] color, LightType lightType = LightType.MainLight)
        {
            this.R = color[0];
            this.G = color[1];
            this.B = color[2];
            this.LightType = lightType;
        }

        public ColorInfo(int r, int g, int b, LightType lightType = LightType.MainLight)
        {
            this.R = r;
            this.G = g;
            this.B = b;
            this.LightType = lightType;
        }

        public ColorInfo(ColorInfo color)
        {
            this.R = color.R;
            this.G = color.G;
            this.B = color.B;
            this.LightType = color.LightType;
        }

        public LightType LightType { get; set; }

        /// <summary>
        /// An enum's GetHashCode is the hash of its underlying value, which for an int-backed enum
        /// is that number itself.
        /// </summary>
        public int LightValue
        {
            get
            {
                return this.LightType.GetHashCode();
            }
        }

        public int G { get; set; }

        public int B { get; set; }

        public byte[] RGB
        {
            get
            {
                // A new array is built on every read, so writing into the returned bytes never
                // changes R, G or B.
                return new byte[] { R.ToByte(), G.ToByte(), B.ToByte() };
            }
        }
    }
}
