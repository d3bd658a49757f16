/*
 * Defines the hot-key settings as one on/off attribute, starting at false, and eight key
 * attributes. Each key attribute is seeded with a HotKeyDetail built from the HotKeyType value of
 * the same name. The eight form up/down pairs for game model, luminance, shadow and volume.
 */
using Evrenor.ClassLib.Device;
using static GMenuBase.Entity.HotKey;

namespace GMenuBase.Entity
{
    public class HotKeyInfo
    {
        public CSDDCHelperLib.Entity.AttributeInfo HotKeyOn { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("HotKeyOn", false);
        /// <summary>
        /// Property initializers run on every construction, so each HotKeyInfo gets its own
        /// HotKeyDetail objects. Changing one instance's detail leaves every other instance
        /// unchanged.
        /// </summary>
        public CSDDCHelperLib.Entity.AttributeInfo GameModelUp { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("GameModelUp", new HotKeyDetail(HotKeyType.GameModelUp));
        public CSDDCHelperLib.Entity.AttributeInfo GameModelDown { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("GameModelDown", new HotKeyDetail(HotKeyType.GameModelDown));
        public CSDDCHelperLib.Entity.AttributeInfo LuminanceUp { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("LuminanceUp", new HotKeyDetail(HotKeyType.LuminanceUp));
        public CSDDCHelperLib.Entity.AttributeInfo LuminanceDown { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("LuminanceDown", new HotKeyDetail(HotKeyType.LuminanceDown));
        public CSDDCHelperLib.Entity.AttributeInfo ShadowUp { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("ShadowUp", new HotKeyDetail(HotKeyType.ShadowUp));
        public CSDDCHelperLib.Entity.AttributeInfo ShadowDown { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("ShadowDown", new HotKeyDetail(HotKeyType.ShadowDown));
        public CSDDCHelperLib.Entity.AttributeInfo VolumeUp { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("VolumeUp", new HotKeyDetail(HotKeyType.VolumeUp));
        public CSDDCHelperLib.Entity.AttributeInfo VolumeDown { get; set; } = new CSDDCHelperLib.Entity.AttributeInfo("VolumeDown", new HotKeyDetail(HotKeyType.VolumeDown));
    }
}
