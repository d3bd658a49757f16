/*
 * Holds three integer settings, each exposed as a read-write property.
 */
namespace GToolBase.Entity
{
    public class GlobalInfo
    {
        public int RunStartUp { get; set; }
        public int AlwaysTop { get; set; }
        public int SyncMessage { get; set; }

    }
}
