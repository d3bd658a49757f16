/*
 * Values run 0 to 8 in order; Web through Offline continue from Monitor's 2.
 */
namespace GToolBase.Entity
{
    public enum EqumentSatrt
    {
        All = 0,

        USB = 0x1,

        Monitor = 0x2,

        Web,

        Change,

        ConnectUndateLast,

        Default,

        Online,

        Offline
    }
}
