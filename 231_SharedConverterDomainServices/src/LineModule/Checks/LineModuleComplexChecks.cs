/*
 * Checks whether a chosen line module product fits a DC link's dimensioning specification and
 * derives its derated ratings. CalculateLineModuleData first works out ambient limits, the lowest
 * supply voltage and the parallel-connection status. It turns those into derating factors and
 * adjusted data, then runs a series of independent checks whose results are gathered into status
 * objects and one dimensioning result. GetAdjustedMaxDriveLineUp repeats only the derating chain
 * and returns the maximum drive line-up. The product data, optional configuration consequences and
 * options flag are fixed per instance and read by the checks. Combi handling is keyed either on
 * isCombiProduct or on the product data being CombiProductData.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.LineModule;
using Shared.Converter.DomainModel.LineModule.ProductData;
using Shared.Converter.DomainModel.LineModule.ProductData.Combi;
using Shared.Converter.DomainModel.LineModule.Validation;
using Shared.Converter.DomainModel.MotorModule.ProductData;
using Shared.Converter.DomainServices.Common.ConfigurationConsequences;
using Shared.Converter.DomainServices.Common.CurrentCalculation;
using Shared.Converter.DomainServices.Common.Derating;
using Shared.Converter.DomainServices.Common.UtilizationCalculation;
using Shared.Converter.DomainServices.Common.ValidationChecks;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Shared.Converter.DomainServices.LineModule.ValidationChecks;
using Shared.Converter.DomainServices.MotorModule.Checks;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;

using Siemens.Sizer.UnitHandling.Interfaces;
using ValidationResult = Shared.Common.DomainModel.Commons.Enums.ValidationResult;
using Shared.Common.DomainModel;

namespace Shared.Converter.DomainServices.LineModule.Checks;

/// <summary>
/// All fields are readonly and set at construction, so one instance can run the checks repeatedly
/// against different DC-link inputs for the same product.
/// </summary>
public class LineModuleComplexChecks
{
    /// <summary>
    /// Passed as the product-availability status into LineModuleDimensioningStatus; no lookup is
    /// done here, so that status is always Ok.
    /// </summary>
    private const ValidationResult ProductAvailableInDataBase = ValidationResult.Ok;

    /// <summary>
    /// Converts DC-link power requirements from W to kW for the summed power data, and is handed to
    /// CheckPowerRequirements.
    /// </summary>
    private readonly IUnitConverter _unitConverter = UnitConverterFactory.MakeUnitConverter();
    private readonly BaseLineModuleProductData _lineModuleProductData;
    /// <summary>
    /// May be null. The cable-length check then returns Unknown when options are considered, and
    /// the extension-axes cable check treats the cable as not selected.
    /// </summary>
    private readonly LineModuleConfigurationConsequences _configConsequencies;
    /// <summary>
    /// When false, the effective power cable length check returns Irrelevant whatever the length.
    /// </summary>
    private readonly bool _considerOptions;

    /// <summary>
    /// Delegates with no configuration consequences and considerOptions false, so from this
    /// constructor the cable-length check is always Irrelevant.
    /// </summary>
    public LineModuleComplexChecks(BaseLineModuleProductData lineModuleProductData)
        : this(lineModuleProductData, null, false)
    {
        this._lineModuleProductData = lineModuleProductData;
    }

    public LineModuleComplexChecks(BaseLineModuleProductData lineModuleProductData, LineModuleConfigurationConsequences configConsequencies, bool considerOptions)
    {
        _lineModuleProductData = lineModuleProductData;

        _configConsequencies = configConsequencies;

        _considerOptions = considerOptions;
    }

    /// <summary>
    /// Order matters here: the parallel status decides the connection count used for derating, the
    /// derating factors feed the adjusted data, and the adjusted data feeds the capacitance and
    /// power checks. When numberOfParallelConnections exceeds the product's MaxParallel, derating
    /// is done for a single module and power requirements are passed as null. The cancel token is
    /// checked once after the power data and is also passed into each per-slot motor current
    /// calculation.
    /// </summary>
    public LineModuleDimensioningData CalculateLineModuleData(Dictionary<string, CombiSlotType> combiAssignedAxisIds, DcLinkDataInput dcLinkDataInput, double totalCapacitanceOnDcLink, double effectivePowerCableLength, IMotorModuleDataForLineModuleCombi motorModuleDataForLineModuleCombi, bool isCombiProduct, bool ignoreCheck, int numberOfParallelConnections, CancellationToken cancelToken)
    {
        // The limits derived from the current derating curve serve both the ambient check and the
        // returned dimensioning data.
        var environmentalConstraints = ConverterDerating.GetAmbientConditionLimits(_lineModuleProductData.DeratingCurveData.AmbientConditionFactorCurrent, dcLinkDataInput.DimSpecProvider.AmbientConditions);
        var ambientConditionsStatus = this.CheckAmbientCondition(dcLinkDataInput.DimSpecProvider.AmbientConditions, environmentalConstraints);

        var calculatedMinUnderVoltage = dcLinkDataInput.DimSpecProvider.CalculateMinUnderVoltage();
        // Prefers the calculated minimum under-voltage, so derating uses the worst-case supply.
        var lowestSupplyVoltage = this.GetLowestSupplyVoltage(calculatedMinUnderVoltage, dcLinkDataInput.DimSpecProvider.LineVoltage);

        // Must run before GetDeratingFactors and GetLineModuleAdjustedData, which fall back to one
        // connection when this is not Ok.
        var maxParallelStatus = this.CheckMaxParallelStatus(numberOfParallelConnections);
        var deratingFactors = this.GetDeratingFactors(dcLinkDataInput.DimSpecProvider.AmbientConditions, lowestSupplyVoltage, numberOfParallelConnections, maxParallelStatus);

        var lineModuleAdjustedData = this.GetLineModuleAdjustedData(deratingFactors, numberOfParallelConnections, maxParallelStatus);
        var dcLinkTotalCapacitanceStatus = this.CheckTotalCapacitanceOnDcLink(lineModuleAdjustedData, totalCapacitanceOnDcLink);
        //for checks, the number of parallel connections is important; for power calculation, the number of parallel connections must always be considered
        var powerRequirements = this.CheckPowerRequirement(lineModuleAdjustedData, maxParallelStatus == ValidationResult.Ok ? dcLinkDataInput.PowerRequirements : null);
        var effectivePowerCableLengthStatus = this.CheckEffectivePowerCableLength(effectivePowerCableLength);

        LineModulePowerData dimResultsLineModuleSum = null;
        // Unlike CheckPowerRequirement, the summed data ignores the parallel status and is built
        // whenever requirements exist; for example 12000 W becomes 12 kW. It stays null without
        // requirements.
        if (dcLinkDataInput.PowerRequirements != null)
        {
            dimResultsLineModuleSum = new LineModulePowerData(
                                            this._unitConverter.Convert(dcLinkDataInput.PowerRequirements.MaxPower, UnitId.W, UnitId.Kilowatt),
                                            this._unitConverter.Convert(dcLinkDataInput.PowerRequirements.ContinuousPower, UnitId.W, UnitId.Kilowatt),
                                            this._unitConverter.Convert(dcLinkDataInput.PowerRequirements.RegenerativeMaxPower, UnitId.W, UnitId.Kilowatt),
                                            this._unitConverter.Convert(dcLinkDataInput.PowerRequirements.RegenerativeContinuousPower, UnitId.W, UnitId.Kilowatt));
        }

        cancelToken.ThrowIfCancellationRequested();

        // The minimum and maximum of the rated power factor voltage curve become the allowed line
        // voltage range checked by CheckLineVoltage.
        var (ratedPowerFactorVoltageMin, ratedPowerFactorVoltageMax) = ConverterDerating.Get2DCurveMinAndMaxValues(this._lineModuleProductData.DeratingCurveData?.RatedPowerFactorVoltage);
        var voltages = new LineModuleVoltageData(calculatedMinUnderVoltage, dcLinkDataInput.DimSpecProvider.LineVoltage, ratedPowerFactorVoltageMin, ratedPowerFactorVoltageMax);
        var lineVoltageCheckStatus = this.CheckLineVoltage(voltages);
        // Requires the product's MinSupplyVoltage to have a value, since Nullable.Value throws
        // otherwise.
        var supplyVoltageCompatibilityStatus = this.CheckVoltageCompatibility(dcLinkDataInput.DimSpecProvider.SupplySystemVoltage, this._lineModuleProductData.ElectricalData.MinSupplyVoltage.Value);
        // Throws ArgumentException if the requested type is Irrelevant, unless ignoreCheck is set.
        var lineModuleTypeStatus = this.CheckLineModuleType(dcLinkDataInput.DimSpecProvider.LineModuleType, ignoreCheck);
        var coolingMethod = dcLinkDataInput.DimSpecProvider.GetCoolingMethod();
        var coolingMethodStatus = this.CheckCoolingMethod(coolingMethod, isCombiProduct);
        var constructionStatus = this.CheckConstructions(dcLinkDataInput.MotorModuleConstructions, isCombiProduct);
        var assignmentStatus = this.CheckAssignment(dcLinkDataInput.AssignedAxisIds, combiAssignedAxisIds);
        var extansionAxesStatus = this.CheckDmmStatus(combiAssignedAxisIds, motorModuleDataForLineModuleCombi.ExpansionMotorModuleDataInput);
        var extansionAxesCableCheckStatus = this.CheckExtansionAxesCable(motorModuleDataForLineModuleCombi.ExpansionMotorModuleDataInput, ignoreCheck, isCombiProduct);
        var internalInterfaceControlledMotorBrakesStatus = this.CheckInternalInterfaceControlledMotorBrakesStatus(motorModuleDataForLineModuleCombi.CombiSlotData, isCombiProduct);
        // Each combi slot yields a DC-link current and a utilization; only expansion slots yield
        // values, the rest give null. Sum over nullable doubles skips nulls and gives 0 when none
        // remain. For example, 10 A at 0.5 and 8 A at 0.75 sum to 5 + 6 = 11 A.
        var dcLinkCurrent = motorModuleDataForLineModuleCombi.CombiSlotData
                                                             .Select(x => this.GetCheckdcLinkCurrentExpansionAxisInput(motorModuleDataForLineModuleCombi.MotorModuleData, x, deratingFactors, motorModuleDataForLineModuleCombi.ExpansionMotorModuleDataInput, cancelToken))
                                                             .Select(x => x.MotoModuleDcLinkCurrent != null && x.CurrentUtilization != null ? x.MotoModuleDcLinkCurrent.Value.Value * x.CurrentUtilization.Value : (double?)null).Sum();
        // Compares the summed expansion-axis DC-link current with the product's rated DC-link
        // current.
        var dcLinkCurrentExpansionAxisStatus = this.CheckDcLinkCurrentExpansionAxis(dcLinkCurrent, isCombiProduct);
        var dimensioningStatusMisc = new DimensioningStatusMisc(dcLinkTotalCapacitanceStatus, effectivePowerCableLengthStatus, lineVoltageCheckStatus, supplyVoltageCompatibilityStatus, lineModuleTypeStatus, coolingMethodStatus, constructionStatus, assignmentStatus, extansionAxesStatus, extansionAxesCableCheckStatus, internalInterfaceControlledMotorBrakesStatus, dcLinkCurrentExpansionAxisStatus, maxParallelStatus);
        var dimensioningStatus = new LineModuleDimensioningStatus(powerRequirements.DimensioningStatusPower, ambientConditionsStatus, dimensioningStatusMisc, ProductAvailableInDataBase, deratingFactors);

        // Counts the expansion order numbers that are not blank, giving 0, 1 or 2 configured
        // modules.
        var numberOfConfiguredModules = new List<string>()
                                        {
                                            motorModuleDataForLineModuleCombi.ExpansionMotorModuleDataInput.Expansion1MotorModuleOrderNumber,
                                            motorModuleDataForLineModuleCombi.ExpansionMotorModuleDataInput.Expansion2MotorModuleOrderNumber,
                                        }.Count(x => !string.IsNullOrWhiteSpace(x));

        // The product's DC-link current, the summed current and the module count are reported
        // together so the expansion-axis result can be shown.
        var checkDcLinkCurrentExpansionAxisData = new CheckDcLinkCurrentExpansionAxisData(this._lineModuleProductData.ElectricalData.DcLinkCurrent, new SZDouble(dcLinkCurrent ?? 0, 3), numberOfConfiguredModules);
        // MaxDriveLineUp falls back to NaN when no adjusted data was produced.
        var dimensioningResults = new LineModuleDimensioningData(dimensioningStatus, powerRequirements.DimensioningResults, lineModuleAdjustedData, dimResultsLineModuleSum, environmentalConstraints, voltages, dcLinkDataInput.DimSpecProvider.LineModuleType, coolingMethod, effectivePowerCableLength, totalCapacitanceOnDcLink, lineModuleAdjustedData?.MaxDriveLineUp ?? double.NaN, checkDcLinkCurrentExpansionAxisData);

        return dimensioningResults;
    }

    /// <summary>
    /// Runs the same voltage, parallel-status and derating steps as CalculateLineModuleData without
    /// any checks. Either voltage may be null, and NaN is returned when no adjusted data results.
    /// </summary>
    public double GetAdjustedMaxDriveLineUp(AmbientConditions ambientConditions, int numberOfParallelConnections, double? calculatedMinUnderVoltage, double? lineVoltage)
    {
        var lowestSupplyVoltage = this.GetLowestSupplyVoltage(calculatedMinUnderVoltage, lineVoltage);
        var maxParallelStatus = this.CheckMaxParallelStatus(numberOfParallelConnections);
        var deratingFactors = this.GetDeratingFactors(ambientConditions, lowestSupplyVoltage, numberOfParallelConnections, maxParallelStatus);
        var lineModuleAdjustedData = this.GetLineModuleAdjustedData(deratingFactors, numberOfParallelConnections, maxParallelStatus);
        return lineModuleAdjustedData?.MaxDriveLineUp ?? double.NaN;
    }

    /// <summary>
    /// Equal counts pass. With MaxParallel 4, a request for 4 gives Ok and 5 gives Error; zero or
    /// negative counts are not rejected here.
    /// </summary>
    private ValidationResult CheckMaxParallelStatus(int numberOfParallelConnections)
    {
        if (this._lineModuleProductData.GeneralData.MaxParallel < numberOfParallelConnections)
        {
            return ValidationResult.Error;
        }

        return ValidationResult.Ok;
    }

    /// <summary>
    /// A null powerRequirementsOnDcLink is what the caller passes when the parallel status is an
    /// error.
    /// </summary>
    private PowerRequirements CheckPowerRequirement(LineModuleAdjustedData lineModuleAdjustedData, PowerRequirementsOnDcLink powerRequirementsOnDcLink)
    {
        return CheckPowerRequirements.Check(lineModuleAdjustedData, powerRequirementsOnDcLink, this._unitConverter);
    }

    private DimensioningStatusEnvironment CheckAmbientCondition(AmbientConditions ambientConditions, AmbientConditionLimits ambientConditionLimits)
    {
        // Missing limits become 0 for altitude and temperature, and the cooling method is passed
        // as UNKNOWN rather than the specified one.
        var environmentalConstraints = new EnvironmentalConstraints(new SZDouble(ambientConditionLimits?.InstallationAltitudeLimit ?? 0), new SZDouble(ambientConditionLimits?.AmbientTemperatureLimit ?? 0));
        return CheckAmbientConditions.Check(ambientConditions, environmentalConstraints, Converter.DomainModel.Common.Enums.CoolingMethod.UNKNOWN);
    }

    private ValidationResult CheckTotalCapacitanceOnDcLink(LineModuleAdjustedData lineModuleAdjustedData, double totalCapacitanceOnDcLink)
    {
        return CheckTotalDcLinkCapacitance.Check(lineModuleAdjustedData, totalCapacitanceOnDcLink);
    }

    private ValidationResult CheckEffectivePowerCableLength(double effectivePowerCableLength)
    {
        // A length equal to 0, within the tolerance of Compare.Double, means no cable and is not
        // checked.
        if (!this._considerOptions || Siemens.Sizer.Significance.Compare.Double.IsEqual(effectivePowerCableLength, 0))
        {
            return ValidationResult.Irrelevant;
        }
        // Without a shielded cable limit no verdict is possible, so the result is Unknown instead
        // of Error.
        if (this._configConsequencies?.ShieldedCableLimit == null)
        {
            return ValidationResult.Unknown;
        }

        var lcos2 = Convert.ToDouble(this._configConsequencies.Cat2CableLimit); // lcos2 = Länge für Cos2
        var lcos3 = Convert.ToDouble(this._configConsequencies.Cat3CableLimit); // lcos3 = Länge für Cos3
        var emshielded = Convert.ToDouble(this._configConsequencies.ShieldedCableLimit.Value); // emshielded = Einschränkung für geschirmte Kabel

        // A category limit of -1 is skipped. Example with emshielded 150, lcos2 50 and lcos3 -1:
        // length 80 gives Warning, 40 gives Ok and 200 gives Error.
        if (Siemens.Sizer.Significance.Compare.Double.IsLowerOrEqual(effectivePowerCableLength, emshielded))
        {
            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(lcos2, -1) && Siemens.Sizer.Significance.Compare.Double.IsGreater(effectivePowerCableLength, lcos2) ||
                !Siemens.Sizer.Significance.Compare.Double.IsEqual(lcos3, -1) && Siemens.Sizer.Significance.Compare.Double.IsGreater(effectivePowerCableLength, lcos3))
            {
                return ValidationResult.Warning;
            }
        }

        // A negative length skips the Ok branch and ends as Error, as does any length beyond the
        // shielded limit.
        if (Siemens.Sizer.Significance.Compare.Double.IsGreater(effectivePowerCableLength, 0) &&
            Siemens.Sizer.Significance.Compare.Double.IsLowerOrEqual(effectivePowerCableLength, emshielded))
        {
            return ValidationResult.Ok;
        }

        return ValidationResult.Error;
    }

    /// <summary>
    /// A null supply voltage is not checked. Equality passes, so 400 against a minimum of 400 is
    /// Ok, while 380 is Error.
    /// </summary>
    internal ValidationResult CheckVoltageCompatibility(double? dcLinkSupplyVoltage, double minSupplyVoltage)
    {
        if (!dcLinkSupplyVoltage.HasValue)
        {
            return ValidationResult.Irrelevant;
        }

        if (Compare.Double.IsGreaterOrEqual(dcLinkSupplyVoltage.Value, minSupplyVoltage) == false)
        {
            return ValidationResult.Error;
        }

        return ValidationResult.Ok;
    }

    internal ValidationResult CheckLineVoltage(LineModuleVoltageData voltages)
    {
        double voltageMin = double.NaN;
        double voltageMax = double.NaN;
        if (voltages.CalculatedMinUnderVoltage.HasValue)
        {
            voltageMin = voltages.CalculatedMinUnderVoltage.Value;
        }

        if (voltages.LineVoltage.HasValue)
        {
            if (double.IsNaN(voltageMin))
            {
                voltageMin = voltages.LineVoltage.Value;
            }

            voltageMax = voltages.LineVoltage.Value;
        }

        // If the product curve lacks either limit, the voltages are not checked at all.
        if (voltages.MinLimit.HasValue && voltages.MaxLimit.HasValue)
        {
            if (Compare.Double.IsGreaterOrEqual(voltageMin, voltages.MinLimit.Value) == false ||
                Compare.Double.IsLowerOrEqual(voltageMax, voltages.MaxLimit.Value) == false)
            {
                return ValidationResult.Error;
            }

            return ValidationResult.Ok;
        }

        return ValidationResult.Irrelevant;
    }

    /// <summary>
    /// ignoreCheck short-circuits before the argument validation, so Irrelevant is only rejected
    /// when the check runs.
    /// </summary>
    internal ValidationResult CheckLineModuleType(Shared.Common.DomainModel.Commons.Enums.LineModule dcLinkLineModuleType, bool ignoreCheck)
    {
        if (ignoreCheck)
        {
            return ValidationResult.Irrelevant;
        }

        if (dcLinkLineModuleType == Shared.Common.DomainModel.Commons.Enums.LineModule.Irrelevant)
        {
            throw new ArgumentException($"Wrong parameter: {nameof(dcLinkLineModuleType)}");
        }

        // Only a Basic, Smart or Active product must match the requested type exactly. Any other
        // or missing product type passes with any request, and a matching type falls out of the
        // switch to Ok.
        switch (this._lineModuleProductData?.GeneralData?.LineModuleType)
        {
            case Shared.Common.DomainModel.Commons.Enums.LineModule.Basic when dcLinkLineModuleType != Shared.Common.DomainModel.Commons.Enums.LineModule.Basic:
            case Shared.Common.DomainModel.Commons.Enums.LineModule.Smart when dcLinkLineModuleType != Shared.Common.DomainModel.Commons.Enums.LineModule.Smart:
            case Shared.Common.DomainModel.Commons.Enums.LineModule.Active when dcLinkLineModuleType != Shared.Common.DomainModel.Commons.Enums.LineModule.Active:
                return ValidationResult.Error;
        }

        return ValidationResult.Ok;
    }

    /// <summary>
    /// Combi products skip this check. Otherwise an UNKNOWN specified method fails, and so does a
    /// missing product cooling method, since null never equals the specified value.
    /// </summary>
    internal ValidationResult CheckCoolingMethod(Converter.DomainModel.Common.Enums.CoolingMethod dcLinkCoolingMethod, bool isCombiProduct)
    {
        if (isCombiProduct)
        {
            return ValidationResult.Irrelevant;
        }

        if (dcLinkCoolingMethod == Converter.DomainModel.Common.Enums.CoolingMethod.UNKNOWN)
        {
            return ValidationResult.Error;
        }

        if (this._lineModuleProductData?.GeneralData?.CoolingMethod != dcLinkCoolingMethod)
        {
            return ValidationResult.Error;
        }

        return ValidationResult.Ok;
    }

    internal ValidationResult CheckConstructions(TypeOfConstruction[] dcLinkTypeOfConstructions, bool isCombiProduct)
    {
        if (isCombiProduct)
        {
            return ValidationResult.Irrelevant;
        }

        // A missing product construction is treated as Unknown before the compatibility check with
        // the motor module constructions.
        var typeOfConstruction = this._lineModuleProductData?.GeneralData?.TypeOfConstruction ?? TypeOfConstruction.Unknown;

        if (ConstructionSuitabilityCheck.IsCompatibleWithMotorModules(dcLinkTypeOfConstructions, typeOfConstruction) == false)
        {
            return ValidationResult.Error;
        }

        return ValidationResult.Ok;
    }

    /// <summary>
    /// Only a CombiProductData product is checked. The caller's dictionary is copied so that
    /// removing the Feed3 axis does not alter it.
    /// </summary>
    internal ValidationResult CheckAssignment(IEnumerable<string> dcLinkAssignedAxisIds, Dictionary<string, CombiSlotType> combiAssignedAxisIds)
    {
        if (this._lineModuleProductData is not CombiProductData combiProductData)
        {
            return ValidationResult.Irrelevant;
        }

        // With no Feed3 slot, FirstOrDefault gives a default pair whose key is null, so nothing is
        // removed below.
        var xCombiSlotType = combiAssignedAxisIds.FirstOrDefault(x => x.Value == CombiSlotType.Feed3);
        var localCopy = new Dictionary<string, CombiSlotType>(combiAssignedAxisIds);
        // When the product has no CombiMotorModule4, the Feed3 axis is left out of the comparison.
        // Example: {A: Expansion1, B: Feed3} is compared as {A}, so DC-link ids [A] pass and [A,
        // B] fail.
        if (combiProductData.CombiCombinationsData.CombiMotorModule4 == null && localCopy.Any() && !string.IsNullOrWhiteSpace(xCombiSlotType.Key))
        {
            localCopy.Remove(xCombiSlotType.Key);
        }

        // The DC-link ids must match the remaining keys as sets, in any order.
        if (dcLinkAssignedAxisIds.SequenceEqualsSafeOrderNoMatters(localCopy.Select(x => x.Key)) == false)
        {
            return ValidationResult.Error;
        }

        return ValidationResult.Ok;
    }

    internal ValidationResult CheckDmmStatus(Dictionary<string, CombiSlotType> combiAssignedAxisIds, ExpansionMotorModuleDataInput motorModuleDataInput)
    {
        if (this._lineModuleProductData is not CombiProductData)
        {
            return ValidationResult.Irrelevant;
        }

        // A double motor module in either expansion slot triggers the checks below.
        var oneDmmConnected = motorModuleDataInput.Expansion1MotorModuleType == MotorModuleType.Double || motorModuleDataInput.Expansion2MotorModuleType == MotorModuleType.Double;
        // True as soon as either expansion slot has no module type, whatever the other slot holds.
        var twoNonDmmConnected = motorModuleDataInput.Expansion1MotorModuleType == null || motorModuleDataInput.Expansion2MotorModuleType == null;

        // A double motor module together with an empty expansion slot is rejected.
        if (oneDmmConnected && twoNonDmmConnected)
        {
            return ValidationResult.Error;
        }

        // Without a double motor module, the connected axis ids are not looked at.
        if (oneDmmConnected == false)
        {
            return ValidationResult.Ok;
        }

        if (string.IsNullOrWhiteSpace(motorModuleDataInput.Expansion1DmmConnectedAxisId) == false &&
            string.IsNullOrWhiteSpace(motorModuleDataInput.Expansion2DmmConnectedAxisId) == false)
        {
            // Both double motor module links must cross over: the axis in the Expansion1 slot must be the
            // one named by Expansion2DmmConnectedAxisId, and the axis in the Expansion2 slot the
            // one named by Expansion1DmmConnectedAxisId. If no slot of that type is assigned,
            // FirstOrDefault yields a null key, which never matches a non-blank id, so the result
            // is NotAvailable.
            if (combiAssignedAxisIds.FirstOrDefault(x => x.Value == CombiSlotType.Expansion1).Key != motorModuleDataInput.Expansion2DmmConnectedAxisId ||
                combiAssignedAxisIds.FirstOrDefault(x => x.Value == CombiSlotType.Expansion2).Key != motorModuleDataInput.Expansion1DmmConnectedAxisId)
            {
                return ValidationResult.Error;
            }

            return ValidationResult.Ok;
        }

        // Two double motor modules with no connected axis ids are rejected; a single id given falls
        // through to Available.
        if (string.IsNullOrWhiteSpace(motorModuleDataInput.Expansion1DmmConnectedAxisId) &&
            string.IsNullOrWhiteSpace(motorModuleDataInput.Expansion2DmmConnectedAxisId) &&
            motorModuleDataInput.Expansion1MotorModuleType == MotorModuleType.Double &&
            motorModuleDataInput.Expansion2MotorModuleType == MotorModuleType.Double)
        {
            return ValidationResult.Error;
        }

        // Also reached when both ids are blank but only one slot holds a double motor module.
        return ValidationResult.Ok;
    }

    /// <summary>
    /// Expansion axes on a frame size starting with "A", or with no expansion input, always pass.
    /// Otherwise the extension axes cable must be selected in the configuration consequences, and
    /// null consequences count as not selected.
    /// </summary>
    internal ValidationResult CheckExtansionAxesCable(ExpansionMotorModuleDataInput expansionMotorModuleDataInput, bool ignoreChecks, bool isCombiProduct)
    {
        if (ignoreChecks || !isCombiProduct)
        {
            return ValidationResult.Irrelevant;
        }

        if (!this._lineModuleProductData.GeneralData.FrameSize.StartsWith("A") &&
            !Equals(expansionMotorModuleDataInput, ExpansionMotorModuleDataInput.Empty) &&
            this._configConsequencies?.IsExtensionAxesCableSelected != true)

        {
            return ValidationResult.Error;
        }

        return ValidationResult.Ok;
    }

    internal ValidationResult CheckInternalInterfaceControlledMotorBrakesStatus(IReadOnlyList<ICombiSlotData> motorDatasForLineModuleCombi, bool isCombiProduct)
    {
        if (!isCombiProduct)
        {
            return ValidationResult.Irrelevant;
        }

        // There is only one module that has the brake chopper integrated in the common DC-Link.
        if (motorDatasForLineModuleCombi.Select(x => x.MotorDataForLineModuleCombi?.IsBrakeSelectedOnMotor()).Count(x => x == true) > 1)
        {
            return ValidationResult.Warning;
        }

        return ValidationResult.Ok;
    }

    /// <summary>
    /// Equal currents pass. A null sum compares false and gives Ok, though the caller never passes
    /// null. Combi products need a product DcLinkCurrent value.
    /// </summary>
    internal ValidationResult CheckDcLinkCurrentExpansionAxis(double? sumOfMoMoCurrents, bool isCombiProduct)
    {
        if (!isCombiProduct)
        {
            return ValidationResult.Irrelevant;
        }

        if (sumOfMoMoCurrents > this._lineModuleProductData.ElectricalData.DcLinkCurrent!.Value)
        {
            return ValidationResult.Error;
        }

        return ValidationResult.Ok;
    }

    /// <summary>
    /// A slot contributes only when it is Expansion1 or Expansion2 and its non-empty order number
    /// equals one of the expansion order numbers. Every other slot yields (null, null), which the
    /// caller's Sum skips. The caller multiplies the two returned values.
    /// </summary>
    private (SZDouble? MotoModuleDcLinkCurrent, double? CurrentUtilization) GetCheckdcLinkCurrentExpansionAxisInput(IMotorModuleData motorModuleData, ICombiSlotData combiSlotDataCombiSlotModuleOrdernumberForLineModuleCombi, DeratingFactors deratingFactors, ExpansionMotorModuleDataInput motorModuleDataInput, CancellationToken cancelToken)
    {
        var motoModuleOrderNumber = combiSlotDataCombiSlotModuleOrdernumberForLineModuleCombi.MotoModuleOrderNumber;
        var combiSlotType = combiSlotDataCombiSlotModuleOrdernumberForLineModuleCombi.CombiSlotType;
        var expansion1MotorModuleOrderNumber = motorModuleDataInput.Expansion1MotorModuleOrderNumber;
        var expansion2MotorModuleOrderNumber = motorModuleDataInput.Expansion2MotorModuleOrderNumber;

        if (!string.IsNullOrEmpty(motoModuleOrderNumber) && (motoModuleOrderNumber == expansion1MotorModuleOrderNumber || motoModuleOrderNumber == expansion2MotorModuleOrderNumber) &&
            (combiSlotType == CombiSlotType.Expansion1 || combiSlotType == CombiSlotType.Expansion2))
        {
            motorModuleData.TryGetProductData(combiSlotDataCombiSlotModuleOrdernumberForLineModuleCombi.MotoModuleOrderNumber, ControlUnitGeneration.None, out MotorModuleProductData motorModuleProductData);

            // The motor module's rated current is derated with the line module's factors, so both
            // modules share the same ambient and voltage derating.
            var motoModuleAdjustedCurrent = ConverterDerating.CalculateAdjustedData(
                                                                    motorModuleProductData.ElectricalData.RatedCurrent,
                                                                    motorModuleProductData.ElectricalData.RatedPower,
                                                                    motorModuleProductData.ElectricalData.MaxCurrent,
                                                                    null,
                                                                    motorModuleProductData.ElectricalData.LowOverloadCurrent,
                                                                    motorModuleProductData.ElectricalData.HighOverloadCurrent,
                                                                    deratingFactors,
                                                                    null,
                                                                    null,
                                                                    motorModuleProductData.GeneralData.TypeOfConstruction,
                                                                    null).Item1.AdjustedRatedCurrent;

            var calculatedVoltages = motorModuleData.GetCalculatedVoltages();
            // Motor currents are taken at the terminal voltage and DC-link voltage calculated for
            // the motor module.
            var motorCurrents = combiSlotDataCombiSlotModuleOrdernumberForLineModuleCombi.MotorDataForLineModuleCombi.GetMotorCurrentsForTerminalVoltage(calculatedVoltages.TerminalVoltage, motorModuleProductData.GeneralData.SeriesId, calculatedVoltages.DcLinkVoltage, cancelToken);

            var motoModuleDcLinkCurrent = motorModuleProductData.ElectricalData.DcLinkCurrent;
            // Relates the motor's continuous current to the derated rated current of the expansion
            // module. That utilization then scales the module's DC-link current.
            var currentUtilization = UtilizationCalculator.CalculateContinuousCurrentUtilization(ConverterCurrentCalculator.CalculateContinuousCurrent(motorCurrents, motoModuleAdjustedCurrent), motoModuleAdjustedCurrent);
            return (motoModuleDcLinkCurrent, currentUtilization);
        }

        return (null, null);
    }

    /// <summary>
    /// An invalid parallel count is replaced by 1, so an oversize request is derated as one module;
    /// with MaxParallel 2, a request for 3 uses 1.
    /// </summary>
    private DeratingFactors GetDeratingFactors(AmbientConditions ambientConditions, double lowestSupplyVoltage, int numberOfParallelConnections, ValidationResult maxParallelStatus)
    {
        var deratingFactors = ConverterDerating.GetLineModuleDeratingFactors(this._lineModuleProductData.DeratingCurveData, ambientConditions, lowestSupplyVoltage, maxParallelStatus == ValidationResult.Ok ? numberOfParallelConnections : 1);
        return deratingFactors;
    }

    /// <summary>
    /// Uses the same fallback to one connection as GetDeratingFactors, so the factors and the
    /// adjusted data agree.
    /// </summary>
    private LineModuleAdjustedData GetLineModuleAdjustedData(DeratingFactors deratingFactors, int numberOfParallelConnections, ValidationResult maxParallelStatus)
    {
        var adjustedData = ConverterDerating.CalculateLineModuleAdjustedData(this._lineModuleProductData.ElectricalData, deratingFactors, maxParallelStatus == ValidationResult.Ok ? numberOfParallelConnections : 1);
        return adjustedData;
    }

    /// <summary>
    /// (360, 400) gives 360, (null, 400) gives 400, and (null, null) gives NaN.
    /// </summary>
    private double GetLowestSupplyVoltage(double? calculatedMinUnderVoltage, double? lineVoltage)
    {
        return calculatedMinUnderVoltage ?? (lineVoltage ?? double.NaN);
    }
}
