/*
 * LED effect modes stored in one byte, valued 0 to 3.
 */
using System.Security.Cryptography;

namespace GToolBase.Option.Cmedia
{
    public enum GH300LEDEffect : byte
    {
        Static = 0,

        RepeatForward = 1,

        BackAndForth = 2,
        LookupTable = 3
    }
}
