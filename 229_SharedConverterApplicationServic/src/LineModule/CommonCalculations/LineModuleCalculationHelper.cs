/*
 * Supports line module dimensioning and the checks for combi products. Dimensioning data comes
 * from a DC link capacitance that is adjusted for combi selections and capacitor modules, then
 * passed into LineModuleComplexChecks. The result is copied with product data into base type data.
 * For a motor module in a combi slot, ChecksForCombi wraps an existing motor module result with
 * extra statuses: rated current and type of construction for expansion slots, the motor–converter
 * combination check for every slot, and trimmed pulse frequencies for internal slots. The database
 * adapters and configurator are only read; the class keeps no state between calls.
 */
using Shared.Converter.DomainModel.LineModule.ProductData.Combi;
using Shared.Converter.DomainServices.Interfaces.Common;
using Siemens.Sizer.Significance;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.LineModule;
using Shared.Converter.DomainModel.LineModule.ProductData;
using Shared.Converter.DomainModel.MotorModule.ProductData;
using Shared.Converter.DomainServices.Common.ConfigurationConsequences;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Shared.Converter.DomainServices.LineModule;
using Shared.Converter.DomainServices.LineModule.Checks;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.ApplicationServices.Common;
using ConfigInput = Shared.Common.DomainModel.Commons.UpdateArticle.ConfigInput;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Common.DomainServices.Interfaces.Database;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Converter.ApplicationServices.LineModule.CommonCalculations;

public sealed class LineModuleCalculationHelper : ILineModuleCalculationHelper
{
    private readonly IDBAdapterForMotorModules _dbAdapterForMotorModules;
    private readonly IDBAdapterForSysConstr _dbAdapterForSysConstr;
    private readonly IConfigurator          _configurator;
    private readonly IMotorConverterCombinationChecks _motorConverterCombinationChecks;

    public LineModuleCalculationHelper(
        IDBAdapterForMotorModules dbAdapterForMotorModules,
        IDBAdapterForSysConstr dbAdapterForSysConstr,
        IConfigurator configurator,
        IMotorConverterCombinationChecks motorConverterCombinationChecks)
    {
        _dbAdapterForMotorModules = dbAdapterForMotorModules;
        _dbAdapterForSysConstr    = dbAdapterForSysConstr;
        _configurator             = configurator;
        _motorConverterCombinationChecks = motorConverterCombinationChecks;
    }

    public LineModuleDimensioningData GetLineModuleDimensioningData(
        BaseLineModuleProductData productData,
        DcLinkDataInput dcLinkDataInput,
        Dictionary<string, CombiSlotType> combiAssignedAxisIds,
        ICableDataForLineModule cableData,
        LineModuleConfigurationConsequences configurationConsequences,
        IMotorModuleDataForLineModuleCombi motorModuleDataForLineModuleCombi,
        bool userSelection,
        bool shouldRemoveInternalCapacities,
        bool ignoreCheck,
        int numberOfParallelConnections,
        SZDouble? selectedLineModuleDcLinkCapacity,
        SZDouble? capacitorModuleCapacitance,
        CancellationToken cancelToken)
    {
        var isCombi = productData is CombiProductData;

        // A parallel count above the product's MaxParallel falls back to 1 for the capacitance
        // only. With MaxParallel 2 and 3 requested, the calculator gets 1, while the complex
        // checks below still get 3.
        var lineModuleCapacity = CapacitanceCalculator.CalculateCapacitance(
            dcLinkDataInput,
            combiAssignedAxisIds,
            productData.ElectricalData.DcLinkCapacity.Value,
            userSelection,
            shouldRemoveInternalCapacities,
            numberOfParallelConnections > productData.GeneralData.MaxParallel ? 1 : numberOfParallelConnections);

        // For a combi, the capacitance of the previously selected line module is swapped for this
        // product's own. For example, 5000 calculated, 1000 selected and 1500 for this product
        // gives 5000 - 1000 + 1500 = 5500.
        if (isCombi && selectedLineModuleDcLinkCapacity != null)
        {
            lineModuleCapacity -= selectedLineModuleDcLinkCapacity.Value.Value;
            lineModuleCapacity += productData.ElectricalData.DcLinkCapacity.Value;
        }

        if (capacitorModuleCapacitance != null)
        {
            // Every capacitor module is assumed to share the one given capacitance. Two modules at
            // 300 add 600.
            var amountCM = dcLinkDataInput.CapacitorModules.Count();
            lineModuleCapacity += amountCM * capacitorModuleCapacitance.Value.Value;
        }

        // Without cable data the length is 0, so the checks run as if there were no power cable.
        var totalCableLength = cableData != null ? cableData.GetEffectivePowerCableLength() : 0;

        var complexChecks = new LineModuleComplexChecks(
            productData,
            configurationConsequences,
            true);

        // The unclamped numberOfParallelConnections is passed on here, not the value used for the
        // capacitance.
        return complexChecks.CalculateLineModuleData(
            combiAssignedAxisIds,
            dcLinkDataInput,
            lineModuleCapacity,
            totalCableLength,
            motorModuleDataForLineModuleCombi,
            isCombi,
            ignoreCheck,
            numberOfParallelConnections,
            cancelToken);
    }

