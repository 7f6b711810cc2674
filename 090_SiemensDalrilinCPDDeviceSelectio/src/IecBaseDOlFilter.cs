/*
 * Selects IEC motor feeder combinations from the master table loaded under "Export_IEC".
 * SelectBestFeeder rejects soft-starter and semiconductor start types, IE4 motors and panel
 * temperatures above 40 °C. It then has SelectProtectionDevice clear the shared FilterHandler, add
 * one criterion group per input property and run SelectMlfbs. Each matching row becomes an
 * IecMasterTableElement, for which FindBestDevicesWithSameConnectionType picks the short-circuit,
 * switching and overload devices, retrying with the other terminal type when connection types are
 * mixed. Results with a missing device or an electronic overload relay transformer are dropped,
 * and the rest are sorted by IecResultComparer.
 */
using StartType = Cyravex.Plugin.Product.LoadFeeder.StartType;
using ProtectionType = Cyravex.Plugin.Product.LoadFeeder.ProtectionType;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.DeviceSelection.Base;
using Siemens.Dalrilin.CPD.DeviceSelection.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.DeviceData;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec;
using Siemens.Dalrilin.CPD.DeviceSelection.Interfaces;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection;

/// <summary>
/// Base class for filters that handle the IEC LO products.
/// </summary>
public class IecBaseDOlFilter : BaseDOlFilter, IIecDeviceSelector
{
    /// <summary>
    /// This is the master-table Start value for direct-on-line rows, used for the direct, reversing
    /// and semiconductor start types; star-delta matches "YD" instead.
    /// </summary>
    private const string m_StartCompareValue = "DOL";
    /// <summary>
    /// All selection runs against the master-table product group rather than a single device
    /// family.
    /// </summary>
    public IecBaseDOlFilter(ICpdBackendServiceContainer services) : base(services, PmdProductGroup.PmdMasterTable)
    {
    }

    /// <summary>
    /// Like its UL sibling, this selector answers only through SelectBestFeeder; the generic entry point is not
    /// supported.
    /// </summary>
    public override IList<IDeviceFilterResult> SelectDevice(BaseInputArgs inputArgs, IList<string> mlfbSearchSpace, CultureInfo culture, out DeviceFilterLog filterLog, out IList<string> mlfbResults)
    {
        // Always throws, whatever the arguments.
        throw new System.NotSupportedException();
    }

    /// <inheritdoc />
    IList<IecDeviceSelectorResult> IIecDeviceSelector.SelectBestFeeder(IecDeviceSelectorInputArgs inputArgs, IList<string> mlfbSearchSpace, out DeviceFilterLog filterLog, out IecParametersToGetValidFeeder alternatives, CultureInfo cultureInfo)
    {
        var feederResults = new List<IecDeviceSelectorResult>();
        var feeders = new List<IecMasterTableElement>();
        // This default log is replaced by the one from SelectProtectionDevice whenever the hard
        // criteria pass, so the temperature reason below is returned only when the search is
        // skipped.
        filterLog = new DeviceFilterLog(PmdProductGroup.PmdMasterTable);
        alternatives = null;
        // Every call resets the shared search space to the IEC master table before any filtering.
        MlfbHandler.Set(this.Services, "Export_IEC");

        if(inputArgs != null)
        {
            // check hard criteria
            var invalidStartTypeFound = inputArgs.StartType == StartType.SoftStarter || inputArgs.StartType == StartType.DirectWithSemiconductor;
            // An IE4 motor stops the search, as does a soft-starter or semiconductor start type;
            // neither case adds a reason to the log.
            var correctEfficiencyClassFound = inputArgs.MotorEfficiencyClass == MotorEfficiencyClass.Ie4;
            // Only temperatures strictly above 40 °C fail; 40 itself passes.
            var temperatureIsInvalid = inputArgs.TemperatureInsidePanel > 40;

            if (temperatureIsInvalid)
                filterLog.FailureReasons.AddReason(ReasonNoResult.TemperatureNotSupportedByProductGroup, string.Empty, inputArgs.TemperatureInsidePanel);

            if (!invalidStartTypeFound && !correctEfficiencyClassFound && !temperatureIsInvalid)
            {
                // get all possible feeders
                var mlfbListFiltered = SelectProtectionDevice(inputArgs, out filterLog, out alternatives, cultureInfo);

                foreach (var mlfb in mlfbListFiltered)
                {
                    feeders.Add(new IecMasterTableElement(mlfb));
                }

                // select devices for feeder
                foreach (var feeder in feeders)
                {
                    // Null comes back only for a null argument. FeederButNoDevicesFound marks a
                    // row where at least one of the required short-circuit, contactor or overload
                    // devices was not found.
                    var result = this.FindBestDevicesWithSameConnectionType(feeder, inputArgs);
                    if (result != null && !result.FeederButNoDevicesFound)
                    {
                        // A result with no overload device, or with no article number on it, is
                        // kept. A result whose overload article number contains the electronic
                        // overload relay transformer prefix is dropped.
                        if (result.OverloadProtectionMlfb == null
                            || result.OverloadProtectionMlfb.ArticleMlfb == null
                            || !result.OverloadProtectionMlfb.ArticleMlfb.Contains(Constants.ElectronicOverloadRelayTransformerMlfbStart))
                        {
                            feederResults.Add(result);
                        }
                    }
                }

                // sort results
                var comparer = new IecResultComparer(inputArgs);
                feederResults.Sort(comparer);
                // With no matching rows at all, the reasons are pulled from the search log. With
                // rows but no kept result, the empty outcome is reported as an unsupported control
                // voltage, giving the control voltage type and value.
                if (feeders.Count == 0 && filterLog != null) { filterLog.ExtractFailureReasonsFromLog(); }
                else if (feederResults.Count == 0 && filterLog != null)
                {
                    filterLog.FailureReasons.AddReason(ReasonNoResult.ControlVoltageNotSupportedByFeeders, string.Empty, inputArgs.ControlCircuitVoltageType.ToString(), inputArgs.ControlCircuitVoltage.ToString(CultureInfo.InvariantCulture));
                }
            }
        }
        // This runs even when the arguments are null or the hard criteria fail, in which case the
        // list is empty.
        if (!this.DeliverWildcardMlfbs) { RemoveDoubleResults(feederResults); }

        return feederResults;
    }

