/*
 * Holds the threshold checks of the continuous-duty temperature search, each a thin wrapper over
 * CompareDouble. The gearbox and current limits come in through the constructor, the housing check
 * uses a fixed allowed change of 1.0, and the winding limit is passed on each call.
 */
using Shared.Motor.DomainServices.ThermalModel.Compare;

namespace Shared.Motor.DomainServices.ThermalModel.S1CurveCalculation.Comparer4S1;

/// <summary>
/// Checks the gearbox temperature against its maximum allowed temperature.
/// </summary>
public class GearboxTempComparer : IGearboxTempComparer
{
    private const double AllowedTempDiff = 1.0;
    private readonly double _maxAllowedTemp;

    public GearboxTempComparer(double maxAllowedTemp)
    {
        _maxAllowedTemp = maxAllowedTemp;
    }

    /// <summary>
    /// Adds the 1.0 margin to the limit: with a limit of 100, a temperature of 100.5 is above the
    /// plain limit but not above the limit with the margin, which needs more than 101.
    /// </summary>
    public bool IsGearboxTempHigherThanLimitWithAllowedDiff(double gearboxTemp) =>
        CompareDouble.IsGreater(gearboxTemp, _maxAllowedTemp + AllowedTempDiff);

    public bool IsGearboxTempHigherThanLimit(double gearboxTemp) => CompareDouble.IsGreater(gearboxTemp, _maxAllowedTemp);

    public bool IsGearboxTempLowerThanLimit(double gearboxTemp) => CompareDouble.IsLower(gearboxTemp, _maxAllowedTemp);
}

/// <summary>
/// Takes the change of the housing temperature between two passes.
/// </summary>
public class HousingTempComparer : IHousingTempComparer
{
    public double AllowedTempDiffHousing => 1.0;

    /// <summary>
    /// Takes the absolute value, so a drop of 1.5 counts the same as a rise of 1.5.
    /// </summary>
    public bool IsHousingTempDiffHigherThanAllowedDiff(double housingTemp) =>
        CompareDouble.IsGreater(Math.Abs(housingTemp), AllowedTempDiffHousing);
}

public class WindingTempComparer : IWindingTempComparer
{
    public bool IsWindingTempHigherThanMax(double windingTemp, double max) => CompareDouble.IsGreater(windingTemp, max);

    public bool IsWindingTempLowerThan(double windingTemp, double max) => CompareDouble.IsLower(windingTemp, max);
}

/// <summary>
/// Compares a current with the maximum given at construction (the stall current for S1).
/// </summary>
public class CurrentComparer : ICurrentComparer
{
    private const double AllowedRelativeDiff = 0.01;
    private readonly double _maxCurrent;

    public CurrentComparer(double maxCurrent)
    {
        _maxCurrent = maxCurrent;
    }

    public bool IsCurrentHigherThanMax(double current) => CompareDouble.IsGreater(current, _maxCurrent);

    public bool IsCurrentLowerThanMaxWithDiff(double current) =>
        CompareDouble.IsLower(current, _maxCurrent * (1 - AllowedRelativeDiff));

    /// <summary>
    /// Divides by the maximum as given; a maximum of zero gives infinity, or NaN for a zero
    /// current.
    /// </summary>
    public double GetCurrentRatioToMax(double current) => current / _maxCurrent;
}
