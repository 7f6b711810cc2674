/*
 * Computes the limit values and per-module detail tables for a device built from the modules
 * plugged into its racks, reading article properties through ProductService by each module's Mlfb.
 * CalculateAsResult maps a value name to one aggregated CalculationResult, and CalculateDetails
 * maps a value name to a DataTable with one row per module or per extra article. The load-group
 * calculations share GetLoadGroups, which splits the rack modules into groups at each digital
 * output module. They also share a per-module "SumCurrent" entry, which InitSumCurrentProperties
 * seeds before the current-consumption summary is computed. Wherever an interface module is
 * plugged, the width and bus-width values, and their detail tables, use the properties of the
 * fixed article "6ES7193-8SE00-1AB0".
 */
using System.Data;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.IoSystems;

using static Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;

/// <summary>
/// Stateless apart from the injected product service held by the base class, so each call
/// recomputes everything from the device, the solution graph and the product data.
/// </summary>
internal sealed class CalculationServiceEt200Bl(IProductService productService) : CalculationServiceBase(productService)
{
    /// <summary>
    /// Reported unchanged for "Limits.ModuleCount.Max", whatever modules the device holds.
    /// </summary>
    private const int ModuleCountMax = 16;

    /// <summary>
    /// Article groups whose modules get no row in the detailed module count; a module in either
    /// group is skipped.
    /// </summary>
    private static readonly List<string> NotPeripheryModules = ["PowerSupply", "Interfacemodule"];

