/*
 * Fuse categories; there is no None member, so the default value 0 is SemiconductorFuse.
 */
namespace Siemens.Dalrilin.CPD.Common.Enums;

public enum TypeOfFuse
{
    SemiconductorFuse,
    LineProtectionFuse,
    AllRangeFuse
}
