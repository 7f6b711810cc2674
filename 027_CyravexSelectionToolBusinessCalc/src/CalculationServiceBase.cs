/*
 * Provides the shared machinery behind device limit calculations. Subclasses implement
 * CalculateAsResult, and this base turns its results into summary and details DataTables whose
 * cells are CalculationResult objects. CreateSummaryTable and CreateDetailsTable produce the two
 * tables that MergeTables combines by appending summary rows beneath detail rows, and
 * AddConfigurationOptionsFlag then reads the merged table's order-number column. Cells flagged as
 * text ids are translated in place through an ITextProvider. Detail tables with an order-number
 * column gain a localized module description column at position 0. The base also sums digital and
 * analog I/O signal counts through IProductService, either as one totals row or as one row per
 * module.
 */
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.ArticleProperties.Values;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation.Failsafe;
using Cyravex.SelectionTool.Business.Calculation.Failsafe.Features;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Shared.Units;
using Cyravex.Text;

namespace Cyravex.SelectionTool.Business.Calculation;

public abstract class CalculationServiceBase : ICalculationService, ICalculationDetailsService
{
    /// <summary>
    /// Resolved once in the constructor; GetPropertiesDataTable consults it to decide whether the
    /// failsafe reaction-time topic may suppress a summary table.
    /// </summary>
    protected readonly IFeatureService FeatureService;
    /// <summary>
    /// Text ids returned by GetDescription in place of the limit item's own description, for the
    /// device lists below.
    /// </summary>
    private const string ModuleCountSpecialDescription = "Limits.ModuleCount.SpecialDescription";
    private const string DeviceDimensionSpecialDescription = "Limits.DeviceDimension.SpecialDescription";
    /// <summary>
    /// InputSize names the module property holding the selected input size; when it equals
    /// InputSizeResistance, analog input counts are read from the resistance-thermometer property
    /// instead of AnalogInputCount.
    /// </summary>
    private const string InputSizeResistance = "Resistance";
    private const string InputSize = "InputOutput.InputSize";
    /// <summary>
    /// Device type ids for which GetDescription swaps the module-count limit description.
    /// </summary>
    private readonly IEnumerable<string> _specialModuleCountDevices =
        new List<string> { "S7_1200", "S7_1500", "S7_300", "S7_400" };

    /// <summary>
    /// Device type ids for which the device-dimension description is swapped; both ids also appear
    /// in the module-count list.
    /// </summary>
    private readonly IEnumerable<string> _specialModuleDimensionsDevices =
        new List<string> { "S7_300", "S7_400" };

    /// <summary>
    /// When featureService is null, the shared FeatureFlags.Service is used; productService is
    /// stored as given.
    /// </summary>
    protected CalculationServiceBase(IProductService productService, IFeatureService featureService = null)
    {
        FeatureService = featureService ?? FeatureFlags.Service;
        ProductService = productService;
    }

    /// <summary>
    /// Instance-level product lookups for article texts and failsafe checks; several protected
    /// calculation methods take their own IProductService argument instead.
    /// </summary>
    protected IProductService ProductService { get; private set; }

    /// <summary>
    /// Adds a Yes/No column to a merged table. For each row whose order-number cell is an
    /// ExtendedCalculationResult, the cell shows whether any configuration option of its article is
    /// selected. Every row's cell is read by the name Limits.OrderNumber, so that column must
    /// exist. Rows with any other cell type, such as summary rows, get an empty string cell.
    /// </summary>
    public void AddConfigurationOptionsFlag(ITextProvider<string> textProvider, DataTable mergedSummaryDetailsTable, Device device, ISolutionGraph solutionGraph)
    {
        var flagColumn = new DataColumn("Limits.ConfigurationControlsFlag", typeof(CalculationResult));
        mergedSummaryDetailsTable.Columns.Add(flagColumn);

        foreach (DataRow row in mergedSummaryDetailsTable.Rows)
        {
            var value = row["Limits.OrderNumber"];
            var boolValue = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
            // An exact type comparison: plain CalculationResult cells and classes derived from
            // ExtendedCalculationResult keep the empty value.
            if (value.GetType() == typeof(ExtendedCalculationResult))
            {
                boolValue = CalculationResult(textProvider, solutionGraph, value);
            }

            row["Limits.ConfigurationControlsFlag"] = boolValue;
        }
    }

