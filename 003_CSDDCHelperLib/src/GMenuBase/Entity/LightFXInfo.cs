using CSDDCHelperLib.Entity;
using Evrenor.ClassLib;

namespace GMenuBase.Entity
{
    /// <summary>
    /// Groups the lighting settings; each one starts as an AttributeInfo named after its property,
    /// so none is null until replaced. DataLoad fills these and rebuilds PatternUserDefine as a
    /// list when the pattern is user-defined.
    /// </summary>
    public class LightFXInfo
    {
        public AttributeInfo LEDColor { get; set; } = new AttributeInfo("LEDColor");

        public AttributeInfo LightFX { get; set; } = new AttributeInfo("LightFX");

        public AttributeInfo LEDIntensity { get; set; } = new AttributeInfo("LEDIntensity");


        public AttributeInfo LightFXMode { get; set; } = new AttributeInfo("LightFXMode");

        public AttributeInfo LightFXModeList { get; set; } = new AttributeInfo("LightFXModeList");

        public AttributeInfo Pattern { get; set; } = new AttributeInfo("Pattern");

        public AttributeInfo PatternUserDefine { get; set; } = new AttributeInfo("PatternUserDefine");
    }
}
