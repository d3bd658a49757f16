/*
 * Carries picture-tuning settings for a game mode as fourteen AttributeInfo properties, each built
 * at construction with a label equal to its property name. The class is marked Serializable, so
 * runtime serialization copies every backing field. That only succeeds if AttributeInfo and
 * whatever value it holds are serializable too.
 */
using System;

namespace GMenuBase.Entity
{
    /// <summary>
    /// 游戏模式信息。
    /// </summary>
    [Serializable]
    public class GameModeInfo
    {
        public CSDDCHelperLib.Entity.AttributeInfo ShadowControl { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("ShadowControl");
        public CSDDCHelperLib.Entity.AttributeInfo GameColor { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("GameColor");
        /// <summary>
        /// Properties named with an OP_ prefix and a hex pair sit beside plainly named ones such as
        /// GameColor and DCR. Each label string copies the property name exactly, prefix and pair
        /// included, so the two must be renamed together to stay equal.
        /// </summary>
        public CSDDCHelperLib.Entity.AttributeInfo OP_10_Luminance { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("OP_10_Luminance");
        public CSDDCHelperLib.Entity.AttributeInfo OP_12_Contrast { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("OP_12_Contrast");
        public CSDDCHelperLib.Entity.AttributeInfo FrameCounter { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("FrameCounter");
        public CSDDCHelperLib.Entity.AttributeInfo OP_14_SelectColorPreset { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("OP_14_SelectColorPreset");
        public CSDDCHelperLib.Entity.AttributeInfo OP_16_VideoGainDriveRed { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("OP_16_VideoGainDriveRed");
        public CSDDCHelperLib.Entity.AttributeInfo OP_18_VideoGainDriveGreen { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("OP_18_VideoGainDriveGreen");
        public CSDDCHelperLib.Entity.AttributeInfo OP_1A_VideoGainDriveBlue { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("OP_1A_VideoGainDriveBlue");
        public CSDDCHelperLib.Entity.AttributeInfo OverDrive { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("OverDrive");
        public CSDDCHelperLib.Entity.AttributeInfo Gamma { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("Gamma");
        public CSDDCHelperLib.Entity.AttributeInfo DCBModel { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("DCBModel");
        public CSDDCHelperLib.Entity.AttributeInfo DialPoint { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("DialPoint");
        public CSDDCHelperLib.Entity.AttributeInfo DCR { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("DCR");
    }
}
