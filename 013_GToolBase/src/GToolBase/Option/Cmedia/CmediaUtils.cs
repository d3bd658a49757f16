/*
 * Maps an audio info object to an ObmeFen DeviceType: render info gives eRender, and any other
 * value, including null, gives eCapture.
 */
using ObmeFen;
using Gtool.Entity.Headset.GH300;

namespace GToolBase.Option.Cmedia
{
    public static class CmediaUtils
    {
        public static DeviceType GetDeviceType(this GH300AudioInfoBase audioInfo)
        {
            switch (audioInfo)
            {
                case GH300RenderInfo _:
                    return DeviceType.eRender;
                default:
                    return DeviceType.eCapture;
            }
        }
    }
}
