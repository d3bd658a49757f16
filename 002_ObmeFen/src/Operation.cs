/*
 * Virtual-surround request codes numbered from 1, so GETGUID is 1 and PARAMSVALUE is 4.
 */
namespace ObmeFen
{
    internal enum Operation
    {
        KSPROPERTY_VIRTUALSURROUND_GETGUID = 1,
        KSPROPERTY_VIRTUALSURROUND_GETNUMOFPARAMELEMENT,
        KSPROPERTY_VIRTUALSURROUND_GETPARAMRANGE,
        KSPROPERTY_VIRTUALSURROUND_PARAMSVALUE
    }
}
