/*
 * Declares a callback type that takes three int codes and an unsigned event id.
 */
namespace ObmeFen
{
    public delegate void LPCNotifyRoutine(int Type, int Id, int ComponentType, uint EventId);
}