    /// <inheritdoc />
    public IEnumerable<IecMasterTableElement> GetMasterTable()
    {
        // This log is filled by SelectMlfbs but never returned.
        var filterLog = new DeviceFilterLog(PmdProductGroup.PmdMasterTable);
        IList<IecMasterTableElement> feeders = new List<IecMasterTableElement>();

        MlfbHandler.Set(this.Services, "Export_IEC");
        // Clearing the criteria means no filter from an earlier selection limits the table read.
        this.FilterHandler.Filters = new List<IFilterCriteria>();

        var mlfbListFiltered = SelectMlfbs(ref filterLog, System.Globalization.CultureInfo.InvariantCulture);

        foreach (var mlfb in mlfbListFiltered)
        {
            feeders.Add(new IecMasterTableElement(mlfb));
        }

        return feeders;
    }

    private IList<string> SelectProtectionDevice(IecDeviceSelectorInputArgs inputArgs, out DeviceFilterLog filterLog, out IecParametersToGetValidFeeder alternatives, CultureInfo cultureInfo)
    {
        IList<string> feeders = new List<string>();

        alternatives = null;
        filterLog = new DeviceFilterLog(PmdProductGroup.PmdMasterTable);
        // A null here returns an empty list without touching the filters.
        if (inputArgs == null)
        {
            alternatives = null;
            return new List<string>();
        }

        // The criteria list is shared with other selections on this instance, so it is replaced
        // before the Add helpers append to it. SelectMlfbs then applies all of the criteria
        // together.
        this.FilterHandler.Filters = new List<IFilterCriteria>();

        // power: must be found
        AddPowerFilter(inputArgs);
        AddVoltageFilter(inputArgs);
        AddOverloadFilter(inputArgs);
        AddMotorCurrentFilter(inputArgs);
        AddStartTypeFilter(inputArgs);
        // Unlike most groups, the breaking-capacity criterion is always added, whatever the input.
        AddShortCircuitBreakingCapacity(inputArgs);
        AddProtectionTypeFilter(inputArgs);
        AddCoordinationTypeFilter(inputArgs);
        AddOverloadProtectionFilter(inputArgs);
        AddOverloadClassFilter(inputArgs);

        // The Add helpers do not write to this log.
        if (!filterLog.FailureReasons.HasFailureReason)
        {
            feeders = SelectMlfbs(ref filterLog, cultureInfo);
        }

        return feeders;
    }

