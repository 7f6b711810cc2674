using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;

namespace Shared.Motor.Infrastructure.Interfaces;
/// <summary>
/// Supplies the selectable and default motor and gearbox options for the axis chosen in Initialize.
/// </summary>
public interface IDimSpecDataProvider
{
    /// <summary>
    /// Initializes the dimensioning process for a given axis.
    /// </summary>
    /// <param name="axisId">The unique identifier of the axis.</param>
    /// <remarks>
    /// This method must be called prior to invoking any behavior methods.
    /// It prepares the required context based on the axis parameters, such as the motor type.
    /// </remarks>
    void Initialize(string axisId);

    /// <summary>
    /// The available methods are chosen from the ordered base list passed in; the other
    /// GetAvailable methods also take a base list.
    /// </summary>
    IEnumerable<CoolingMethod> GetAvailableCoolingMethods(IReadOnlyList<int> motorSeries, IReadOnlyList<CoolingMethod> orderedBaseList);
    /// <summary>
    /// Defaults take no base list, so they do not depend on the caller's ordering.
    /// </summary>
    IEnumerable<CoolingMethod> GetDefaultCoolingMethods(IReadOnlyList<int> motorSeries);
    IEnumerable<PoleSpeedFrequencySelection> GetAvailablePolesSpeedFrequencies(IReadOnlyList<int> motorSeries, StandardSupplySystem standardSupplySystem, IReadOnlyList<PoleSpeedFrequencySelection> orderedBaseList);
    IEnumerable<PoleSpeedFrequencySelection> GetDefaultPolesSpeedFrequencies(IReadOnlyList<int> motorSeries, StandardSupplySystem standardSupplySystem);
    /// <summary>
    /// The winding options depend on the supply system and the motor frequency as well as on the
    /// series.
    /// </summary>
    IEnumerable<WindingsSelection> GetAvailableWindings(IReadOnlyList<int> motorSeries, StandardSupplySystem standardSupplySystem, int motorFrequency, IReadOnlyList<WindingsSelection> orderedBaseList);
    IEnumerable<WindingsSelection> GetDefaultWindings(IReadOnlyList<int> motorSeries, StandardSupplySystem standardSupplySystem, int motorFrequency);
    IEnumerable<EfficiencyClass> GetAvailableEfficiencyClasses(IReadOnlyList<int> motorSeries, IReadOnlyList<EfficiencyClass> orderedBaseList);
    IEnumerable<EfficiencyClass> GetDefaultEfficiencyClasses(IReadOnlyList<int> motorSeries);
    /// <summary>
    /// Unlike the other methods, this one takes a mutable List for the base list and filters by
    /// gearbox series, not motor series.
    /// </summary>
    IEnumerable<GearLubricant> GetAvailableGearLubricants(IReadOnlyList<int> gearBoxSeries, List<GearLubricant> orderedBaseList);
    IEnumerable<GearLubricant> GetDefaultGearLubricants(IReadOnlyList<int> gearBoxSeries);
    /// <summary>
    /// Control modes depend on both the motor series and the converter series, and the result is a
    /// read-only list rather than a lazy sequence.
    /// </summary>
    IReadOnlyList<ControlMode> GetSupportedControlModes(IReadOnlyList<int> motorSeries, IReadOnlyList<int> converterSeries);
}
