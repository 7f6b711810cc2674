/*
 * Finds the line modules that suit a request. The input type bundles line module data, DC link
 * data, filter settings and combi axis inputs, with value equality, hashing and cloning. The
 * service walks each candidate product through dimensioning, optional combi axis validation and a
 * suitability filter. JobFunction validates the input, then fetches the candidates, both expansion
 * motor module data and the first capacitor module once, and reuses them for every candidate. For
 * combi products the axis validator's per-slot results go into the base type data and into the
 * state that the suitability filter checks. Progress is reported from 1 toward 100 in equal steps
 * per candidate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.LineModule.Combi.Common;
using Shared.Converter.ApplicationServices.LineModule.CommonCalculations;
using Shared.Converter.ApplicationServices.Common.SS_FindSuitableSolutions;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.LineModule;
using Shared.Converter.DomainModel.LineModule.Combi;
using Shared.Converter.DomainModel.LineModule.ProductData;
using Shared.Converter.DomainModel.LineModule.ProductData.Combi;
using Shared.Converter.DomainServices.Common.Filtering;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Shared.Converter.DomainServices.LineModule;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainServices.Interfaces.Database;

namespace Shared.Converter.ApplicationServices.LineModule.SS_FindSuitableLineModules;

/// <summary>
/// Request for SS_FindSuitableLineModules; Equals, GetHashCode and Clone each cover all nine
/// properties, and a property left out of one of them would let equal inputs hash or clone
/// differently.
/// </summary>
public class FindSuitableLineModulesInput : EqualityComparerBase<FindSuitableLineModulesInput>, ICloneable<FindSuitableLineModulesInput>
{
    public FindSuitableLineModulesInput(ILineModuleData lineModuleData,
                                        DcLinkDataInput dcLinkDataInput,
                                        ProductFilterSettings filterSettings,
                                        bool isForCombi,
                                        Dictionary<string, CombiSlotType> combiAssignedAxisIds,
                                        IMotorModuleDataForLineModuleCombi motorModuleDataForLineModuleCombi,
                                        AxisValidationInputForDetails axisValidationInput,
                                        int numberOfParallelConnections,
                                        string selectedBaseTypeOrderNumber)
    {
        LineModuleData = lineModuleData;
        DcLinkDataInput = dcLinkDataInput;
        FilterSettings = filterSettings;
        IsForCombi = isForCombi;
        CombiAssignedAxisIds = combiAssignedAxisIds;
        MotorModuleDataForLineModuleCombi = motorModuleDataForLineModuleCombi;
        AxisValidationInput = axisValidationInput;
        NumberOfParallelConnections = numberOfParallelConnections;
        SelectedBaseTypeOrderNumber = selectedBaseTypeOrderNumber;
    }

    public ILineModuleData LineModuleData { get; }

    public DcLinkDataInput DcLinkDataInput { get; }

    public ProductFilterSettings FilterSettings { get; }

    public bool IsForCombi { get; }

    public Dictionary<string, CombiSlotType> CombiAssignedAxisIds { get; }

    public IMotorModuleDataForLineModuleCombi MotorModuleDataForLineModuleCombi { get; }

    public AxisValidationInputForDetails AxisValidationInput { get; }

    public int NumberOfParallelConnections { get; }

    public string SelectedBaseTypeOrderNumber { get; }

    /// <summary>
    /// Checks the null and same-reference cases first, then each property in turn. Reference-type
    /// properties go through ObjectExtensions.ObjectsEqual and the axis dictionary through
    /// DictionariesEqual.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj))
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not FindSuitableLineModulesInput other)
        {
            return false;
        }

        if (!ObjectExtensions.ObjectsEqual(LineModuleData, other.LineModuleData))
        {
            return false;
        }

        if (!ObjectExtensions.ObjectsEqual(DcLinkDataInput, other.DcLinkDataInput))
        {
            return false;
        }

        if (!ObjectExtensions.ObjectsEqual(FilterSettings, other.FilterSettings))
        {
            return false;
        }

        if (!Equals(IsForCombi, other.IsForCombi))
        {
            return false;
        }

        if (!ObjectExtensions.DictionariesEqual(CombiAssignedAxisIds, other.CombiAssignedAxisIds))
        {
            return false;
        }

        if (!ObjectExtensions.ObjectsEqual(MotorModuleDataForLineModuleCombi, other.MotorModuleDataForLineModuleCombi))
        {
            return false;
        }

        if (!ObjectExtensions.ObjectsEqual(AxisValidationInput, other.AxisValidationInput))
        {
            return false;
        }

        if (!Equals(NumberOfParallelConnections, other.NumberOfParallelConnections))
        {
            return false;
        }
        
        // Ordinal, case-sensitive comparison; two null order numbers count as equal.
        if (!string.Equals(SelectedBaseTypeOrderNumber, other.SelectedBaseTypeOrderNumber))
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        HashCode hashValue = new HashCode();
        hashValue.Add(LineModuleData);
        hashValue.Add(DcLinkDataInput);
        hashValue.Add(FilterSettings);
        hashValue.Add(IsForCombi);
        // The dictionary is hashed through GetEnumerableHashCode rather than added directly, so
        // its hash can follow the content comparison used in Equals; the null-conditional adds a
        // null value instead of throwing when the dictionary is null.
        hashValue.Add(CombiAssignedAxisIds?.GetEnumerableHashCode());
        hashValue.Add(MotorModuleDataForLineModuleCombi);
        hashValue.Add(AxisValidationInput);
        hashValue.Add(NumberOfParallelConnections);
        hashValue.Add(SelectedBaseTypeOrderNumber);

        return hashValue.ToHashCode();
    }

    /// <summary>
    /// Nested objects go through CloneSafe, and the copy gets its own dictionary with the same
    /// entries, so adding or removing entries in either one leaves the other unchanged; the bool,
    /// the int and the immutable string are reused as they are.
    /// </summary>
    public FindSuitableLineModulesInput Clone()
    {
        return new FindSuitableLineModulesInput(ObjectExtensions.CloneSafe(LineModuleData),
                                                ObjectExtensions.CloneSafe(DcLinkDataInput),
                                                ObjectExtensions.CloneSafe(FilterSettings),
                                                IsForCombi,
                                                CombiAssignedAxisIds != null ? new Dictionary<string, CombiSlotType>(CombiAssignedAxisIds) : null,
                                                ObjectExtensions.CloneSafe(MotorModuleDataForLineModuleCombi),
                                                ObjectExtensions.CloneSafe(AxisValidationInput),
                                                NumberOfParallelConnections,
                                                SelectedBaseTypeOrderNumber);
    }
}

/// <summary>
/// List of suitable line module solutions. Description: This service returns a filtered solutions table. Table content - a line module base type that fits the input criteria, plus their solution details
/// (dimensioning stats, power data etc.) From line Module product database contains a list of suitable line modules filtered by product filter settings and auto solution logic. Additional
/// parameters contain DC link data and combi related inputs.
/// </summary>
public class FindSuitableLineModulesResult(IReadOnlyList<BaseBaseTypeData> baseTypeSolutions) : BaseResult(baseTypeSolutions), ICloneable<FindSuitableLineModulesResult>
{
    /// <summary>
    /// If CloneEnumerable returns null, the null-conditional skips ToList and the clone is built
    /// with a null list.
    /// </summary>
    public FindSuitableLineModulesResult Clone()
    {
        return new FindSuitableLineModulesResult(BaseTypeSolutions.CloneEnumerable()?.ToList());
    }
}

/// <summary>
/// Service job that builds the suitable line module table; the base constructor receives
/// TaskPriority.High and MaxRequestTableSize, and the work itself happens in JobFunction.
/// </summary>
public class SS_FindSuitableLineModules : ServiceBase<FindSuitableLineModulesInput, FindSuitableLineModulesResult>, ISS_FindSuitableLineModules
{
    private readonly IDBAdapterForDcLink _dbAdapterForDcLink;
    private const int MaxRequestTableSize = 5;
    private readonly ILineModuleCalculationHelper _calculationHelper;
    private readonly IAxisValidator _axisValidator;

    public SS_FindSuitableLineModules(IDBAdapterForDcLink dbAdapterForDcLink,
                                      IServiceInfrastructure serviceInfrastructure,
                                      ILineModuleCalculationHelper calculationHelper,
                                      IAxisValidator axisValidator)
        : base(serviceInfrastructure, TaskPriority.High, MaxRequestTableSize)
    {
        _dbAdapterForDcLink = dbAdapterForDcLink;
        _calculationHelper = calculationHelper;
        _axisValidator = axisValidator;
    }

    protected override FindSuitableLineModulesResult JobFunction(FindSuitableLineModulesInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
    {
        // Input missing required parts yields an empty result rather than an exception.
        if (!CheckInputParameters(input))
        {
            return new FindSuitableLineModulesResult(new List<LineModuleBaseTypeData>());
        }

        List<LineModuleBaseTypeData> lmBaseTypeData = [];
        // Progress starts at 1 as a constant first step, leaving 99 to spread evenly over the
        // candidates.
        double currentPercent = 1;
        progress?.Report((int)currentPercent, cancelToken);

        // The sequence is enumerated twice, once by Count() for the step size and once by the loop
        // below.
        IEnumerable<BaseLineModuleProductData> allProductsForFiltering = input.LineModuleData.GetLineModules(input.FilterSettings, input.IsForCombi);

        /*
         * As this might be several lms, the progress bar should show it.
         * Anyway this means we have one constant step at the beginning and all the rest should be divided based on the count of lms in the list.
        */
        ExpansionCombiMotorModuleData expansion1Data = _calculationHelper.GetExpansionCombiMotorModuleData(input.MotorModuleDataForLineModuleCombi.ExpansionMotorModuleDataInput.Expansion1MotorModuleOrderNumber);
        // Both expansion lookups depend only on the input, not on the candidate, so they are done
        // once before the loop.
        ExpansionCombiMotorModuleData expansion2Data = _calculationHelper.GetExpansionCombiMotorModuleData(input.MotorModuleDataForLineModuleCombi.ExpansionMotorModuleDataInput.Expansion2MotorModuleOrderNumber);

        // Example: with 3 candidates each step is (100 - 1) / 3 = 33, so the reports after each
        // candidate are 34, 67 and 100. With no candidates the double division gives infinity, but
        // the loop then never runs.
        double percentToReport = (100 - currentPercent) / allProductsForFiltering.Count();

        // When the selected order number is found and is not a combi product, its DC link capacity
        // is handed to every candidate's dimensioning; otherwise null is passed.
        bool isSelectedProductDataFound = input.LineModuleData.TryGetProductData(input.SelectedBaseTypeOrderNumber, out BaseLineModuleProductData selectedProduct);
        // Only the first capacitor module number is used. FirstOrDefault gives null for an empty
        // list, and the capacitance passed on is null when no module data comes back.
        string fcuCapacitorNumber = input.DcLinkDataInput.CapacitorModules.FirstOrDefault();
        CapacitorModuleData fcuCapacitorData = _dbAdapterForDcLink.GetCapacitorModule(fcuCapacitorNumber);

        foreach (BaseLineModuleProductData lmProductData in allProductsForFiltering)
        {
            // User selection is false, IsForCombi fills two consecutive parameters, and cable data
            // and configuration consequences are left null.
            LineModuleDimensioningData dimensioningData = _calculationHelper.GetLineModuleDimensioningData(lmProductData,
                                                                                                     input.DcLinkDataInput,
                                                                                                     input.CombiAssignedAxisIds,
                                                                                                     cableData: null,
                                                                                                     configurationConsequences: null,
                                                                                                     input.MotorModuleDataForLineModuleCombi,
                                                                                                     userSelection: false,
                                                                                                     input.IsForCombi,
                                                                                                     input.IsForCombi,
                                                                                                     input.NumberOfParallelConnections,
                                                                                                     selectedLineModuleDcLinkCapacity: isSelectedProductDataFound && selectedProduct is not CombiProductData ? selectedProduct.ElectricalData.DcLinkCapacity : null,
                                                                                                     fcuCapacitorData?.Capacitance,
                                                                                                     cancelToken);
            LineModuleBaseTypeData baseTypeData = _calculationHelper.GetLineModuleBaseTypeData(lmProductData, dimensioningData, true);
            // Non-combi products keep the empty result, so their axis sum state below is computed
            // from an empty list.
            AxisValidationResult axisValidationResult = AxisValidationResult.Empty;
            if (lmProductData is CombiProductData combiProduct)
            {
                axisValidationResult = _axisValidator.GetAxisValidationResult(combiProduct, input.AxisValidationInput, cancelToken);
                // Wraps the plain base type data in CombiBaseTypeData, adding frame size, width,
                // combination data, both expansion data and the per-slot validation results.
                baseTypeData = new CombiBaseTypeData(baseTypeData, combiProduct.GeneralData.FrameSize, combiProduct.GeneralData.ProductDimensions.Width, combiProduct.CombiCombinationsData,
                                                     expansion1Data,
                                                     expansion2Data,
                                                     axisValidationResult.GetValidationResults());
            }

            // Folds the sum states of all axis results into one; this is then combined with the
            // module's own applicability status before filtering.
            ValidationResult axisCombiDimensiongSum = SumStateCalculator.GetSumState(axisValidationResult
                                                                                     .GetValidationResults()
                                                                                     .Select(x => x.SumState)
                                                                                     .ToList());
            // adds all filtered Solutions for presentation based on ProductFilterSettings
            if (BasetypeFilter.CheckFitsSuitabilityFilters(SumStateCalculator.GetSumState(baseTypeData.DimensioningStatus.Ok_Applicability, axisCombiDimensiongSum), input.FilterSettings.Suitability))
            {
                // Only candidates whose combined state passes the suitability filter are kept.
                lmBaseTypeData.Add(baseTypeData);
            }

            // Progress advances for every candidate, kept or rejected; the int cast truncates each
            // reported value, as in the example above.
            currentPercent += percentToReport;
            progress?.Report((int)currentPercent, cancelToken);
        }

        return new FindSuitableLineModulesResult(lmBaseTypeData);
    }

    /// <summary>
    /// Requires the input and its line module data, DC link data and filter settings to be
    /// non-null; the null-conditional makes a null input return false instead of throwing.
    /// </summary>
    private static bool CheckInputParameters(FindSuitableLineModulesInput input)
    {
        return input?.LineModuleData != null && input.DcLinkDataInput != null && input.FilterSettings != null;
    }
}
