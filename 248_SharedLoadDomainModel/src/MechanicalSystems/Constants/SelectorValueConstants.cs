/*
 * String values for option selectors, each equal to its identifier. ByMass and ByDensity match the
 * member names of InertiaCalculationMethod, so that enum's ToString output equals them.
 */
namespace Shared.Load.DomainModel.MechanicalSystems.Constants;

public static class SelectorValueConstants
{
    public const string ByMass = "ByMass";
    public const string ByDensity = "ByDensity";
    public const string Module = "Module";
    public const string ToothPitch = "ToothPitch";
    public const string Circumference = "Circumference";
    public const string SpecificValue = "SpecificValue";

    public const string ByBearingRollingTrackGuide = "ByBearingRollingTrackGuide";
    public const string Diameter = "Diameter";
    public const string ByRatio = "ByRatio";
}
