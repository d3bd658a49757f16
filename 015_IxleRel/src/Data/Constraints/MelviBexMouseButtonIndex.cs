namespace IxleRel.Data.Constraints
{
    public enum MelviBexMouseButtonIndex
    {
        LeftButton = 0x00,
        BackSideButton = 0x01,
        RightButton = 0x03,
        ForwardSideButton = 0x04,
        DPIButton = 0x05,
        MiddleButton = 0x06,
        LEDToggleButton = 0x08,
    }
}
