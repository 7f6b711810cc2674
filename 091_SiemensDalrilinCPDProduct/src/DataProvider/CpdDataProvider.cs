/*
 * Gathers electrical data and per-feeder state for the CPD product. Breaker ratings and
 * short-circuit values are read from the technical data provider by order number (mlfb).
 * Cable-dimensioning results and infeed positions are kept in persistent storage keyed by group
 * id, while load-group results and STS simulation flags are kept as string properties on graph
 * groups. Feeder status comes from combining short-circuit, switching, and overload or
 * soft-starter checks, and mismatching devices are flagged through the status calculation service.
 * Infeed currents for IEC sum individual loads and load groups, and UL infeed values are delegated
 * to MainSwitchHelper.
 */
using System.Globalization;
using System.Linq.Expressions;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeederIEC;
using Siemens.Dalrilin.CPD.Product.Objects.LoadGroup;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;
using ProtectionType = Cyravex.Plugin.Product.LoadFeeder.ProtectionType;
using StartType = Cyravex.Plugin.Product.LoadFeeder.StartType;

namespace Siemens.Dalrilin.CPD.Product.DataProvider;

public partial class CpdDataProvider(
    ITechnicalDataProvider technicalDataProvider,
    IPersistentStorageContainer storageContainer,
    ICpdMainCircuitEnvironmentIec mainCircuitEnvironmentIec,
    ICpdMainCircuitEnvironmentUl mainCircuitEnvironmentUl,
    IStatusCalculationService statusCalculationService,
    IInfeedUlHelper infeedHelperUl,
    IInfeedIecHelper infeedHelperIec,
    ILoadValidator loadValidator) : ICpdDataProvider
{
    private readonly ITechnicalDataProvider m_TechnicalDataProvider = technicalDataProvider;
    private readonly IPersistentStorageContainer m_StorageContainer = storageContainer;
    private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironmentIec = mainCircuitEnvironmentIec;
    private readonly IStatusCalculationService m_StatusCalculationService = statusCalculationService;
    private readonly ICpdMainCircuitEnvironmentUl m_MainCircuitEnvironmentUl = mainCircuitEnvironmentUl;
    private readonly IInfeedIecHelper m_InfeedHelperIec = infeedHelperIec;
    private readonly ILoadValidator m_LoadValidator = loadValidator;
    private readonly IInfeedUlHelper m_InfeedHelperUl = infeedHelperUl;
    /// <summary>
    /// A single static instance shared by every provider; only GetRatedCurrent3VA reads from it.
    /// </summary>
    private static readonly DeviceData3VA m_DeviceData3VA = new();
    /// <summary>
    /// Multiplies the current of motion-controlled loads in the infeed sums, so a 10 A drive load
    /// counts as 12.5 A.
    /// </summary>
    public static readonly double VfdLineSideCurrentCorrectionFactor = 1.25;

    public ICpdMainCircuitEnvironmentIec MainCircuitEnvironmentIec => m_MainCircuitEnvironmentIec;

    public ICpdMainCircuitEnvironmentUl MainCircuitEnvironmentUl => m_MainCircuitEnvironmentUl;

    public IInfeedUlHelper InfeedHelperUl => m_InfeedHelperUl;

    public IInfeedIecHelper InfeedHelperIec => m_InfeedHelperIec;

    public ValueWithUnit GetNominalCurrentInOfCircuitBreaker(string mlfb)
    {
        // There is no null or blank check on mlfb here, unlike the other breaker lookups; the
        // number from BaseDeviceData is wrapped in amperes.
        return ValueWithUnit.Create(BaseDeviceData.GetRatedCurrentFromMlfb(mlfb), Unit.Ampere);
    }

    public ValueWithUnit GetShortCircuitBreakingCapacityIqOfCircuitBreaker(string mlfb, ValueWithUnit nominalVoltage)
    {
        if (string.IsNullOrWhiteSpace(mlfb))
        {
            return null;
        }

        // The voltage is converted to volts, and only 400, 500 or 690 select a PMD key. A null
        // voltage or any other value, such as 415 V, falls to the default arm, and the method
        // returns null.
        var pmdKey = nominalVoltage?.AsUnit(Unit.Volt).AsInt() switch
        {
            400 => Breaker3RV.ShortCircuitBreakingCapacityIcuAt400V.Key,
            500 => Breaker3RV.ShortCircuitBreakingCapacityIcuAt500V.Key,
            690 => Breaker3RV.ShortCircuitBreakingCapacityIcuAt690V.Key,
            _ => null,
        };
        if (pmdKey is null)
        {
            return null;
        }

        ValueWithUnit iqValue = null;
        // A PMD key missing for this mlfb is logged at debug level and yields null instead of an
        // exception; other exceptions from the data provider still propagate.
        try
        {
            iqValue = m_TechnicalDataProvider.GetValue(mlfb, pmdKey);
        }
        catch (KeyNotFoundException)
        {
            CPDLogger.Debug($"PMD-Key {pmdKey} was not found for Iq of circuit breaker {mlfb}");
        }

        return iqValue;
    }

    public ValueWithUnit GetShortCircuitTrippingCurrentOfCircuitBreaker(string mlfb, int tolerance)
    {
        if (string.IsNullOrWhiteSpace(mlfb))
        {
            return null;
        }

        var pmdKey = Breaker3RV.TripCurrentIi.Key;

        ValueWithUnit iiValue = null;
        try
        {
            iiValue = m_TechnicalDataProvider.GetValue(mlfb, pmdKey);
            // A positive tolerance raises Ii by that percentage, and zero or negative leaves it as
            // read. For example, Ii 100 with tolerance 20 gives factor 1.2 and 120 A. The scaled
            // number is re-wrapped in amperes.
            if (tolerance > 0)
            {
                var asDouble = iiValue.AsDouble();
                var factor = 1.0d + tolerance / 100d;
                iiValue = ValueWithUnit.Create(asDouble * factor, Unit.Ampere);
            }
        }
        catch (KeyNotFoundException)
        {
            CPDLogger.Debug($"PMD-Key {pmdKey} was not found for short circuit tripping current of circuit breaker {mlfb}");
        }

        return iiValue;
    }

    public double GetUlOverloadProtectionCurrent(IFeederUl feeder)
    {
        var serviceFactorThreshold = UlConstants.ServiceFactorThreshold;
        var serviceFactorCurrentReductionFactor = UlConstants.CurrentReductionByServiceFactor;

        // A null feeder, null associated load or null service factor all give 0.
        if (feeder?.AssociatedLoad?.ServiceFactor == null)
        {
            return 0;
        }

        // A service factor below the UL threshold scales the full-load current by the reduction
        // factor. At or above the threshold, the FLA in amperes is returned unchanged.
        if (feeder.AssociatedLoad.ServiceFactor < serviceFactorThreshold)
        {
            return serviceFactorCurrentReductionFactor * feeder.AssociatedLoad.CurrentFla.GetDouble(Unit.Ampere);
        }

        return feeder.AssociatedLoad.CurrentFla.GetDouble(Unit.Ampere);
    }

    public void SetCalculationResults(IFeederIec feeder, CableDimensioningSavingResult result)
    {
        ArgumentValidator.AssertNotNull(() => feeder);

        // IEC and UL results share one storage and one key, addressed by the load feeder group id.
        // Writing one kind replaces whatever was stored there before.
        var storage = m_StorageContainer.GetStorage(Constants.CableDimensioningStorageGuid);

        // The cast throws InvalidCastException if the feeder does not also implement ICpdFeeder.
        var loadFeederGroupId = ((ICpdFeeder)feeder).LoadFeederGroup.Id;
        storage.SetValue(loadFeederGroupId, Constants.CableDimensioningResultKey, result);
    }

    public void SetCalculationResults(IFeederUl feeder, CableDimensioningSavingResultUl result)
    {
        ArgumentValidator.AssertNotNull(() => feeder);

        var storage = m_StorageContainer.GetStorage(Constants.CableDimensioningStorageGuid);
        var loadFeederGroupId = ((ICpdFeeder)feeder).LoadFeederGroup.Id;
        storage.SetValue(loadFeederGroupId, Constants.CableDimensioningResultKey, result);
    }

    public void SetCalculationResults(ILoadGroupCb loadgroupProtector, CableDimensioningSavingResult result, IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => loadgroupProtector);
        ArgumentValidator.AssertNotNull(() => graph);

        // Load-group results are not put in persistent storage. They are serialized to JSON and
        // set as a property on the protector's group, which GetCalculationResult(ILoadGroupCb)
        // deserializes back.
        var resultJson = Serializer.Instance.Serialize(result);
        graph.GetWriter(loadgroupProtector.Group).SetProperty(Constants.LoadGroupCableDimensioningResultKey, resultJson);
    }

    public CableDimensioningSavingResult GetCalculationResult(IFeederIec feeder)
    {
        ArgumentValidator.AssertNotNull(() => feeder);

        var storage = m_StorageContainer.GetStorage(Constants.CableDimensioningStorageGuid);
        var loadFeederGroupId = ((ICpdFeeder)feeder)?.LoadFeederGroup?.Id;
        CableDimensioningSavingResult result;
        // The boolean from TryGetValue is ignored, so when nothing is stored the caller receives
        // whatever the out parameter holds.
        storage.TryGetValue(loadFeederGroupId, Constants.CableDimensioningResultKey, out result);
        return result;
    }

    public CableDimensioningSavingResultUl GetCalculationResult(IFeederUl feeder)
    {
        ArgumentValidator.AssertNotNull(() => feeder);

        var storage = m_StorageContainer.GetStorage(Constants.CableDimensioningStorageGuid);
        // Reads the same storage slot that SetCalculationResults(IFeederUl, ...) writes.
        var loadFeederGroupId = ((ICpdFeeder)feeder)?.LoadFeederGroup?.Id;
        CableDimensioningSavingResultUl result;
        storage.TryGetValue(loadFeederGroupId, Constants.CableDimensioningResultKey, out result);
        return result;
    }

    public CableDimensioningSavingResult GetCalculationResult(ILoadGroupCb loadgroupProtector)
    {
        ArgumentValidator.AssertNotNull(() => loadgroupProtector);

        // Reads the JSON written by SetCalculationResults(ILoadGroupCb, ...).
        var resultJson = loadgroupProtector.Group.GetProperty(Constants.LoadGroupCableDimensioningResultKey);
        return Serializer.Instance.Deserialize<CableDimensioningSavingResult>(resultJson);
    }

    public void SetInfeedGroupPositionInMainCircuitView(IReadOnlyGroup infeedGroup, string position)
    {
        ArgumentValidator.AssertNotNull(() => infeedGroup);
        ArgumentValidator.AssertNotNull(() => position);

        var storage = m_StorageContainer.GetStorage(Constants.InfeedGroupsStorageGuid);
        // The position string is stored under the infeed group id, in a storage separate from
        // cable-dimensioning results.
        storage.SetValue(infeedGroup.Id, Constants.InfeedPositionKey, position);
    }

    public void RemoveInfeedGroupPositionFromPersistentStorage(IReadOnlyGroup infeedGroup)
    {
        ArgumentValidator.AssertNotNull(() => infeedGroup);

        var storage = m_StorageContainer.GetStorage(Constants.InfeedGroupsStorageGuid);
        storage.Remove(infeedGroup, Constants.InfeedPositionKey);
    }

    public string GetInfeedGroupPositionInMainCircuitView(IReadOnlyGroup infeedGroup)
    {
        ArgumentValidator.AssertNotNull(() => infeedGroup);

        var storage = m_StorageContainer.GetStorage(Constants.InfeedGroupsStorageGuid);
        // The TryGetValue result is ignored; the out string is returned as is when no position was
        // stored.
        storage.TryGetValue(infeedGroup.Id, Constants.InfeedPositionKey, out string position);
        return position;
    }

    public void SetStsSimulationInvalidStatus(IReadOnlyGroup loadFeederGroup, bool isInvalid, IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => loadFeederGroup);
        ArgumentValidator.AssertNotNull(() => graph);

        var feederWriter = graph.GetWriter(loadFeederGroup);
        // Written with the invariant culture as "True" or "False", so bool.TryParse in
        // GetStsSimulationInvalidStatus reads it back regardless of UI culture.
        var value = isInvalid.ToString(CultureInfo.InvariantCulture);
        feederWriter.SetProperty(Constants.IsStsSimulationInvalid, value);
    }

    public void RemoveStsSimulationInvalidStatus(IReadOnlyGroup loadFeederGroup, IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => loadFeederGroup);
        ArgumentValidator.AssertNotNull(() => graph);

        var feederWriter = graph.GetWriter(loadFeederGroup);
        feederWriter.RemoveProperty(Constants.IsStsSimulationInvalid);
    }

    public bool GetStsSimulationInvalidStatus(IReadOnlyGroup loadFeederGroup)
    {
        ArgumentValidator.AssertNotNull(() => loadFeederGroup);

        // A missing or unparsable property leaves result false, so an absent flag reads as "not
        // invalid".
        bool.TryParse(loadFeederGroup.GetProperty(Constants.IsStsSimulationInvalid), out var result);

        return result;
    }

    public FeederStatus GetStatusForFeeder(ICpdFeeder feeder)
    {
        if (feeder == null)
        {
            // A null feeder is reported as not configured rather than throwing, unlike
            // HasFeederMissingDevices.
            return FeederStatus.NotConfigured;
        }

        return HasFeederMissingDevices(feeder) ? FeederStatus.NoDevicesFound : FeederStatus.Ok;
    }

    public LoadStatus GetStatusForLoad(ICpdElectricalLoad cpdElectricalLoad)
    {
        // Load status comes entirely from the injected load validator.
        return m_LoadValidator.Validate(cpdElectricalLoad);
    }

    public bool HasFeederMissingDevices(ICpdFeeder feeder)
    {
        if (feeder == null)
        {
            throw new ArgumentNullException(nameof(feeder));
        }

        // Each check is combined with |=, so every check runs and the result is true if any one
        // reports a missing device.
        var hasMissingDevices = false;
        hasMissingDevices |= IsShortCircuitProtectionDeviceMissing(feeder);
        hasMissingDevices |= AreSwitchingDevicesMissingForStartType(feeder);

        // Soft-started motor loads are checked for a soft starter instead of an overload device. Every
        // other load type, including feeders with no associated load, is checked for an overload
        // device.
        if (feeder.AssociatedLoad?.LoadType == CpdElectricalLoadType.MotorSoftStarted)
        {
            hasMissingDevices |= IsSoftStarterDeviceMissing(feeder);
        }
        else
        {
            hasMissingDevices |= IsOverloadDeviceMissing(feeder);
        }

        return hasMissingDevices;
    }

    public void InvalidateFeederDevices(IReadOnlyGroup controlsGroup, string caption, string message)
    {
        ArgumentValidator.AssertNotNull(() => controlsGroup);
        // Only the first child group of the controls group is treated as the feeder. With no child
        // group, nothing is invalidated.
        var feeder = controlsGroup.GetGroups().FirstOrDefault();
        if (feeder != null)
        {
            var devices = feeder.GetDevices();
            InvalidateDevices(devices, caption, message);
        }
    }

    public ValueWithUnit GetInfeedResultingCurrent(InfeedIecModel infeed)
    {
        ArgumentValidator.AssertNotNull(() => infeed);
        // Only direct child groups are examined; load feeder groups and load groups are picked
        // from them separately.
        var groups = (infeed.Group as IReadOnlyGroup).GetGroups();

        var loadFeederGroups = new List<IReadOnlyGroup>();
        loadFeederGroups.AddRange(groups.Where(group => LoadFeederIecExtensibleGroupType.IsLoadFeederGroup(group)));
        // Only the first electrical load of each load feeder group counts. Groups without a load,
        // and loads whose concurrency group is None, are dropped before summing.
        var loads = loadFeederGroups.Select(group =>
            {
                var elements = m_MainCircuitEnvironmentIec.GetElectricalLoads(group);
                return elements.FirstOrDefault();
            })
            .Where(load => load != null)
            .Where(DoesLoadParticipateInfeedSumCurrentCalculation)
            .ToArray();

        var loadGroups = groups.Where(group => LoadGroupExtensibleGroupType.IsLoadGroupGroupType(group));

        var individualLoadsResultingCurrent = CalculateInfeedResultingCurrent(loads);
        var loadGroupsResultingCurrent = CalculateInfeedResultingCurrentForLoadGroups(loadGroups);

        // The load-group and individual-load totals are added before rounding. For example, 40 A
        // from load groups plus 25.5 A from loads gives 65.5 A, which then passes through
        // RoundUp(2).
        return ValueWithUnit.Create((loadGroupsResultingCurrent + individualLoadsResultingCurrent).RoundUp(2), Unit.Ampere);
    }

    private static bool IsShortCircuitProtectionDeviceMissing(ICpdFeeder feeder)
    {
        // For user-defined loads, a device is missing only if the user config asks for a
        // protection type other than None and none is assigned. Otherwise, classic-controls
        // feeders never report a missing short-circuit device.
        if (feeder.AssociatedLoad?.IsUserDefinedLoad ?? false)
        {
            return feeder.UserDefinedConfig.ShortCircuitProtectionDeviceType !=
                   ShortCircuitProtectionDeviceType.None &&
                   feeder.ShortCircuitProtectionDevice == null;
        }

        return feeder.SwitchingTechnology != FeederSwitchingTechnology.ClassicControls &&
               IsShortCircuitDeviceMissingForProtectionType(feeder);
    }

    private static bool IsShortCircuitDeviceMissingForProtectionType(ICpdFeeder feeder)
    {
        // Only fuseless and fused protection are checked; any other protection type never reports
        // a missing short-circuit device.
        switch (feeder.ProtectionType)
        {
            case ProtectionType.Fuseless:
                return feeder.ShortCircuitProtectionDevice == null;
            case ProtectionType.Fused:
                {
                    // UL feeders count as missing when the fuse or its current value is absent,
                    // whatever the load type.
                    if (feeder is IFeederUl ul)
                    {
                        return ul.Fuse?.FuseCurrent == null;
                    }

                    // For an IEC directly switched motor without a fuse device, the outcome is
                    // decided by the switching-device count instead of by the fuse.
                    if (feeder.AssociatedLoad?.LoadType == CpdElectricalLoadType.MotorDirectlySwitched &&
                        feeder.FuseDevice == null)
                    {
                        return AreSwitchingDevicesMissingForStartType(feeder);
                    }

                    return feeder.FuseDevice == null;
                }

            default:
                return false;
        }
    }

    /// <summary>
    /// Only overload types outside these three need a device, and only then can a null device mark
    /// the feeder incomplete.
    /// </summary>
    private static bool IsOverloadDeviceMissing(ICpdFeeder feeder)
    {
        // None, protection in the breaker (InMCB) and electronic overload protection need no separate overload device.
        return !feeder.OverloadProtection.IsOneOf(CpdOverloadProtection.InMCB, CpdOverloadProtection.None, CpdOverloadProtection.ElectronicalOverloadRelay) && feeder.OverloadProtectionDevice == null;
    }

    private static bool IsSoftStarterDeviceMissing(ICpdFeeder feeder)
    {
        return feeder.SoftStarterDevice == null;
    }

    private static bool AreSwitchingDevicesMissingForStartType(ICpdFeeder feeder)
    {
        var missingDevices = false;
        // Required switching-device counts: reversing needs 2 (1 under classic controls),
        // star-delta needs 3, and any other start type needs at least 1. A non-classic reversing
        // feeder with one contactor gives 1 < 2, so it is missing devices.
        var missingDevicesForStartSequence = 2;

        if (feeder.SwitchingTechnology == FeederSwitchingTechnology.ClassicControls)
        {
            missingDevicesForStartSequence = 1;
        }

        switch (feeder.StartType)
        {
            case StartType.Reversing:
                missingDevices |= feeder.SwitchingDevices.Count() < missingDevicesForStartSequence;
                break;
            case StartType.StarDelta:
                missingDevices |= feeder.SwitchingDevices.Count() < 3;
                break;
            default:
                missingDevices |= !feeder.SwitchingDevices.Any();
                break;
        }

        return missingDevices;
    }

    private void InvalidateDevices(IEnumerable<IReadOnlyDevice> devices, string caption, string message)
    {
        if (devices == null)
        {
            return;
        }

        // A null or empty sequence returns without touching the status service.
        if (!devices.Any())
        {
            return;
        }

        foreach (var device in devices)
        {
            // Each device gets an Error result under the fixed "devices not matching" status id,
            // carrying the given caption and message.
            m_StatusCalculationService.UpdateResult(device, new Guid(Constants.DevicesNotMatchingStatusId),
                new DeviceStatusResult(caption, message, CalculationResultType.Error));
        }
    }

    private static bool DoesLoadParticipateInfeedSumCurrentCalculation(ICpdElectricalLoad load)
    {
        // Loads assigned to ConcurrencyGroup.None are left out of the infeed sum current.
        return load.ConcurrencyGroup != ConcurrencyGroup.None;
    }

    private static double GetSinglePhaseLoadCurrent(IEnumerable<ICpdElectricalLoad> electricalloads)
    {
        // Single-phase loads are grouped by phase and each phase's currents are summed.
        // Motion-controlled loads are scaled by the VFD factor, and a null current counts as 0.
        var maximumCurrentLoadPerPhase = electricalloads.GroupBy(
            load => load.Phase,
            (key, values) => new
            {
                Key = key,
                Total = values.Sum(x =>
                {
                    var criticalCurrent = x.IsMotionControlledLoad ? x.Current * VfdLineSideCurrentCorrectionFactor : x.Current;
                    return criticalCurrent?.GetDouble(Unit.Ampere) ?? 0.0;
                }),
            });

        // With no single-phase loads at all, nothing is grouped and the contribution is 0.
        if (!maximumCurrentLoadPerPhase.Any())
        {
            return 0;
        }

        // Only phases whose enum value is not negative are compared, and the largest phase total
        // is taken. For example, L1 with 10 A and 6 A gives 16, and L2 with an 8 A drive gives 10,
        // so the result is 16. If only negative phases exist, DefaultIfEmpty gives 0.
        var maximumLoadCurrentValue = maximumCurrentLoadPerPhase
            .Where(g => ((int)g.Key) > -1)
            .Select(a => a.Total)
            .DefaultIfEmpty(0).Max();
        return maximumLoadCurrentValue;
    }

    private double CalculateInfeedResultingCurrent(IEnumerable<ICpdElectricalLoad> eligibleLoads)
    {
        // Three-phase loads add their full current, while all single-phase loads together add just
        // the largest phase total. For example, 20 A plus an 8 A drive (10 A) gives 30, plus a 16
        // A maximum phase, for 46 A. Except yields distinct elements, so a load listed twice is
        // counted once.
        var singlePhaseLoads = eligibleLoads.Where(load => load.IsSinglePhaseLoad());
        var threePhaseLoads = eligibleLoads.Except(singlePhaseLoads);
        var threePhaseLoadsCurrent = 0.0;
        foreach (var load in threePhaseLoads)
        {
            var loadCurrent = load.Current?.GetDouble(Unit.Ampere) ?? 0;

            if (load.IsMotionControlledLoad)
            {
                loadCurrent *= VfdLineSideCurrentCorrectionFactor;
            }

            threePhaseLoadsCurrent += loadCurrent;
        }

        var singlePhaseLoadCurrent = GetSinglePhaseLoadCurrent(singlePhaseLoads);
        return threePhaseLoadsCurrent + singlePhaseLoadCurrent;
    }

    private double CalculateInfeedResultingCurrentForLoadGroups(IEnumerable<IReadOnlyGroup> loadGroups)
    {
        var LoadGroupCurrentSum = 0.0;

        foreach (var element in loadGroups)
        {
            var loadGroup = m_InfeedHelperIec.GetLoadGroupModel(element);
            var groupProtector = loadGroup.LoadGroupProtector;

            // Only protectors marked Yes contribute. They add either the computed group sum
            // current (called with false) or the user-entered rated current, depending on the
            // automatic-calculation flag.
            if (groupProtector.IsInInfeedSumCurrent == LoadGroupInInfeedSumCurrent.Yes)
            {
                LoadGroupCurrentSum += groupProtector.CalculateLoadGroupCbRatedCurrentAutomatically
                    ? loadGroup.GetLoadGroupSumCurrent(false)
                    : groupProtector.LoadGroupCbRatedCurrent.AsDouble();
            }
        }

        return LoadGroupCurrentSum;
    }

    public ValueWithUnit GetInfeedResultingCurrent(InfeedUlModel infeed, MainSwitchType mainSwitchType)
    {
        ArgumentValidator.AssertNotNull(() => infeed);

        // The UL value comes from MainSwitchHelper for the given main switch type, and is passed
        // through RoundUp(2) and wrapped in amperes.
        return ValueWithUnit.Create(MainSwitchHelper.GetInfeedMinimumCurrentUl(infeed, mainSwitchType).RoundUp(2), Unit.Ampere);
    }

    public double GetTripCurrentFor3VA(string mlfb, double ratedCurrentOfFeeder, double pickupValue, int motorPower, MotorEfficiencyClass motorEfficiency,
        int temperature) => CircuitBreakerProvider.GetTripCurrentFor3VA(mlfb, ratedCurrentOfFeeder, pickupValue, motorPower, motorEfficiency, temperature);

    /// <summary>
    /// Reads from the shared static DeviceData3VA instance.
    /// </summary>
    public double GetRatedCurrent3VA(string mlfb, int temperature, bool useTemperatureDependendCurrent) => m_DeviceData3VA.GetRatedCurrent(mlfb, temperature, useTemperatureDependendCurrent);

    public double GetConductorMinimumAmpacityUl(InfeedUlModel infeed) => MainSwitchHelper.GetFeederConductorMinimumAmpacityUl(infeed);

    public ICpdInfeed GetInfeedSettings(ICpdFeeder cpdFeeder)
    {
        // Dispatches on the runtime feeder type. A null feeder, a feeder that is neither IEC nor
        // UL, or a null helper all yield null.
        return cpdFeeder switch
        {
            IFeederIec iecFeeder => InfeedHelperIec?.GetInfeedSettings(iecFeeder),
            IFeederUl ulFeeder => InfeedHelperUl?.GetInfeedSettings(ulFeeder),
            _ => null,
        };
    }
}
