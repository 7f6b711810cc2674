using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Business.Model;
using Cyravex.Business.ProductDefinition.Helper.Ipc;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Base.Services;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Helper
{
    /// <summary>
    /// Turns the selected filter options into a performance requirement: each option yields a
    /// factor, factors are multiplied within a performance group, and the group products are
    /// summed.
    /// </summary>
    public static class IpcAssistentPerformanceCalculationHelper
    {
        private const double PerformanceDefaultFactor = 1;
        private const double IpcDefaultPerformanceRating = 100.0;
        private const string GeneralGroup = "GeneralGroup";
        private const double PerformanceRequirementGeneralScale = 4; // Factor to adapt the generic Performance Requirement Calculation to S7-1500.

        /// <summary>
        /// Dispatches on the concrete option type; an option that is none of bool, number or list,
        /// or is null, keeps factor 1 and a null group name.
        /// </summary>
        private static double CalculatePerformanceFactorForOption(Option option, SelectionOption filterOption, out string performanceGroupName)
        {
            performanceGroupName = null;
            var performanceFactorForOption = PerformanceDefaultFactor;
            var optionBool = option as OptionBool;
            if (optionBool is not null)
            {
                performanceFactorForOption = PerformanceFactorForBooleanOption(optionBool, filterOption, out performanceGroupName);
            }

            var optionNumber = option as OptionNumber;
            if (optionNumber is not null)
            {
                performanceFactorForOption = PerformanceFactorForNumberOption(optionNumber, filterOption, out performanceGroupName);
            }

            var optionList = option as OptionList;
            if (optionList is not null)
            {
                performanceFactorForOption = PerformanceFactorForListOption(optionList, filterOption, out performanceGroupName);
            }

            return performanceFactorForOption;
        }

        /// <summary>
        /// Determines the performance requirement for the current filter settings.
        /// </summary>
        /// <param name="currentFilterOptions">Current filter settings.</param>
        /// <returns>The performance requirement.</returns>
        public static double CalculatePerformanceRequirementForFilterSettings(Dictionary<SelectionOption, IBusinessObject> currentFilterOptions)
        {
            // Group name to product of the factors stored in that group.
            var factorByGroup = new Dictionary<string, double>();

            // Calculation of performance factor for selected options
            foreach (var kvp in currentFilterOptions)
            {
                // A value that is not an Option becomes null here and ends up with factor 1 in the
                // general group.
                var option = kvp.Value as Option;
                double factor;
                string groupName;
                factor = CalculatePerformanceFactorForOption(option, kvp.Key, out groupName);
                var isPureCoefficient = option is not null && GetIsPurePerformanceCoefficient(option);
                // Pure coefficients only scale a group that some other option has already opened,
                // so the order of the dictionary entries can change the result.
                StorePerformanceFactorForGroup(factorByGroup, groupName, factor, isPureCoefficient);
            }

            // Summation of factors for each group
            var performanceFactor = SumOfPerformanceGroupFactors(factorByGroup);
            // Consider scale factor to translate to table values of S7-1500
            performanceFactor *= PerformanceRequirementGeneralScale;

            // Example: groups A = 2 and B = 1.5 give (2 + 1.5) * 4 = 14; with no filter options at
            // all the result is 0.
            return performanceFactor;
        }

        private static bool GetIsReciprocalPerformanceFactor(ProductDefinitionElement inputElement)
        {
            // Flags count only when the property is the exact string "True"; "true" or a missing
            // property reads as false.
            return inputElement.GetProperty("PerformanceFactorIsReciprocal") as string == bool.TrueString;
        }

        private static bool GetIsInversePerformanceFactor(ProductDefinitionElement inputElement)
        {
            return inputElement.GetProperty("PerformanceFactorIsInverse") as string == bool.TrueString;
        }

        private static bool GetIsPurePerformanceCoefficient(ProductDefinitionElement inputElement)
        {
            return inputElement.GetProperty("PerformanceFactorIsPureCoefficient") as string == bool.TrueString;
        }

        /// <summary>
        /// Gets the PassMarkRating as string. The values for the PassMarkRating can be read from
        /// https://www.cpubenchmark.net/.
        /// </summary>
        /// <param name="listValue">The list value.</param>
        /// <returns>PassMark rating as string.</returns>
        private static string GetPassMarkRating(OptionListValue listValue)
        {
            return listValue.GetProperty("PassMarkRating") as string;
        }

        private static double GetPerformanceFactorFromOption(ProductDefinitionElement selectedOption)
        {
            // A missing or unparsable factor falls back to 1, and invariant culture makes "1.5"
            // parse the same on every machine culture.
            if (!double.TryParse((selectedOption.GetProperty("PerformanceFactor") as string) ?? string.Empty, NumberStyles.Any, CultureInfo.InvariantCulture, out var performanceRequirementFactor))
            {
                performanceRequirementFactor = PerformanceDefaultFactor;
            }

            return performanceRequirementFactor;
        }

        private static string GetPerformanceGroupName(ProductDefinitionElement inputElement)
        {
            return inputElement.GetProperty("PerformanceGroup") as string;
        }

        /// <summary>
        /// Returns null when the MLFB configuration cannot be applied to the graph, so callers fall
        /// back to the default rating; an unknown device type throws instead.
        /// </summary>
        private static IProductDefinitionGraph GetTypeGraphForIpcMlfb(IIpcService ipcService, IProductDefinitionGraphService graphService, string deviceType, string ipcMlfb)
        {
            // Retrieving the abstract catalog structure for a device
            if (ipcService.GetIpcTypeStructure(deviceType) is not IProductDefinitionGraph abstractCatalogStructure)
                throw new NullReferenceException("Devicetype not found in .capd file");
            // Default values are selected -> infos like typ graphic are queried 
            var selectedRackType = abstractCatalogStructure.GetSelectedProductType();
            // Load the infos for the selctted MLFB and preselect them in the abstractCatalogStructure 
            if (!IpcQueriesSubString.SelectListValuesForMlfbConfiguration(graphService, abstractCatalogStructure, selectedRackType, ipcMlfb))
            {
                return null;
            }

            return abstractCatalogStructure;
        }

        /// <summary>
        /// Gives back true if the Option list has a PassMarkRating. When the list values are selecte an additional query is not necessary and runtime is faster.
        /// </summary>
        /// <param name="listValue">The list value.</param>
        /// <returns>True if the optionValue has a passmark raring and should be considered in the performance calculation</returns>
        /// <seealso cref="GetPassMarkRating"/>
        public static bool HasPassMarkRating(OptionListValue listValue) => !string.IsNullOrEmpty(GetPassMarkRating(listValue));

        /// <summary>
        /// Gets the PassMarkRating for the given ipc (mlfb) and the device type. This method does the complete request process and should
        /// only be used when no "abstraccatalog-struktur" is available.
        /// </summary>
        /// <returns>PassMarkRatning for ipc </returns>
        public static double PassMarkRatingForMlfb(IIpcService ipcService, IProductDefinitionGraphService graphService, string deviceType, string ipcMlfb)
        {
            // Gets the graph structure of the device type and save it as abstract catalog structure, then query and preselets all list options for the given mlfb
            var typeGraphWithMlfbOptions = GetTypeGraphForIpcMlfb(ipcService, graphService, deviceType, ipcMlfb);
            // No graph for this MLFB means the default rating of 100 is used.
            if (typeGraphWithMlfbOptions is null)
            {
                // Get Default of IPC 100
                return IpcDefaultPerformanceRating;
            }

            // Gets the passmarkrating for the preselected option
            return PassMarkRatingForSelectedCpuOption(typeGraphWithMlfbOptions);
        }

        /// <summary>
        /// Gets the PassMarkRating for the given option selection. Because of no further Request the selection of options
        /// should be done before.
        /// </summary>
        /// <returns>PassMarkRatning for ipc</returns>
        private static double PassMarkRatingForSelectedCpuOption(IProductDefinitionGraph productDefinitionGraph)
        {
            // Takes the first selected list value that carries a rating; if several are selected,
            // enumeration order decides.
            var cpuValueOption = productDefinitionGraph.GetInputElements<OptionListValue>()
                .Where(olv => olv.Selected)
                .FirstOrDefault(HasPassMarkRating);

            if (cpuValueOption is null)
            {
                return IpcDefaultPerformanceRating;
            }

            // A rating that does not parse also yields the default of 100.
            if (double.TryParse(GetPassMarkRating(cpuValueOption), NumberStyles.Any, CultureInfo.InvariantCulture, out var passMarkRating))
            {
                return passMarkRating;
            }

            return IpcDefaultPerformanceRating;
        }

        public static double PerformanceFactorForBooleanOption(OptionBool optionBool, SelectionOption filterOption, out string performanceGroupName)
        {
            var performanceFactorForOption = GetPerformanceFactorFromOption(optionBool);
            performanceGroupName = GetPerformanceGroupName(optionBool);
            // The factor and group are read before the type check, so the group name is set even
            // when factor 1 is returned.
            if (filterOption is not BooleanOption booleanFilterOption)
            {
                // Factor one for not selected option
                return PerformanceDefaultFactor;
            }

            // Only the exact string "True" applies the factor; any other value gives 1.
            if (booleanFilterOption.Value == bool.TrueString)
            {
                return performanceFactorForOption;
            }

            return PerformanceDefaultFactor;
        }

        /// <summary>
        /// Gets the performance factor for non ipc options. For selected ipc-options refer to <see cref="HasPassMarkRating(OptionListValue)" />
        /// </summary>
        private static double PerformanceFactorForListOption(OptionList optionList, SelectionOption filterOption, out string performanceGroupName)
        {
            // An empty group name lands in the general group; it is set to null only when no list
            // value matches, which also maps to the general group.
            performanceGroupName = string.Empty;
            if (filterOption is not ListOption listFilterOption)
            {
                // Non dynamic lists are not to consider (e.g. PROFIBUS or PROFINET). Thus, return factor 1.
                return PerformanceDefaultFactor;
            }

            // Searches only the outgoing edges of the list, matching the value whose name equals
            // the selected filter value.
            var optionListValue = optionList.Edges.Where(e => e.Source == optionList).Select(e => e.Target).OfType<OptionListValue>().FirstOrDefault(val => val.Name == listFilterOption.Value);
            if (optionListValue is null)
            {
                performanceGroupName = null;
                return PerformanceDefaultFactor;
            }

            performanceGroupName = GetPerformanceGroupName(optionListValue);
            return GetPerformanceFactorFromOption(optionListValue);
        }

        private static double PerformanceFactorForNumberOption(OptionNumber optionNumber, SelectionOption filterOption, out string performanceGroupName)
        {
            var performanceFactorForOption = GetPerformanceFactorFromOption(optionNumber);
            performanceGroupName = GetPerformanceGroupName(optionNumber);
            if (filterOption is not SpinnerOption spinnerFilterOption)
            {
                // Return factor 1 for not selected options.
                return PerformanceDefaultFactor;
            }

            // An empty or non-numeric spinner value gives factor 1 instead of 0.
            if (!double.TryParse(spinnerFilterOption.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out var selectedValue))
            {
                return PerformanceDefaultFactor;
            }

            // Reciprocal is skipped at zero or below, so a 0 stays 0 and there is no division by
            // zero. Example: 4 becomes 0.25.
            if (GetIsReciprocalPerformanceFactor(optionNumber) && selectedValue > 0)
            {
                selectedValue = 1 / selectedValue;
            }

            // Inverse is applied after the reciprocal. Example: max 10 and selected 4 give 6, so a
            // smaller input demands more.
            if (GetIsInversePerformanceFactor(optionNumber))
            {
                selectedValue = optionNumber.DefaultMaxValue - selectedValue;
            }

            return selectedValue * performanceFactorForOption;
        }

        /// <summary>
        /// A comma-separated group name multiplies the same factor into every listed group; "A, B"
        /// updates A and B.
        /// </summary>
        private static void StorePerformanceFactorForGroup(IDictionary<string, double> factorByGroup, string groupName, double factor, bool isPureCoefficient)
        {
            if (string.IsNullOrEmpty(groupName))
            {
                groupName = GeneralGroup;
            }

            foreach (var group in groupName.Split(',').Select(group => group.Trim()))
            {
                UpdatePerformanceFactorForGroup(factorByGroup, group, factor, isPureCoefficient);
            }
        }

        /// <summary>
        /// Sums up performance requirement factors for each group.
        /// </summary>
        /// <param name="factorByGroup">The factor by group dictionary.</param>
        /// <returns>Summation of factors for each group.</returns>
        private static double SumOfPerformanceGroupFactors(Dictionary<string, double> factorByGroup)
        {
            // DefaultIfEmpty makes an empty dictionary sum to 0 instead of making Aggregate throw.
            return factorByGroup.Values.DefaultIfEmpty().Aggregate((a, b) => a + b);
        }

        private static void UpdatePerformanceFactorForGroup(IDictionary<string, double> factorByGroup, string groupName, double factor, bool isPureCoefficient)
        {
            // A new group starts at 1 before the factor is multiplied in, unless the factor is a
            // pure coefficient, which creates no group.
            if (!factorByGroup.TryGetValue(groupName, out var groupFactor))
            {
                if (isPureCoefficient)
                {
                    return;
                }

                groupFactor = PerformanceDefaultFactor;
            }

            var newFactor = groupFactor * factor;
            factorByGroup[groupName] = newFactor;
        }
    }
}
