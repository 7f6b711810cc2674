/*
 * Computes the limit values and per-module detail tables for one device family: module counts,
 * dimensions, power loss, address space, current consumption and load-group currents.
 * CalculateAsResult and CalculateDetails map a value name to a private calculator. Each calculator
 * reads modules from the solution graph, and reads catalogue properties and per-instance
 * attributes through the product service. Most calculators drop dummy modules and the right half
 * of redundant pairs before summing, so each pair counts once. Load groups come from walking a
 * rack's periphery slots in position order and cutting at infeed terminal blocks or infeed base
 * units. Results turn Incomplete when a needed property is missing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.ArticleProperties.Values;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Business.SelectionTool.Specific.IoSystems.SpHa;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.IoSystems
{
    public class CalculationServiceEt200SpHa : CalculationServiceBase
    {
        /// <summary>
        /// A module counts as input or output when any of its article groups is in one of these
        /// sets. IsInput, IsOutput and the detailed address-space table use them.
        /// </summary>
        private static readonly IEnumerable<string> ArticleInputGroups = ArticleGroup.SignalInputModules;
        private static readonly IEnumerable<string> ArticleOutputGroups = ArticleGroup.SignalOutputModules;
        /// <summary>
        /// Article groups left out of the per-module count table. The only entry is the interface
        /// module group.
        /// </summary>
        private static readonly IEnumerable<string> NotPeripheryModules = new[] { "Interfacemodule" };
        /// <summary>
        /// Width assumed for each periphery slot when a periphery carrier's width is derived from
        /// its MaxModuleCount in CalculateDeviceDimensionModuleWidth.
        /// </summary>
        private static readonly ValueWithUnit PeripheryModuleDefaultWidth = ValueWithUnit.Create(22.5, Unit.MilliMeter);

        /// <summary>
        /// Maps a load group's module count to its largest allowed sum current. Keys act as upper
        /// bounds: MaxSumCurrentThroughAmountOfTerminalBlocks picks the smallest key not below the
        /// count, so 9 modules map to key 10 and 4 A.
        /// </summary>
        internal static readonly Dictionary<int, ValueWithUnit> TerminalBlockCountToMaxSumCurrent = new Dictionary
            <int, ValueWithUnit>
            {
                {4, ValueWithUnit.Create(10, Unit.Ampere)},
                {5, ValueWithUnit.Create(8, Unit.Ampere)},
                {6, ValueWithUnit.Create(7, Unit.Ampere)},
                {7, ValueWithUnit.Create(6, Unit.Ampere)},
                {8, ValueWithUnit.Create(5, Unit.Ampere)},
                {10, ValueWithUnit.Create(4, Unit.Ampere)},
                {15, ValueWithUnit.Create(3, Unit.Ampere)},
                {20, ValueWithUnit.Create(2, Unit.Ampere)}
            };

        /// <summary>
        /// The same service the base class exposes as ProductService, kept here to construct
        /// ExModulesHelper.
        /// </summary>
        private readonly IProductService _productService;

        public CalculationServiceEt200SpHa(IProductService productService) :
            base(productService)
        {
            _productService = productService;
        }

        /// <summary>
        /// Sums the input address space of every input module (input group or valve terminal)
        /// across all racks. Right halves of redundant pairs are skipped so each pair counts once.
        /// DefaultIfEmpty makes a device with no input modules return 0 bit instead of summing an
        /// empty sequence.
        /// </summary>
        private CalculationResult CalculateAddressSpaceInput(Device device, ISolutionGraph solutionGraph)
        {
            return new(GetPluggedModules(device, solutionGraph)
                .Where(IsInput)
                .Where(m => !Et200SpHaHelper.IsModuleRightHalfOfRedundantPair(ProductService, solutionGraph, m))
                .Select(m => AddressSpaceHelperEt200Sp.NormalModuleInput(ProductService, m))
                .DefaultIfEmpty(0.As(Unit.Bit))
                .Sum());
        }

        /// <summary>
        /// Output counterpart of CalculateAddressSpaceInput, with the same pair skipping and the
        /// same 0 bit default.
        /// </summary>
        private CalculationResult CalculateAddressSpaceOutput(Device device, ISolutionGraph solutionGraph)
        {
            return new(GetPluggedModules(device, solutionGraph)
                .Where(IsOutput)
                .Where(m => !Et200SpHaHelper.IsModuleRightHalfOfRedundantPair(ProductService, solutionGraph, m))
                .Select(m => AddressSpaceHelperEt200Sp.NormalModuleOutput(ProductService, m))
                .DefaultIfEmpty(0.As(Unit.Bit))
                .Sum());
        }

        /// <summary>
        /// Maps a limit value name to its calculator. Names must match exactly as written, spelling
        /// included. Any other name throws CalculationServiceException, whereas CalculateDetails
        /// returns an empty table.
        /// </summary>
        public override CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph)
        {
            switch (valueName)
            {
                case "Limits.ModuleCount.Current":
                    return CalculateModuleCount(device, solutionGraph);
                case "Limits.ModuleCount.Max":
                    return CalculateMaxModuleCount(device, solutionGraph);
                case "Limits.DeviceDimension.Width":
                    return CalculateDeviceDimensionWidth(device, solutionGraph);
                case "Limits.DeviceDimensionModules.Width":
                    return CalculateDeviceDimensionModuleWidth(device, solutionGraph);
                case "Limits.DeviceDimension.Height":
                    return CalculateDeviceDimensionHeight(device, solutionGraph);
                case "Limits.DeviceDimension.Depth":
                    return CalculateDeviceDimensionDepth(device, solutionGraph);
                case "Limits.PowerLoss.Typic":
                    return CalculatePowerLoss(device, solutionGraph);
                case "Limits.AdressSpaceIn.Current":
                    return CalculateAddressSpaceInput(device, solutionGraph);
                case "Limits.AdressSpaceIn.Max":
                    return CalculateMaxAddressSpaceInput(device, solutionGraph);
                case "Limits.AdressSpaceOut.Current":
                    return CalculateAddressSpaceOutput(device, solutionGraph);
                case "Limits.AdressSpaceOut.Max":
                    return CalculateMaxAddressSpaceOutput(device, solutionGraph);
                case "Limits.LoadGroupCurrent":
                    return CalculateLoadGroupCurrent(device, solutionGraph);
                case "Limits.LoadGroupCurrent500V":
                    return CalculateLoadGroup500V(device, solutionGraph);
                case "Limits.InputOutputSignals":
                    return CalculateInputOutputSignals(device, solutionGraph, ProductService);
                case "Limits.CurrentConsumption":
                    return CalculateCurrentConsumptionSummaryForArticlesInRack(device, solutionGraph);
                default:
                    throw new CalculationServiceException("Calculation ET 200SP HA for " + valueName + " not possible!");
            }
        }

        /// <summary>
        /// First gets the maximum sum and the consumption of the article within its rack from the
        /// 24 V helper. It then derives the normal consumption from that maximum, so the second
        /// call depends on the first call's result.
        /// </summary>
        public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
        {
            CurrentConsumptionInfo maxSumAndCurrentConsumption =
                CalculationHelperDc24V.CalculateCurrentConsumptionInRack(ProductService, solutionGraph, article);
            return CalculationHelperDc24V.CalculateNormalFromMax(maxSumAndCurrentConsumption);
        }

        /// <summary>
        /// Sums current consumption over every module plugged in the device's racks. Dummies and
        /// right halves of redundant pairs are dropped first, then Ex modules are removed, so none
        /// of them reach the 24 V summary.
        /// </summary>
        private CalculationResult CalculateCurrentConsumptionSummaryForArticlesInRack(Device device,
            ISolutionGraph solutionGraph)
        {
            IEnumerable<Module> modules = device.GetArticlesPluggedInRacks(solutionGraph);
            ExModulesHelper exModulesHelper = new ExModulesHelper(solutionGraph, _productService);
            var filteredModules = ReduceToModulesForLimitsCalculation(solutionGraph, modules);
            // Materialised into a list because RemoveExModules is handed a list.
            var modulesWithoutExModules = exModulesHelper.RemoveExModules(filteredModules.ToList());
            
            return CalculationHelperDc24V.CalculateCurrentConsumptionSummary(ProductService, modulesWithoutExModules, true);
        }

        /// <summary>
        /// Builds one row per module of the first rack only, with input and output address space,
        /// plus the maximum address space for interface modules. First requires the device to have
        /// at least one rack. Dummy modules and right halves of redundant pairs get no row.
        /// </summary>
        private DataTable CalculateDetailedAddressSpace(Device device, ISolutionGraph solutionGraph)
        {
            Rack rack = device.GetArticlesUnplugged(solutionGraph).First();
            string[] headline =
            {
                "Limits.OrderNumber", "MDC.CO.Slot", "Limits.AdressSpaceIn.Current", "Limits.AdressSpaceIn.Max",
                "Limits.AdressSpaceOut.Current", "Limits.AdressSpaceOut.Max"
            };
            var details = DetailedCalculationHelper.GetEmptyDataTableWithColumns(headline.Length, headline);

            foreach (var module in rack.GetPluggedModules(solutionGraph))
            {
                var isDummyModule = Et200SpHaHelper.IsDummyModule(ProductService, module);
                var isModuleRightHalfOfRedundantPair =
                    Et200SpHaHelper.IsModuleRightHalfOfRedundantPair(ProductService, solutionGraph, module);
                if (isDummyModule || isModuleRightHalfOfRedundantPair)
                {
                    continue;
                }

                List<string> articleGroups = ProductService.GetArticleGroupNames(module.Mlfb).ToList();

                // The complete flags decide the cell status. The has flags decide whether a cell
                // holds a value or a null string, so a module in no input or output group that is
                // not a valve terminal shows empty cells in both columns.
                var isDataInputComplete = true;
                var isDataOutputComplete = true;
                var hasInput = false;
                var hasOutput = false;
                var addressSpaceInput = 0.As(Unit.Bit);
                var addressSpaceOutput = 0.As(Unit.Bit);

                // Check if it is a valve terminal
                if (ProductService.IsMemberOfArticleGroup(module.Mlfb, "ValveTerminal"))
                {
                    // A valve terminal takes its address space from the technology-module
                    // calculation for the device's product type and counts as both input and
                    // output. If it is also in an input or output group, the branches below can
                    // add more.
                    addressSpaceInput += CalculationHelper.CalculateAddressSpaceTechnologyModuleInput(device.ProductType, module, ProductService);
                    addressSpaceOutput += CalculationHelper.CalculateAddressSpaceTechnologyModuleOutput(device.ProductType, module, ProductService);
                    hasInput = true;
                    hasOutput = true;
                }

                // An input module is Incomplete only when both the generic AdressSpace property
                // and AdressSpaceInput are missing.
                if (articleGroups.Intersect(ArticleInputGroups).Any())
                {
                    if (ProductService.GetArticlePropertyValue(module.Mlfb, "AdressSpace").IsNull && ProductService.GetArticlePropertyValue(module.Mlfb, "AdressSpaceInput").IsNull)
                    {
                        isDataInputComplete = false;
                    }
                    addressSpaceInput += AddressSpaceHelperEt200Sp.NormalModuleInput(ProductService, module);
                    hasInput = true;

                    // An input-only module may still own output addresses, read straight from its
                    // AdressSpaceOutput property. A module in both group sets gets its output from
                    // the normal output path below instead, so nothing is added twice.
                    if (!articleGroups.Intersect(ArticleOutputGroups).Any())
                    {
                        addressSpaceOutput += ProductService.GetArticlePropertyValue(module.Mlfb, "AdressSpaceOutput");
                        hasOutput = true;
                    }
                }

                // Mirrors the input branch for output modules, reading AdressSpaceInput for
                // output-only modules.
                if (articleGroups.Intersect(ArticleOutputGroups).Any())
                {
                    if (ProductService.GetArticlePropertyValue(module.Mlfb, "AdressSpace").IsNull && ProductService.GetArticlePropertyValue(module.Mlfb, "AdressSpaceOutput").IsNull)
                    {
                        isDataOutputComplete = false;
                    }
                    addressSpaceOutput += AddressSpaceHelperEt200Sp.NormalModuleOutput(ProductService, module);
                    hasOutput = true;

                    if (!articleGroups.Intersect(ArticleInputGroups).Any())
                    {
                        addressSpaceInput += ProductService.GetArticlePropertyValue(module.Mlfb, "AdressSpaceInput");
                        hasInput = true;
                    }
                }

                // The slot position is formatted with the invariant culture so the text does not
                // depend on the user's locale.
                var modulePosition = module.GetSlotIncoming(solutionGraph).SlotPositionInRack.ToString(CultureInfo.InvariantCulture);
                // Item1 is the maximum input and Item2 the maximum output. Both are null bit
                // values unless the module is an interface module.
                var moduleMaxAddressSpace = GetMaxAddressSpaceInputOutput(module.Mlfb);
                var columns = new[]
                {
                    new CalculationResult(
                    ValueWithUnit.Create(module.Mlfb, Unit.String)),
                    new CalculationResult(
                    ValueWithUnit.Create(modulePosition, Unit.String)),
                    hasInput
                        ? new CalculationResult(addressSpaceInput,
                            isDataInputComplete
                                ? CalculationStatus.Complete
                                : CalculationStatus.Incomplete)
                        : new CalculationResult(ValueWithUnit.CreateNull(Unit.String)),
                    new CalculationResult(
                    moduleMaxAddressSpace.Item1),
                    hasOutput
                        ? new CalculationResult(addressSpaceOutput,
                            isDataOutputComplete
                                ? CalculationStatus.Complete
                                : CalculationStatus.Incomplete)
                        : new CalculationResult(ValueWithUnit.CreateNull(Unit.String)),
                    new CalculationResult(
                    moduleMaxAddressSpace.Item2)
                };
                // Each CalculationResult is stored as an object cell, in the same column order as
                // the headline.
                details.Rows.Add(columns.Cast<object>().ToArray());
            }

            return details;
        }

        /// <summary>
        /// Per-module current table built from the same filtered set as the summary: dummies and
        /// right halves removed first, then Ex modules.
        /// </summary>
        private DataTable CalculateDetailedCurrentConsumption(Device device, ISolutionGraph solutionGraph)
        {
            //filter ex-modules out
            IEnumerable<Module> modules = device.GetArticlesPluggedInRacks(solutionGraph);
            ExModulesHelper exModulesHelper = new ExModulesHelper(solutionGraph, _productService);
            var filteredModules = ReduceToModulesForLimitsCalculation(solutionGraph, modules);
            var modulesWithoutExModules = exModulesHelper.RemoveExModules(filteredModules.ToList());

            return CalculationHelperDc24V.CalculateDetailedCurrentConsumption(ProductService, modulesWithoutExModules, true);
        }

        /// <summary>
        /// Lists each module of each load group with its own current. The group column is the
        /// 1-based index of the group in GetLoadGroups order, and the Max column is left null for
        /// every module row.
        /// </summary>
        private DataTable CalculateDetailedGroupCurrent(Device device, ISolutionGraph solutionGraph)
        {
            string[] headline =
            {
                "Limits.OrderNumber", "MDC.CO.Slot", "Limits.LoadGroupTable.Count", "Limits.LoadGroupTable.Current",
                "Limits.LoadGroupTable.Max"
            };
            DataTable details = DetailedCalculationHelper.GetEmptyDataTableWithColumns(headline.Length, headline);

            var groupedModulesByBaseUnits = GetLoadGroups(device, solutionGraph).ToList();
            // With no load groups the table keeps only its headline columns.
            if (!groupedModulesByBaseUnits.Any())
            {
                return details;
            }

            for (int i = 0; i < groupedModulesByBaseUnits.Count; i++)
            {
                var modules = groupedModulesByBaseUnits[i].Modules.ToList();

                foreach (var module in modules)
                {
                    string slot = module.GetSlotIncoming(solutionGraph).SlotPositionInRack.ToString(CultureInfo.InvariantCulture);

                    var moduleCurrent = ValueWithUnit.CreateNull(Unit.Ampere);
                    var isDataComplete = true;

                    // For a non-relay module the current is its per-instance SumCurrent attribute
                    // plus the catalogue CurrentConsumtion property. The row is Incomplete only
                    // when both are missing.
                    if (!ProductService.IsMemberOfArticleGroup(module.Mlfb, "DigitalOutputRelay"))
                    {
                        var sumCurrent =
                            ValueWithUnit.Create(module["SumCurrent"] as string, Unit.Ampere);
                        var currentConsumption =
                            ProductService.GetArticlePropertyValue(module.Mlfb, "CurrentConsumtion");
                        if (sumCurrent.IsNull && currentConsumption.IsNull)
                        {
                            isDataComplete = false;
                        }

                        moduleCurrent += sumCurrent;
                        moduleCurrent += currentConsumption;
                    }
                    else
                    {
                        // A relay module uses only its RelayCurrentConsumption property.
                        var relayCurrent = ProductService.GetArticlePropertyValue(module.Mlfb, "RelayCurrentConsumption");
                        if (relayCurrent.IsNull)
                        {
                            isDataComplete = false;
                        }

                        moduleCurrent += relayCurrent;
                    }

                    var articleGroups = ProductService.GetArticleGroupNames(module.Mlfb).ToList();
                    // CalculateModuleCurrent may replace the current. A 230 V module that is not a
                    // relay shows a null current marked Complete, and incomplete data shows a null
                    // current.
                    var columns = new[]
                    {
                        new CalculationResult(
                        ValueWithUnit.Create(module.Mlfb, Unit.String)),
                        new CalculationResult(
                        ValueWithUnit.Create(slot, Unit.String)),
                        new CalculationResult(
                        ValueWithUnit.Create(i + 1, Unit.Number)),
                        CalculateModuleCurrent(isDataComplete, moduleCurrent.AsUnit(Unit.Ampere), articleGroups),
                        new CalculationResult(ValueWithUnit.CreateNull(Unit.String))
                    };

                    details.Rows.Add(columns.Cast<object>().ToArray());
                }
            }

            return details;
        }

        /// <summary>
        /// Builds one row per module of each 500 V load group from the 500 V helper. Unlike the
        /// normal group table, the slot column uses the slot Name and the count column repeats the
        /// group's Count on each of its rows. The current from the SumCurrent500V attribute is
        /// always marked Complete.
        /// </summary>
        private DataTable CalculateDetailedGroupCurrent500V(Device device, ISolutionGraph solutionGraph)
        {
            string[] headline =
            {
                "Limits.OrderNumber", "MDC.CO.Slot", "Limits.LoadGroupTable.Count", "Limits.LoadGroupTable.Current",
                "Limits.LoadGroupTable.Max"
            };
            DataTable details = DetailedCalculationHelper.GetEmptyDataTableWithColumns(headline.Length, headline);
            var loadGroups500V = CalculationHelper.GetLoadGroups500V(device, solutionGraph, ProductService);

            foreach (var loadGroup500V in loadGroups500V)
            {
                foreach (var module in loadGroup500V.Modules)
                {
                    string slot = module.GetSlotIncoming(solutionGraph).Name;
                    var moduleCurrent = ValueWithUnit.Create(module["SumCurrent500V"] as string, Unit.Ampere);
                    var columns = new[]
                    {
                        new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String)),
                        new CalculationResult(ValueWithUnit.Create(slot, Unit.String)),
                        new CalculationResult(ValueWithUnit.Create(loadGroup500V.Count, Unit.Number)),
                        new CalculationResult(moduleCurrent.AsUnit(Unit.Ampere), CalculationStatus.Complete),
                        new CalculationResult(ValueWithUnit.CreateNull(Unit.String))
                    };
                    details.Rows.Add(columns.Cast<object>().ToArray());
                }
            }

            return details;
        }

        /// <summary>
        /// Per-module height, width and depth table. A module built from the fixed article number
        /// is appended to the plugged modules before any check, so it gets a row whenever the table
        /// is filled. CalculateDeviceDimensionModuleWidth adds the Width of that same article.
        /// </summary>
        private DataTable CalculateDetailedModuleDimensions(Device device, ISolutionGraph solutionGraph)
        {
            string[] headline =
            {
                "Limits.OrderNumber", "MDC.CO.Slot", "Limits.DeviceDimension.Height", "Limits.DeviceDimensionModules.Width",
                "Limits.DeviceDimension.Depth", "Limits.DeviceDimension.Width"
            };
            DataTable details = DetailedCalculationHelper.GetEmptyDataTableWithColumns(headline.Length, headline);

            List<Module> modules = GetPluggedModules(device, solutionGraph).Concat(new[] { new Module("6DL1193-6PA00-0AA0") }).ToList();

            // Without any module in the Interfacemodule group, the appended one included, the
            // table keeps only its headline.
            if (!modules.Any(m => ProductService.IsMemberOfArticleGroup(m.Mlfb, "Interfacemodule")))
            {
                return details;
            }

            foreach (var module in modules)
            {
                var isDummyModule = Et200SpHaHelper.IsDummyModule(ProductService, module);
                if (isDummyModule)
                {
                    continue;
                }

                // The null-conditional gives a null slot name, rather than throwing, for a module
                // the graph returns no slot for.
                var slot = solutionGraph.GetSlot(module)?.Name;
                // Height comes from CalculateModuleHeight, so accessories and a periphery carrier
                // can raise it. Width and depth are the plain catalogue properties. Each cell is
                // Incomplete when its value is null.
                var moduleHeight = CalculateModuleHeight(solutionGraph, module).ValueWithUnit;
                var moduleWidth = ProductService.GetArticlePropertyValue(module.Mlfb, "Width");
                var moduleDepth = ProductService.GetArticlePropertyValue(module.Mlfb, "Depth");

                // The first cell is an ExtendedCalculationResult that also carries the module
                // itself.
                var columns = new[]
                {
                    new ExtendedCalculationResult(
                    ValueWithUnit.Create(module.Mlfb, Unit.String), module ),
                    new CalculationResult(
                    ValueWithUnit.Create(slot, Unit.String)),
                    new CalculationResult(
                    moduleHeight, moduleHeight.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete),
                    new CalculationResult(
                    moduleWidth, moduleWidth.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete),
                    new CalculationResult(
                    moduleDepth, moduleDepth.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete),
                    new CalculationResult(ValueWithUnit.CreateNull(Unit.String))
                };

                details.Rows.Add(columns.Cast<object>().ToArray());
            }

            return details;
        }

        /// <summary>
        /// Per-module typical power loss, for the first rack only. Dummies and right halves of
        /// redundant pairs are skipped, and a missing PowerLoss marks that cell Incomplete.
        /// </summary>
        private DataTable CalculateDetailedModulePowerLoss(Device device, ISolutionGraph solutionGraph)
        {
            Rack rack = device.GetArticlesUnplugged(solutionGraph).First();

            string[] headline =
            {
                "Limits.OrderNumber", "MDC.CO.Slot", "Limits.PowerLoss.Typic"
            };
            var details = DetailedCalculationHelper.GetEmptyDataTableWithColumns(headline.Length, headline);

            foreach (var module in rack.GetPluggedModules(solutionGraph))
            {
                var isDummyModule = Et200SpHaHelper.IsDummyModule(ProductService, module);
                var isModuleRightHalfOfRedundantPair =
                    Et200SpHaHelper.IsModuleRightHalfOfRedundantPair(ProductService, solutionGraph, module);
                if (isDummyModule || isModuleRightHalfOfRedundantPair)
                {
                    continue;
                }

                var slot = module.GetSlotIncoming(solutionGraph).Name;
                var modulePowerLoss = ProductService.GetArticlePropertyValue(module.Mlfb, "PowerLoss");

                var columns = new[]
                {
                    new CalculationResult(
                    ValueWithUnit.Create(module.Mlfb, Unit.String)),
                    new CalculationResult(
                    ValueWithUnit.Create(slot, Unit.String)),
                    new CalculationResult(
                    modulePowerLoss, modulePowerLoss.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete)
                };
                details.Rows.Add(columns.Cast<object>().ToArray());
            }

            return details;
        }

        /// <summary>
        /// Maps a details value name to its table builder. Case labels must match the callers'
        /// strings exactly as written, and unknown names return an empty DataTable rather than
        /// throwing.
        /// </summary>
        public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
        {
            switch (valueName)
            {
                case "Limits.ModuleCount":
                    return CalculateDetailsModuleCount(device, solutionGraph);
                case "Limits.DeviceDimension":
                    return CalculateDetailedModuleDimensions(device, solutionGraph);
                case "Limits.InputOutputSignals":
                    return CalculateDetailedDigitalAnalogInputOutput(device, solutionGraph, ProductService);
                case "Limits.PowerLoss":
                    return CalculateDetailedModulePowerLoss(device, solutionGraph);
                case "Limits.AdressSpace":
                    return CalculateDetailedAddressSpace(device, solutionGraph);
                case "Limist.PowerSegments":
                    return DetailedCalculationHelper.CalculateDetailedPowerSegments(device, solutionGraph, ProductService);
                case "Limits.Weight":
                    return DetailedCalculationHelper.CalculateDetailedModuleWeight(device, solutionGraph, ProductService);
                case "Limits.LoadGroupCurrent":
                    return CalculateDetailedGroupCurrent(device, solutionGraph);
                case "Limits.LoadGroupCurrent500V":
                    return CalculateDetailedGroupCurrent500V(device, solutionGraph);
                case "Limits.CurrentConsumption":
                    return CalculateDetailedCurrentConsumption(device, solutionGraph);
                default:
                    return new DataTable();
            }
        }

        /// <summary>
        /// One row per counted module, with a count of 1 and a null max column, over the racks in
        /// the helper's order. Dummy modules and interface modules are skipped, as in
        /// CalculateModuleCount.
        /// </summary>
        private DataTable CalculateDetailsModuleCount(Device device, ISolutionGraph solutionGraph)
        {
            IEnumerable<Rack> racks = DetailedCalculationHelper.GetOrderedRacks(device, solutionGraph);
            string[] headline =
            {
                "Limits.OrderNumber", "MDC.CO.Slot", "Limits.ModuleCount.Current", "Limits.ModuleCount.Max"
            };
            var details = DetailedCalculationHelper.GetEmptyDataTableWithColumns(headline.Length, headline);

            // With more than one rack the slot text gets the rack name in parentheses, so slot 3
            // in rack R1 becomes 3(R1). A rack without a name adds nothing.
            var modulesPluggedAmount = racks.Count() > 1;
            foreach (var rack in racks)
            {
                foreach (var module in rack.GetPluggedModules(solutionGraph))
                {
                    var isDummyModule = Et200SpHaHelper.IsDummyModule(ProductService, module);
                    var isNotPeripheryMod = ProductService.GetArticleGroupNames(module.Mlfb).Intersect(NotPeripheryModules).Any();
                    if (isDummyModule || isNotPeripheryMod)
                    {
                        continue;
                    }

                    var slot = module.GetSlotIncoming(solutionGraph).SlotPositionInRack.ToString(CultureInfo.InvariantCulture);
                    if (modulesPluggedAmount)
                    {
                        slot += rack.Name != null ? "(" + rack.Name + ")" : string.Empty;
                    }

                    var columns = new[]
                    {new CalculationResult(
                    ValueWithUnit.Create(module.Mlfb, Unit.String)),
                    new CalculationResult(
                    ValueWithUnit.Create(slot, Unit.String)),
                    new CalculationResult(
                    ValueWithUnit.Create(1, Unit.Number)), new CalculationResult(ValueWithUnit.CreateNull(Unit.String))};
                    details.Rows.Add(columns.Cast<object>().ToArray());
                }
            }
            return details;
        }

        /// <summary>
        /// The device depth is the largest module depth over all racks, starting from 0 m. It is
        /// Incomplete when any module's depth is Incomplete.
        /// </summary>
        private CalculationResult CalculateDeviceDimensionDepth(Device currentDevice, ISolutionGraph solutionGraph)
        {
            IEnumerable<Module> pluggedModules = GetPluggedModules(currentDevice, solutionGraph);
            ValueWithUnit maxDepth = ValueWithUnit.Create("0", Unit.Meter);
            CalculationStatus status = CalculationStatus.Complete;
            foreach (var module in pluggedModules)
            {
                CalculationResult depth = CalculateModuleDepth(solutionGraph, module);
                if (depth.ValueWithUnit > maxDepth)
                {
                    maxDepth = depth.ValueWithUnit;
                }
                if (depth.Status == CalculationStatus.Incomplete)
                {
                    status = CalculationStatus.Incomplete;
                }
            }
            return new CalculationResult(maxDepth, status);
        }

        /// <summary>
        /// Works like the depth calculation but uses CalculateModuleHeight, which also considers a
        /// periphery module's carrier.
        /// </summary>
        private CalculationResult CalculateDeviceDimensionHeight(Device currentDevice, ISolutionGraph solutionGraph)
        {
            IEnumerable<Module> pluggedModules = GetPluggedModules(currentDevice, solutionGraph);
            ValueWithUnit maxHeight = ValueWithUnit.Create("0", Unit.Meter);
            CalculationStatus status = CalculationStatus.Complete;
            foreach (var module in pluggedModules)
            {
                CalculationResult height = CalculateModuleHeight(solutionGraph, module);
                if (height.ValueWithUnit > maxHeight)
                {
                    maxHeight = height.ValueWithUnit;
                }
                if (height.Status == CalculationStatus.Incomplete)
                {
                    status = CalculationStatus.Incomplete;
                }
            }
            return new CalculationResult(maxHeight, status);
        }

        /// <summary>
        /// Device width from its modules; an empty device gives a null width marked Incomplete.
        /// Valve terminals, base unit covers and Ex modules add their own Width. Other modules add
        /// width only through their carrier. A periphery carrier adds MaxModuleCount times 22.5 mm
        /// for each module that has it, so a MaxModuleCount of 8 adds 180 mm. The first other
        /// carrier met adds its Width once for the whole device. Modules without a carrier add
        /// nothing.
        /// </summary>
        private CalculationResult CalculateDeviceDimensionModuleWidth(Device device, ISolutionGraph solutionGraph)
        {
            var width = ValueWithUnit.CreateNull(Unit.Meter);
            var pluggedModules = GetPluggedModules(device, solutionGraph).ToList();
            var propertiesOk = true;

            if (!pluggedModules.Any())
            {
                return new CalculationResult(width, CalculationStatus.Incomplete);
            }

            // Ensures a non-periphery carrier's width is added at most once.
            bool carrierModuleAdded = false;
            foreach (var module in pluggedModules)
            {
                if (Et200SpHaHelper.IsDummyModule(ProductService, module))
                {
                    continue;
                }

                if (Et200SpHaHelper.IsValveTerminal(ProductService, module.Mlfb)
                    || Et200SpHaHelper.IsBaseUnitCover(ProductService, module.Mlfb)
                    || Et200SpHaHelper.IsExModule(ProductService, module.Mlfb))
                {
                    var moduleWidth = ProductService.GetArticlePropertyValue(module.Mlfb, "Width");
                    width += moduleWidth;
                    continue;
                }

                var carrierModule = Et200SpHaHelper.GetCarrierModule(solutionGraph, ProductService, module);
                if (null != carrierModule)
                {
                    //The modules plugged to a periphery module do not count to the width of the device
                    //Otherwise the module width of the device is counted for each periphery module that is plugged to it 
                    // -> wrong calculation result
                    if (Et200SpHaHelper.IsPeripheryCarrierModule(ProductService, carrierModule))
                    {
                        var carrierWidth = ProductService.GetArticlePropertyValue(carrierModule.Mlfb, "MaxModuleCount");
                        // A missing MaxModuleCount or carrier Width marks the whole result
                        // Incomplete, while the remaining widths are still summed.
                        if (carrierWidth.IsNull)
                        {
                            propertiesOk = false;
                        }
                        else
                        {
                            width += carrierWidth * PeripheryModuleDefaultWidth;
                        }

                    }
                    else if(!carrierModuleAdded) //Add the width of carrier module once, if any are plugged to the device
                    {
                        carrierModuleAdded = true;
                        var carrierWidth = ProductService.GetArticlePropertyValue(carrierModule.Mlfb, "Width");
                        if (carrierWidth.IsNull)
                        {
                            propertiesOk = false;
                        }
                        else
                        {
                            width += carrierWidth;
                        }
                    }
                }
            }

            // The fixed article's Width is added whenever it is known. A missing value neither
            // adds anything nor marks the result Incomplete.
            var leftCover = ProductService.GetArticlePropertyValue("6DL1193-6PA00-0AA0", "Width");
            if (!leftCover.IsNull)
            {
                width += leftCover;
            }

            return new CalculationResult(width, propertiesOk ? CalculationStatus.Complete : CalculationStatus.Incomplete);
        }

        /// <summary>
        /// The device width comes from the shared helper, not from the module width above.
        /// </summary>
        private CalculationResult CalculateDeviceDimensionWidth(Device currentDevice, ISolutionGraph solutionGraph)
        {
            return CalculationHelper.CalculateDeviceDimensionWidth(currentDevice, solutionGraph, ProductService);
        }

        /// <summary>
        /// Builds one row per load group: its 1-based number, the slot name, the summed current and
        /// the allowed maximum. The status turns Incomplete when any group holds a module with no
        /// current data. With no load groups it returns the single-row advice table.
        /// </summary>
        private CalculationResult CalculateLoadGroupCurrent(Device currentDevice, ISolutionGraph solutionGraph)
        {
            ExModulesHelper exModulesHelper = new ExModulesHelper(solutionGraph, _productService);
            List<LoadGroupAccessory> loadGroups = GetLoadGroups(currentDevice, solutionGraph).ToList();
            // Ex load groups are fetched up front so the loop can check each group against them.
            List<LoadGroupAccessory> exLoadGroups = exModulesHelper.GetExLoadGroups(currentDevice).ToList();
            
            if (!loadGroups.Any())
            {
                return CreateEmptyLoadGroupsTable();
            }

            CalculationStatus status;
            var isDataComplete = true;
            var resultWithLoadGroupsCurrent = new DataTable();
            resultWithLoadGroupsCurrent.Columns.Add(new DataColumn("Limits.LoadGroupTable.Count", typeof(CalculationResult)));
            resultWithLoadGroupsCurrent.Columns.Add(new DataColumn("MDC.CO.Slot", typeof(CalculationResult)));
            resultWithLoadGroupsCurrent.Columns.Add(new DataColumn("Limits.LoadGroupTable.Current", typeof(CalculationResult)));
            resultWithLoadGroupsCurrent.Columns.Add(new DataColumn("Limits.LoadGroupTable.Max", typeof(CalculationResult)));

            for (int i = 0; i < loadGroups.Count; i++)
            {
                var loadGroup = loadGroups[i];
                var currentLoadModules = loadGroup.Modules.ToList();

                //remove all 230V modules that are not relays
                var modulesWithoutRelays = currentLoadModules.Where(module =>
                {
                    var moduleArticleGroups = ProductService.GetArticleGroupNames(module.Mlfb).ToList();
                    if (moduleArticleGroups.Contains("SupportsVoltageUpTo230V") && !moduleArticleGroups.Contains("DigitalOutputRelay"))
                    {
                        return false;
                    }
                    return true;
                }).ToList();
                // Completeness and current use only the remaining modules, so the excluded 230 V
                // modules neither add current nor mark the group Incomplete.
                isDataComplete &= CheckIfNoRelaysModulesPropertiesAreComplete(modulesWithoutRelays);
                // The total is the SumCurrent attributes of non-relay modules that are not right
                // halves of redundant pairs. Added to it is the catalogue consumption of every
                // remaining module: CurrentConsumtion for non-relays and RelayCurrentConsumption
                // for relays.
                var moduleCurrent = CalculateTotalCurrent(ProductService, solutionGraph, modulesWithoutRelays).AsUnit(Unit.Ampere);
                // The slot shown is the incoming slot of the group's accessory, either its base
                // unit or its terminal block.
                var moduleSlotName = loadGroup.BaseUnit.GetSlotIncoming(solutionGraph).Name;
                ValueWithUnit maxLoadGroupCurrent;
                //ex-load group
                if (ExModulesHelper.IsInExLoadGroups(exLoadGroups, loadGroup))
                {
                    // In an Ex load group the maximum is the output current of the group's first
                    // power module. Without a power module the maximum is a null ampere value.
                    var powerModuleMlfb = loadGroup.Modules.FirstOrDefault(m => exModulesHelper.IsPowerModule(m.Mlfb))?.Mlfb;
                    maxLoadGroupCurrent = powerModuleMlfb != null ? exModulesHelper.GetOutputCurrentMax(currentDevice, powerModuleMlfb).AsUnit(Unit.Ampere) : ValueWithUnit.CreateNull(Unit.Ampere);
                }
                //normal module
                else
                {
                    // Otherwise the maximum depends only on the group's module count: 6 modules
                    // give 7 A, and 25 modules fall back to the largest key, 20, and its 2 A.
                    maxLoadGroupCurrent = MaxSumCurrentThroughAmountOfTerminalBlocks(loadGroup.Count);
                }
                
                var columns = new[]
                {
                    new CalculationResult(
                    ValueWithUnit.Create(i + 1, Unit.Number)),
                    new CalculationResult(
                        ValueWithUnit.Create(moduleSlotName, Unit.String)),
                    new CalculationResult(
                        moduleCurrent),
                    new CalculationResult(
                        maxLoadGroupCurrent)
                };
                resultWithLoadGroupsCurrent.Rows.Add(columns.Cast<object>().ToArray());
            }
            status = isDataComplete
                ? CalculationStatus.Complete
                : CalculationStatus.Incomplete;
            return new CalculationResult(resultWithLoadGroupsCurrent, status);
        }

        /// <summary>
        /// Table of 500 V load groups: the count, the slot of the module with supply, the summed
        /// SumCurrent500V attributes with their status, and the max sum current for the supplying
        /// module. That maximum may be the extended value when the device allows it. With no 500 V
        /// groups the same single-row advice table as CreateEmptyLoadGroupsTable is built inline.
        /// </summary>
        private CalculationResult CalculateLoadGroup500V(Device device, ISolutionGraph solutionGraph)
        {
            var resultWithLoadGroups500V = new DataTable();
            var loadGroups500V = CalculationHelper.GetLoadGroups500V(device, solutionGraph, ProductService).ToList();
            if (loadGroups500V.Any())
            {
                resultWithLoadGroups500V.Columns.Add(new DataColumn("Limits.LoadGroupTable.Count", typeof(CalculationResult)));
                resultWithLoadGroups500V.Columns.Add(new DataColumn("MDC.CO.Slot", typeof(CalculationResult)));
                resultWithLoadGroups500V.Columns.Add(new DataColumn("Limits.LoadGroupTable.Current", typeof(CalculationResult)));
                resultWithLoadGroups500V.Columns.Add(new DataColumn("Limits.LoadGroupTable.Max", typeof(CalculationResult)));
                foreach (var loadGroup500V in loadGroups500V)
                {
                    // The SumCurrent500V attribute strings are parsed as amperes and summed by the
                    // helper, which also supplies the status.
                    var loadGroupSumCurrent = CalculationHelper.CalculateTotalSumFromPropertiesInDouble(loadGroup500V
                        .Modules.ToList().Select(module => module["SumCurrent500V"] as string).ToValueWithUnits(Unit.Ampere), Unit.Ampere);
                    var loadGroupSumCurrentCalc = new CalculationResult(loadGroupSumCurrent.ValueWithUnit.AsUnit(Unit.Ampere), loadGroupSumCurrent.Status);

                    var slotOfModuleWithSupply = loadGroup500V.ModuleWithSupply.GetSlotIncoming(solutionGraph);
                    bool useExtendedMaxSumCurrent500V = CalculationHelper.CanUseExtendedMaxSumCurrent500V(device);
                    var maxSum500V = CalculationHelper.GetMaxSumCurrent500V(loadGroup500V.ModuleWithSupply.Mlfb, useExtendedMaxSumCurrent500V, ProductService);
                    var columns = new[]
                    {
                        new CalculationResult(
                            ValueWithUnit.Create(loadGroup500V.Count, Unit.Number)),
                        new CalculationResult(
                            ValueWithUnit.Create(slotOfModuleWithSupply.Name, Unit.String)),
                        loadGroupSumCurrentCalc,
                        new CalculationResult(
                            maxSum500V.AsUnit(Unit.Ampere), CalculationStatus.Complete)
                    };
                    resultWithLoadGroups500V.Rows.Add(columns.Cast<object>().ToArray());
                }
            }
            else
            {
                resultWithLoadGroups500V.Columns.Add(new DataColumn("Limits.LoadGroupTable.AdviceNoLoadGroup", typeof(CalculationResult)));

                resultWithLoadGroups500V.Rows.Add(new CalculationResult(ValueWithUnit.CreateNull(Unit.String)));
            }
            return new CalculationResult(resultWithLoadGroups500V);
        }

        /// <summary>
        /// Maximum input address space of the device's interface module, or a null bit value when
        /// there is none. For a CPU that is not an open controller, MaxAddressSpaceExtension is
        /// added when the device has more than one rack.
        /// </summary>
        private CalculationResult CalculateMaxAddressSpaceInput(Device currentDevice, ISolutionGraph solutionGraph)
        {
            Module interfaceModule = GetInterfaceModule(currentDevice, solutionGraph);
            if (null == interfaceModule)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
            }

            var maxAddressSpaceInput = AddressSpaceHelperEt200.GetMaxAddressSpaceInput(interfaceModule.Mlfb, ProductService);
            if (ProductService.IsMemberOfArticleGroup(interfaceModule.Mlfb, "Cpu")
                 && !ProductService.IsMemberOfArticleGroup(interfaceModule.Mlfb, "OpenController")
                 && currentDevice.GetArticlesUnplugged(solutionGraph).Count() > 1)
            {
                maxAddressSpaceInput += ProductService.GetArticlePropertyValue(interfaceModule.Mlfb,
                    "MaxAddressSpaceExtension");
            }

            return new CalculationResult(maxAddressSpaceInput);
        }

        /// <summary>
        /// Output counterpart of CalculateMaxAddressSpaceInput, with the same extension rule.
        /// </summary>
        private CalculationResult CalculateMaxAddressSpaceOutput(Device currentDevice, ISolutionGraph solutionGraph)
        {
            Module interfaceModule = GetInterfaceModule(currentDevice, solutionGraph);
            if (null == interfaceModule)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
            }

            var maxAddressSpaceOutput = AddressSpaceHelperEt200.GetMaxAddressSpaceOutput(interfaceModule.Mlfb, ProductService);
            if (ProductService.IsMemberOfArticleGroup(interfaceModule.Mlfb, "Cpu")
                && !ProductService.IsMemberOfArticleGroup(interfaceModule.Mlfb, "OpenController")
                && currentDevice.GetArticlesUnplugged(solutionGraph).Count() > 1)
            {
                maxAddressSpaceOutput += ProductService.GetArticlePropertyValue(interfaceModule.Mlfb,
                    "MaxAddressSpaceExtension");
            }

            return new CalculationResult(maxAddressSpaceOutput);
        }

        /// <summary>
        /// Reads MaxModuleCount from the interface module. A missing module or property gives a
        /// null number marked Incomplete.
        /// </summary>
        private CalculationResult CalculateMaxModuleCount(Device currentDevice, ISolutionGraph solutionGraph)
        {
            var interfaceModule = GetInterfaceModule(currentDevice, solutionGraph);
            return GetIntPropertyValueOrDefault(ProductService, interfaceModule, "MaxModuleCount", ValueWithUnit.CreateNull(Unit.Number));
        }

        /// <summary>
        /// Counts every module plugged in the device's racks except interface modules and dummies.
        /// Right halves of redundant pairs are counted here.
        /// </summary>
        private CalculationResult CalculateModuleCount(Device currentDevice, ISolutionGraph solutionGraph)
        {
            var pluggedModules = currentDevice.GetArticlesPluggedInRacks(solutionGraph);
            var pluggedModulesWithoutInterfaceModules = pluggedModules
                .Where(m => !Et200SpHaHelper.IsInterfaceModule(ProductService, m.Mlfb)
                    && !Et200SpHaHelper.IsDummyModule(ProductService, m));
            var moduleCurrent = pluggedModulesWithoutInterfaceModules.Count();
            return new CalculationResult(ValueWithUnit.Create(moduleCurrent, Unit.Number));
        }

        /// <summary>
        /// Decides the current cell of a detailed load-group row. A 230 V module that is not a
        /// relay gets a null value marked Complete, matching its exclusion from the group sum.
        /// Incomplete data gets a null value with no explicit status, and otherwise the given
        /// current is marked Complete.
        /// </summary>
        private static CalculationResult CalculateModuleCurrent(bool isDataComplete, ValueWithUnit moduleCurrent,
            ICollection<string> articleGroups)
        {
             if(articleGroups.Contains("SupportsVoltageUpTo230V") && !articleGroups.Contains("DigitalOutputRelay"))
            {
                moduleCurrent = ValueWithUnit.CreateNull(Unit.Ampere);
                return new CalculationResult(moduleCurrent, CalculationStatus.Complete);
            }

            if (!isDataComplete)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Ampere));
            }

            return new CalculationResult(moduleCurrent, CalculationStatus.Complete);
        }

        /// <summary>
        /// Sums catalogue consumption as plain doubles: CurrentConsumtion for non-relay modules and
        /// RelayCurrentConsumption for relays. Unlike CalculateSumCurrent, it does not skip right
        /// halves of redundant pairs.
        /// </summary>
        private static double CalculateModuleCurrentUsage(IProductService productService, IList<Module> modulesList)
        {

            var sum = modulesList
                .Where(module => IsNotDigitalOutputRelay(productService, module))
                .Sum(module =>
                    productService.GetArticlePropertyValue(module.Mlfb, "CurrentConsumtion").AsDouble());

            var relayCurrentConsumption = modulesList
                .Where(module => !IsNotDigitalOutputRelay(productService, module))
                .Sum(module => productService.GetArticlePropertyValue(module.Mlfb, "RelayCurrentConsumption").AsDouble());

            return sum + relayCurrentConsumption;
        }

        /// <summary>
        /// Depth of one module: its own Depth, raised by any deeper accessory. A dummy gives a null
        /// result marked Complete. The flag named undetermined starts true and is cleared when an
        /// ordered accessory lacks Depth, which turns the status Incomplete. A missing Depth on the
        /// module itself does not.
        /// </summary>
        private CalculationResult CalculateModuleDepth(ISolutionGraph solutionGraph, Module module)
        {
            var depth = ValueWithUnit.CreateNull(Unit.Meter);

            if (Et200SpHaHelper.IsDummyModule(ProductService, module))
            {
                return new CalculationResult(depth, CalculationStatus.Complete);
            }

            var undetermined = true;

            var propertyValueDepth = ProductService.GetArticlePropertyValue(module.Mlfb, "Depth");

            if (!propertyValueDepth.IsNull)
            {
                depth = propertyValueDepth;
            }

            foreach (var accessory in solutionGraph.GetAccessories(module))
            {
                var accessoryCalcResult = ProductService.GetArticlePropertyValue(accessory.Mlfb, "Depth");
                if (accessoryCalcResult.IsNull && accessory.IsOrder)
                {
                    undetermined = false;
                }

                if (accessoryCalcResult > depth)
                {
                    depth = accessoryCalcResult;
                }
            }

            return new CalculationResult(depth, undetermined ? CalculationStatus.Complete : CalculationStatus.Incomplete);
        }

        /// <summary>
        /// Height of one module, built like CalculateModuleDepth but from the Height property. A
        /// periphery module also considers the carrier found by walking back through predecessor
        /// slots. A taller carrier raises the height, and a carrier without Height marks it
        /// Incomplete.
        /// </summary>
        private CalculationResult CalculateModuleHeight(ISolutionGraph solutionGraph, Module module)
        {
            var height = ValueWithUnit.CreateNull(Unit.Meter);

            if (Et200SpHaHelper.IsDummyModule(ProductService, module))
            {
                return new CalculationResult(height, CalculationStatus.Complete);
            }

            var undetermined = true;

            var propertyValueHeight = ProductService.GetArticlePropertyValue(module.Mlfb, "Height");

            if (!propertyValueHeight.IsNull)
            {
                height = propertyValueHeight;
            }

            foreach (var accessory in solutionGraph.GetAccessories(module).ToList())
            {
                var accessoryCalcResult = ProductService.GetArticlePropertyValue(accessory.Mlfb, "Height");
                if (accessoryCalcResult.IsNull && accessory.IsOrder)
                {
                    undetermined = false;
                }

                if (accessoryCalcResult > height)
                {
                    height = accessoryCalcResult;
                }
            }

            if (Et200SpHaHelper.IsPeriphery(ProductService, module.Mlfb))
            {
                var slot = solutionGraph.GetSlot(module);
                var carrierModuleRecursive = TryGetCarrierModuleRecursive(solutionGraph, slot);
                if (null != carrierModuleRecursive)
                {
                    var carrierModulePropertyValueHeight =
                            ProductService.GetArticlePropertyValue(carrierModuleRecursive.Mlfb, "Height");
                    if (carrierModulePropertyValueHeight.IsNull)
                    {
                        undetermined = false;
                    }

                    if (carrierModulePropertyValueHeight > height)
                    {
                        height = carrierModulePropertyValueHeight;
                    }
                }
            }

            return new CalculationResult(height, undetermined ? CalculationStatus.Complete : CalculationStatus.Incomplete);
        }

        /// <summary>
        /// Largest module height in the rack. It is null meters when the rack is null, when the
        /// graph has no device for it, or when it holds no modules.
        /// </summary>
        public override ValueWithUnit CalculateModulesHeight(Rack rack, ISolutionGraph solutionGraph)
        {
            if (null == rack)
            {
                return ValueWithUnit.CreateNull(Unit.Meter);
            }

            var device = solutionGraph.GetDevice(rack);
            if (null == device)
            {
                return ValueWithUnit.CreateNull(Unit.Meter);
            }

            var modules = rack.GetPluggedModules(solutionGraph).ToList();
            if (!modules.Any())
            {
                return ValueWithUnit.CreateNull(Unit.Meter);
            }

            return modules
                .Select(module => CalculateModuleHeight(solutionGraph, module))
                .Select(result => result.ValueWithUnit)
                .DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Meter))
                .Max();
        }

        /// <summary>
        /// Total typical power loss; with no plugged modules it returns 0 W marked Incomplete. The
        /// emptiness check runs before filtering, so a device with only dummies or right halves
        /// gets 0 W marked Complete through DefaultIfEmpty. Any module missing PowerLoss makes the
        /// sum Incomplete.
        /// </summary>
        private CalculationResult CalculatePowerLoss(Device device, ISolutionGraph solutionGraph)
        {
            var modules = GetPluggedModules(device, solutionGraph).ToList();

            if (!modules.Any())
            {
                return new CalculationResult(0.As(Unit.Watt), CalculationStatus.Incomplete);
            }

            modules = ReduceToModulesForLimitsCalculation(solutionGraph, modules).ToList();

            var powerLosses = modules.Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, "PowerLoss")).ToList();
            var sum = powerLosses.DefaultIfEmpty(0.As(Unit.Watt)).Sum();
            var status = powerLosses.Any(x => x.IsNull)
                ? CalculationStatus.Incomplete
                : CalculationStatus.Complete;

            return new CalculationResult(sum, status);
        }

        /// <summary>
        /// Sums the per-instance SumCurrent attributes of non-relay modules, skipping right halves
        /// of redundant pairs. An empty selection sums to 0 A.
        /// </summary>
        private static ValueWithUnit CalculateSumCurrent(IProductService productService, ISolutionGraph solutionGraph, IEnumerable<Module> modulesList)
        {
            return modulesList
                .Where(module => IsNotDigitalOutputRelay(productService, module))
                .Where(m => !Et200SpHaHelper.IsModuleRightHalfOfRedundantPair(productService, solutionGraph, m))
                .Select(GetSumCurrent)
                .ToList()
                .DefaultIfEmpty(0.As(Unit.Ampere))
                .Sum();
        }

        /// <summary>
        /// Adds the attribute-based sum current to the catalogue-based consumption. The double from
        /// CalculateModuleCurrentUsage is taken as amperes.
        /// </summary>
        private static ValueWithUnit CalculateTotalCurrent(IProductService productService, ISolutionGraph solutionGraph, IList<Module> modulesList)
        {
            var sumCurrent = CalculateSumCurrent(productService, solutionGraph, modulesList);
            var moduleCurrent = ValueWithUnit.Create(CalculateModuleCurrentUsage(productService, modulesList), Unit.Ampere);

            return sumCurrent + moduleCurrent;
        }

        /// <summary>
        /// A non-relay module leaves the data incomplete only when MaxSumCurrent, its SumCurrent
        /// attribute and CurrentConsumtion are all missing. Relays are not checked here.
        /// </summary>
        private bool CheckIfNoRelaysModulesPropertiesAreComplete(IEnumerable<Module> modulesList)
        {
            var isDataComplete = true;
            var modulesWithoutRelays = modulesList
                .Where(module => IsNotDigitalOutputRelay(ProductService, module));
            foreach (var module in modulesWithoutRelays)
            {
                var maxSumCurrent = ProductService.GetArticlePropertyValue(module.Mlfb, "MaxSumCurrent");
                if (maxSumCurrent.IsNull && module["SumCurrent"] == null &&
                    ProductService.GetArticlePropertyValue(module.Mlfb, "CurrentConsumtion").IsNull)
                {
                    isDataComplete = false;
                }
            }

            return isDataComplete;
        }

        /// <summary>
        /// Single-column table with one null row, returned when the device has no load groups.
        /// </summary>
        private static CalculationResult CreateEmptyLoadGroupsTable()
        {
            var resultWithLoadGroups = new DataTable();

            resultWithLoadGroups.Columns.Add(new DataColumn("Limits.LoadGroupTable.AdviceNoLoadGroup", typeof(CalculationResult)));

            resultWithLoadGroups.Rows.Add(new CalculationResult(ValueWithUnit.CreateNull(Unit.String)));
            return new CalculationResult(resultWithLoadGroups);
        }

        /// <summary>
        /// Cuts a rack's periphery slots, in slot position order, into load groups. A slot opens a
        /// new group, closing the current one, when its terminal block is in the Infeed group or
        /// its module has an infeed base unit. Example: slots 1 to 5 with infeed at 1 and 4 give
        /// [1,2,3] and [4,5]. Without infeed at 1 the result is the same, since the first group
        /// starts at the first periphery slot.
        /// </summary>
        private IEnumerable<List<Slot>> ExtractLoadGroups(ISolutionGraph solutionGraph, IEnumerable<Slot> slots)
        {
            var result = new List<List<Slot>>();
            var currentLoadGroup = new List<Slot>();
            // Slots are processed in SlotPositionInRack order, whatever order GetSlots returns
            // them in.
            foreach (var slot in slots.OrderBy(s => s.SlotPositionInRack))
            {
                if (Et200SpHaHelper.IsPeripheryModuleSlot(slot))
                {
                    if (StartsNewPeripheryLoadGroup(slot, solutionGraph)
                        ||StartsNewValveTerminalLoadGroup(slot, solutionGraph))
                    {
                        // New LoadGroup of peripheral modules starting > assume, that the current list is one of them
                        if (currentLoadGroup.Any())
                        {
                            result.Add(currentLoadGroup);
                        }
                        currentLoadGroup = new List<Slot>();
                    }

                    // Only occupied slots join a group, though an empty infeed slot still opens
                    // one. So the first slot of each group holds a module when the groups are
                    // extracted.
                    var module = slot.PluggedModule(solutionGraph);
                    if (null != module)
                    {
                        currentLoadGroup.Add(slot);
                    }
                }
            }

            // The last open group is added after the loop, so a rack that ends in periphery slots
            // keeps its final group.
            if (currentLoadGroup.Any())
            {
                result.Add(currentLoadGroup);
            }

            return result;
        }

        /// <summary>
        /// A slot starts a valve terminal load group when the first BaseUnit-group sub-article of
        /// its module is an infeed base unit. An empty slot, or a module without such a
        /// sub-article, does not.
        /// </summary>
        private bool StartsNewValveTerminalLoadGroup(Slot slot, ISolutionGraph solutionGraph)
        {
            var module = solutionGraph.GetModule(slot);
            var start =
                module?.GetSubArticles<Article>(solutionGraph, false).FirstOrDefault(a => ProductService.IsMemberOfArticleGroup(a.Mlfb, "BaseUnit"));
            return null != start
                   && IsInfeedBaseUnit(start);
        }

        /// <summary>
        /// A base unit is an infeed one when its Einspeisung property reads exactly "Mit". The
        /// null-conditional turns a null property read into false.
        /// </summary>
        private bool IsInfeedBaseUnit(IArticle baseUnit)
        {
            return ProductService.GetArticlePropertyValue(baseUnit.Mlfb, "Einspeisung")?.AsString() == "Mit";
        }

        /// <summary>
        /// A slot starts a periphery load group when it carries a terminal block that belongs to
        /// the Infeed group.
        /// </summary>
        private bool StartsNewPeripheryLoadGroup(Slot slot, ISolutionGraph solutionGraph)
        {
            var terminalBlock = GetTerminalBlock(solutionGraph, slot);
            return null != terminalBlock
                && IsInfeedBlock(terminalBlock);
        }

        /// <summary>
        /// Overrides the module filter for IO signal calculations so that they see neither dummies
        /// nor right halves of redundant pairs.
        /// </summary>
        protected override IEnumerable<Module> FilterArticlesForIoSignalCalculations(IEnumerable<Module> modules, ISolutionGraph solutionGraph, IProductService productService)
        {
            return modules.Where(m =>
                !Et200SpHaHelper.IsDummyModule(productService, m)
                && !Et200SpHaHelper.IsModuleRightHalfOfRedundantPair(productService, solutionGraph, m));
        }

        /// <summary>
        /// Returns the first module in the Interfacemodule group plugged in the device's racks, or
        /// null when there is none.
        /// </summary>
        private Module GetInterfaceModule(Device currentDevice, ISolutionGraph solutionGraph)
        {
            var modules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(currentDevice,
                new List<string> { "Interfacemodule" }, solutionGraph, ProductService);

            // The null-conditional also covers a null collection from the helper.
            return modules?.FirstOrDefault();
        }

        /// <summary>
        /// Returns the property value when both the article and the value exist, and otherwise
        /// defaultValue marked Incomplete.
        /// </summary>
        private static CalculationResult GetIntPropertyValueOrDefault(IProductService productService, Article article, string propertyKey, ValueWithUnit defaultValue)
        {
            var defaultResult = new CalculationResult(defaultValue, CalculationStatus.Incomplete);
            if (null == article)
            {
                return defaultResult;
            }

            var value = productService.GetArticlePropertyValue(article.Mlfb, propertyKey);

            if (!value.IsNull)
            {
                return new CalculationResult(value);
            }

            return defaultResult;
        }

        /// <summary>
        /// Builds load groups for every rack except those with RackType Extension. The first slot
        /// of each extracted slot list decides the group's kind. If it carries a
        /// Terminalblock-group article, the group holds only its non-null periphery modules and is
        /// dropped when it has none. Otherwise its BaseUnit-group article becomes the group
        /// accessory and the distinct modules form the group. The Count passed in is what the
        /// max-current table lookup uses.
        /// </summary>
        public IEnumerable<LoadGroupAccessory> GetLoadGroups(Device currentDevice, ISolutionGraph solutionGraph)
        {
            var loadGroups = new List<LoadGroupAccessory>();

            var racks = solutionGraph.GetRacks(currentDevice).Where(ra => ra.RackType != "Extension");
            foreach (var rack in racks)
            {
                var slots = solutionGraph.GetSlots(rack);
                // Each extracted list is non-empty, so index 0 always exists.
                foreach (var baseunitSlots in ExtractLoadGroups(solutionGraph, slots))
                {
                    var slot = baseunitSlots[0];

                    //We cannot assume that all modules are actually plugged
                    //e.g. not in the first power segment, so they do not have a power supply
                    var modulesInALoadGroup = baseunitSlots.Select(slot => slot.PluggedModule(solutionGraph)).ToList();

                    // The explicit cast throws if the Terminalblock article is not an Accessory.
                    // The base unit path below uses as instead and skips the group in that case.
                    var valveterminals = slot.GetArticlesAll(solutionGraph, art => ProductService.IsMemberOfArticleGroup(art.Mlfb, "Terminalblock")).FirstOrDefault();
                    if (null != valveterminals)
                    {
                        var peripheryModules = modulesInALoadGroup
                            .Where(mod => mod != null && Et200SpHaHelper.IsPeriphery(ProductService, mod.Mlfb))
                            .ToList();

                        //To avoid null reference in the next steps
                        if (peripheryModules.Any())
                        {
                            // The group size is the number of periphery modules, not the number of
                            // slots.
                            loadGroups.Add(new LoadGroupAccessory((Accessory)valveterminals, peripheryModules.Count)
                            {
                                Modules = peripheryModules
                            });
                        }

                    }
                    else
                    {
                        var baseUnit = slot.GetArticlesAll(solutionGraph, art => ProductService.IsMemberOfArticleGroup(art.Mlfb, "BaseUnit")).FirstOrDefault() as Accessory;

                        if (null != baseUnit)
                        {
                            // Distinct makes a module seen through several slots count once, both
                            // in the count and in the module list.
                            loadGroups.Add(new LoadGroupAccessory(baseUnit, modulesInALoadGroup.Distinct().Count())
                            {
                                Modules = modulesInALoadGroup.Distinct()
                            });
                        }
                    }
                }
            }

            return loadGroups;
        }

        /// <summary>
        /// Maximum address space pair for the detail table. Modules outside the interface module
        /// group get null bits for both.
        /// </summary>
        private Tuple<ValueWithUnit, ValueWithUnit> GetMaxAddressSpaceInputOutput(string mlfb)
        {
            var isModuleInterfaceModule = ProductService.IsMemberOfArticleGroup(mlfb, "Interfacemodule");
            if (!isModuleInterfaceModule)
            {
                return new Tuple<ValueWithUnit, ValueWithUnit>(ValueWithUnit.CreateNull(Unit.Bit), ValueWithUnit.CreateNull(Unit.Bit));
            }
            var adressSpaceInput =
                ProductService.GetArticlePropertyValue(mlfb, "MaxAdressSpaceInput");
            var adressSpaceOutput =
                ProductService.GetArticlePropertyValue(mlfb, "MaxAdressSpaceOutput");

            return new Tuple<ValueWithUnit, ValueWithUnit>(adressSpaceInput, adressSpaceOutput);
        }

        /// <summary>
        /// Returns every module plugged in every rack of the device, dummies and redundant halves
        /// included; callers filter as they need.
        /// </summary>
        private static IEnumerable<Module> GetPluggedModules(Device currentDevice, ISolutionGraph solutionGraph)
        {
            return currentDevice.GetArticlesUnplugged(solutionGraph)
                .SelectMany(rack => rack.GetPluggedModules(solutionGraph));
        }

        /// <summary>
        /// Reads the per-instance SumCurrent attribute stored on the module as a string, not a
        /// catalogue property, and makes it an ampere value.
        /// </summary>
        private static ValueWithUnit GetSumCurrent(Module module)
        {
            return ValueWithUnit.Create(module["SumCurrent"] as string, Unit.Ampere);
        }

        /// <summary>
        /// Returns the first article at the slot that belongs to the terminal block group, or null.
        /// </summary>
        protected Article GetTerminalBlock(ISolutionGraph solutionGraph, Slot slot)
        {
            return slot.GetArticlesAll(solutionGraph).FirstOrDefault(art => Et200SpHaHelper.IsTerminalblock(ProductService, art.Mlfb));
        }

        protected bool IsInfeedBlock(Article block)
        {
            return ProductService.IsMemberOfArticleGroup(block.Mlfb, "Infeed");
        }

        /// <summary>
        /// A module is input when any of its article groups is an input group. Valve terminals
        /// count as both input and output.
        /// </summary>
        private bool IsInput(Module module)
        {
            var moduleGroups = ProductService.GetArticleGroupNames(module.Mlfb).ToList();
            return moduleGroups.Intersect(ArticleInputGroups).Any() || IsValveTerminal(moduleGroups);
        }

        /// <summary>
        /// Exact, case-sensitive match on the group name.
        /// </summary>
        private static bool IsValveTerminal(IEnumerable<string> moduleGroups)
        {
            return moduleGroups.Any(group => group.Equals("ValveTerminal"));
        }

        private static bool IsNotDigitalOutputRelay(IProductService productService, Module module)
        {
            return !productService.IsMemberOfArticleGroup(module.Mlfb, "DigitalOutputRelay");
        }

        private bool IsOutput(Module module)
        {
            var moduleGroups = ProductService.GetArticleGroupNames(module.Mlfb).ToList();
            return moduleGroups.Intersect(ArticleOutputGroups).Any() || IsValveTerminal(moduleGroups);
        }

        /// <summary>
        /// Sorts the table keys, then takes the smallest key at or above the count; counts above
        /// the largest key use the largest. So 3 gives key 4 and 10 A, 9 gives key 10 and 4 A, and
        /// 25 gives key 20 and 2 A.
        /// </summary>
        private static ValueWithUnit MaxSumCurrentThroughAmountOfTerminalBlocks(int loadGroupModuleCount)
        {
            var possibleWorkingGroupCount = TerminalBlockCountToMaxSumCurrent.Keys.OrderBy(x => x).ToList();
            var key = loadGroupModuleCount > possibleWorkingGroupCount.Last()
                ? possibleWorkingGroupCount.Last()
                : possibleWorkingGroupCount.First(key => loadGroupModuleCount <= key);
            return TerminalBlockCountToMaxSumCurrent[key];
        }

        /// <summary>
        /// Deferred filter that removes dummies and right halves of redundant pairs. It is
        /// evaluated again each time it is enumerated.
        /// </summary>
        private IEnumerable<Module> ReduceToModulesForLimitsCalculation(ISolutionGraph solutionGraph,
            IEnumerable<Module> modules)
        {
            return modules.Where(a => !Et200SpHaHelper.IsDummyModule(ProductService, a))
                .Where(a => !Et200SpHaHelper.IsModuleRightHalfOfRedundantPair(ProductService, solutionGraph, a));
        }

        /// <summary>
        /// Looks for a carrier at the slot's module, then recursively at each predecessor slot. It
        /// returns the first carrier found, or null at the start of the chain, and its recursion
        /// depth grows with the number of slots walked.
        /// </summary>
        private Accessory TryGetCarrierModuleRecursive(ISolutionGraph solutionGraph, Slot slot)
        {
            var module = solutionGraph.GetModule(slot);
            if (null != module)
            {
                var carrierModuleRecursive = Et200SpHaHelper.GetCarrierModule(solutionGraph, ProductService, module);
                if (null != carrierModuleRecursive)
                {
                    return carrierModuleRecursive;
                }
            }

            var predecessorSlot = solutionGraph.GetPredecessorSlot(slot);
            if (null != predecessorSlot)
            {
                return TryGetCarrierModuleRecursive(solutionGraph, predecessorSlot);
            }

            return null;
        }
    }
}
