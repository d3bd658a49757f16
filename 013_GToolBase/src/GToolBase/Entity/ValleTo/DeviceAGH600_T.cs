/*
 * Bundles a device's light and audio settings, both created up front, with a UI string object left
 * null.
 */
using VelneRex.Data;
using MisaVex.Tools;
namespace GToolBase.Entity.ValleTo
{
    public class DeviceAGH600_T
    {
        public HeadsetLight LightInfo { get; set; } = new HeadsetLight();
        public AudioInfo AudioInfo { get; set; } = new AudioInfo();
        public RalmedexUIStringSingle DtsUIStringSingle { get; set; }
    }
}
