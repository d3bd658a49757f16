/*
 * Holds power-saving and schedule settings as eight AttributeInfo properties. Each is created at
 * construction with its own property name as the only argument, so unlike the hot-key and
 * game-sync entities none is given a starting value here.
 */
namespace GMenuBase.Entity
{
    public class ECOModeInfo
    {
        /// <summary>
        /// Every property has a public setter, so a caller may replace an attribute object outright
        /// or set it to null.
        /// </summary>
        public CSDDCHelperLib.Entity.AttributeInfo LowBlueMode { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("LowBlueMode");
        public CSDDCHelperLib.Entity.AttributeInfo ECOMode { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("ECOMode");
        public CSDDCHelperLib.Entity.AttributeInfo ActivationTimer { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("ActivationTimer");
        public CSDDCHelperLib.Entity.AttributeInfo StandbyTimer { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("StandbyTimer");
        public CSDDCHelperLib.Entity.AttributeInfo ShutdownTimer { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("ShutdownTimer");
        public CSDDCHelperLib.Entity.AttributeInfo ActivationShutdown { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("ActivationShutdown");
        public CSDDCHelperLib.Entity.AttributeInfo HourMinute { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("HourMinute");
        public CSDDCHelperLib.Entity.AttributeInfo DayOfWeeks { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("DayOfWeeks");
    }
}
