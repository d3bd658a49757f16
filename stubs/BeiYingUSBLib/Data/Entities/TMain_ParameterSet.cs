// Stand-in for the BeiYing vendor library BeiYingUSBLib (BeiYingUSBLib.Data.Entities.TMain_ParameterSet):
// the light-sync data sent with SendSyncData.
namespace BeiYingUSBLib.Data.Entities
{
    public class TMain_ParameterSet
    {
        public TMain_Light light = new TMain_Light();

        public byte brightness;

        public byte speed;

        internal TMain_ParameterSet Copy()
        {
            TMain_ParameterSet copy = (TMain_ParameterSet)MemberwiseClone();
            copy.light = light.Copy();
            return copy;
        }
    }

    public class TMain_Light
    {
        /// <summary>
        /// R、G、B
        /// </summary>
        public byte[] rgb = new byte[3];

        /// <summary>
        /// 1 为亮
        /// </summary>
        public byte on;

        public Mouse_EFFECT mode;

        internal TMain_Light Copy()
        {
            TMain_Light copy = (TMain_Light)MemberwiseClone();
            copy.rgb = (byte[])rgb?.Clone();
            return copy;
        }
    }
}