    /// <summary>
    /// Returns a copy of the table with a description column inserted at position 0, leaving the
    /// input table unchanged. For each row whose order-number cell is a CalculationResult, the
    /// article text in the given culture is looked up. Rows with other cell types keep no value in
    /// the new column.
    /// </summary>
    private DataTable AddModuleNamesInDataTable(DataTable table, CultureInfo culture)
    {
        var copy = table.Copy();
        var newColumn = new DataColumn("Limits.ModuleDescription", typeof(CalculationResult));
        copy.Columns.Add(newColumn);
        newColumn.SetOrdinal(0);
        foreach (DataRow row in copy.Rows)
        {
            if (row["Limits.OrderNumber"] is not CalculationResult calculationResult)
            {
                continue;
            }

            // An empty or whitespace order number yields an empty description without querying the
            // product service.
            var mlfb = calculationResult.ValueWithUnit.AsString();
            if (string.IsNullOrWhiteSpace(mlfb))
            {
                row["Limits.ModuleDescription"] = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                continue;
            }

            var moduleTextInDatabaseLanguage = ProductService.GetArticleText(mlfb, culture);
            // A returned text equal to the order number itself is treated as no description, so
            // the cell stays empty rather than repeating the number.
            if (moduleTextInDatabaseLanguage == mlfb)
            {
                row["Limits.ModuleDescription"] = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
            }
            else
            {
                row["Limits.ModuleDescription"] = new CalculationResult(ValueWithUnit.Create(moduleTextInDatabaseLanguage, Unit.String));
            }
        }

        return copy;
    }

    /// <summary>
    /// Convenience for table-valued results. The cast fails when the result's Value is neither a
    /// DataTable nor null.
    /// </summary>
    public DataTable CalculateDataTable(string valueName, Device device, ISolutionGraph solutionGraph)
    {
        return (DataTable)CalculateAsResult(valueName, device, solutionGraph).Value;
    }

