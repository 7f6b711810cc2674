/*
 * UL altitude bands split at 1000 m. LessThan1000m is 0, the default.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    public enum UlInstallationAltitudes
    {
        LessThan1000m,
        MoreThan1000m
    }
}