    public LineModuleBaseTypeData GetLineModuleBaseTypeData(
        BaseLineModuleProductData productData,
        LineModuleDimensioningData dimensioningData,
        bool productAvailableInDatabase)
    {
        // Both inputs are needed to build base type data, so either being null yields null rather
        // than a partial object.
        if (productData == null || dimensioningData == null)
        {
            return null;
        }

        return new LineModuleBaseTypeData(
            productData.GeneralData.Series,
            productData.GeneralData.SeriesId,
            productData.GeneralData.LineModuleType,
            productData.GeneralData.SeriesDescription,
            productData.GeneralData.OrderNumber,
            productData.GeneralData.TypeOfConstruction,
            productData.GeneralData.FrameSize,
            productData.GeneralData.CoolingMethod,
            productData.ElectricalData.RatedPower,
            productData.ElectricalData.MaxPower,
            productData.ElectricalData.DcLinkCapacity,
            productData.ElectricalData.MaxDriveLineUp,
            productData.GeneralData.MaxCableLengthShielded,
            productAvailableInDatabase,
            dimensioningData.DimensioningStatus,
            dimensioningData.DimensioningResults,
            productData.GeneralData.SeriesNameShort,
            productData.GeneralData.MaxParallel);
    }

    /// <summary>
    /// Returns the DC link axis IDs that are not held by a combi slot. The axis in the Feed3 slot
    /// counts as unassigned when the product has no CombiMotorModule4.
    /// </summary>
    public IEnumerable<string> GetUnassignedAxisIds(
        Dictionary<string, CombiSlotType> combiAssignedAxisIds,
        IEnumerable<string> dcLinkAssignedAxisIds,
        CombiProductData combiProductData)
    {
        // When no slot is Feed3, FirstOrDefault yields a default pair with a null Key, which the
        // whitespace check below rejects.
        var gctSlotData = combiAssignedAxisIds.FirstOrDefault(x =>
            x.Value.Equals(CombiSlotType.Feed3));
            
        // The copy keeps the caller's dictionary intact when the Feed3 entry is removed.
        var combiAssignedAxisIdsWithoutGct = new Dictionary<string, CombiSlotType>(combiAssignedAxisIds);
            
        if (combiProductData.CombiCombinationsData.CombiMotorModule4 == null
            && combiAssignedAxisIdsWithoutGct.Any()
            && !string.IsNullOrWhiteSpace(gctSlotData.Key))
        {
            combiAssignedAxisIdsWithoutGct.Remove(gctSlotData.Key);
        }

        // Except is lazy and set-based, so duplicate IDs appear once in the result. For example,
        // DC link {a, b, b, c} with combi {a} gives {b, c}.
        return dcLinkAssignedAxisIds.Except(combiAssignedAxisIdsWithoutGct.Select(x => x.Key));
    }