    /// <summary>
    /// Implemented by each concrete service. Every other calculation entry point here, including
    /// the table builders, reaches results through it by value name.
    /// </summary>
    public abstract CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph);

    /// <summary>The input address space of the device's modules (see CalculationHelper).</summary>
    protected CalculationResult CalculateAddressSpaceInput(Device device, ISolutionGraph solutionGraph)
        => CalculationHelper.CalculateAddressSpaceInput(device, solutionGraph, ProductService);

    /// <summary>The output address space of the device's modules (see CalculationHelper).</summary>
    protected CalculationResult CalculateAddressSpaceOutput(Device device, ISolutionGraph solutionGraph)
        => CalculationHelper.CalculateAddressSpaceOutput(device, solutionGraph, ProductService);

    /// <summary>A service without its own per-article consumption reports none known (NaN, not given).</summary>
    public virtual CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
        => new CurrentConsumptionInfo(double.NaN, false, double.NaN, false);

    /// <summary>A service without detail tables returns an empty one.</summary>
    public virtual DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
        => new DataTable();

    /// <summary>
    /// Builds one row per signal module in each rack, in rack order, with order number, slot and
    /// the four I/O counts. Modules come from GetAllModulesInRack and pass through the overridable
    /// filter. A module is kept only when CheckIfModuleBelongsToSignalGroup approves its order
    /// number.
    /// </summary>
    protected DataTable CalculateDetailedDigitalAnalogInputOutput(Device device, ISolutionGraph solutionGraph, IProductService productService)
    {
        var racks = DetailedCalculationHelper.GetOrderedRacks(device, solutionGraph);
        var columnNames = new[]
        {
            "Limits.OrderNumber",
            "MDC.CO.Slot",
            "Limits.DigitalInput",
            "Limits.DigitalOutput",
            "Limits.AnalogInput",
            "Limits.AnalogOutput"
        };
        var table = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columnNames.Length, columnNames);

        foreach (var rack in racks)
        {
            var allModulesInRack = GetAllModulesInRack(solutionGraph, rack);
            allModulesInRack = FilterArticlesForIoSignalCalculations(allModulesInRack, solutionGraph, productService);

            foreach (var module in allModulesInRack)
            {
                var doesModuleContainOnlyDpOrSaveFlag = DetailedCalculationHelper.CheckIfModuleBelongsToSignalGroup(module.Mlfb, productService);
                if (!doesModuleContainOnlyDpOrSaveFlag)
                {
                    continue;
                }

                // Slot names get the rack name appended only when there are several racks: slot
                // "3" in rack "R1" becomes "3(R1)". With one rack, or a rack without a name, the
                // bare slot name is used.
                var slot = module.GetSlotIncoming(solutionGraph).Name;
                if (racks.Count > 1)
                {
                    slot += rack.Name != null ? "(" + rack.Name + ")" : string.Empty;
                }

                // All four counts are read for every module regardless of group; the group checks
                // below decide which counters take them over.
                var digitalInput = productService.GetArticlePropertyValue(module.Mlfb, "DigitalInputCount");
                var digitalOutput = productService.GetArticlePropertyValue(module.Mlfb, "DigitalOutputCount");
                var analogInput = productService.GetArticlePropertyValue(module.Mlfb, "AnalogInputCount");
                var analogOutput = productService.GetArticlePropertyValue(module.Mlfb, "AnalogOutputCount");

                // Counters start at zero and are replaced by a property value only when the
                // module's article group matches and the value is not null.
                var digitalInputCounter = ValueWithUnit.Create(0d, Unit.Number);
                var digitalOutputCounter = ValueWithUnit.Create(0d, Unit.Number);
                var analogInputCounter = ValueWithUnit.Create(0d, Unit.Number);
                var analogOutputCounter = ValueWithUnit.Create(0d, Unit.Number);

                // Groups are tested in order and only the first match applies, so a module in
                // several groups is classified by the earliest one. A CPU may carry all four
                // counts.
                if (productService.IsMemberOfArticleGroup(module.Mlfb, "DigitalInput"))
                {
                    if (!digitalInput.IsNull)
                    {
                        digitalInputCounter = digitalInput;
                    }
                }
                else if (productService.IsMemberOfArticleGroup(module.Mlfb, "DigitalOutput"))
                {
                    if (!digitalOutput.IsNull)
                    {
                        digitalOutputCounter = digitalOutput;
                    }
                }
                else if (productService.IsMemberOfArticleGroup(module.Mlfb, "DigitalInputOutput"))
                {
                    if (!digitalInput.IsNull)
                    {
                        digitalInputCounter = digitalInput;
                    }

                    if (!digitalOutput.IsNull)
                    {
                        digitalOutputCounter = digitalOutput;
                    }
                }
                else if (productService.IsMemberOfArticleGroup(module.Mlfb, "AnalogInput"))
                {
                    // For analog input modules whose selectable input size is set to resistance,
                    // the count is reread from the resistance-thermometer property. This value
                    // replaces the AnalogInputCount value, also for the cell written below.
                    if (productService.IsMemberOfArticleGroup(module.Mlfb, "InputSize") && module.GetProperty(InputSize) as string == InputSizeResistance)
                    {
                        analogInput = productService.GetArticlePropertyValue(module.Mlfb, "AnalogInputCountResistanceThermometer ");
                    }

                    if (!analogInput.IsNull)
                    {
                        analogInputCounter = analogInput;
                    }
                }
                else if (productService.IsMemberOfArticleGroup(module.Mlfb, "AnalogOutput"))
                {
                    if (!analogOutput.IsNull)
                    {
                        analogOutputCounter = analogOutput;
                    }
                }
                else if (productService.IsMemberOfArticleGroup(module.Mlfb, "AnalogInputOutput"))
                {
                    if (!analogInput.IsNull)
                    {
                        analogInputCounter = analogInput;
                    }

                    if (!analogOutput.IsNull)
                    {
                        analogOutputCounter = analogOutput;
                    }
                }
                else if (productService.IsMemberOfArticleGroup(module.Mlfb, "Cpu"))
                {
                    if (!digitalInput.IsNull)
                    {
                        digitalInputCounter = digitalInput;
                    }

                    if (!digitalOutput.IsNull)
                    {
                        digitalOutputCounter = digitalOutput;
                    }

                    if (!analogInput.IsNull)
                    {
                        analogInputCounter = analogInput;
                    }

                    if (!analogOutput.IsNull)
                    {
                        analogOutputCounter = analogOutput;
                    }
                }

                // Checked after the group chain, so a communication module's counters are reset to
                // zero whatever group matched above.
                if (productService.IsMemberOfArticleGroup(module.Mlfb, "CommunicationModule"))
                {
                    digitalInputCounter = ValueWithUnit.Create(0d, Unit.Number);
                    digitalOutputCounter = ValueWithUnit.Create(0d, Unit.Number);
                    analogInputCounter = ValueWithUnit.Create(0d, Unit.Number);
                    analogOutputCounter = ValueWithUnit.Create(0d, Unit.Number);
                }

                var mlfbCell = new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String));
                var slotCell = new CalculationResult(ValueWithUnit.Create(slot, Unit.String));
                // Each cell holds the property value read above, while its status comes from the
                // matching counter: Incomplete when the counter is null, Complete otherwise.
                var digitalInputCell = new CalculationResult(digitalInput, digitalInputCounter.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);
                var digitalOutputCell = new CalculationResult(digitalOutput, digitalOutputCounter.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);
                var analogInputCell = new CalculationResult(analogInput, analogInputCounter.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);
                var analogOutputCell = new CalculationResult(analogOutput, analogOutputCounter.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);

                table.Rows.Add(mlfbCell, slotCell, digitalInputCell, digitalOutputCell, analogInputCell, analogOutputCell);
            }
        }

        return table;
    }

    /// <summary>
    /// Collects the modules plugged directly into the rack, then those plugged into their outgoing
    /// slots. Nesting is followed one level only, so modules plugged into those sub-modules are not
    /// included.
    /// </summary>
    private static IEnumerable<Module> GetAllModulesInRack(ISolutionGraph solutionGraph, Rack currentRack)
    {
        var modulesInSolution = new List<Module>();
        var modulesInThisRack = currentRack.GetPluggedModules(solutionGraph).ToList();
        modulesInSolution.AddRange(modulesInThisRack);
        modulesInSolution.AddRange(GetModulesPluggedInModules(solutionGraph, modulesInThisRack));
        return modulesInSolution;
    }

    /// <summary>
    /// Flattens every outgoing slot of the given modules and keeps the module plugged into each;
    /// empty slots yield null and are dropped. The query is deferred, so it is evaluated each time
    /// it is enumerated.
    /// </summary>
    protected static IEnumerable<Module> GetModulesPluggedInModules(ISolutionGraph solutionGraph, IEnumerable<Module> modules)
    {
        return modules
            .SelectMany(m => m.GetSlotsOutgoing(solutionGraph))
            .Select(slot => slot.PluggedModule(solutionGraph))
            .Where(m => null != m);
    }

    /// <summary>
    /// Produces a one-row table of device totals for digital and analog inputs and outputs. Each
    /// total sums the per-module counts of the matching signal modules, excluding communication
    /// modules, and then adds the counts reported by plugged CPUs. The resulting status comes only
    /// from the module sum, not from the CPU part.
    /// </summary>
    protected CalculationResult CalculateInputOutputSignals(Device device, ISolutionGraph solutionGraph, IProductService productService)
    {
        // Each module set is the intersection of the digital or analog group with the signal input
        // or output group. Each set passes through the overridable filter before summing.
        var digitalModuleInfo = device.GetPluggedModulesInRacksByArticleGroups(ArticleGroup.DigitalModules.Intersect(ArticleGroup.SignalInputModules), solutionGraph, productService);
        var digitalModuleInputModules = FilterArticlesForIoSignalCalculations(digitalModuleInfo, solutionGraph, productService);
        var digitalModuleOutputInfo = device.GetPluggedModulesInRacksByArticleGroups(ArticleGroup.DigitalModules.Intersect(ArticleGroup.SignalOutputModules), solutionGraph, productService);
        var digitalModuleOutputModules = FilterArticlesForIoSignalCalculations(digitalModuleOutputInfo, solutionGraph, productService);
        var analogModuleInputInfo = device.GetPluggedModulesInRacksByArticleGroups(ArticleGroup.AnalogModules.Intersect(ArticleGroup.SignalInputModules), solutionGraph, productService).ToList();
        var analogModuleInputModules = FilterArticlesForIoSignalCalculations(analogModuleInputInfo, solutionGraph, productService);
        var analogModuleOutputInfo = device.GetPluggedModulesInRacksByArticleGroups(ArticleGroup.AnalogModules.Intersect(ArticleGroup.SignalOutputModules), solutionGraph, productService);
        var analogModuleOutputModules = FilterArticlesForIoSignalCalculations(analogModuleOutputInfo, solutionGraph, productService);
        // CPUs are gathered separately because their own I/O counts are added on top of the module
        // sums.
        var pluggedCpus = device.GetPluggedModulesInRacksByArticleGroups(new List<string> { "Cpu" }, solutionGraph, productService).ToList();

        var table = new DataTable();
        table.Columns.Add(new DataColumn("Limits.DigitalInput", typeof(CalculationResult)));
        table.Columns.Add(new DataColumn("Limits.DigitalOutput", typeof(CalculationResult)));
        table.Columns.Add(new DataColumn("Limits.AnalogInput", typeof(CalculationResult)));
        table.Columns.Add(new DataColumn("Limits.AnalogOutput", typeof(CalculationResult)));

        // Communication modules are excluded before counts are read, so their counts never reach
        // the total.
        var digitalInputResult = CalculationHelper.CalculateTotalSumFromPropertiesInInt(digitalModuleInputModules.Where(module => !productService.IsMemberOfArticleGroup(module.Mlfb, "CommunicationModule")).Select(diModule => productService.GetArticlePropertyValue(diModule.Mlfb, "DigitalInputCount")), Unit.Number);
        var digitalInputReverTop = CalculateSignalForCpus(pluggedCpus, "DigitalInputCount", productService);
        var digitalInput = new CalculationResult(digitalInputResult.ValueWithUnit + digitalInputReverTop, digitalInputResult.Status);

        digitalModuleOutputModules = digitalModuleOutputModules.Where(module => !productService.IsMemberOfArticleGroup(module.Mlfb, "CommunicationModule"));
        var digitalOutputResult = CalculationHelper.CalculateTotalSumFromPropertiesInInt(digitalModuleOutputModules.Select(doModule => productService.GetArticlePropertyValue(doModule.Mlfb, "DigitalOutputCount")), Unit.Number);
        var digitalOutputRevTop = CalculateSignalForCpus(pluggedCpus, "DigitalOutputCount", productService);
        var digitalOutput = new CalculationResult(digitalOutputResult.ValueWithUnit + digitalOutputRevTop, digitalOutputResult.Status);

        analogModuleInputModules = analogModuleInputModules.Where(module => !productService.IsMemberOfArticleGroup(module.Mlfb, "CommunicationModule"));
        // If none of the unfiltered analog input modules belongs to the InputSize group,
        // AnalogInputCount is summed directly. Otherwise CalculateAnalogInputCount uses the
        // resistance-thermometer count for modules set to resistance.
        var analogInputResult = CalculationHelper.CalculateTotalSumFromPropertiesInInt(analogModuleInputInfo.All(module => !productService.IsMemberOfArticleGroup(module.Mlfb, "InputSize")) ? analogModuleInputModules.Select(aiModule => productService.GetArticlePropertyValue(aiModule.Mlfb, "AnalogInputCount")) : CalculateAnalogInputCount(productService, analogModuleInputModules), Unit.Number);
        var analogInputRvTop = CalculateSignalForCpus(pluggedCpus, "AnalogInputCount", productService);
        var analogInput = new CalculationResult(analogInputResult.ValueWithUnit + analogInputRvTop, analogInputResult.Status);

        analogModuleOutputModules = analogModuleOutputModules.Where(module => !productService.IsMemberOfArticleGroup(module.Mlfb, "CommunicationModule"));
        var analogOutputResult = CalculationHelper.CalculateTotalSumFromPropertiesInInt(analogModuleOutputModules.Select(aoModule => productService.GetArticlePropertyValue(aoModule.Mlfb, "AnalogOutputCount")), Unit.Number);
        var analogOutputReVTop = CalculateSignalForCpus(pluggedCpus, "AnalogOutputCount", productService);
        var analogOutput = new CalculationResult(analogOutputResult.ValueWithUnit + analogOutputReVTop, analogOutputResult.Status);

        table.Rows.Add(digitalInput, digitalOutput, analogInput, analogOutput);
        return new CalculationResult(table);
    }

    /// <summary>
    /// Extension point for subclasses to drop modules before any I/O signal sum or per-module row
    /// is built; the base returns the sequence unchanged.
    /// </summary>
    protected virtual IEnumerable<Module> FilterArticlesForIoSignalCalculations(IEnumerable<Module> modules, ISolutionGraph solutionGraph, IProductService productService)
    {
        return modules;
    }

    /// <summary>
    /// Returns one count per module: AnalogInputCount, or the resistance-thermometer count for
    /// modules whose InputSize property equals Resistance. A null sequence is treated as empty.
    /// When no module is set to resistance, a plain AnalogInputCount projection is returned lazily;
    /// otherwise the mixed list is materialized.
    /// </summary>
    private IEnumerable<ValueWithUnit> CalculateAnalogInputCount(IProductService productService, IEnumerable<Article> filteredAiModules)
    {
        var modules = filteredAiModules?.ToList() ?? new List<Article>();
        if (modules.All(module => module.GetProperty(InputSize) as string != InputSizeResistance))
        {
            return modules.Select(aiModule => productService.GetArticlePropertyValue(aiModule.Mlfb, "AnalogInputCount"));
        }

        return modules.Select(aiModule => aiModule.GetProperty(InputSize) as string != InputSizeResistance ? productService.GetArticlePropertyValue(aiModule.Mlfb, "AnalogInputCount") : productService.GetArticlePropertyValue(aiModule.Mlfb, "AnalogInputCountResistanceThermometer ")).ToList();
    }

    /// <summary>
    /// Sums the given property over all CPUs and skips null values. With no CPUs, or only null
    /// values, DefaultIfEmpty leaves a single null number to sum. Example: two CPUs reporting 14
    /// and null digital inputs give 14.
    /// </summary>
    private ValueWithUnit CalculateSignalForCpus(IEnumerable<Module> cpus, string signalType, IProductService productService)
    {
        var signals = cpus.Select(cpu => productService.GetArticlePropertyValue(cpu.Mlfb, signalType)).Where(signalCount => !signalCount.IsNull).DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Number)).Sum();
        return signals;
    }

    /// <summary>
    /// Overridable. The base uses the rack only to find its device and returns the device-wide
    /// height calculation.
    /// </summary>
    public virtual ValueWithUnit CalculateModulesHeight(Rack rack, ISolutionGraph solutionGraph)
    {
        var device = solutionGraph.GetDevice(rack);
        return CalculateValueWithUnit("Limits.DeviceDimension.Height", device, solutionGraph);
    }

    /// <summary>
    /// Same as the height calculation, but for the modules' width value name.
    /// </summary>
    public virtual ValueWithUnit CalculateModulesWidth(Rack rack, ISolutionGraph solutionGraph)
    {
        var device = solutionGraph.GetDevice(rack);
        return CalculateValueWithUnit("Limits.DeviceDimensionModules.Width", device, solutionGraph);
    }

    /// <summary>
    /// Returns only the ValueWithUnit of the named result and drops its status.
    /// </summary>
    public ValueWithUnit CalculateValueWithUnit(string valueName, Device device, ISolutionGraph solutionGraph)
    {
        return CalculateAsResult(valueName, device, solutionGraph).ValueWithUnit;
    }

    /// <summary>
    /// Maps an ExtendedCalculationResult cell to Yes or No text, depending on whether any
    /// configuration option of its article is selected. Without an article, the cell stays an empty
    /// string value. Its only caller checks the type first, so the cast does not fail there.
    /// </summary>
    private static CalculationResult CalculationResult(ITextProvider<string> textProvider, ISolutionGraph solutionGraph, object mlfb)
    {
        var result = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
        var article = ((ExtendedCalculationResult)mlfb).Article;
        if (article != null)
        {
            var boolResult = solutionGraph.GetConfigurationOptions(article).Any(opt => opt.Selected) ? textProvider.GetText("Yes") : textProvider.GetText("No");
            result = new CalculationResult(ValueWithUnit.Create(boolResult, Unit.String));
        }

        return result;
    }

    /// <summary>
    /// Turns a name-to-result map into a one-row table with one CalculationResult column per key.
    /// An empty map gives a table with no columns and no rows. Entries that are not
    /// CalculationResult objects are stored as null.
    /// </summary>
    private static DataTable ChangeDictionaryToDataTable(Dictionary<string, object> dictionary)
    {
        var detailsTable = new DataTable();
        if (dictionary.Count == 0)
        {
            return detailsTable;
        }

        var columns = dictionary.Keys.Distinct();
        detailsTable.Columns.AddRange(columns.Select(column => new DataColumn(column, typeof(CalculationResult))).ToArray());

        var row = detailsTable.NewRow();
        foreach (var column in dictionary.Keys)
        {
            row[column] = dictionary[column] as CalculationResult;
        }

        detailsTable.Rows.Add(row);

        return detailsTable;
    }

    /// <summary>
    /// Marks every CalculationResult cell of a summary table as a summary value. The cell objects
    /// are changed in place rather than replaced.
    /// </summary>
    private static void ChangeSummaryTableCellsIsSummaryProperty(DataTable summaryTable)
    {
        foreach (DataRow row in summaryTable.Rows)
        {
            foreach (DataColumn col in summaryTable.Columns)
            {
                if (row[col] is CalculationResult cell)
                {
                    cell.IsSummary = true;
                }
            }
        }
    }

    /// <summary>
    /// Builds the details table for one limit from the subclass's CalculateDetails result, with
    /// text ids translated. When the table has an order-number column, the method returns a copy
    /// with localized module descriptions in the first column.
    /// </summary>
    public DataTable CreateDetailsTable(ITextProvider<string> textProvider, ISolutionGraph solutionGraph, Device currentDevice, ILimitItemData limitItemData, CultureInfo culture)
    {
        var detailsTable = CalculateDetails(limitItemData.SettingName, currentDevice, solutionGraph);
        // Translation runs before the description column is added, so article texts looked up by
        // culture never pass through the text provider.
        TranslateTextIds(textProvider, detailsTable);

        if (DataTableContainsModules(detailsTable))
        {
            detailsTable = AddModuleNamesInDataTable(detailsTable, culture);
        }

        return detailsTable;
    }

    /// <summary>
    /// Delegates to the helper, passing the translated title for selected configuration-option
    /// modules.
    /// </summary>
    public DataTable CreateDetailsTableForConfigOptions(ITextProvider<string> textProvider, ISolutionGraph solutionGraph, Device device)
    {
        var addedTitle = textProvider.GetText("Limits.ConfigurationOptionsSelectedModules");
        return DetailedCalculationHelper.CalculateDimensionsForConfigurationOptions(device, solutionGraph, ProductService, addedTitle);
    }

    /// <summary>
    /// Returns null when the failsafe topic is suppressed. Otherwise it returns the property table
    /// with every cell flagged as summary and text ids translated.
    /// </summary>
    public DataTable CreateSummaryTable(ITextProvider<string> textProvider, ISolutionGraph solutionGraph, Device currentDevice, ILimitItemData limitItemData)
    {
        var summaryTable = GetPropertiesDataTable(solutionGraph, currentDevice, limitItemData);
        if (summaryTable == null)
        {
            return null;
        }

        ChangeSummaryTableCellsIsSummaryProperty(summaryTable);
        TranslateTextIds(textProvider, summaryTable);

        return summaryTable;
    }

    private static bool DataTableContainsModules(DataTable table)
    {
        return table.Columns.Contains("Limits.OrderNumber");
    }

    /// <summary>
    /// Swaps in a special description text id only for the listed device types combined with the
    /// exact setting names; all other combinations return the limit item's own description.
    /// </summary>
    public string GetDescription(ILimitItemData limitItemData, Device currentDevice)
    {
        if (_specialModuleCountDevices.Contains(currentDevice.DeviceTypeId) && limitItemData.SettingName == "Limits.ModuleCount")
        {
            return ModuleCountSpecialDescription;
        }

        if (_specialModuleDimensionsDevices.Contains(currentDevice.DeviceTypeId) && limitItemData.SettingName == "Limits.DeviceDimension")
        {
            return DeviceDimensionSpecialDescription;
        }

        return limitItemData.Description;
    }

    /// <summary>
    /// Chooses the text id used to label summary rows in MergeTables; unmatched limit names fall
    /// back to Limits.Device.
    /// </summary>
    private static string GetDeviceTextIdForLimit(string limitName)
    {
        return limitName switch
        {
            "Limits.LoadGroupCurrent" or "Limits.LoadGroupCurrent400V" => "Limits.Loadgroup",
            "Limist.PowerSegments" => "Limits.Powersegments",
            "Limits.CurrentConsumption" => "Limits.CurrentConsumptionSumColumn",
            _ => "Limits.Device"
        };
    }

    /// <summary>
    /// Computes the raw summary for one limit item. Null is returned when the new failsafe
    /// calculations are enabled and the reaction-time helper says the item's topic should be
    /// dropped. Table-valued items return the calculated table directly, and items without possible
    /// values give an empty table. Otherwise each possible-value key is calculated, falling back to
    /// its configured value when the calculation yields null, and the results form a single row.
    /// </summary>
    private DataTable GetPropertiesDataTable(ISolutionGraph solutionGraph, Device currentDevice, ILimitItemData limitItem)
    {
        if (FeatureService?.GetMode(NewFailsafeCalculationsFeature.Instance) == NewFailsafeCalculationsFeature.EnabledMode)
        {
            if (LimitsHelperFailsafeReactionTime.ShouldRemoveTopic(solutionGraph, ProductService, currentDevice, limitItem.Topic))
            {
                return null;
            }
        }

        if (limitItem.IsTable)
        {
            // The null-conditional turns a null result into a null table rather than an exception.
            return (DataTable)CalculateAsResult(limitItem.SettingName, currentDevice, solutionGraph)?.Value;
        }

        if (!limitItem.HasPossibleValues)
        {
            return new DataTable();
        }

        var valueService = new Dictionary<string, object>();
        foreach (var possibleValue in limitItem.PossibleValues)
        {
            var value = CalculateAsResult(possibleValue.Key, currentDevice, solutionGraph);
            valueService.Add(possibleValue.Key, value ?? possibleValue.Value);
        }

        return ChangeDictionaryToDataTable(valueService);
    }

    /// <summary>
    /// Appends the summary rows below the detail rows, using the details table's schema. Summary
    /// cells are copied into columns with the same name. The module description column receives a
    /// label from GetDeviceTextIdForLimit, numbered when ShowSummaryRowCounter allows. Every other
    /// unmatched column gets an empty string cell, and summary columns absent from the details
    /// table are dropped.
    /// </summary>
    public DataTable MergeTables(ITextProvider<string> textProvider, DataTable summaryTable, DataTable detailsTable, ILimitItemData limitItemData)
    {
        var newTable = detailsTable.Clone();
        var showSummaryRowCounter = ShowSummaryRowCounter(summaryTable, limitItemData.SettingName);
        var summaryCounter = 1;
        foreach (DataRow summaryTableRow in summaryTable.Rows)
        {
            var rowToAdd = newTable.NewRow();
            foreach (DataColumn column in newTable.Columns)
            {
                // Set when a summary column of the same name is found; names are compared exactly,
                // case included.
                var columnWasCopies = false;

                foreach (DataColumn summaryTableColumn in summaryTable.Columns)
                {
                    if (column.ColumnName != summaryTableColumn.ColumnName)
                    {
                        continue;
                    }

                    rowToAdd[column] = summaryTableRow[summaryTableColumn];
                    columnWasCopies = true;
                }

                if (columnWasCopies)
                {
                    continue;
                }

                if (column.ColumnName == "Limits.ModuleDescription")
                {
                    var textID = GetDeviceTextIdForLimit(limitItemData.SettingName);
                    var textFromTextId = textProvider.GetText(textID);
                    // With two summary rows for a non-consumption limit, the labels become the
                    // Limits.Device text followed by " 1" and " 2". The counter advances once per
                    // row, since only one column carries this name.
                    var moduleName = showSummaryRowCounter ? textFromTextId + " " + summaryCounter.ToString() : textFromTextId;
                    summaryCounter++;
                    rowToAdd[column] = new CalculationResult(ValueWithUnit.Create(moduleName, Unit.String));
                }
                else
                {
                    rowToAdd[column] = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                }
            }

            newTable.Rows.Add(rowToAdd);
        }

        // Merging into a copy leaves the caller's details table untouched. The two tables share a
        // schema, and the new rows are added after the existing detail rows.
        var newDetailsTable = detailsTable.Copy();
        newDetailsTable.Merge(newTable);
        return newDetailsTable;
    }

    /// <summary>
    /// Current-consumption summaries are never numbered; any other limit is numbered only when
    /// there is more than one summary row.
    /// </summary>
    private static bool ShowSummaryRowCounter(DataTable summaryTable, string limitName)
    {
        if (limitName == "Limits.CurrentConsumption")
        {
            return false;
        }

        return summaryTable.Rows.Count > 1;
    }

    /// <summary>
    /// Replaces, in place, the value of each cell flagged as a text id whose unit is String with
    /// the provider's text for that id. Other cells and non-string units are left as they are.
    /// </summary>
    private static void TranslateTextIds(ITextProvider<string> textProvider, DataTable table)
    {
        foreach (DataRow row in table.Rows)
        {
            foreach (DataColumn col in table.Columns)
            {
                if (row[col] is not CalculationResult { IsTextId: true } calculationResult)
                {
                    continue;
                }

                if (calculationResult.ValueWithUnit.Unit != Unit.String)
                {
                    continue;
                }

                calculationResult.ValueWithUnit = ValueWithUnit.Create(textProvider.GetText(calculationResult.ValueWithUnit.AsString()), Unit.String);
            }
        }
    }
}
