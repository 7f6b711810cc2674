/*
 * Supplies a fixed list of preset material densities as selectable parameter values, all in
 * kilograms per cubic decimetre and each tagged with the caller's target parameter name. The
 * method is an iterator, so values are produced lazily in a fixed order from highest density to
 * lowest.
 */
using Siemens.Sizer.UnitHandling.Ids;

namespace Shared.Load.DomainModel.MechanicalSystems.DomainObjects;

public static class DensityValueSource
{
    /// <summary>
    /// Because of yield return nothing is built until enumeration, and each enumeration creates new
    /// PossibleParameterValue instances, so callers can change them without affecting later lists.
    /// The targetParameterName argument is copied into every entry unchanged, and the ten entries
    /// run from 8.55 down to 0.92.
    /// </summary>
    public static IEnumerable<PossibleParameterValue> GetDensityValues(string targetParameterName)
    {
        // Every entry shares the same unit id, so a consumer can compare Value across entries
        // without converting units.
        yield return new PossibleParameterValue()
        {
            DescriptionId = "ID_CuZn_alloy",
            Value = 8.55,
            UnitId = UnitId.Kilogram_In_Cubic_Decimeter,
            SigDigit = 3,
            TargetParameter = targetParameterName
        };

        yield return new PossibleParameterValue()
        {
            DescriptionId = "ID_CuSn_alloy",
            Value = 8.15,
            UnitId = UnitId.Kilogram_In_Cubic_Decimeter,
            SigDigit = 3,
            TargetParameter = targetParameterName
        };

        yield return new PossibleParameterValue()
        {
            DescriptionId = "ID_Steel",
            Value = 7.85,
            UnitId = UnitId.Kilogram_In_Cubic_Decimeter,
            SigDigit = 3,
            TargetParameter = targetParameterName
        };

        yield return new PossibleParameterValue()
        {
            DescriptionId = "ID_CuAl_alloy",
            Value = 7.55,
            UnitId = UnitId.Kilogram_In_Cubic_Decimeter,
            SigDigit = 3,
            TargetParameter = targetParameterName
        };

        // SigDigit matches the significant digits written in Value, so 7.2 gets 2 while neighbours
        // such as 7.85 and 7.12 get 3.
        yield return new PossibleParameterValue()
        {
            DescriptionId = "ID_GGG_50",
            Value = 7.2,
            UnitId = UnitId.Kilogram_In_Cubic_Decimeter,
            SigDigit = 2,
            TargetParameter = targetParameterName
        };

        yield return new PossibleParameterValue()
        {
            DescriptionId = "ID_GGL_25",
            Value = 7.12,
            UnitId = UnitId.Kilogram_In_Cubic_Decimeter,
            SigDigit = 3,
            TargetParameter = targetParameterName
        };

        // Value 2.7 likewise carries SigDigit 2, as does 0.92 further down.
        yield return new PossibleParameterValue()
        {
            DescriptionId = "ID_Aluminium",
            Value = 2.7,
            UnitId = UnitId.Kilogram_In_Cubic_Decimeter,
            SigDigit = 2,
            TargetParameter = targetParameterName
        };

        yield return new PossibleParameterValue()
        {
            DescriptionId = "ID_Concrete",
            Value = 2.35,
            UnitId = UnitId.Kilogram_In_Cubic_Decimeter,
            SigDigit = 3,
            TargetParameter = targetParameterName
        };

        yield return new PossibleParameterValue()
        {
            DescriptionId = "ID_PVC",
            Value = 1.39,
            UnitId = UnitId.Kilogram_In_Cubic_Decimeter,
            SigDigit = 3,
            TargetParameter = targetParameterName
        };

        yield return new PossibleParameterValue()
        {
            DescriptionId = "ID_Polyethylene",
            Value = 0.92,
            UnitId = UnitId.Kilogram_In_Cubic_Decimeter,
            SigDigit = 2,
            TargetParameter = targetParameterName
        };
    }
}
