/*
 * The protection functions a 3VA trip unit offers, with None first as 0.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    public enum TripUnitFunction3VA
    {
        None,
        ElisaLI,
        I,
        LI,
        LIG,
        LSI,
        LSIG,
        NoProtection,
        LSIG_AlarmOnly,
        LIDTVE
    }
}