    /// <summary>
    /// The result may be null; its fields then pass on as null, and both side-match flags default
    /// to true. The rated current and construction statuses stay null for non-expansion slots or
    /// when there is no BaseTypeData.
    /// </summary>
    public GetCombiMotorModuleDetailsResult ChecksForCombi(CombiSlotType combiSlotType, MotorModuleCalculationsInput input, GetMotorModuleDetailsResult result, CombiProductData combiProductData, CancellationToken cancelToken)
    {
        DimensioningStatusRatedCurrentForCombi dimensioningStatusRatedCurrentForCombi = null;
        DimensioningStatusTypeOfConstruction dimensioningStatusTypeOfConstruction = null;
        if(combiSlotType.IsExpansion())
        {
            if(result?.BaseTypeData != null)
            {
                dimensioningStatusRatedCurrentForCombi = CheckRatedCurrentForCombi(result.BaseTypeData.RatedCurrent.Value, combiProductData.CombiCombinationsData.ExpansionMotorModuleMaxCurrent);
                dimensioningStatusTypeOfConstruction = CheckTypeOfConstruction(result.BaseTypeData.TypeOfConstruction.GetValueOrDefault(), combiProductData.CombiCombinationsData
                    .SupportedExpansionTypeOfConstructions);
            }
        }
        // The combination check runs for every slot type, whether or not a result was given.
        var dimensioningStatusMotorConverterCombination = CheckMotorConverterCombination(combiProductData, input, cancelToken);

        var converterPulseFrequencyData = result?.ConverterPulseFrequencyData;
        // Only internal slots have their pulse frequency list trimmed; other slots keep the list
        // from the result.
        if (combiSlotType.IsInternal())
        {
            converterPulseFrequencyData = UpdateAvailablePulseFrequencies(converterPulseFrequencyData);
        }
        
        var modifiedResult = new GetCombiMotorModuleDetailsResult(
            result?.OrderNumber,
            result?.BaseTypeData,
            result?.AdjustedData,
            result?.ActualCurrentsData,
            result?.AmbientConditionLimits,
            result?.Frequencies,
            converterPulseFrequencyData,
            result?.MaxMotorSpeedData,
            result?.DimensioningResultsOverload,
            result?.ProductAvailableInDatabase,
            result?.GantrySidesMatch ?? true,
            result?.MainSubSidesMatch ?? true,
            dimensioningStatusRatedCurrentForCombi,
            dimensioningStatusTypeOfConstruction,
            dimensioningStatusMotorConverterCombination);
        return modifiedResult;
    }
    
    
    /// <summary>
    /// Ok when actual is at most limit under Compare.Double with the argument 3, otherwise Error.
    /// For example, 10 against 12 is Ok and 15 against 12 is Error.
    /// </summary>
    internal DimensioningStatusRatedCurrentForCombi CheckRatedCurrentForCombi(double actual, double limit)
    {
        var validationResult = ValidationResult.Error;
        if (Compare.Double.IsLowerOrEqual(actual, limit, 3))
        {
            validationResult = ValidationResult.Ok;
        }

        var dimensioningStatusRatedCurrentForCombi = new DimensioningStatusRatedCurrentForCombi
        {
            Actual = actual,
            Limit = limit,
            ValidationResult = validationResult
        };

        return dimensioningStatusRatedCurrentForCombi;
    }

    /// <summary>
    /// Ok only if the actual construction is among the supported ones; an empty limit always yields
    /// Error.
    /// </summary>
    internal DimensioningStatusTypeOfConstruction CheckTypeOfConstruction(TypeOfConstruction actual, IEnumerable<TypeOfConstruction> limit)
    {
        var validationResult = ValidationResult.Error;

        if (limit.Contains(actual))
        {
            validationResult = ValidationResult.Ok;
        }

        var dimensioningStatusTypeOfConstruction = new DimensioningStatusTypeOfConstruction()
        {
            Actual = actual,
            Limit = limit,
            ValidationResult = validationResult
        };

        return dimensioningStatusTypeOfConstruction;
    }

    /// <summary>
    /// Returns Unknown when there is no motor module data or no product for the order number.
    /// Otherwise the domain check decides, using the motor module's combination series ID if set
    /// and the combi product's series ID if not.
    /// </summary>
    internal DimensioningStatusMotorConverterCombination CheckMotorConverterCombination(CombiProductData combiProductData, MotorModuleCalculationsInput input, CancellationToken cancelToken)
    {
        MotorModuleProductData converterProductData = null;
        bool productDataDefined = input.MotorModuleData?.TryGetProductData(
            input.OrderNumber,
            input.MotorModuleData.GetControlUnitGeneration(),
            out converterProductData) ?? false;
        
        if (!productDataDefined || converterProductData == null)
        {
            return new DimensioningStatusMotorConverterCombination() { ValidationResult = ValidationResult.Unknown };
        }

        // MotorModuleData is non-null here, because productDataDefined can only be true when it
        // exists.
        CalculatedVoltages calculatedVoltages = input.MotorModuleData.GetCalculatedVoltages();
        
        var motorPreAssignments = input.MotorData4ConverterDimensioning?.GetMotorDataForConverterDimensioning(calculatedVoltages.TerminalVoltage, converterProductData.GeneralData.SeriesId, cancelToken);
        // Constraints are null when either the motor data or a config input is missing, and the
        // null is passed on to the check.
        var motorConverterConfigurationConstraints = GetConfigCombinationConstraints(input, input.ConfigInputBuilder?.CreateConfigInput(), cancelToken);
        var validationResult = _motorConverterCombinationChecks.CheckMotorConverterCombination(input.OrderNumber,
            input.MotorModuleData.GetConverterSeriesIdForCombination() ?? combiProductData.GeneralData.SeriesId,
            converterProductData.ElectricalData.RatedPower,
            converterProductData.GeneralData.FrameSize,
            motorPreAssignments,
            motorConverterConfigurationConstraints,
            input.MotorData4ConverterDimensioning is Motor.DomainServices.IMotorDomainServicesImplementation.AlienMotorData
            );

        var dimensioningStatusMotorConverterCombination = new DimensioningStatusMotorConverterCombination()
        {
            ValidationResult = validationResult
        };
        return dimensioningStatusMotorConverterCombination;
    }