    private void AddStartTypeFilter(IecDeviceSelectorInputArgs inputArgs)
    {
        // Direct and reversing starts both need DOL rows whose switching device starts with the
        // contactor prefix.
        if (inputArgs.StartType == StartType.Direct || inputArgs.StartType == StartType.Reversing)
        {
            FilterHandler.AddString(PmdName.MasterTableStart, PmdCompareCondition.Equal, m_StartCompareValue);
            FilterHandler.AddStringSpecialCharacter(PmdName.MasterTableSwitchingDevice, PmdCompareCondition.StartsWith, Constants.ContactorMlfbStart, "^");
        }
        else if (inputArgs.StartType == StartType.DirectWithSemiconductor || inputArgs.StartType == StartType.SoftStarter)
        {
            FilterHandler.AddString(PmdName.MasterTableStart, PmdCompareCondition.Equal, m_StartCompareValue);
            FilterHandler.AddStringSpecialCharacter(PmdName.MasterTableSwitchingDevice, PmdCompareCondition.StartsWith, Constants.SemiconductorContactorMlfbStart,
                                                     "^");
        }
        else if (inputArgs.StartType == StartType.StarDelta)
        {
            // Star-delta rows are matched only by their Start value, and the switching device is
            // left unfiltered. Any other start type adds no start criterion.
            FilterHandler.AddString(PmdName.MasterTableStart, PmdCompareCondition.Equal, "YD");
        }
    }
    private void AddOverloadClassFilter(IecDeviceSelectorInputArgs inputArgs)
    {
        // Each overload class maps to its number in the Class column, e.g. Class20 to 20; any
        // other value adds no criterion, so rows of every class pass.
        if (inputArgs.OverloadClass == CpdOverloadClass.Class5)
        {
            FilterHandler.AddInt(PmdName.MasterTableClass, PmdCompareCondition.Equal, 5);
        }
        else if (inputArgs.OverloadClass == CpdOverloadClass.Class10)
        {
            FilterHandler.AddInt(PmdName.MasterTableClass, PmdCompareCondition.Equal, 10);
        }
        else if (inputArgs.OverloadClass == CpdOverloadClass.Class20)
        {
            FilterHandler.AddInt(PmdName.MasterTableClass, PmdCompareCondition.Equal, 20);
        }
        else if (inputArgs.OverloadClass == CpdOverloadClass.Class30)
        {
            FilterHandler.AddInt(PmdName.MasterTableClass, PmdCompareCondition.Equal, 30);
        }
        else if (inputArgs.OverloadClass == CpdOverloadClass.Class40)
        {
            FilterHandler.AddInt(PmdName.MasterTableClass, PmdCompareCondition.Equal, 40);
        }
    }
    private void AddOverloadProtectionFilter(IecDeviceSelectorInputArgs inputArgs)
    {
        // No overload protection means rows whose overload relay entry is an empty string.
        if (inputArgs.OverloadProtection == CpdOverloadProtection.None)
        {
            FilterHandler.AddString(PmdName.MasterTableOverloadRelay, PmdCompareCondition.Equal, string.Empty);
        }
        else if (inputArgs.OverloadProtection == CpdOverloadProtection.ThermalOverloadRelay)
        {
            FilterHandler.AddStringSpecialCharacter(PmdName.MasterTableOverloadRelay, PmdCompareCondition.StartsWith,
                                                     Constants.ThermalOverloadRelayMlfbStart, "^");
        }
        else if (inputArgs.OverloadProtection == CpdOverloadProtection.SimocodeProS
                 || inputArgs.OverloadProtection == CpdOverloadProtection.SimocodePro
                 || inputArgs.OverloadProtection == CpdOverloadProtection.SimocodeProV)
        {
            // All three Simocode variants share one prefix filter, so they select the same rows.
            FilterHandler.AddStringSpecialCharacter(PmdName.MasterTableOverloadRelay, PmdCompareCondition.StartsWith, Constants.SimocodeProMlfbStart, "^");
        }
        else if (inputArgs.OverloadProtection == CpdOverloadProtection.ElectronicalOverloadRelay)
        {
            FilterHandler.AddStringSpecialCharacter(PmdName.MasterTableOverloadRelay, PmdCompareCondition.StartsWith,
                                                     Constants.ElectronicOverloadRelayMlfbStart, "^");
        }
    }