    /// <summary>
    /// Entry point for single values. Any name not listed in the switch throws
    /// CalculationServiceException, unlike CalculateDetails, which returns an empty table.
    /// </summary>
    public override CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph)
    {
        // Only the current-consumption request seeds the missing "SumCurrent" entries on the
        // modules. The load-group calculations read the same entry but do not seed it. Instead
        // they fall back to the MaxSumCurrent default themselves, or in the detail table they
        // treat the entry as absent.
        if (valueName == "Limits.CurrentConsumption")
        {
            InitSumCurrentProperties(device, solutionGraph);
        }

        return valueName switch
        {
            "Limits.ModuleCount.Current" => CalculateModuleCount(device, solutionGraph),
            "Limits.ModuleCount.Max" => new CalculationResult(ValueWithUnit.Create(ModuleCountMax, Unit.Number)),
            "Limits.BackplaneBusWidth.Current" => CalculateBackplaneBusWidth(device, solutionGraph),
            "Limits.DeviceDimensionModules.Width" => CalculateDeviceDimensionModuleWidth(device, solutionGraph),
            "Limits.DeviceDimension.Width" => CalculationHelper.CalculateDeviceDimensionWidth(device, solutionGraph, ProductService),
            "Limits.DeviceDimension.Height" => CalculateDeviceDimensionHeight(device, solutionGraph),
            "Limits.DeviceDimension.Depth" => CalculateDeviceDimensionDepth(device, solutionGraph),
            "Limits.AdressSpaceIn.Current" => CalculateAddressSpaceInput(device, solutionGraph),
            "Limits.AdressSpaceIn.Max" => CalculateMaxAddressSpaceInput(device, solutionGraph),
            "Limits.AdressSpaceOut.Current" => CalculateAddressSpaceOutput(device, solutionGraph),
            "Limits.AdressSpaceOut.Max" => CalculateMaxAddressSpaceOutput(device, solutionGraph),
            "Limits.InputOutputSignals" => CalculateInputOutputSignals(device, solutionGraph, ProductService),
            "Limits.PowerLoss.Typic" => CalculatePowerLoss(device, solutionGraph),
            "Limits.LoadGroupCurrent" => CalculateLoadGroupCurrent(device, solutionGraph),
            "Limits.CurrentConsumption" => CalculateCurrentConsumptionSummary(device, solutionGraph),
            _ => throw new CalculationServiceException("Calculation ET 200Bl for " + valueName + " not possible!")
        };
    }

    /// <summary>
    /// Writes a value only where the module has no "SumCurrent" entry, so values already stored on
    /// a module are kept. GetSumCurrent then derives half of MaxSumCurrent, for example 4 A gives
    /// "2 A", and that value is stored as a string.
    /// </summary>
    private void InitSumCurrentProperties(Device device, ISolutionGraph solutionGraph)
    {
        foreach (var module in GetPluggedModules(device, solutionGraph).Where(mod => mod["SumCurrent"] == null))
        {
            module["SumCurrent"] = GetSumCurrent(ProductService, module).AsString();
        }
    }

    /// <summary>
    /// Berechnet die Stromaufnahmesumme
    /// </summary>
    /// <param name="device"></param>
    /// <param name="solutionGraph"></param>
    /// <returns></returns>
    private CalculationResult CalculateCurrentConsumptionSummary(Device device, ISolutionGraph solutionGraph)
    {
        // The plugged modules are passed on without filtering. The shared DC 24 V helper does the
        // summing, with its flag set to true.
        var plugedInModules = GetPluggedModules(device, solutionGraph);

        return CalculationHelperDc24V.CalculateCurrentConsumptionSummary(ProductService, plugedInModules, true);
    }

    /// <summary>
    /// Berechnet die maximale Adressraum der Eingänge für Interface- und TechnologieModule
    /// </summary>
    /// <param name="currentDevice"></param>
    /// <param name="solutionGraph"></param>
    /// <returns></returns>
    private CalculationResult CalculateMaxAddressSpaceInput(Device currentDevice, ISolutionGraph solutionGraph)
    {
        // Only the first interface module found in the racks is used. Without one, the result is a
        // null value in bits rather than zero.
        var interfaceModule = GetInterfaceModule(currentDevice, solutionGraph);
        if (interfaceModule == null)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
        }
        // The maximum comes from the interface module's article data through the ET 200 address
        // space helper.
        return new CalculationResult(AddressSpaceHelperEt200.GetMaxAddressSpaceInput(interfaceModule.Mlfb, ProductService));
    }

    /// <summary>
    /// Berechnet die maximale Adressraum der Ausgänge für Interface- und TechnologieModule
    /// </summary>    
    /// <param name="currentDevice"></param>
    /// <param name="solutionGraph"></param>
    /// <returns></returns>
    private CalculationResult CalculateMaxAddressSpaceOutput(Device currentDevice, ISolutionGraph solutionGraph)
    {
        // Same lookup as the input maximum, but it asks the helper for the output address space.
        var interfaceModule = GetInterfaceModule(currentDevice, solutionGraph);
        if (interfaceModule == null)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
        }
        return new CalculationResult(AddressSpaceHelperEt200.GetMaxAddressSpaceOutput(interfaceModule.Mlfb, ProductService));
    }

    /// <summary>
    /// Returns the first plugged module in the "Interfacemodule" group, or null when there is none.
    /// </summary>
    private Article GetInterfaceModule(Device currentDevice, ISolutionGraph solutionGraph)
    {
        return SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(currentDevice,
            ["Interfacemodule"], solutionGraph, ProductService).FirstOrDefault();
    }

    /// <summary>
    /// Berechnet den Adressraum der Eingänge für Interfacemodule
    /// </summary>    
    /// <param name="device"></param>
    /// <param name="solutionGraph"></param>
    /// <returns></returns>
    private CalculationResult CalculateAddressSpaceInput(Device device, ISolutionGraph solutionGraph)
    {
        // The list is materialised because it is enumerated twice: once to find technology modules
        // and once for the remaining modules.
        var pluggedModules = GetPluggedModules(device, solutionGraph).ToList();
        var technologyModules = pluggedModules
            .Where(m => ProductService.IsMemberOfArticleGroup(m.Mlfb, "TechnologyModule")).ToList();

        // Removes technology modules from the normal set, so each module is summed by exactly one
        // of the two paths below.
        var normalModules = pluggedModules.Except(technologyModules);

        // DefaultIfEmpty supplies a null bit value, so the Sum extension always has at least one
        // element when no technology module is plugged.
        var addresSpaceTechModules = technologyModules.Select(module =>
                    CalculationHelper.CalculateAddressSpaceTechnologyModuleInput(device.ProductType, module, ProductService))
                    .DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Bit)).Sum();

        // The accumulator starts as a null bit value, and each contribution is added with the
        // ValueWithUnit + operator. A module in neither signal group adds nothing.
        var addressSpaceInput = ValueWithUnit.CreateNull(Unit.Bit);
        foreach (var module in normalModules)
        {
            var articleGroups = ProductService.GetArticleGroupNames(module.Mlfb).ToList();
            // The if/else-if order means a module in both an input and an output group is counted
            // once, through the input helper. A pure output module adds only its own
            // "AdressSpaceInput" property. For example, two input modules of 16 bits each, one
            // output module declaring 8 input bits and a 32-bit technology module give 72 bits in
            // total.
            if (articleGroups.Intersect(SignalInputModules).Any())
            {
                addressSpaceInput += AddressSpaceHelperEt200Sp.NormalModuleInput(ProductService, module);
            }
            else if (articleGroups.Intersect(SignalOutputModules).Any())
            {
                addressSpaceInput += ProductService.GetArticlePropertyValue(module.Mlfb, "AdressSpaceInput");
            }
        }
        addressSpaceInput += addresSpaceTechModules;
        return new CalculationResult(addressSpaceInput);
    }

    /// <summary>
    /// Berechnet den Adressraum der Ausgänge für Interfacemodule
    /// </summary>
    /// <param name="device"></param>
    /// <param name="solutionGraph"></param>
    /// <returns></returns>
    private CalculationResult CalculateAddressSpaceOutput(Device device, ISolutionGraph solutionGraph)
    {
        // Unlike the input calculation, the normal modules here are fetched by article group.
        // Modules outside the input and output signal groups never reach the loop.
        var normalArticlGroups = SignalInputModules.Union(SignalOutputModules);

        var technologyModules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(device,
            new List<string> { "TechnologyModule" }, solutionGraph, ProductService).ToList();

        var addresSpaceTechModules = technologyModules.Select(module =>
                    CalculationHelper.CalculateAddressSpaceTechnologyModuleOutput(device.ProductType, module, ProductService))
                    .DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Bit)).Sum();

        // Technology modules are removed from the signal-group set, so a module that is in both is
        // counted only in the technology sum.
        var normalModules = SolutionProductHelper
            .GetPluggedModulesInRacksByArticleGroups(device, normalArticlGroups, solutionGraph, ProductService).Except(technologyModules);

        var addresSpaceOutput = ValueWithUnit.CreateNull(Unit.Bit);
        foreach (var module in normalModules)
        {
            var articleGroups = ProductService.GetArticleGroupNames(module.Mlfb).ToList();
            // This mirrors the input logic with the checks swapped. Output groups are tested
            // first, so a mixed module goes through NormalModuleOutput. A pure input module
            // contributes only its "AdressSpaceOutput" property.
            if (articleGroups.Intersect(SignalOutputModules).Any())
            {
                addresSpaceOutput += AddressSpaceHelperEt200Sp.NormalModuleOutput(ProductService, module);
            }
            else if (articleGroups.Intersect(SignalInputModules).Any())
            {
                addresSpaceOutput += ProductService.GetArticlePropertyValue(module.Mlfb, "AdressSpaceOutput");
            }
        }
        addresSpaceOutput += addresSpaceTechModules;

        return new CalculationResult(addresSpaceOutput);
    }

    /// <summary>
    /// Berechnet den Verlustleistung der Baugruppen.
    /// </summary>
    /// <param name="device"></param>
    /// <param name="solutionGraph"></param>
    /// <returns></returns>
    private CalculationResult CalculatePowerLoss(Device device, ISolutionGraph solutionGraph)
    {
        // With no plugged modules, the result is 0 W marked Incomplete rather than a null value.
        var modulesList = GetPluggedModules(device, solutionGraph).ToList();
        if (!modulesList.Any())
        {
            return new CalculationResult(ValueWithUnit.Create("0", Unit.Watt), CalculationStatus.Incomplete);
        }

        // Null property values are left out of the sum, but they still mark the result Incomplete.
        // For example, 1.2 W, missing and 0.8 W give 2.0 W with status Incomplete.
        var allPowerLossSum = modulesList
            .Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, "PowerLoss")).ToList();
        var powerLossSum = allPowerLossSum
            .Where(val => !val.IsNull)
            .Aggregate(ValueWithUnit.Create(0, Unit.Watt), (acc, cur) => acc + cur);
        var calculationStatus = allPowerLossSum.Any(v => v.IsNull) ? CalculationStatus.Incomplete : CalculationStatus.Complete;

        return new CalculationResult(powerLossSum, calculationStatus);
    }

    /// <summary>
    /// Berechnet die Tiefe des Gerätes.
    /// </summary>
    /// <param name="currentDevice"></param>
    /// <param name="solutionGraph"></param>
    /// <returns></returns>
    private CalculationResult CalculateDeviceDimensionDepth(Device currentDevice, ISolutionGraph solutionGraph)
    {
        // Empty racks yield a null length. Otherwise the depth values go to
        // CalculateDimensionInDouble. The filter drops only null references, not ValueWithUnit
        // values that are IsNull.
        var modulesList = GetPluggedModules(currentDevice, solutionGraph).ToList();
        if (!modulesList.Any())
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));
        }
        return CalculationHelper.CalculateDimensionInDouble(
            modulesList.Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, "Depth")).Where(depth => depth != null)
        );
    }

    /// <summary>
    /// Berechnet den Breite der Baugruppen.
    /// </summary>
    /// <param name="device"></param>
    /// <param name="solutionGraph"></param>
    /// <returns></returns>
    private CalculationResult CalculateDeviceDimensionModuleWidth(Device device, ISolutionGraph solutionGraph)
    {
        // Sums the module widths in meters. Interface modules are included with their own width,
        // and then the width of the fixed article is added once. For example, modules of 0.02 m
        // and 0.03 m including an interface module give 0.05 m plus that article's width.
        var modulesList = GetPluggedModules(device, solutionGraph).ToList();
        if (!modulesList.Any())
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));
        }

        var totalSum =
            CalculationHelper.CalculateTotalSumFromPropertiesInDouble(
                modulesList.Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, "Width")), Unit.Meter);
        var totalSumWith = totalSum.ValueWithUnit;
        // The negated comparison returns early whenever the total is not greater than 0 m. That
        // also covers a total for which the comparison is false, so nothing is added to it.
        if (!(totalSumWith > 0.As(Unit.Meter)))
        {
            return totalSum;
        }

        // The extra article width is added only when at least one interface module is plugged. It
        // is added once, however many interface modules there are.
        if (!modulesList.Any(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule")))
        {
            return totalSum;
        }

        var val = ProductService.GetArticlePropertyValue("6ES7193-8SE00-1AB0", "Width");
        totalSumWith += val;

        // The status of the plain module sum is carried over. A missing width for the added
        // article does not change it.
        return new CalculationResult(totalSumWith, totalSum.Status);
    }

    /// <summary>
    /// Berechnet die Höhe des Gerätes.
    /// </summary>
    /// <param name="device"></param>
    /// <param name="solutionGraph"></param>
    /// <returns></returns>
    private CalculationResult CalculateDeviceDimensionHeight(Device device, ISolutionGraph solutionGraph)
    {
        // The height is the largest module height, starting from 0 m. A module with a null height
        // marks the result Incomplete, while the maximum is still taken from the other modules.
        var deviceModules = device.GetArticlesPluggedInRacks<Module>(solutionGraph);
        var result = ValueWithUnit.Create("0", Unit.Meter);
        var error = CalculationStatus.Complete;

        foreach (var module in deviceModules)
        {
            ValueWithUnit moduleHeigth = ProductService.GetArticlePropertyValue(module.Mlfb, "Height");
            if (moduleHeigth > result)
            {
                result = moduleHeigth;
            }

            if (moduleHeigth.IsNull)
            {
                error = CalculationStatus.Incomplete;
            }
        }

        return new CalculationResult(result, error);
    }

    /// <summary>
    /// Sums one width per plugged module, with BackplaneBusWidthOf substituting the width of the
    /// fixed article for each interface module.
    /// </summary>
    private CalculationResult CalculateBackplaneBusWidth(Device device, ISolutionGraph solutionGraph)
    {
        return
            CalculationHelper.CalculateTotalSumFromPropertiesInDouble(
                GetPluggedModules(device, solutionGraph)
                    .Select((Func<Module, ValueWithUnit>)BackplaneBusWidthOf),
                Unit.Meter);
    }

    /// <summary>
    /// An interface module's own width is never used here. It is replaced by the "Width" of
    /// "6ES7193-8SE00-1AB0", whereas the module-width calculation adds that width on top of the
    /// interface module's own width.
    /// </summary>
    private ValueWithUnit BackplaneBusWidthOf(Module module)
    {
        if (ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule"))
            return ProductService.GetArticlePropertyValue("6ES7193-8SE00-1AB0", "Width");
        return ProductService.GetArticlePropertyValue(module.Mlfb, "Width");
    }

    /// <summary>
    /// Shared source of the modules for most calculations. Callers that enumerate the result more
    /// than once call ToList first.
    /// </summary>
    private static IEnumerable<Module> GetPluggedModules(Device device, ISolutionGraph solutionGraph)
    {
        return device.GetArticlesPluggedInRacks<Module>(solutionGraph);
    }

    /// <summary>
    /// Berechnet die Anzahl der eingesteckten Baugruppen im Gerät
    /// </summary>
    /// <param name="currentDevice"></param>
    /// <param name="solutionGraph"></param>
    /// <returns></returns>
    private CalculationResult CalculateModuleCount(Device currentDevice, ISolutionGraph solutionGraph)
    {
        // The helper counts the modules while leaving interface modules and power supplies out,
        // matching the exclusions in the detailed count.
        return CalculationHelper.CalculateModulesCountWithoutInterfaceModulePowerSupply(currentDevice, solutionGraph, ProductService);
    }

    /// <summary>
    /// Berechnet die Laststromgruppen
    /// </summary>
    /// <param name="currentDevice"></param>
    /// <param name="solutionGraph"></param>
    /// <returns></returns>
    private CalculationResult CalculateLoadGroupCurrent(Device currentDevice, ISolutionGraph solutionGraph)
    {
        // Builds one row per load group: the group number, the slot of its first module, the
        // summed current, and a fixed maximum of 10 A.
        var loadGroups = GetLoadGroups(currentDevice, solutionGraph, ProductService).ToList();

        // Without any load group, a single-cell advice table is returned instead of the
        // four-column table.
        if (loadGroups.Count <= 0)
        {
            return CreateEmptyLoadGroupsTable();
        }

        var dataComplete = true;
        var dataTable = new System.Data.DataTable();
        dataTable.Columns.Add(new DataColumn("Limits.LoadGroupTable.Count", typeof(CalculationResult)));
        dataTable.Columns.Add(new DataColumn("MDC.CO.Slot", typeof(CalculationResult)));
        dataTable.Columns.Add(new DataColumn("Limits.LoadGroupTable.Current", typeof(CalculationResult)));
        dataTable.Columns.Add(new DataColumn("Limits.LoadGroupTable.Max", typeof(CalculationResult)));

        foreach (var loadGroup in loadGroups)
        {
            var loadGroupModules = loadGroup.Modules.ToList();
            // The &= operator evaluates the check for every group. The whole result becomes
            // Incomplete as soon as any group has a non-relay module that lacks all current data.
            dataComplete &= CheckIfNoRelaysModulesPropertiesAreComplete(loadGroupModules);
            var totalCurrent = CalculateTotalCurrent(ProductService, loadGroupModules).AsUnit(Unit.Ampere);
            // Every group gets the same 10 A limit. It is not read from the product data.
            var maxCurrent = ValueWithUnit.Create(10, Unit.Ampere).AsUnit(Unit.Ampere);

            var rowContents = new List<object>
            {
                new CalculationResult(ValueWithUnit.Create(loadGroup.Count, Unit.Number)),
                new CalculationResult(ValueWithUnit.Create(loadGroup.SlotName, Unit.String)),
                new CalculationResult(totalCurrent),
                new CalculationResult(maxCurrent),
            };
            // The array order must match the order in which the four columns were added above.
            dataTable.Rows.Add(rowContents.ToArray());
        }

        var calculationStatus = dataComplete ? CalculationStatus.Complete : CalculationStatus.Incomplete;

        return new CalculationResult(dataTable, calculationStatus);
    }

    /// <summary>
    /// The total current is the sum of the non-relay modules' SumCurrent values plus each module's
    /// own consumption. For example, a module with SumCurrent 2 A and consumption 0.05 A plus a
    /// relay module drawing 0.1 A give 2.15 A.
    /// </summary>
    private static ValueWithUnit CalculateTotalCurrent(IProductService productService, IList<Module> modulesList)
    {
        var sumCurrent = CalculateSumCurrent(productService, modulesList);
        var moduleCurrentUsage = ValueWithUnit.Create(CalculateModuleCurrentUsage(productService, modulesList), Unit.Ampere);
        return sumCurrent + moduleCurrentUsage;
    }

    /// <summary>
    /// Berechnet die aktuelle Last einer Baugruppe zwischen alle Module und digitale Relaisausgang Baugruppen
    /// </summary>
    /// <param name="productService"></param>
    /// <param name="modulesList"></param>
    /// <returns></returns>
    private static double CalculateModuleCurrentUsage(IProductService productService, IList<Module> modulesList)
    {
        // Non-relay modules add their "CurrentConsumtion" property and relay output modules add
        // "RelayCurrentConsumption". Both are summed as doubles in amperes by the caller.
        var sumModuleAndOutputCurrent = modulesList
            .Where(module => IsNotDigitalOutputRelay(productService, module))
            .Sum(module => productService.GetArticlePropertyValue(module.Mlfb, "CurrentConsumtion").AsDouble());

        var digitalOutputCurrentConsumption = modulesList
            .Where(module => !IsNotDigitalOutputRelay(productService, module));

        return sumModuleAndOutputCurrent +
               digitalOutputCurrentConsumption.Sum(module => productService.GetArticlePropertyValue(module.Mlfb, "RelayCurrentConsumption").AsDouble());
    }

    /// <summary>
    /// The value stored on the module wins. Only when its "SumCurrent" entry yields a null value is
    /// the default derived from the article data.
    /// </summary>
    private static ValueWithUnit GetSumCurrent(IProductService productService, Module module)
    {
        ValueWithUnit sumCurrent = ValueWithUnit.Create(module["SumCurrent"] as string, Unit.Ampere);
        return !sumCurrent.IsNull ? sumCurrent : CalculateSumCurrentDefault(productService, module.Mlfb);
    }

    /// <summary>
    /// The default is half of "MaxSumCurrent", for example 6 A gives 3 A. A missing maximum stays
    /// null and is returned unchanged.
    /// </summary>
    private static ValueWithUnit CalculateSumCurrentDefault(IProductService productService, string mlfb)
    {
        ValueWithUnit sumCurrentDefaultVal = productService.GetArticlePropertyValue(mlfb, "MaxSumCurrent");
        return !sumCurrentDefaultVal.IsNull ? sumCurrentDefaultVal / ValueWithUnit.Create(2, Unit.Number) : sumCurrentDefaultVal;
    }

    /// <summary>
    /// Relay output modules contribute no sum current. An empty remainder gives a null ampere value
    /// through DefaultIfEmpty instead of an empty Sum.
    /// </summary>
    private static ValueWithUnit CalculateSumCurrent(IProductService productService, IEnumerable<Module> modulesList)
    {
        var sumCurrent = modulesList
            .Where(module => IsNotDigitalOutputRelay(productService, module))
            .Select(module => GetSumCurrent(productService, module))
            .ToList();

        return sumCurrent.DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Ampere)).Sum();
    }

    /// <summary>
    /// Returns false at the first non-relay module that has none of "MaxSumCurrent", a stored
    /// "SumCurrent" or "CurrentConsumtion". Relay modules and an empty list never make it false.
    /// </summary>
    private bool CheckIfNoRelaysModulesPropertiesAreComplete(IEnumerable<Module> modulesList)
    {
        var isMissingPropertiesValue = false;
        foreach (var module in modulesList.Where(module => IsNotDigitalOutputRelay(ProductService, module)))
        {
            if (!ProductService.GetArticlePropertyValue(module.Mlfb, "MaxSumCurrent").IsNull
                || module["SumCurrent"] != null
                || !ProductService.GetArticlePropertyValue(module.Mlfb, "CurrentConsumtion").IsNull)
            {
                continue;
            }
            isMissingPropertiesValue = true;
            break;
        }

        return !isMissingPropertiesValue;
    }

    /// <summary>
    /// True for every module outside the "DigitalOutputRelay" group, which the current calculations
    /// use to choose between the relay and non-relay properties.
    /// </summary>
    private static bool IsNotDigitalOutputRelay(IProductService productService, Module module)
    {
        return !productService.IsMemberOfArticleGroup(module.Mlfb, "DigitalOutputRelay");
    }

    /// <summary>
    /// Walks every rack except those of type "Extension" and splits its modules into numbered load
    /// groups, skipping interface modules. Each "DigitalOutput" module forms a group of its own,
    /// and runs of other modules between them form shared groups. Numbering continues across racks
    /// starting at 1. For example, IM, AI, DI, DQ, AI gives 1 = [AI, DI], 2 = [DQ] and 3 = [AI].
    /// Each group is named after the slot of its first module.
    /// </summary>
    public static IEnumerable<LoadGroupModuleWithFixedInstalledBaseUnit> GetLoadGroups(Device currentDevice, ISolutionGraph solutionGraph, IProductService productService)
    {
        // The modules buffer holds the run still being collected. Each flush stores a ToList copy
        // before clearing the buffer, so the stored groups keep their modules.
        List<LoadGroupModuleWithFixedInstalledBaseUnit> loadGroups = new();
        List<Module> modules = new();
        int loadGroupCount = 0;

        foreach (Rack rack in solutionGraph.GetRacks(currentDevice).Where(r => r.RackType != "Extension"))
        {
            foreach (Module module in rack.GetPluggedModules(solutionGraph))
            {
                if (productService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule"))
                {
                    continue;
                }

                if (productService.IsMemberOfArticleGroup(module.Mlfb, "DigitalOutput"))
                {
                    // A pending run is closed first, so it gets the lower number and the digital
                    // output's group follows it in slot order.
                    if (modules.Count > 0)
                    {
                        ++loadGroupCount;
                        string slotName = solutionGraph.GetSlot(modules.First()).Name;
                        loadGroups.Add(new(loadGroupCount, slotName)
                        {
                            Modules = modules.ToList()
                        });
                        modules.Clear();
                    }
                    ++loadGroupCount;
                    loadGroups.Add(new(loadGroupCount, solutionGraph.GetSlot(module).Name)
                    {
                        Modules = new List<Module> { module }
                    });

                    continue;
                }

                modules.Add(module);
            }

            // The remaining run is flushed at the end of each rack, so no group ever spans two
            // racks.
            if (modules.Count <= 0)
            {
                continue;
            }
            string slot = solutionGraph.GetSlot(modules.First()).Name;
            ++loadGroupCount;
            loadGroups.Add(new(loadGroupCount, slot)
            {
                Modules = modules.ToList()
            });
            modules.Clear();
        }

        return loadGroups;
    }

    /// <summary>
    /// A single-column table whose only row holds a null string value, shown as the advice that no
    /// load group exists.
    /// </summary>
    private static CalculationResult CreateEmptyLoadGroupsTable()
    {
        DataTable table = new();
        table.Columns.Add(new DataColumn("Limits.LoadGroupTable.AdviceNoLoadGroup", typeof(CalculationResult)));
        table.Rows.Add(new CalculationResult(ValueWithUnit.CreateNull(Unit.String)));
        return new CalculationResult(table);
    }

    /// <summary>
    /// Entry point for detail tables. Unknown names return an empty DataTable rather than throwing.
    /// </summary>
    public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
    {
        return valueName switch
        {
            "Limits.ModuleCount" => CalculateDetailsModuleCount(device, solutionGraph),
            "Limits.BackplaneBusWidth" => CalculateDetailedBackplaneBusWidth(device, solutionGraph),
            "Limits.DeviceDimension" => CalculateDetailedModuleDimensions(device, solutionGraph),
            "Limits.AdressSpace" => CalculateDetailedAddressSpace(device, solutionGraph),
            "Limits.InputOutputSignals" => CalculateDetailedDigitalAnalogInputOutput(device, solutionGraph, ProductService),
            "Limits.PowerLoss" => DetailedCalculationHelper.CalculateDetailedModulePowerLoss(device, solutionGraph, ProductService, false),
            "Limits.LoadGroupCurrent" => CalculateDetailedGroupCurrent(device, solutionGraph),
            "Limits.CurrentConsumption" => CalculateCurrentConsumptionDetailed(device, solutionGraph),
            _ => new DataTable(),
        };
    }

    private DataTable CalculateCurrentConsumptionDetailed(Device device, ISolutionGraph solutionGraph)
    {
        var pluggedInModules = GetPluggedModules(device, solutionGraph);

        return CalculationHelperDc24V.CalculateDetailedCurrentConsumption(ProductService, pluggedInModules, true);
    }

    /// <summary>
    /// Lists every module of every load group with its order number, slot, group number and
    /// current. The maximum column stays a null string in each module row.
    /// </summary>
    private DataTable CalculateDetailedGroupCurrent(Device device, ISolutionGraph solutionGraph)
    {
        List<string> detailedColumns =
        [
            "Limits.OrderNumber",
            "MDC.CO.Slot",
            "Limits.LoadGroupTable.Count",
            "Limits.LoadGroupTable.Current",
            "Limits.LoadGroupTable.Max"
        ];

        var resultTable = DetailedCalculationHelper.GetEmptyDataTableWithColumns(detailedColumns.Count, detailedColumns.ToArray());

        var loadGroups = GetLoadGroups(device, solutionGraph, ProductService).ToList();

        if (loadGroups.Count <= 0)
        {
            return resultTable;
        }

        foreach (var loadGroup in loadGroups)
        {
            foreach (var module in loadGroup.Modules.ToList())
            {
                var inSlotName = module.GetSlotIncoming(solutionGraph).Name;

                var moduleCurrent = ValueWithUnit.CreateNull(Unit.Ampere);
                bool dataComplete = true;

                // For non-relay modules the current is the raw "SumCurrent" entry plus
                // "CurrentConsumtion". Unlike the summary, there is no fallback to half of
                // MaxSumCurrent here, and the row is incomplete only when both values are null.
                if (!ProductService.IsMemberOfArticleGroup(module.Mlfb, "DigitalOutputRelay"))
                {
                    var sumCurrent = ValueWithUnit.Create(module["SumCurrent"] as string, Unit.Ampere);
                    var currentConsumption = ProductService.GetArticlePropertyValue(module.Mlfb, "CurrentConsumtion");

                    if (sumCurrent.IsNull && currentConsumption.IsNull)
                    {
                        dataComplete = false;
                    }

                    moduleCurrent += sumCurrent;
                    moduleCurrent += currentConsumption;
                }
                else
                {
                    // Relay output modules show only their relay current consumption. A missing
                    // value marks the row incomplete.
                    var relayCurrentConsumption = ProductService.GetArticlePropertyValue(module.Mlfb, "RelayCurrentConsumption");

                    if (relayCurrentConsumption.IsNull)
                    {
                        dataComplete = false;
                    }

                    moduleCurrent += relayCurrentConsumption;
                }

                var articleGroups = ProductService.GetArticleGroupNames(module.Mlfb).ToList();

                // The cell order must match detailedColumns above: order number, slot, group
                // number, current and maximum.
                var rowContents = new List<object>
                    {
                        new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String)),
                        new CalculationResult(ValueWithUnit.Create(inSlotName, Unit.String)),
                        new CalculationResult(ValueWithUnit.Create(loadGroup.Count, Unit.Number)),
                        CalculateModuleCurrent(dataComplete, moduleCurrent.AsUnit(Unit.Ampere), articleGroups),
                        new CalculationResult(ValueWithUnit.CreateNull(Unit.String)),
                    };
                resultTable.Rows.Add(rowContents.ToArray());
            }
        }
        return resultTable;
    }

    /// <summary>
    /// A module outside "SupportsVoltageUpTo230V", or any relay module, shows its current, or a
    /// null value when its data is incomplete. Other 230 V-capable modules always show a null
    /// current marked Complete.
    /// </summary>
    private static CalculationResult CalculateModuleCurrent(bool isDataComplete, ValueWithUnit moduleCurrent, IList<string> articleGroups)
    {
        if (!articleGroups.Contains("SupportsVoltageUpTo230V")
            || articleGroups.Contains("DigitalOutputRelay"))
        {
            if (!isDataComplete)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Ampere));
            }

            return new CalculationResult(moduleCurrent, CalculationStatus.Complete);
        }

        moduleCurrent = ValueWithUnit.CreateNull(Unit.Ampere);
        return new(moduleCurrent, CalculationStatus.Complete);
    }

    /// <summary>
    /// Produces one row per module in the signal, interface or technology groups, walking the racks
    /// in the order DetailedCalculationHelper gives them. The row holds the current and maximum
    /// address space for input and output.
    /// </summary>
    private DataTable CalculateDetailedAddressSpace(Device device, ISolutionGraph solutionGraph)
    {
        var racks = DetailedCalculationHelper.GetOrderedRacks(device, solutionGraph);

        string[] detailedColumns =
        [
            "Limits.OrderNumber",
            "MDC.CO.Slot",
            "Limits.AdressSpaceIn.Current",
            "Limits.AdressSpaceIn.Max", 
            "Limits.AdressSpaceOut.Current", 
            "Limits.AdressSpaceOut.Max"
        ];

        var resultTable = DetailedCalculationHelper.GetEmptyDataTableWithColumns(detailedColumns.Length, detailedColumns);

        // With more than one rack, the rack name is appended to each slot so that equal slot names
        // stay distinguishable.
        var isMultipleRacks = racks.Count > 1;
        
        foreach (var rack in racks)
        {
            var modules = rack.GetPluggedModules(solutionGraph).ToList();
            var articleGroupsAll = SignalModules.Concat(new List<string>() { "Interfacemodule", "TechnologyModule" }).ToList();
            foreach (var module in modules)
            {
                var articleGroups = ProductService.GetArticleGroupNames(module.Mlfb).ToList();
                if (!(articleGroupsAll.Intersect(articleGroups)).Any()) 
                {
                    continue;
                }

                // When one of these flags is true, the matching cell is marked Complete. It turns
                // false when neither "AdressSpace" nor the direction-specific property compares
                // equal to something other than null.
                bool dataIsInCompleteIn = true;
                bool dataIsInCompleteOut = true;
                bool isShowInputValues = false;
                bool isShowOutputValues = false;
                var addressSpaceIn = ValueWithUnit.CreateNull(Unit.Bit);
                var addressSpaceOut = ValueWithUnit.CreateNull(Unit.Bit);

                // Technology modules always show both directions, with values from the technology
                // helper.
                if (ProductService.IsMemberOfArticleGroup(module.Mlfb, "TechnologyModule"))
                {
                    addressSpaceIn += CalculationHelper.CalculateAddressSpaceTechnologyModuleInput(device.ProductType, module, ProductService);
                    addressSpaceOut += CalculationHelper.CalculateAddressSpaceTechnologyModuleOutput(device.ProductType, module, ProductService);
                    isShowInputValues = true;
                    isShowOutputValues = true;
                }
                // Input modules use the input helper. If they are not also output modules, their
                // own "AdressSpaceOutput" property fills the output side.
                if (articleGroups.Intersect(SignalInputModules).Any()) 
                {
                    if(ProductService.GetArticlePropertyValue(module.Mlfb, "AdressSpace") == null && null == ProductService.GetArticlePropertyValue(module.Mlfb, "AdressSpaceInput"))
                    {
                        dataIsInCompleteIn = false;
                    }
                    addressSpaceIn += AddressSpaceHelperEt200Sp.NormalModuleInput(ProductService, module);
                    isShowInputValues = true;
                    if (!articleGroups.Intersect(SignalOutputModules).Any())
                    {
                        addressSpaceOut += ProductService.GetArticlePropertyValue(module.Mlfb, "AdressSpaceOutput");
                        isShowOutputValues = true;
                    }
                }
                // This mirrors the input branch. A module in both signal groups gets both helpers
                // and neither property fallback.
                if (articleGroups.Intersect(SignalOutputModules).Any())
                {
                    if (ProductService.GetArticlePropertyValue(module.Mlfb, "AdressSpace") == null && ProductService.GetArticlePropertyValue(module.Mlfb, "AdressSpaceOutput") == null)
                    {
                        dataIsInCompleteOut = false;
                    }
                    addressSpaceOut += AddressSpaceHelperEt200Sp.NormalModuleOutput(ProductService, module);
                    isShowOutputValues = true;
                    if (!articleGroups.Intersect(SignalInputModules).Any())
                    {
                        addressSpaceIn += ProductService.GetArticlePropertyValue(module.Mlfb, "AdressSpaceInput");
                        isShowInputValues = true;
                    }
                }
                
                // Energy meters replace, not add to, any values computed above, and they always
                // show both directions.
                if (ProductService.IsMemberOfArticleGroup(module.Mlfb, "EnergyMeter"))
                {
                    addressSpaceIn = AddressSpaceHelperEt200Sp.EnergyMeterModuleInput(ProductService, module);
                    addressSpaceOut = AddressSpaceHelperEt200Sp.EnergyMeterModuleOutput(ProductService, module);
                    isShowInputValues = true;
                    isShowOutputValues = true;
                }

                // For example, slot "3" in rack "R2" becomes "3(R2)" when there are several racks.
                // A rack without a name adds nothing.
                var inSlotName = module.GetSlotIncoming(solutionGraph).Name;
                if (isMultipleRacks)
                {
                    inSlotName += rack.Name != null ? "(" + rack.Name + ")" : string.Empty;
                }

                // A non-null maximum exists only for interface modules. Every other module gets
                // null bit values.
                var maxAddressSpaces = GetMaxAddressSpaceInputOutput(module.Mlfb);
                var maxAddressSpaceIn = maxAddressSpaces.Item1;
                var maxAddressSpaceOut = maxAddressSpaces.Item2;

                var maxAddressSpaceExtension = ValueWithUnit.CreateNull(Unit.Bit);

                // Only in multi-rack devices does a CPU that is not an "OpenController" add its
                // "MaxAddressSpaceExtension" to both maxima.
                if (racks.Count > 1 && ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu") && !ProductService.IsMemberOfArticleGroup(module.Mlfb, "OpenController"))
                {
                    maxAddressSpaceExtension += ProductService.GetArticlePropertyValue(module.Mlfb, "MaxAddressSpaceExtension");
                }

                var articleMlfb = new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String));
                var inSlotNameVwU = new CalculationResult(ValueWithUnit.Create(inSlotName, Unit.String));
                // A direction that was never set to be shown gets a null string cell rather than a
                // zero or null bit value.
                CalculationResult addressSpaceInVwU = isShowInputValues ? new CalculationResult(addressSpaceIn, dataIsInCompleteIn ? CalculationStatus.Complete : CalculationStatus.Incomplete)
                                                                : new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                var maxAddressSpaceInVwU = new CalculationResult(maxAddressSpaceIn + maxAddressSpaceExtension);
                CalculationResult addressSpaceOutVwU = isShowOutputValues ? new CalculationResult(addressSpaceOut, dataIsInCompleteOut ? CalculationStatus.Complete : CalculationStatus.Incomplete)
                                                                : new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                var maxAddressSpaceOutVwU = new CalculationResult(maxAddressSpaceOut + maxAddressSpaceExtension);

                resultTable.Rows.Add(new object[] {
                    articleMlfb,
                    inSlotNameVwU,
                    addressSpaceInVwU,
                    maxAddressSpaceInVwU,
                    addressSpaceOutVwU,
                    maxAddressSpaceOutVwU });
            }
        }
        return resultTable;
    }

    /// <summary>
    /// Item1 is the input maximum and Item2 the output maximum, both read from the interface
    /// module's own properties.
    /// </summary>
    private Tuple<ValueWithUnit, ValueWithUnit> GetMaxAddressSpaceInputOutput(string mlfb)
    {
        if (!ProductService.IsMemberOfArticleGroup(mlfb, "Interfacemodule"))
        {
            return new Tuple<ValueWithUnit, ValueWithUnit>(ValueWithUnit.CreateNull(Unit.Bit), ValueWithUnit.CreateNull(Unit.Bit));
        }

        var addressSpaceIn = ProductService.GetArticlePropertyValue(mlfb, "MaxAdressSpaceInput");
        var addressSpaceOut = ProductService.GetArticlePropertyValue(mlfb, "MaxAdressSpaceOutput");

        return new Tuple<ValueWithUnit, ValueWithUnit>(addressSpaceIn, addressSpaceOut);
    }

    /// <summary>
    /// Berechnet die Abmessungen des Gerätes.
    /// </summary>
    /// <param name="device"></param>
    /// <param name="graph"></param>
    /// <returns></returns>
    private DataTable CalculateDetailedModuleDimensions(Device device, ISolutionGraph graph)
    {
        // Starts from the shared dimension table and appends one row for the fixed article when an
        // interface module is plugged. The row is linked to the first interface module found.
        var table = DetailedCalculationHelper.CalculateDetailedModuleDimensions(device, graph, ProductService);

        var interfaceModule = device.GetArticlesPluggedInRacks<Module>(graph).FirstOrDefault(m => ProductService.IsMemberOfArticleGroup(m.Mlfb, "Interfacemodule"));
        if (interfaceModule == null)
        {
            return table;
        }

        var singleModuleRow = CreateSingleModuleRowForDimensions(table, interfaceModule, "6ES7193-8SE00-1AB0");
        table.Rows.Add(singleModuleRow);

        return table;
    }

    /// <summary>
    /// Fills six cells by index, so the table from the helper must have at least six columns in
    /// this order: article, slot, height, width, depth and a final empty cell. Depth is given no
    /// explicit status, unlike height and width.
    /// </summary>
    private DataRow CreateSingleModuleRowForDimensions(DataTable table, Article articleForRow, string mlfb)
    {
        ValueWithUnit height = ProductService.GetArticlePropertyValue(mlfb, "Height");
        ValueWithUnit width = ProductService.GetArticlePropertyValue(mlfb, "Width");
        ValueWithUnit depth = ProductService.GetArticlePropertyValue(mlfb, "Depth");

        var row = table.NewRow();
        // The extended result carries the interface module alongside the article number, so the
        // row stays tied to that plugged article.
        row[0] = new ExtendedCalculationResult(ValueWithUnit.Create(mlfb, Unit.String), articleForRow);
        row[1] = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
        row[2] = new CalculationResult(height, height.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);
        row[3] = new CalculationResult(width, width.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);
        row[4] = new CalculationResult(depth);
        row[5] = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
        return row;
    }

    /// <summary>
    /// Appends at most one row for the fixed article, and only when an interface module is found.
    /// It scans GetArticlesAllPluggedInRacks, unlike the summary bus width.
    /// </summary>
    private DataTable CalculateDetailedBackplaneBusWidth(Device device, ISolutionGraph graph)
    {
        var table = DetailedCalculationHelper.CalculateDetailedBackplaneBusWidth(device, graph, ProductService);

        var hasInterfaceModule = device.GetArticlesAllPluggedInRacks<Module>(graph).ToList()
            .FirstOrDefault(module => IsInterfaceModule(module)) != null;

        if (hasInterfaceModule)
        {
            var singleModuleRow = CreateSingleRowForBackplaneBusWidth(table, "6ES7193-8SE00-1AB0");
            table.Rows.Add(singleModuleRow);
        }

        return table;
    }

    /// <summary>
    /// Sets only the article, empty slot and width cells. Any further columns of the helper's table
    /// keep their defaults.
    /// </summary>
    private DataRow CreateSingleRowForBackplaneBusWidth(DataTable table, string mlfb)
    {
        var row = table.NewRow();

        var width = ProductService.GetArticlePropertyValue(mlfb, "Width");

        row[0] = new CalculationResult(ValueWithUnit.Create(mlfb, Unit.String));
        row[1] = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
        row[2] = new CalculationResult(width, width.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);

        return row;
    }

    private bool IsInterfaceModule(Module module)
    {
        return ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule");
    }

    /// <summary>
    /// Detaillierte Berechnung der Modulanzahl
    /// </summary>
    /// <param name="device"></param>
    /// <param name="solutionGraph"></param>
    /// <returns></returns>
    private DataTable CalculateDetailsModuleCount(Device device, ISolutionGraph solutionGraph)
    {
        var racks = DetailedCalculationHelper.GetOrderedRacks(device, solutionGraph);

        string[] detailedColumns = ["Limits.OrderNumber", "MDC.CO.Slot", "Limits.ModuleCount.Current", "Limits.ModuleCount.Max"];

        var resultTable = DetailedCalculationHelper.GetEmptyDataTableWithColumns(detailedColumns.Length, detailedColumns);

        var isMultipleRacks = racks.Count > 1;
        foreach (var rack in racks)
        {
            foreach (var module in rack.GetPluggedModules(solutionGraph))
            {
                if (ProductService.GetArticleGroupNames(module.Mlfb).Intersect(NotPeripheryModules).Any())
                {
                    continue;
                }
                var inSlotName = module.GetSlotIncoming(solutionGraph).Name;
                if (isMultipleRacks)
                {
                    inSlotName += rack.Name != null ? "(" + rack.Name + ")" : string.Empty;
                }
                
                var articleMlfb = new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String));
                var inSlot = new CalculationResult(ValueWithUnit.Create(inSlotName, Unit.String));
                var invokeNumber = new CalculationResult(ValueWithUnit.Create(1, Unit.Number));
                var maxInvocations = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                resultTable.Rows.Add(new object[] {
                    articleMlfb,
                    inSlot,
                    invokeNumber,
                    maxInvocations});
            }
        }
        return resultTable;
    }
}
