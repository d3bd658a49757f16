/*
 * Holds a keyboard's settings in public fields prefilled with defaults: key matrix, lighting, an
 * 8192-byte macro buffer with 16 names, separate red, green and blue arrays of 132 entries, and
 * sync parameters.
 */
using BeiYingUSBLib.Data;
using BeiYingUSBLib.Data.Entities;

namespace GToolBase.Entity.BeiYing
{
    public class BeiYingKeyboard_T
    {
        public int[] Matrix = DeviceData.CreateGK530DefaultMatrix();
        public BeiYingLight LightInfo = new BeiYingLight();
        public byte[] Macro = new byte[8192];
        public string[] MacroNames = new string[16];
        public byte[] clrKeyR = new byte[132];
        public byte[] clrKeyG = new byte[132];
        public byte[] clrKeyB = new byte[132];

        public TMain_ParameterSet SyncData = DeviceData.TMain_ParameterSetDefault();
    }
}