    private void AddCoordinationTypeFilter(IecDeviceSelectorInputArgs inputArgs)
    {
        // Without a coordination type every allocation type is allowed; only type 2 is filtered.
        if (inputArgs.CoordinationType == CpdCoordinationType.None)
        {
            // nothing to do
        }
        else if (inputArgs.CoordinationType == CpdCoordinationType.CoordType2)
        {
            FilterHandler.AddInt(PmdName.MasterTableAllocationType, PmdCompareCondition.Equal, 2);
        }
    }
    private void AddProtectionTypeFilter(IecDeviceSelectorInputArgs inputArgs)
    {
        // Isolator feeders need an empty heat-sink entry, and heat-sink feeders need a non-empty
        // one.
        if (inputArgs.ProtectionType == ProtectionType.IsolatorFeeder)
        {
            FilterHandler.AddString(PmdName.IEC_FEEDER_Dalrilin_HeatSink, PmdCompareCondition.Equal, string.Empty);
        }
        else if (inputArgs.ProtectionType == ProtectionType.HeatsinkFeeder)
        {
            FilterHandler.AddString(PmdName.IEC_FEEDER_Dalrilin_HeatSink, PmdCompareCondition.NotEqual, string.Empty);
        }
        else if (inputArgs.ProtectionType == ProtectionType.Fused)
        {
            // A fused row has no circuit-breaker entry, a fuseless row has one (IecMasterTableElement.GetProtectionType), as do
            // the rows of the feeder page's two breaker protections.
            FilterHandler.AddString(PmdName.MasterTableCircuitBreakerMLFB, PmdCompareCondition.EmptyOrNoDataOrEqual, string.Empty);
        }
        else if (inputArgs.ProtectionType is ProtectionType.Fuseless or ProtectionType.MotorProtectiveCircuitBreaker or ProtectionType.CircuitBreakerAndOverloadRelay)
        {
            // Fuseless feeders and both breaker-based protections need a circuit-breaker entry.
            // Other protection types add nothing.
            FilterHandler.AddString(PmdName.MasterTableCircuitBreakerMLFB, PmdCompareCondition.NotEqual, string.Empty);
        }
    }
    private void AddShortCircuitBreakingCapacity(IecDeviceSelectorInputArgs inputArgs)
    {
        FilterHandler.AddInt(PmdName.MasterTableShortCircuitBreakingCapacity, PmdCompareCondition.GreaterOrEqual, inputArgs.ShortCircuitCurrentRating);
    }
    private void AddMotorCurrentFilter(IecDeviceSelectorInputArgs inputArgs)
    {
        // IE1 and IE2 motors share the IE2 current column and IE3 has its own; other classes add
        // no current limit.
        if (inputArgs.MotorEfficiencyClass is MotorEfficiencyClass.Ie1 or MotorEfficiencyClass.Ie2)
        {
            FilterHandler.AddDouble(PmdName.MasterTableMaxMotorCurrentIE2, PmdCompareCondition.GreaterOrEqual, inputArgs.Current);
        }
        else if (inputArgs.MotorEfficiencyClass == MotorEfficiencyClass.Ie3)
        {
            FilterHandler.AddDouble(PmdName.MasterTableMaxMotorCurrentIE3, PmdCompareCondition.GreaterOrEqual, inputArgs.Current);
        }
    }

    private void AddOverloadFilter(IecDeviceSelectorInputArgs inputArgs)
    {
        var current = inputArgs.Current;
        // For star-delta the current is divided by √3 before comparing, so 20 A becomes about
        // 11.55 A.
        if (inputArgs.StartType == StartType.StarDelta)
        {
            current /= System.Math.Sqrt(3.0);
        }
        // The relay's setting range must enclose the current, with its start at or below it and
        // its end at or above it.
        FilterHandler.AddDouble(PmdName.MasterTableResponseValueCurrentOverloadRelayStartValue,
                                 PmdCompareCondition.SmallerOrEqual, current);
        FilterHandler.AddDouble(PmdName.MasterTableResponseValueCurrentOverloadRelayEndValue,
                                 PmdCompareCondition.GreaterOrEqual, current);
    }

    private void AddVoltageFilter(IecDeviceSelectorInputArgs inputArgs)
    {
        // This is an exact match, so a voltage missing from the table gives no rows.
        FilterHandler.AddInt(PmdName.MasterTableMainCircuitVoltage, PmdCompareCondition.Equal, inputArgs.MainCircuitVoltage);
    }

    private void AddPowerFilter(IecDeviceSelectorInputArgs inputArgs)
    {
        // Math.Round rounds halves to even, so 2.5 becomes 2 and 3.5 becomes 4, before the power
        // is used as a table key.
        var power = (int)System.Math.Round(inputArgs.Power);

        var suitablePowers = new List<double>();
        foreach (var suitablePower in GetSuitablePowers(power))
        {
            suitablePowers.Add(suitablePower);
        }

        // A range from the power up to its next table power is added only when the lookup found
        // one. Otherwise no power criterion exists and rows of any power pass.
        if (suitablePowers.Count == 2)
        {
            FilterHandler.AddDouble(PmdName.MasterTableStandardPower, PmdCompareCondition.GreaterOrEqual, suitablePowers[0]);
            FilterHandler.AddDouble(PmdName.MasterTableStandardPower, PmdCompareCondition.SmallerOrEqual, suitablePowers[1]);
        }
    }

