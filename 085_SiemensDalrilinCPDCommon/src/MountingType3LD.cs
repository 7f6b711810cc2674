/*
 * Mounting options for 3LD devices: fixed, in an enclosure, or in an enclosure with EMC.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    public enum MountingType3LD
    {
        None,
        FixedMounted,
        InEnclosure,
        InEnclosureWithEMC,
    }
}
