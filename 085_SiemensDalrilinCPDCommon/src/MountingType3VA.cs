/*
 * The 3LD mounting options, plus a drawout unit for 3VA devices.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    public enum MountingType3VA
    {
        None,
        FixedMounted,
        InEnclosure,
        InEnclosureWithEMC,
        DrawoutUnit
    }
}