    private static IEnumerable<double> GetSuitablePowers(double startPower)
    {
        return GetSuitablePowersIec(startPower);
    }

    private static IEnumerable<double> GetSuitablePowersIec(double startPower)
    {
        // This returns one value when the power is not a key in PowerToNextPower, and two
        // otherwise: the power and its mapped next power.
        return IecConstants.PowerToNextPower.TryGetValue(startPower, out var pow) ? new[] { startPower, pow } : new[] { startPower };
    }

    private IecDeviceSelectorResult FindBestDevicesWithSameConnectionType(IecMasterTableElement feeder, IDeviceSelectorInputArgs inputArgs)
    {
        var genericResult = this.FindBestDevices(feeder, inputArgs);
        if (genericResult == null)
        {
            return null;
        }

        IecDeviceSelectorResult retSelectorResult;
        var checkerGenericRes = new ConnectionTypeChecker(genericResult);
        var allGenericCorrect = checkerGenericRes.AllDevicesHaveSameConnectionType;
        // The order of preference is: the as-given result if all its devices share a connection
        // type; then the other terminal type's result if uniform; then whichever has matching
        // breakers and contactors, as-given first; otherwise the as-given result.
        if (allGenericCorrect)
        {
            retSelectorResult = genericResult;
        }
        else
        {
            // A separate instance is changed, so the caller's arguments keep their connection
            // type. Spring terminals switch to screw, and every other type switches to spring.
            var convertedConnectionTypeInputArgs = new IecDeviceSelectorInputArgs();
            convertedConnectionTypeInputArgs.InitFrom(inputArgs);
            if (convertedConnectionTypeInputArgs.ConnectionType == ConnectionType.SpringTypeTerminal)
            {
                convertedConnectionTypeInputArgs.ConnectionType = ConnectionType.ScrewTerminal;
            }
            else
            {
                convertedConnectionTypeInputArgs.ConnectionType = ConnectionType.SpringTypeTerminal;
            }

            // The feeder and the converted arguments are both non-null here, so this call always
            // returns a result.
            var convertedSelectorResult = this.FindBestDevices(feeder, convertedConnectionTypeInputArgs);
            var checkerConvertedRes = new ConnectionTypeChecker(convertedSelectorResult);
            var allConvertedCorrect = checkerConvertedRes.AllDevicesHaveSameConnectionType;
            if (allConvertedCorrect)
            {
                retSelectorResult = convertedSelectorResult;
            }
            else if (checkerGenericRes.AllBreakersAndContactorsHaveSameConnectionType)
            {
                retSelectorResult = genericResult;
            }
            else if (checkerConvertedRes.AllBreakersAndContactorsHaveSameConnectionType)
            {
                retSelectorResult = convertedSelectorResult;
            }
            else
            {
                retSelectorResult = genericResult;
            }
        }

        return retSelectorResult;
    }

    private IecDeviceSelectorResult FindBestDevices(IecMasterTableElement feeder, IDeviceSelectorInputArgs inputArgs)
    {
        if (feeder == null || inputArgs == null)
        {
            return null;
        }

        var res = new IecDeviceSelectorResult { Feeder = feeder };
        var allDevicesFound = true;
        { // assign
            // The overload setting range is copied from the table row, and the start type from the
            // input.
            res.OverloadSettingLowerCurrent = feeder.OverloadSettingLowerCurrent;
            res.OverloadSettingUpperCurrent = feeder.OverloadSettingUpperCurrent;
            res.StartType = inputArgs.StartType;
        }

        // The &= operator does not short-circuit, so every setter runs even after an earlier one
        // fails.
        allDevicesFound &= this.SetShortCircuitProtectionDevice(feeder, inputArgs, res);
        allDevicesFound &= this.SetContactorDevice(feeder, inputArgs, res);
        allDevicesFound &= this.SetOverloadProtectionDevice(feeder, inputArgs, res);
        // The limiter device's outcome is not counted in allDevicesFound.
        SetShortCircuitProtectionLimterDevice(feeder, inputArgs, res);

        if (!allDevicesFound)
        {
            // Such results are returned here but dropped by SelectBestFeeder.
            res.FeederButNoDevicesFound = true;
        }

        return res;
    }
}
