using CSDDCHelperLib.Entity;
using Evrenor.ClassLib;

namespace GMenuBase.Entity
{
    /// <summary>
    /// Groups analog-input settings, each pre-created as an AttributeInfo named after its property.
    /// DataLoad reads them only when the current input source is analog VGA.
    /// </summary>
    public class VGAInfo
    {
        public AttributeInfo OP_0E_Clock { get; set; } = new AttributeInfo("OP_0E_Clock");

        public AttributeInfo OP_3E_ClockPhase { get; set; } = new AttributeInfo("OP_3E_ClockPhase");

        public AttributeInfo OP_87_Sharpness { get; set; } = new AttributeInfo("OP_87_Sharpness");

        public AttributeInfo OP_20_HorizontalPositionPhase { get; set; } = new AttributeInfo("OP_20_HorizontalPositionPhase");

        public AttributeInfo OP_30_VerticalPositionPhase { get; set; } = new AttributeInfo("OP_30_VerticalPositionPhase");
    }
}
