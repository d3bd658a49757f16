namespace GMenuBase.Entity
{
    public class DisPlayInfo
    {
        public CSDDCHelperLib.Entity.AttributeInfo OP_DC_DisplayApplication { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("OP_DC_DisplayApplication");
        public CSDDCHelperLib.Entity.AttributeInfo USBCharging { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("USBCharging");
        public CSDDCHelperLib.Entity.AttributeInfo curResolutionDisplayFrequency { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("curResolutionDisplayFrequency");
        public CSDDCHelperLib.Entity.AttributeInfo curResolutionDisplayList { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("curResolutionDisplayList");
        public CSDDCHelperLib.Entity.AttributeInfo curOrientation { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("curOrientation");
        public CSDDCHelperLib.Entity.AttributeInfo OP_86_DisplayScaling { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("OP_86_DisplayScaling");
        public CSDDCHelperLib.Entity.AttributeInfo OP_8D_AudioMute { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("OP_8D_AudioMute");
        public CSDDCHelperLib.Entity.AttributeInfo OP_62_AudioSpeakerVolume { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("OP_62_AudioSpeakerVolume");
        public CSDDCHelperLib.Entity.AttributeInfo OP_60_InputSource { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("OP_60_InputSource");
        public CSDDCHelperLib.Entity.AttributeInfo Transparence { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("Transparence");
        public CSDDCHelperLib.Entity.AttributeInfo HDRMode { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("HDRMode");
    }

    public class DisPlayData
    {
        /// <summary>
        /// MonitorEDID has no initializer, so it holds its type's default until assigned. DisPlay
        /// and DDCCI start as null.
        /// </summary>
        public CSDDCHelperAPILib.stMonitorEDIDInfo_T MonitorEDID { get; set; }
        public DisPlayInfo DisPlay { get; set; }
        /// <summary>
        /// The property has only a getter and returns the same literal on every call. The $ prefix
        /// has no placeholders, so the value is exactly the text shown, and it cannot be set.
        /// </summary>
        public string CopyRight {  get { return $"@2019-2025 LANRALIN"; } }
        public string DDCCI { get; set; }
    }
}
