/*
 * Lighting effects are numbered from 0 in declaration order, with HW_OFF last at 6. Inserting a
 * member shifts every later number.
 */
namespace IxleRel.Data.Constraints
{
    public enum Mouse_EFFECT
    {
        LED_Breath_Mode_CPI_Breath,
        LED_Breath_Mode_Colorful_Streamers,
        LED_Breath_Mode_Neon,
        LED_Breath_Mode_Skimming,
        LED_Breath_Mode_Waltz,
        LED_Breath_Mode_Transformation,
        HW_OFF,
    }
}
