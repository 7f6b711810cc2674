/*
 * Answers which motor dimensioning options are available or default for given series, and which
 * control modes a motor and converter pair both support. Each "available" query fetches the
 * permitted values from the motor database adapter once and then filters a caller-supplied ordered
 * list, so the caller's order is kept and the database only decides membership. Each "default"
 * query returns the adapter's result unchanged. Control modes come from two providers that
 * Initialize builds for one axis from injected factories; until Initialize has run, both are null
 * and the supported set is empty.
 */
using Shared.Axis.Infrastructure.Interfaces.Factories;
using Shared.Axis.Infrastructure.Interfaces.Navigators;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.Infrastructure.Interfaces;

namespace Shared.Motor.Infrastructure;

public sealed class DimSpecDataProvider : IDimSpecDataProvider
{
    private IDBAdapterForMotors DbAdapter { get; }

    private ISupportedControlModesProviderFactory<IMotorSupportedControlModesProvider> MotorSupportedControlModesProviderFactory { get; }
    private ISupportedControlModesProviderFactory<IConverterSupportedControlModesProvider> ConverterSupportedControlModesProviderFactory { get; }

    /// <summary>
    /// Null until Initialize is called; GetSupportedControlModes treats a null provider as
    /// supporting no modes.
    /// </summary>
    private ISupportedControlModesProvider MotorSupportedControlModesProvider { get; set; }
    private ISupportedControlModesProvider ConverterSupportedControlModesProvider { get; set; }

    public DimSpecDataProvider(
        IDBAdapterForMotors dbAdapter,
        ISupportedControlModesProviderFactory<IMotorSupportedControlModesProvider> motorSupportedControlModesProviderFactory,
        ISupportedControlModesProviderFactory<IConverterSupportedControlModesProvider> converterSupportedControlModesProviderFactory)
    {
        DbAdapter = dbAdapter;
        MotorSupportedControlModesProviderFactory = motorSupportedControlModesProviderFactory;
        ConverterSupportedControlModesProviderFactory = converterSupportedControlModesProviderFactory;
    }

    /// <summary>
    /// Builds one SizerAxis from the axis id and hands the same instance to both factories,
    /// replacing any providers from an earlier call.
    /// </summary>
    public void Initialize(string axisId)
    {
        var sizerAxis = new SizerAxis(axisId);

        MotorSupportedControlModesProvider = MotorSupportedControlModesProviderFactory.Create(sizerAxis);
        ConverterSupportedControlModesProvider = ConverterSupportedControlModesProviderFactory.Create(sizerAxis);
    }

    /// <summary>
    /// Example: with an ordered base list [A, B, C] and the adapter returning {C, A}, the result is
    /// [A, C]. The adapter is queried when this method runs, but the Where filter is deferred and
    /// runs each time the result is enumerated; a null base list is not guarded here, unlike the
    /// efficiency class and gear lubricant variants.
    /// </summary>
    public IEnumerable<CoolingMethod> GetAvailableCoolingMethods(IReadOnlyList<int> motorSeries, IReadOnlyList<CoolingMethod> orderedBaseList)
    {
        var availableCoolingMethods = DbAdapter.GetAvailableCoolingMethods(motorSeries);
        return orderedBaseList.Where(x => availableCoolingMethods.Contains(x));
    }

    public IEnumerable<CoolingMethod> GetDefaultCoolingMethods(IReadOnlyList<int> motorSeries)
    {
        return DbAdapter.GetDefaultCoolingMethods(motorSeries);
    }

    public IEnumerable<PoleSpeedFrequencySelection> GetAvailablePolesSpeedFrequencies(IReadOnlyList<int> motorSeries, StandardSupplySystem standardSupplySystem, IReadOnlyList<PoleSpeedFrequencySelection> orderedBaseList)
    {
        var availablePolesSpeedFrequencies = DbAdapter.GetAvailablePoleSpeedFrequencies(motorSeries, standardSupplySystem);
        return orderedBaseList.Where(x => availablePolesSpeedFrequencies.Contains(x));
    }

    public IEnumerable<PoleSpeedFrequencySelection> GetDefaultPolesSpeedFrequencies(IReadOnlyList<int> motorSeries, StandardSupplySystem standardSupplySystem)
    {
        return DbAdapter.GetDefaultPoleSpeedFrequencies(motorSeries, standardSupplySystem);
    }

    public IEnumerable<WindingsSelection> GetAvailableWindings(IReadOnlyList<int> motorSeries, StandardSupplySystem standardSupplySystem, int motorFrequency, IReadOnlyList<WindingsSelection> orderedBaseList)
    {
        var availableWindings = DbAdapter.GetAvailableWindings(motorSeries, standardSupplySystem, motorFrequency);
        return orderedBaseList.Where(x => availableWindings.Contains(x));
    }

    public IEnumerable<WindingsSelection> GetDefaultWindings(IReadOnlyList<int> motorSeries, StandardSupplySystem standardSupplySystem, int motorFrequency)
    {
        return DbAdapter.GetDefaultWindings(motorSeries, standardSupplySystem, motorFrequency);
    }

    public IEnumerable<EfficiencyClass> GetAvailableEfficiencyClasses(IReadOnlyList<int> motorSeries, IReadOnlyList<EfficiencyClass> orderedBaseList)
    {
        // A null base list yields an empty sequence without querying the adapter.
        if (orderedBaseList == null)
            return [];

        var availableValues = DbAdapter.GetAvailableEfficiencyClasses(motorSeries);
        return orderedBaseList.Where(x => availableValues.Contains(x));
    }

    public IEnumerable<EfficiencyClass> GetDefaultEfficiencyClasses(IReadOnlyList<int> motorSeries)
    {
        return DbAdapter.GetDefaultEfficiencyClasses(motorSeries);
    }

    public IEnumerable<GearLubricant> GetAvailableGearLubricants(IReadOnlyList<int> gearBoxSeries, List<GearLubricant> orderedBaseList)
    {
        if (orderedBaseList == null)
            return [];

        var availableValues = DbAdapter.GetAvailableGearLubricants(gearBoxSeries);
        // List.FindAll filters eagerly into a new list, so unlike the Where-based variants the
        // result does not re-run the filter on each enumeration.
        return orderedBaseList.FindAll(x => availableValues.Contains(x));
    }

    public IEnumerable<GearLubricant> GetDefaultGearLubricants(IReadOnlyList<int> gearBoxSeries)
    {
        return DbAdapter.GetDefaultGearLubricants(gearBoxSeries);
    }

    public IReadOnlyList<ControlMode> GetSupportedControlModes(IReadOnlyList<int> motorSeries, IReadOnlyList<int> converterSeries)
    {
        // Motor modes come from the motor series and converter modes from the converter series; a
        // missing provider or a null result becomes an empty list.
        var motorSupportedControlModes = MotorSupportedControlModesProvider?.GetSupportedControlModes(motorSeries) ?? [];
        var converterSupportedControlModes = ConverterSupportedControlModesProvider?.GetSupportedControlModes(converterSeries) ?? [];

        // Intersect keeps the motor list's order and drops duplicates; for example motor modes [V,
        // S, T] and converter modes [T, V] give [V, T], and if either side is empty the result is
        // empty.
        return motorSupportedControlModes.Intersect(converterSupportedControlModes).ToList();
    }
}