    /// <summary>
    /// A list of exactly three entries containing both 0 and null is reduced to its one remaining
    /// value, so [0, null, 4] becomes [4]. Any other list, or null data, comes back unchanged. A
    /// new object is built rather than modifying the input.
    /// </summary>
    internal ConverterPulseFrequencyData UpdateAvailablePulseFrequencies(ConverterPulseFrequencyData converterPulseFrequencyData)
    {
        if (converterPulseFrequencyData == null)
        {
            return null;
        }

        bool isAvailable =
            converterPulseFrequencyData.AvailablePulseFrequencies.Count() == 3 
            && converterPulseFrequencyData.AvailablePulseFrequencies.Contains(0)
            && converterPulseFrequencyData.AvailablePulseFrequencies.Contains(null);

        if (!isAvailable)
        {
            return converterPulseFrequencyData;
        }

        var updatedAvailablePulseFrequencies = new List<int?>(converterPulseFrequencyData.AvailablePulseFrequencies.Where(x => (x != 0) && x != null));
        return new ConverterPulseFrequencyData(converterPulseFrequencyData.PulseFrequencyCatalogData, converterPulseFrequencyData.PulseFrequencyLimits, updatedAvailablePulseFrequencies);
    }

    private List<MotorConverterConfCombination> GetConfigCombinationConstraints(MotorModuleCalculationsInput input, ConfigInput configInput, CancellationToken cancelToken)
    {
        // if data is not all available, return null
        if (input.MotorData4ConverterDimensioning == null || configInput == null)
        {
            return null;
        }

        // The configurator's status for the configured order numbers supplies the control unit,
        // brake relay and Vpm articles used below.
        var configConsequences = ExtractConverterConfigurationConsequences.ExtractDimensioningData(_configurator?.GetStatus(configInput.OrderNumbers, configInput.ConfigContext, configInput.CultureInfo, cancelToken));
        var desiredMotorReferenced = input.MotorData4ConverterDimensioning?.GetMotorOrderNumberWithShortOptions();

        // These entries may be null when the primary order number or a consequence is absent; the
        // list is passed as is.
        List<string> addArticles = new List<string>() { configInput.OrderNumbers?.PrimaryOrderNumber, configConsequences.ControlUnit, configConsequences.BrakeRelais, configConsequences.Vpm };

        // The motor is identified by its order number plus short options, taken from the motor
        // dimensioning data.
        return _dbAdapterForSysConstr.GetMotorFreqConvConfigurationCombinations(desiredMotorReferenced?.Ordernumber, desiredMotorReferenced?.ShortOptions, addArticles);
    }

    /// <summary>
    /// Looks up the converter with ControlUnitGeneration.None. Returns null if it is not found or
    /// if either its rated or maximum current is missing.
    /// </summary>
    public ExpansionCombiMotorModuleData GetExpansionCombiMotorModuleData(string orderNumber)
    {
        var productData = _dbAdapterForMotorModules.GetConverter(orderNumber, ControlUnitGeneration.None);
        var ratedCurrent = productData?.ElectricalData?.RatedCurrent;
        var maxCurrent = productData?.ElectricalData?.MaxCurrent;
        if (!ratedCurrent.HasValue
            ||
            !maxCurrent.HasValue)
        {
            return null;
        }
        
        var combiSlotProductData = new ExpansionCombiMotorModuleData(ratedCurrent.Value, maxCurrent.Value);
        return combiSlotProductData;
    }
}
