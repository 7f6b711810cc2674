/*
 * Computes the limit figures and detail tables for a modular I/O device: address space, backplane
 * bus width, dimensions, power loss, module count and load-group currents. A caller passes a value
 * name to CalculateAsResult or CalculateDetails, and a string switch routes it to a private
 * calculator or to one inherited from the motion-control base. The calculators walk the device's
 * racks and plugged modules through the solution graph and look up catalog properties and group
 * memberships by order number through the product service. GetLoadGroups splits modules into
 * groups at base units with infeed, and that grouping feeds the summary table, the detail table
 * and the static "is full" checks used when placing a module. Server module and IO adapter widths
 * and rows are added by order number when an interface module is present.
 */
using Cyravex.Business;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.ArticleProperties.Values;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Shared.Units;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cyravex.Collections;
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.SelectionTool.Business.Calculation.IoSystems.Features;
using ExistingKeyNameCommon = Cyravex.SelectionTool.Business.Calculation.Types.CyravexNames.KeyNameCommon;
using ProductGroup = Cyravex.SelectionTool.Business.Calculation.Types.CyravexNames;
using GroupNameEt200 = Cyravex.SelectionTool.Business.Calculation.Types.CyravexNames.ArticleGroups;
using ArticlePropertyKey = Cyravex.SelectionTool.Business.Calculation.Types.CyravexNames.ProductProperties;

namespace Cyravex.SelectionTool.Business.Calculation.IoSystems
{
    /// <summary>
    /// Extends the motion-control calculation base. Value names such as motion CPU load, motion
    /// resources, failsafe runtime and safety reaction time are routed by the switches below to
    /// inherited calculators, while address space, dimensions, bus width and load groups are
    /// computed in this class.
    /// </summary>
    public class CalculationServiceEt200Sp : CalculationServiceMotionControlBase
    {
        /// <summary>
        /// Groups that make a module count as an input producer. Motor starters appear both here
        /// and in ArticleOutputGroups, so a motor starter takes the input branch in input sums and
        /// the output branch in output sums. Concat is deferred, so every enumeration of this field
        /// re-reads ArticleGroup.SignalInputModules.
        /// </summary>
        private static readonly IEnumerable<string> ArticleInputGroups = ArticleGroup.SignalInputModules.Concat(
            new List<string>
            {
                ProductGroup.ModulesGroupName.MotorStarter,
                ProductGroup.ModulesGroupName.ValveTerminal
            });

        /// <summary>
        /// Groups that make a module count as an output producer. Valve terminals appear only in
        /// ArticleInputGroups, not here. This matters because the address-space loops test one list
        /// before the other and fall back to a raw property for modules found only in the other
        /// list.
        /// </summary>
        private static readonly IEnumerable<string> ArticleOutputGroups = ArticleGroup.SignalOutputModules.Concat(
            new List<string>
            {
                ProductGroup.ModulesGroupName.MotorStarter
            });

        /// <summary>
        /// Groups excluded from the module-count detail table: a module in either group gets no row
        /// there.
        /// </summary>
        private static readonly List<string> NotPeripheryModules = new List<string>()
        {
            GroupNameEt200.PowerSupply,
            GroupNameEt200.Interfacemodule
        };

        /// <summary>
        /// Used by the current-consumption, Ex-module and load-group paths. The same constructor
        /// argument is also passed to the base constructor.
        /// </summary>
        private readonly IProductService _productService;
        /// <summary>
        /// Read only through LoadVoltageEnabled, which decides whether the load-group tables get a
        /// load-voltage column.
        /// </summary>
        private readonly IFeatureService _featureService;

        public CalculationServiceEt200Sp(IProductService productService,
            ICpuLoadCalculatorFactory cpuLoadCalculatorFactory,
            IMotionControlAccessorProvider accessorProvider,
            IFeatureService? featureService = null)
            : base(productService, cpuLoadCalculatorFactory, accessorProvider)
        {
            _productService = productService;
            // A null featureService falls back to the shared FeatureFlags.Service, so the optional
            // parameter matters only when a caller passes a different service.
            _featureService = featureService ?? FeatureFlags.Service;
        }

        /// <summary>
        /// Sums input address space over the modules of the first rack and, when there is more than
        /// one rack, the second rack. Later racks are not read. Technology modules and energy
        /// meters are split out and summed by their own helpers, the remaining modules are
        /// classified by group, and the IO-Link master part is added last. racks.First() throws
        /// when the device has no rack.
        /// </summary>
        private CalculationResult CalculateAddressSpaceInput(Device device, ISolutionGraph solutionGraph)
        {
            List<Rack> racks = device.GetArticlesUnplugged<Rack>(solutionGraph).ToList();
            var modulesInFirstRack = racks.First().GetPluggedModules(solutionGraph).ToList();
            if(racks.Count > 1)
            {
                // Only racks.Skip(1).First() is added, which is the second rack in the order
                // GetArticlesUnplugged returns. With three racks, the third contributes nothing to
                // this sum.
                modulesInFirstRack = modulesInFirstRack.Concat(racks.Skip(1).First().GetPluggedModules(solutionGraph)).ToList();
            }

            // Technology modules and energy meters are removed from the generic loop with Except.
            // Without that, each would be counted twice: once by its dedicated helper and again by
            // the group classification below.
            var technologyModules = modulesInFirstRack.Where(m => ProductService.IsMemberOfArticleGroup(m.Mlfb, ProductGroup.ModulesGroupName.TechnologyModule)).ToList();
            var energyMeter = modulesInFirstRack.Where(m => ProductService.IsMemberOfArticleGroup(m.Mlfb, ProductGroup.ModulesGroupName.EnergyMeter)).ToList();
            var normalModules = modulesInFirstRack.Except(technologyModules).Except(energyMeter);

            // DefaultIfEmpty supplies a null bit value so that Sum gets one element when no energy
            // meter is plugged. The technology-module sum below uses the same pattern.
            var adressSpaceInputSum =
                   energyMeter.Select(module => AddressSpaceHelperEt200Sp.EnergyMeterModuleInput(ProductService, module)).DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Bit))
                    .Sum();

            var technologyModuleAdressSpaceInputSum = technologyModules.Select(module => CalculationHelper.CalculateAddressSpaceTechnologyModuleInput(device.ProductType, module, ProductService)).DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Bit)).Sum();

            // Takes the device and the graph rather than modulesInFirstRack, so this part is not
            // drawn from the two-rack module list built above.
            var ioLinkMasterByteInput = CalculationHelper.CalculateAddressSpaceIoLinkMaster(device, solutionGraph, ProductService, false);

            ValueWithUnit inputModules = ValueWithUnit.CreateNull(Unit.Bit);
            // A module in an input group adds NormalModuleInput. A module found only in an output
            // group still adds its raw AdressSpaceInput property. A module in neither list adds
            // nothing. Example: a motor starter is in both lists, so the first branch handles it.
            foreach (var module in normalModules)
            {
                var groups = ProductService.GetArticleGroupNames(module.Mlfb).ToList();
                if (groups.Intersect(ArticleInputGroups).Any())
                {
                    inputModules += AddressSpaceHelperEt200Sp.NormalModuleInput(ProductService, module);
                }
                else if(groups.Intersect(ArticleOutputGroups).Any())
                {
                    inputModules += ProductService.GetArticlePropertyValue(module.Mlfb, ArticlePropertyKey.AdressSpaceInput);
                }
            }

            // The IO-Link master part is added on top of the per-module sums. It is passed false
            // here, matching the false used on the input side of the detail table, while the
            // output method passes true.
            inputModules = inputModules + technologyModuleAdressSpaceInputSum + adressSpaceInputSum + ioLinkMasterByteInput;
            return new CalculationResult(inputModules);
        }

        /// <summary>
        /// Output counterpart of CalculateAddressSpaceInput, with two differences. Modules come
        /// from GetPluggedModulesInRacksByArticleGroups instead of the first two racks. The group
        /// test order is reversed, so output groups are checked first. Technology modules and
        /// energy meters are again summed by their helpers and kept out of the group loop.
        /// </summary>
        private CalculationResult CalculateAddressSpaceOutput(Device device, ISolutionGraph solutionGraph)
        {
            // Both lists together select every module that can carry input or output data for the
            // loop below.
            var groups = ArticleInputGroups.Concat(ArticleOutputGroups);
            var modules = device.GetPluggedModulesInRacksByArticleGroups(new List<string> { ProductGroup.ModulesGroupName.TechnologyModule }, solutionGraph, ProductService, false).ToList();
            var energyMeter = device.GetPluggedModulesInRacksByArticleGroups(new List<string> { ProductGroup.ModulesGroupName.EnergyMeter }, solutionGraph, ProductService, false).ToList();

            var adressSpaceOutputSum =
                   energyMeter.Select(module => AddressSpaceHelperEt200Sp.EnergyMeterModuleOutput(ProductService, module)).DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Bit))
                    .Sum();

            var technologyModuleadressSpaceOutputSum = (modules.Select(module => CalculationHelper.CalculateAddressSpaceTechnologyModuleOutput(device.ProductType, module, ProductService)).DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Bit))).Sum();
            var ioLinkMasterByteOutput = CalculationHelper.CalculateAddressSpaceIoLinkMaster(device, solutionGraph, ProductService, true);

            var modulesInAllRacksByGroups =
                device.GetPluggedModulesInRacksByArticleGroups(groups, solutionGraph, ProductService, false).Except(modules).Except(energyMeter);
            ValueWithUnit outputModules = ValueWithUnit.CreateNull(Unit.Bit);
            // Output modules add NormalModuleOutput. Modules found only in the input list, such as
            // valve terminals, add their raw AdressSpaceOutput property instead.
            foreach (var module in modulesInAllRacksByGroups)
            {
                var groupNames = ProductService.GetArticleGroupNames(module.Mlfb).ToList();
                if (groupNames.Intersect(ArticleOutputGroups).Any())
                {
                    outputModules += AddressSpaceHelperEt200Sp.NormalModuleOutput(ProductService, module);
                }
                else if (groupNames.Intersect(ArticleInputGroups).Any())
                {
                    outputModules += ProductService.GetArticlePropertyValue(module.Mlfb, ArticlePropertyKey.AdressSpaceOutput);
                }
            }

            outputModules = outputModules + technologyModuleadressSpaceOutputSum + adressSpaceOutputSum + ioLinkMasterByteOutput;
            return new CalculationResult(outputModules);
        }

        /// <summary>
        /// Calculates the value for the property <paramref name="valueName" /> as <see cref="CalculationResult" />.
        /// </summary>
        /// <param name="valueName">Name of the value to calculate.</param>
        /// <param name="device">The device.</param>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <returns>Returns a <see cref="CalculationResult" />.</returns>
        /// <exception cref="Cyravex.SelectionTool.Business.Calculation.CalculationServiceException">Calculation Et200Sp for {valueName} not possible!</exception>
        public override CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph)
        {
            // Maps value names to calculators, and some names share a result. Module width and
            // sketch width both use CalculateDeviceDimensionModuleWidth, while
            // DeviceDimension.Width uses the whole-device helper. Names not listed throw
            // CalculationServiceException, whereas CalculateDetails returns an empty table for
            // unknown names.
            switch (valueName)
            {
                case "Limits.ModuleCount.Current":
                    return CalculateModuleCount(device, solutionGraph);
                case "Limits.ModuleCount.Max":
                    return CalculateMaxModuleCount(device, solutionGraph);
                case "Limits.ReferenceDataAdressSpace.Current":
                    // The reference data address space is a constant:
                    // CalculateReferenceDataAddressSpace ignores device and graph.
                    return CalculateReferenceDataAddressSpace();
                case "Limits.ReferenceDataAdressSpace.Max":
                    return CalculateMaxReferenceDataAdressSpace(device, solutionGraph);
                case "Limits.BackplaneBusWidth.Current":
                    return CalculateBackplaneBusWidth(device, solutionGraph);
                case "Limits.BackplaneBusWidth.Max":
                    return CalculateMaxBackplaneBusWidth(device, solutionGraph);
                case "Limits.DeviceDimension.Width":
                    return CalculateDeviceDimensionWidth(device, solutionGraph);
                case "Limits.DeviceDimensionModules.Width":
                case "Limits.Sketch.Width":
                    return CalculateDeviceDimensionModuleWidth(device, solutionGraph);
                case "Limits.DeviceDimension.Height":
                case "Limits.Sketch.Height":
                    return CalculateDeviceDimensionHeight(device, solutionGraph);
                case "Limits.DeviceDimension.Depth":
                    return CalculateDeviceDimensionDepth(device, solutionGraph);
                case "Limits.DataUpdateTime.Current":
                    // Also a constant, independent of device and graph.
                    return CalculateDataUpdateTime();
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
                case "Limits.MotionCpuLoad":
                    return CalculateMotionCpuLoadSum(device, solutionGraph);
                case "Limits.MotionProcessingTime.Typic":
                    return CalculateMotionProcessingTime(device, solutionGraph);
                case "Limits.CurrentConsumption":
                   return CalculateCurrentConsumptionSummary(device, solutionGraph);
                case "Limits.SafetyReactionTime.Max":
                    return CalculateSafetyReactionTime(device, solutionGraph);
                case "Limits.MotionResources":
                    return CalculateMotionResourcesSum(device, solutionGraph);
                case "CycleTimes.SelectionCriteria.Title":
                    return CalculateCycleTimesSelectionCriteria();
                case "Limits.MotionExtendedResources":
                    return CalculateMotionExtendedResourcesSum(device, solutionGraph);
                case "Limits.FailsafeRuntime":
                    return CalculatedFailsafeRuntime(device, solutionGraph);
                case "Limits.FailsafeExtendedRuntime":
                    return CalculatedFailsafeExtendedRuntime(device, solutionGraph);
                default:
                    throw new CalculationServiceException($"Calculation ET 200Sp for {valueName} not possible!");
            }
        }

        /// <summary>
        /// Sums per-module widths in meters over every module plugged in the device's racks.
        /// BackplaneBusWidthOf decides each module's share.
        /// </summary>
        private CalculationResult CalculateBackplaneBusWidth(Device currentDevice, ISolutionGraph solutionGraph)
        {
            return CalculationHelper.CalculateTotalSumFromPropertiesInDouble(
                currentDevice.GetArticlesPluggedInRacks<Module>(solutionGraph)
                    .Select(m => BackplaneBusWidthOf(solutionGraph, currentDevice, m)),
                Unit.Meter);
        }

        /// <summary>
        /// The interface module's own width is not used: its entry is replaced by the server module
        /// and IO adapter widths from GetServerModuleAndIoAdapterWidth. Modules in
        /// DetailedCalculationHelper.NotBackplaneModules count 0 m. Every other module contributes
        /// its catalog Width as returned.
        /// </summary>
        private ValueWithUnit BackplaneBusWidthOf(ISolutionGraph graph, Device device, Module module)
        {
            if (ProductService.IsMemberOfArticleGroup(module.Mlfb, GroupNameEt200.Interfacemodule))
            {
                return GetServerModuleAndIoAdapterWidth(device, graph);
            }

            if (ProductService.GetArticleGroupNames(module.Mlfb).Intersect(DetailedCalculationHelper.NotBackplaneModules).Any())
            {
                return 0d.As(Unit.Meter);
            }

            return ProductService.GetArticlePropertyValue(module.Mlfb, ArticlePropertyKey.Width);
        }

        /// <summary>
        /// Calculates the current consumption of an article
        /// </summary>
        /// <param name="article">Article whose current consumption should be calculated.</param>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <returns>current consumption of the article as 'normal' (and not as 'max') <see cref="CurrentConsumptionInfo"/></returns>
        public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
        {
            // Computes the in-rack consumption first and then converts its maximum figures to
            // normal ones with CalculateNormalFromMax. The inner result feeds the outer call, so
            // the helpers must run in this order.
            return CalculationHelperDc24V.CalculateNormalFromMax(
                       CalculationHelperDc24V.CalculateCurrentConsumptionInRack(ProductService, solutionGraph, article));
        }

        /// <summary>
        /// Calculates the current consumation in as one value.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <returns>A CalculationResult.</returns>
        private CalculationResult CalculateCurrentConsumptionSummary(Device device, ISolutionGraph solutionGraph)
        {
            // Uses the same Ex-filtered module set as CalculateCurrentConsumptionDetailed, so the
            // summary and the detail table count the same modules.
            var modules = GetModulesWithoutExModules(device, solutionGraph);
            return CalculationHelperDc24V.CalculateCurrentConsumptionSummary(_productService, modules, true);
        }
        
        /// <summary>
        /// Calculates the detailed current consumption.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <returns>A DataTable.</returns>
        private DataTable CalculateCurrentConsumptionDetailed(Device device, ISolutionGraph solutionGraph)
        {
            var modules = GetModulesWithoutExModules(device, solutionGraph);
            return CalculationHelperDc24V.CalculateDetailedCurrentConsumption(_productService, modules, true);
        }
        /// <summary>
        /// Collects every module plugged in the device's racks and lets ExModulesHelper drop the Ex
        /// modules. Both current-consumption paths share this method.
        /// </summary>
        private IEnumerable<Module> GetModulesWithoutExModules(Device device, ISolutionGraph solutionGraph)
        {
            var modules = device.GetArticlesPluggedInRacks<Module>(solutionGraph).ToList();
            var helper = new ExModulesHelper(solutionGraph, _productService);
            return helper.RemoveExModules(modules);
            
        }
        /// <summary>
        /// Returns a fixed 1 ms regardless of the device.
        /// </summary>
        private static CalculationResult CalculateDataUpdateTime()
        {
            return new CalculationResult(ValueWithUnit.Create(1d, Unit.MilliSecond));
        }

        /// <summary>
        /// Builds one row per module that belongs to any listed group, rack by rack in
        /// GetOrderedRacks order. Each row holds current and maximum input and output address
        /// space. Per-module flags make a module with no relevant calculation show an empty string
        /// cell instead of zero. Max cells carry values only for interface modules, plus the
        /// extension for multi-rack CPUs.
        /// </summary>
        private DataTable CalculateDetailedAddressSpace(Device device, ISolutionGraph solutionGraph)
        {
            var racks = DetailedCalculationHelper.GetOrderedRacks(device, solutionGraph);
            var columnNames = new[]
                {
                    "Limits.OrderNumber",
                    "MDC.CO.Slot",
                    "Limits.AdressSpaceIn.Current",
                    "Limits.AdressSpaceIn.Max",
                    "Limits.AdressSpaceOut.Current",
                    "Limits.AdressSpaceOut.Max"
                };

            // The column order must match the six values added per row below, because Rows.Add
            // fills columns by position.
            var table = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columnNames.Length, columnNames);

            // Slot names get the rack name appended only when there are several racks. Example:
            // slot "3" in rack "R1" becomes "3(R1)".
            var showSlotDetails = racks.Count > 1;
            foreach (var rack in racks)
            {
                var modules = rack.GetPluggedModules(solutionGraph).ToList();
                // The filter list is rebuilt for each rack. It admits interface modules,
                // technology modules, motor starters, IO-Link masters, valve terminals and all
                // signal modules. Modules outside these groups get no row.
                var groups = new List<string>().Concat(
                    new List<string>()
                    {
                        GroupNameEt200.Interfacemodule,
                        ProductGroup.ModulesGroupName.TechnologyModule,
                        ProductGroup.ModulesGroupName.MotorStarter,
                        ProductGroup.ModulesGroupName.IoLinkMaster,
                        ProductGroup.ModulesGroupName.ValveTerminal
                    }
                    .Concat(ArticleGroup.SignalModules)).ToList();

                foreach (var module in modules)
                {
                    var moduleGroups = ProductService.GetArticleGroupNames(module.Mlfb).ToList();
                    if (groups.Intersect(moduleGroups).Any())
                    {                        
                        // The completeness flags start true and turn false only when a module's
                        // address-space properties are missing. The has*Calculation flags decide
                        // whether a cell shows a value or an empty string.
                        var inputDataComplete = true;
                        var outputDataComplete = true;
                        var hasInputCalculation = false;
                        var hasOutputCalculation = false;
                        var addressSpaceInput = ValueWithUnit.CreateNull(Unit.Bit);
                        var addressSpaceOutput = ValueWithUnit.CreateNull(Unit.Bit);

                        // A module can match several of the blocks below, and their parts add up.
                        // For example, a technology module that is also in a signal group gets
                        // both parts. Only the energy-meter block at the end replaces the earlier
                        // sums instead of adding to them.
                        if (ProductService.IsMemberOfArticleGroup(module.Mlfb, ProductGroup.ModulesGroupName.TechnologyModule))
                        {
                            addressSpaceInput += CalculationHelper.CalculateAddressSpaceTechnologyModuleInput(device.ProductType, module, ProductService);
                            addressSpaceOutput += CalculationHelper.CalculateAddressSpaceTechnologyModuleOutput(device.ProductType, module, ProductService);
                            hasInputCalculation = true;
                            hasOutputCalculation = true;
                        }

                        if (ProductService.IsMemberOfArticleGroup(module.Mlfb, ProductGroup.ModulesGroupName.IoLinkMaster))
                        {
                            // For an IO-Link master, the master's own bytes are added (false for
                            // input, true for output), together with the address space of every
                            // RFID reader linked to it.
                            addressSpaceInput += CalculationHelper.GetAddressSpaceByteIoLinkMaster(module, false);
                            addressSpaceOutput += CalculationHelper.GetAddressSpaceByteIoLinkMaster(module, true);

                            addressSpaceInput += CalculationHelper.CalculateAddressSpaceForAllLinkedRfidReader(module, solutionGraph, ProductService, false);
                            addressSpaceOutput += CalculationHelper.CalculateAddressSpaceForAllLinkedRfidReader(module, solutionGraph, ProductService, true);

                            hasInputCalculation = true;
                            hasOutputCalculation = true;
                        }

                        // Input modules: the data counts as incomplete only when both AdressSpace
                        // and AdressSpaceInput are missing. If the module is not also an output
                        // module, its raw AdressSpaceOutput property fills the output cell. A
                        // motor starter is in both lists, so it gets its output from the next
                        // block instead.
                        if (moduleGroups.Intersect(ArticleInputGroups).Any())
                        {
                            if (ProductService.GetArticlePropertyValue(module.Mlfb, ArticlePropertyKey.AdressSpace) == null &&
                                null == ProductService.GetArticlePropertyValue(module.Mlfb, ArticlePropertyKey.AdressSpaceInput))
                                inputDataComplete = false;

                            addressSpaceInput += AddressSpaceHelperEt200Sp.NormalModuleInput(ProductService, module);
                            hasInputCalculation = true;

                            if (!moduleGroups.Intersect(ArticleOutputGroups).Any())
                            {
                                addressSpaceOutput += ProductService.GetArticlePropertyValue(module.Mlfb, ArticlePropertyKey.AdressSpaceOutput);
                                hasOutputCalculation = true;
                            }
                        }

                        // Mirror of the input block. Output modules add NormalModuleOutput, and
                        // output-only modules take their raw AdressSpaceInput property for the
                        // input cell.
                        if (moduleGroups.Intersect(ArticleOutputGroups).Any())
                        {
                            if (ProductService.GetArticlePropertyValue(module.Mlfb, ArticlePropertyKey.AdressSpace) == null &&
                                ProductService.GetArticlePropertyValue(module.Mlfb, ArticlePropertyKey.AdressSpaceOutput) == null)
                                outputDataComplete = false;

                            addressSpaceOutput += AddressSpaceHelperEt200Sp.NormalModuleOutput(ProductService, module);
                            hasOutputCalculation = true;

                            if (!moduleGroups.Intersect(ArticleInputGroups).Any())
                            {
                                addressSpaceInput += ProductService.GetArticlePropertyValue(module.Mlfb, ArticlePropertyKey.AdressSpaceInput);
                                hasInputCalculation = true;
                            }
                        }

                        // Energy meters overwrite whatever the earlier blocks summed, so their
                        // cells show only the energy-meter helper values.
                        if (ProductService.IsMemberOfArticleGroup(module.Mlfb, ProductGroup.ModulesGroupName.EnergyMeter))
                        {
                            addressSpaceInput = AddressSpaceHelperEt200Sp.EnergyMeterModuleInput(ProductService, module);
                            addressSpaceOutput = AddressSpaceHelperEt200Sp.EnergyMeterModuleOutput(ProductService, module);
                            hasInputCalculation = true;
                            hasOutputCalculation = true;
                        }

                        var slotName = module.GetSlotIncoming(solutionGraph).Name;
                        if (showSlotDetails)
                        {
                            slotName += rack.Name != null ? "(" + rack.Name + ")" : string.Empty;
                        }

                        // Item1 is the maximum input and Item2 the maximum output. Both are null
                        // bit values for any module that is not an interface module.
                        var maxAdressSpace = GetMaxAddressSpaceInputOutput(module.Mlfb);

                        var extensionPerRack = ValueWithUnit.CreateNull(Unit.Bit);
                        // For a CPU that is not an open controller, and only when there is more
                        // than one rack, the catalog MaxAddressSpaceExtension is added to both max
                        // cells. The rack count here comes from GetOrderedRacks, whereas
                        // CalculateMaxAddressSpaceInput counts the racks from
                        // GetArticlesUnplugged.
                        if (racks.Count > 1 && ProductService.IsMemberOfArticleGroup(module.Mlfb, ProductGroup.ModulesGroupName.Cpu) &&
                            !ProductService.IsMemberOfArticleGroup(module.Mlfb, ProductGroup.ModulesGroupName.OpenController))
                        {
                            extensionPerRack += ProductService.GetArticlePropertyValue(module.Mlfb, ArticlePropertyKey.MaxAddressSpaceExtension);
                        }

                        var mlfbCalculationResult = new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String));
                        var slotCalculationResult = new CalculationResult(ValueWithUnit.Create(slotName, Unit.String));
                        // A row without an input calculation gets a null string value instead of a
                        // bit value, so the cell appears empty rather than showing 0.
                        var inputCalculationResult = hasInputCalculation ? new CalculationResult(addressSpaceInput, inputDataComplete ?
                            CalculationStatus.Complete : CalculationStatus.Incomplete) : new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                        var maxAddressInputCalculationResult = new CalculationResult(maxAdressSpace.Item1 + extensionPerRack);
                        var outputCalculationResult = hasOutputCalculation ? new CalculationResult(addressSpaceOutput, outputDataComplete ?
                            CalculationStatus.Complete : CalculationStatus.Incomplete) : new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                        var maxAddressOutputCalculationResult = new CalculationResult(maxAdressSpace.Item2 + extensionPerRack);
                        table.Rows.Add(mlfbCalculationResult, slotCalculationResult, inputCalculationResult,
                            maxAddressInputCalculationResult, outputCalculationResult, maxAddressOutputCalculationResult);
                    }
                }
            }
            return table;
        }

        /// <summary>
        /// True only when the feature service reports the enabled mode for
        /// LoadVoltageInLimitsForSpFeature. Any other mode hides the load-voltage column in both
        /// load-group tables.
        /// </summary>
        private bool LoadVoltageEnabled()
        {
            return _featureService.GetMode(LoadVoltageInLimitsForSpFeature.Instance) == LoadVoltageInLimitsForSpFeature.EnabledMode; 
        }

        /// <summary>
        /// Detail table for load groups: one row per module of every group from GetLoadGroups. Each
        /// row shows the group number, the module's own current and, when the feature is on, the
        /// load voltage, which appears on the group's first module only. The Max column is always
        /// an empty string; group maximums appear only in CalculateLoadGroupCurrent.
        /// </summary>
        private DataTable CalculateDetailedGroupCurrent(Device device, ISolutionGraph solutionGraph)
        {
            var columnNames = new List<string>
            {
                "Limits.OrderNumber",
                "MDC.CO.Slot",
                "Limits.LoadGroupTable.Count",
                "Limits.LoadGroupTable.Current",
                "Limits.LoadGroupTable.Max",
            };

            // The column list and each row must gain the load-voltage entry together. A row with
            // more values than columns would make Rows.Add throw.
            var loadVoltageEnabled = LoadVoltageEnabled();
            if (loadVoltageEnabled)
            {
                columnNames.Add("Limits.LoadGroupTable.LoadVoltage");
            }

            var groupCurrentTable = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columnNames.Count, columnNames.ToArray());
            var loadGroups = GetLoadGroups(device, solutionGraph, ProductService).ToList();

            // With no load group, only the empty table with headers is returned. The summary path
            // returns an advice table in the same case.
            if (loadGroups.Count <= 0)
            {
                return groupCurrentTable;
            }

            foreach (var loadGroup in loadGroups)
            {
                var modulesList = loadGroup.Modules.ToList();
                foreach (var module in modulesList)
                {
                    var slotName = module.GetSlotIncoming(solutionGraph).Name;
                    var sumCurrent = ValueWithUnit.CreateNull(Unit.Ampere);
                    var sumCurrentComplete = true;
                    // Non-relay modules add the terminal's SumCurrent attribute, parsed from a
                    // string, and the catalog CurrentConsumtion. The value is incomplete only when
                    // both are null. Relay modules use RelayCurrentConsumption alone. Example: a
                    // SumCurrent of "2" plus a consumption of 0.05 A gives 2.05 A.
                    if (!ProductService.IsMemberOfArticleGroup(module.Mlfb, "DigitalOutputRelay"))
                    {
                        var sumCurrentByTerminalModule = ValueWithUnit.Create(module["SumCurrent"] as string, Unit.Ampere);
                        var articleSumCurrent = ProductService.GetArticlePropertyValue(module.Mlfb, ArticlePropertyKey.CurrentConsumtion);
                        if (sumCurrentByTerminalModule.IsNull && articleSumCurrent.IsNull)
                        {
                            sumCurrentComplete = false;
                        }

                        sumCurrent += sumCurrentByTerminalModule;
                        sumCurrent += articleSumCurrent;
                    }
                    else
                    {
                        var relayCurrent = ProductService.GetArticlePropertyValue(module.Mlfb, ArticlePropertyKey.RelayCurrentConsumption);
                        if (relayCurrent.IsNull)
                        {
                            sumCurrentComplete = false;
                        }

                        sumCurrent += relayCurrent;
                    }

                    var articleGroupsList = ProductService.GetArticleGroupNames(module.Mlfb).ToList();
                    // IsOpeningLoadGroupModule lets only the group's first module carry the load
                    // voltage. Every other row gets a null string.
                    var loadVoltage = IsOpeningLoadGroupModule(modulesList, module) ? CalculateLoadVoltage(ProductService, module.Mlfb) : ValueWithUnit.CreateNull(Unit.String);

                    var mlfb = new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String));
                    var slot = new CalculationResult(ValueWithUnit.Create(slotName, Unit.String));
                    var count = new CalculationResult(ValueWithUnit.Create((double)loadGroup.Count, Unit.Number));
                    // CalculateModuleCurrent blanks modules in the 230 V group unless they are
                    // relay outputs, and also blanks incomplete values. For those modules the sum
                    // computed above is not shown.
                    var current = CalculateModuleCurrent(sumCurrentComplete, sumCurrent.AsUnit(Unit.Ampere), articleGroupsList);
                    var max = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                    var loadVoltageResult = new CalculationResult(loadVoltage);

                    var result = new List<object> { mlfb, slot, count, current, max };
                    if (loadVoltageEnabled)
                    {
                        result.Add(loadVoltageResult);
                    }
                    groupCurrentTable.Rows.Add(result.ToArray());
                }
            }

            return groupCurrentTable;
        }

        /// <summary>
        /// Index 0 in the group's list marks the opening module. IndexOf uses the list's equality
        /// for Module, so the first matching entry decides.
        /// </summary>
        private bool IsOpeningLoadGroupModule(IList<Module> modulesList, Module module)
        {
            return modulesList.IndexOf(module) == 0;
        }

        /// <summary>
        /// 500 V variant of the detail table: one row per module of each group from
        /// GetLoadGroups500V, using the module's SumCurrent500V attribute. Rows are always marked
        /// Complete, have an empty Max cell and no load-voltage column.
        /// </summary>
        private DataTable CalculateDetailedGroupCurrent500V(Device device, ISolutionGraph solutionGraph)
        {
            var columnNames = new[]
                {
                    "Limits.OrderNumber",
                    "MDC.CO.Slot",
                    "Limits.LoadGroupTable.Count",
                    "Limits.LoadGroupTable.Current",
                    "Limits.LoadGroupTable.Max"
                };
            var groupCurrentTable = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columnNames.Length, columnNames);
            var loadGroups = CalculationHelper.GetLoadGroups500V(device, solutionGraph, ProductService);
            foreach (var loadGroup in loadGroups)
            {
                foreach (var module in loadGroup.Modules) 
                {
                    var slotName = module.GetSlotIncoming(solutionGraph).Name;
                    // The attribute is read with "as string", so a missing or non-string attribute
                    // reaches ValueWithUnit.Create as null. The row below is still marked
                    // Complete.
                    var sumCurrent = ValueWithUnit.Create(module["SumCurrent500V"] as string, Unit.Ampere);

                    var mlfb = new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String));
                    var slot = new CalculationResult(ValueWithUnit.Create(slotName, Unit.String));
                    var count = new CalculationResult(ValueWithUnit.Create((double)loadGroup.Count, Unit.Number));
                    var current = new CalculationResult(sumCurrent.AsUnit(Unit.Ampere), CalculationStatus.Complete);
                    var max = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));

                    groupCurrentTable.Rows.Add(mlfb, slot, count, current, max);
                }
            }

            return groupCurrentTable;
        }

        /// <summary>
        /// Starts from the generic per-module dimension table. When an interface module exists, it
        /// adds rows for the server module and the IO adapter, which are resolved by order number
        /// rather than taken from the rack modules.
        /// </summary>
        private DataTable CalculateDetailedModuleDimensions(Device device, ISolutionGraph graph)
        {
            // Use of special table with 'ExtendedCalculationResult' instead of 'CalculationResult' is essential here, since
            // there won't be an 'interface module' in a normal ET200 SP and we need it's mlfb in order to determine the server module type.
            var table = DetailedCalculationHelper.CalculateDetailedModuleDimensions(device, graph, ProductService);
            var interfaceModule = GetInterfaceModule(device, graph);
            if (null == interfaceModule)
            {
                return table;
            }

            // Whether a base carrier is present changes both the server module order number (see
            // GetServerModuleMlfb) and whether an IO adapter row is added.
            var moduleWithBaseCarrier = GetFirstModuleWithBaseCarrier(graph, device);
            var serverModuleMlfb = GetServerModuleMlfb(graph, device, moduleWithBaseCarrier != null);
            var serverModuleRow = CreateSingleModuleRowForDimensions(table, interfaceModule, serverModuleMlfb);

            // The server module row is appended after all existing module rows.
            table.Rows.Add(serverModuleRow);

            // If there is no base carrier, there is also no 'IO Adapter' plugged (it's automatically built into the CPU 1510SP F-3 PN).
            if (moduleWithBaseCarrier != null)
            {
                var ioAdapterMlfb = GetIoAdapterMlfb();

                // Add row for IO adapter at correct position (right behind the module with the base carrier)

                var ioAdapterRow = CreateSingleModuleRowForDimensions(table, moduleWithBaseCarrier, ioAdapterMlfb);
                // FindInsertPositionForIoAdapter returns the index of the first row whose
                // ExtendedCalculationResult refers to this module. If no row matches, it returns
                // Rows.Count, and the IO adapter row lands after the server module row.
                var insertPosition = FindInsertPositionForIoAdapter(table, moduleWithBaseCarrier);
                table.Rows.InsertAt(ioAdapterRow, insertPosition);
            }

            return table;
        }

        public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
        {
            // Unknown detail names fall through to an empty DataTable rather than an exception.
            // Several names go straight to DetailedCalculationHelper; the power-loss detail is
            // called with false.
            switch (valueName)
            {
                case "Limits.ModuleCount":
                    return CalculateDetailsModuleCount(device, solutionGraph);
                case "Limits.DeviceDimension":
                    return CalculateDetailedModuleDimensions(device, solutionGraph);
                case "Limits.InputOutputSignals":
                    return CalculateDetailedDigitalAnalogInputOutput(device, solutionGraph, ProductService);
                case "Limits.PowerLoss":
                    return DetailedCalculationHelper.CalculateDetailedModulePowerLoss(device, solutionGraph, ProductService, false);
                case "Limits.AdressSpace":
                    return CalculateDetailedAddressSpace(device, solutionGraph);
                case "Limist.PowerSegments":
                    return DetailedCalculationHelper.CalculateDetailedPowerSegments(device, solutionGraph, ProductService);
                case "Limits.Weight":
                    return DetailedCalculationHelper.CalculateDetailedModuleWeight(device, solutionGraph, ProductService);
                case "Limits.BackplaneBusWidth":
                    return CalculateDetailedBackplaneBusWidth(device, solutionGraph);
                case "Limits.LoadGroupCurrent":
                    return CalculateDetailedGroupCurrent(device, solutionGraph);
                case "Limits.LoadGroupCurrent500V":
                    return CalculateDetailedGroupCurrent500V(device, solutionGraph);
                case "Limits.CurrentConsumption":
                    return CalculateCurrentConsumptionDetailed(device, solutionGraph);
                case "CycleTimes.SelectionCriteria.Title":
                    return CalculateDetailedCycleTimesSelectionCriteria();
                case "Limits.MotionCpuLoad":
                    return CalculateDetailedLoadPercentages(device, solutionGraph);
                case "Limits.SafetyReactionTime.Max":
                    return CalculateDetailedSafetyReactionTime(device, solutionGraph);
                case "Limits.MotionResources":
                    return CalculateDetailedMotionResources(device, solutionGraph);
                case "Limits.MotionExtendedResources":
                    return CalculateDetailedMotionExtendedResources(device, solutionGraph);
                case "Limits.FailsafeRuntime":
                    return CalculatedDetailedFailsafeRuntime(device, solutionGraph);
                case "Limits.FailsafeExtendedRuntime":
                    return CalculatedDetailedFailsafeExtendedRuntime(device, solutionGraph);
                default:
                    return new DataTable();
            }
        }

        /// <summary>
        /// Takes the generic bus-width table and, when an interface module is plugged, appends a
        /// server module row and may insert an IO adapter row. Positions are derived from the
        /// module order in allModulesInRacks.
        /// </summary>
        private DataTable CalculateDetailedBackplaneBusWidth(Device device, ISolutionGraph graph)
        {
            var table = DetailedCalculationHelper.CalculateDetailedBackplaneBusWidth(device, graph, ProductService);
            var allModulesInRacks = device.GetArticlesAllPluggedInRacks<Module>(graph).ToList();
            // FirstOrDefault picks the first interface module in rack order. With none, the
            // generic table is returned unchanged.
            var interfaceModule = allModulesInRacks.FirstOrDefault(IsInterfaceModule);
            if (interfaceModule != null)
            {
                var moduleWithBaseCarrier = GetFirstModuleWithBaseCarrier(graph, device);
                var hasBaseCarrier = moduleWithBaseCarrier != null;

                var serverModuleMlfb = GetServerModuleMlfb(graph, device, hasBaseCarrier);
                var serverModuleRow = CreateSingleRowForBackplaneBusWidth(table, serverModuleMlfb);

                // The server module row is added below the interface module row. (Ensures correct position also in the case of TM Array and Powermerge.)
                table.Rows.Add(serverModuleRow);

                // If there is no base carrier, there is also no 'IO Adapter' plugged (it's automatically built into the CPU 1510SP F-3 PN).
                if (hasBaseCarrier)
                {
                    // The row for the IO adapter should be displayed behind the module it is plugged into.

                    // In case of powermerge addition, there can be additional slots behind the interfacemodule.
                    var indexInterfaceModule = allModulesInRacks.TakeWhile(m => m != interfaceModule).Count();

                    // Counts the modules after the interface module up to the base-carrier module.
                    // Example: for the order [IM, A, B(carrier), C], indexInterfaceModule is 0,
                    // Skip(1) yields [A, B, C], and TakeWhile stops at B, giving 1. If the carrier
                    // module is not after the interface module, TakeWhile counts all remaining
                    // modules.
                    var indexModuleWithBaseCarrier = allModulesInRacks.Skip(indexInterfaceModule + 1).TakeWhile(m => m != moduleWithBaseCarrier).Count();
                    
                    var ioAdapterMlfb = GetIoAdapterMlfb();
                    var ioAdapterRow = CreateSingleRowForBackplaneBusWidth(table, ioAdapterMlfb);
                    // Math.Min clamps the index to the last existing row, which is the server
                    // module row just added. Example: index 5 in a 4-row table becomes 3, which
                    // places the IO adapter at the server row's former position.
                    table.Rows.InsertAt(ioAdapterRow, Math.Min(indexModuleWithBaseCarrier, table.Rows.Count - 1));
                }
            }

            return table;
        }

        /// <summary>
        /// Builds a three-value row: the order number, an empty slot and the catalog width, marked
        /// Incomplete when the width is missing. The table from CalculateDetailedBackplaneBusWidth
        /// must have at least three columns.
        /// </summary>
        private DataRow CreateSingleRowForBackplaneBusWidth(DataTable table, string mlfb)
        {
            var newRow = table.NewRow();
            var width = ProductService.GetArticlePropertyValue(mlfb, ArticlePropertyKey.Width);

            newRow[0] = new CalculationResult(ValueWithUnit.Create(mlfb, Unit.String));
            newRow[1] = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
            newRow[2] = new CalculationResult(width, width.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);

            return newRow;
        }

        /// <summary>
        /// One row per periphery module per rack in GetOrderedRacks order, each counting 1. Power
        /// supplies and interface modules are skipped via NotPeripheryModules. The Max cell is
        /// always an empty string.
        /// </summary>
        private DataTable CalculateDetailsModuleCount(Device device, ISolutionGraph solutionGraph)
        {
            var racks = DetailedCalculationHelper.GetOrderedRacks(device, solutionGraph);

            var columnNames = new[]
                {
                    "Limits.OrderNumber",
                    "MDC.CO.Slot",
                    "Limits.ModuleCount.Current",
                    "Limits.ModuleCount.Max",
                };

            var table = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columnNames.Length, columnNames);
            var showSlotDetails = racks.Count > 1;
            foreach(var rack in racks)
            {
                var modules = rack.GetPluggedModules(solutionGraph);
                foreach (var module in modules)
                {
                    if (!ProductService.GetArticleGroupNames(module.Mlfb).Intersect(NotPeripheryModules).Any())
                    {
                        var slotName = module.GetSlotIncoming(solutionGraph).Name;

                        if (showSlotDetails)
                        {
                            slotName += rack.Name != null ? "(" + rack.Name + ")" : string.Empty;
                        }

                        var mlfb = new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String));
                        var slot = new CalculationResult(ValueWithUnit.Create(slotName, Unit.String));
                        var current = new CalculationResult(ValueWithUnit.Create(1d, Unit.Number));
                        var max = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                        table.Rows.Add(mlfb, slot, current, max);
                    }
                }
            }

            return table;
        }

        /// <summary>
        /// Only the first non-extension rack is considered, through GetPluggedModules. No modules
        /// gives a null meter value. Otherwise depths that are null references are dropped before
        /// CalculateDimensionInDouble.
        /// </summary>
        private CalculationResult CalculateDeviceDimensionDepth(Device currentDevice, ISolutionGraph solutionGraph)
        {
            var modules = GetPluggedModules(currentDevice, solutionGraph).ToList();
            if (!modules.Any())
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));
            var depths = modules.Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, ArticlePropertyKey.Depth)).Where(depth => depth != null).ToList();
            return CalculationHelper.CalculateDimensionInDouble(depths);
        }

        private CalculationResult CalculateDeviceDimensionHeight(Device currentDevice, ISolutionGraph solutionGraph)
        {
            // Height is the maximum of the per-module heights, starting from 0 m. It becomes
            // Incomplete if any module's reference-label height was missing. Example: module
            // heights of 0.117, 0.138 and 0.117 m give 0.138 m. With no modules the result is 0 m,
            // marked Complete.
            var modules = GetPluggedModules(currentDevice, solutionGraph);
            var height = ValueWithUnit.Create("0", Unit.Meter);
            var calculationStatus = CalculationStatus.Complete;

            foreach (var module in modules)
            {
                var heightWithCalculationStatus = CalculateModuleHeight(solutionGraph, module);
                if (heightWithCalculationStatus.Item1 > height)
                {
                    height = heightWithCalculationStatus.Item1;
                }
                if (heightWithCalculationStatus.Item2 == CalculationStatus.Incomplete)
                {
                    calculationStatus = CalculationStatus.Incomplete;
                }
            }

            return new CalculationResult(height, calculationStatus);
        }

        /// <summary>
        /// Reads the height-with-reference-label property. A null value is returned as it is but
        /// marked Incomplete. A null article throws ArgumentNullException.
        /// </summary>
        private CalculationResult CalculateDeviceDimensionHeightWithReferenceLabel(Article currentArticle)
        {
            if (currentArticle == null) throw new ArgumentNullException(nameof(currentArticle));

            var refHeight = ProductService.GetArticlePropertyValue(currentArticle.Mlfb, ArticlePropertyKey.HeighWithReferenceLabel);
            if (refHeight.IsNull)
            {
                return new CalculationResult(refHeight, CalculationStatus.Incomplete);
            }

            return new CalculationResult(refHeight);
        }

        /// <summary>
        /// Calculates the total width of the module bus.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="solutionGraph">The solution graph of the project.</param>
        /// <returns>The total width of the module bus represented by a <see cref="CalculationResult"/>.</returns>
        private CalculationResult CalculateDeviceDimensionModuleWidth(Device device, ISolutionGraph solutionGraph)
        {
            // Sums the module widths of the first non-extension rack. If the sum is not above 0 m,
            // it is returned unchanged. Otherwise, when one of these modules is an interface
            // module, the server module and IO adapter widths are added and the status of the
            // plain sum is kept. Example: ten modules of 0.015 m give 0.15 m before the additions.
            var modules = GetPluggedModules(device, solutionGraph).ToList();
            if (!modules.Any())
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));

            CalculationResult width = CalculationHelper.CalculateTotalSumFromPropertiesInDouble(
                modules.Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, ArticlePropertyKey.Width)), Unit.Meter);
            
            ValueWithUnit widthValue = width.ValueWithUnit;
            if (!(widthValue > 0.As(Unit.Meter)))
            {
                return width;
            }

            if (!modules.Any(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, GroupNameEt200.Interfacemodule)))
            {
                return width;
            }

            widthValue += GetServerModuleAndIoAdapterWidth(device, solutionGraph);
            return new CalculationResult(widthValue, width.Status);
        }

        /// <summary>
        /// Starts from 0 m, adds the server module width and, only if a base carrier exists, the IO
        /// adapter width. A null order number for either part is skipped, so the result can stay 0
        /// m.
        /// </summary>
        private ValueWithUnit GetServerModuleAndIoAdapterWidth(Device device, ISolutionGraph solutionGraph)
        {
            var serverModuleAndIoAdapterWidth = 0.As(Unit.Meter);
            var moduleWithBaseCarrier = GetFirstModuleWithBaseCarrier(solutionGraph, device);
            var hasBaseCarrier = moduleWithBaseCarrier != null;
            var serverModuleMlfb = GetServerModuleMlfb(solutionGraph, device, hasBaseCarrier);
            if (serverModuleMlfb != null)
            {
                serverModuleAndIoAdapterWidth +=
                    ProductService.GetArticlePropertyValue(serverModuleMlfb, ArticlePropertyKey.Width);
            }
            
            if (hasBaseCarrier)
            {
                var ioAdapterMlfb = GetIoAdapterMlfb();
                if (ioAdapterMlfb != null)
                {
                    serverModuleAndIoAdapterWidth += ProductService.GetArticlePropertyValue(ioAdapterMlfb,
                        ArticlePropertyKey.Width);
                }
            }

            return serverModuleAndIoAdapterWidth;
        }

        private CalculationResult CalculateDeviceDimensionWidth(Device currentDevice, ISolutionGraph solutionGraph)
        {
            return CalculationHelper.CalculateDeviceDimensionWidth(currentDevice, solutionGraph, ProductService);
        }

        /// <summary>
        /// Summary table for 500 V load groups: one row per group with the group number, the slot
        /// of the module with supply, the summed SumCurrent500V attributes of its modules and the
        /// group's maximum. With no group, a single-column advice table with one null row is
        /// returned instead.
        /// </summary>
        private CalculationResult CalculateLoadGroup500V(Device device, ISolutionGraph solutionGraph)
        {
            DataTable dt = new DataTable();
            var loadGroups = CalculationHelper.GetLoadGroups500V(device, solutionGraph, ProductService).ToList();
            // Computed once for the device and passed to GetMaxSumCurrent500V for every group, so
            // all groups use the same choice of limit.
            var isExtendedValueApplicable = CalculationHelper.CanUseExtendedMaxSumCurrent500V(device);
            if (loadGroups.Count > 0)
            {
                dt.Columns.Add(new DataColumn("Limits.LoadGroupTable.Count", typeof(CalculationResult)));
                dt.Columns.Add(new DataColumn("MDC.CO.Slot", typeof(CalculationResult)));
                dt.Columns.Add(new DataColumn("Limits.LoadGroupTable.Current", typeof(CalculationResult)));
                dt.Columns.Add(new DataColumn("Limits.LoadGroupTable.Max", typeof(CalculationResult)));
                foreach (var loadGroup in loadGroups)
                {
                    var modulesInLoadGroup = loadGroup.Modules.ToList();
                    // Each module's SumCurrent500V attribute string is converted to amperes and
                    // summed. The status of that sum carries into the Current cell.
                    var loadGroupModuleCurrentWithUnit = CalculationHelper.CalculateTotalSumFromPropertiesInDouble(
                        modulesInLoadGroup.Select(module => module["SumCurrent500V"] as string).ToValueWithUnits(Unit.Ampere),
                        Unit.Ampere);
                    var sumCurrentRes = new CalculationResult(loadGroupModuleCurrentWithUnit.ValueWithUnit.AsUnit(Unit.Ampere), loadGroupModuleCurrentWithUnit.Status);

                    var slot = loadGroup.ModuleWithSupply.GetSlotIncoming(solutionGraph);

                    var maxSumCurrentForLoadGroup = CalculationHelper.GetMaxSumCurrent500V(loadGroup.ModuleWithSupply.Mlfb, isExtendedValueApplicable, ProductService);

                    dt.Rows.Add(new CalculationResult(ValueWithUnit.Create((double)loadGroup.Count, Unit.Number)),
                        new CalculationResult(ValueWithUnit.Create(slot.Name, Unit.String)), sumCurrentRes,
                        new CalculationResult(maxSumCurrentForLoadGroup.AsUnit(Unit.Ampere), CalculationStatus.Complete));
                }
            }
            else
            {
                dt.Columns.Add(new DataColumn("Limits.LoadGroupTable.AdviceNoLoadGroup", typeof(CalculationResult)));
                dt.Rows.Add(new CalculationResult(ValueWithUnit.CreateNull(Unit.String)));
            }

            return new CalculationResult(dt);
        }

        /// <summary>
        /// Checks whether adding nextModule would push the last 500 V load group past its maximum.
        /// No load group returns true, and a last group without modules returns false. Otherwise
        /// the catalog SumCurrent500V of all its modules plus nextModule is compared with the
        /// maximum read for the group's first module.
        /// </summary>
        public static bool CalculateLoadGroup500VIsFull(Device currentDevice, ISolutionGraph solutionGraph, Module nextModule, IProductService productService)
        {
            var loadGroups = CalculationHelper.GetLoadGroups500V(currentDevice, solutionGraph, productService).ToList();
            if (loadGroups.Count == 0)
                return true;
            LoadGroupModule lastLoadGroup = loadGroups[loadGroups.Count - 1];

            var lastLoadGroupModuleWithBus = lastLoadGroup.Modules.FirstOrDefault();
            if (null == lastLoadGroupModuleWithBus) return false;
            var moduleInLG = lastLoadGroup.Modules.ToList();
            var modules = moduleInLG.Append(nextModule).ToList();
            // CalculateMaxSumCurrent500V chooses between two catalog maximums depending on the
            // device. The comparison is strictly greater, so reaching the maximum exactly is not
            // full. Example: 2 A + 3 A + 1 A for the next module = 6 A against a 6 A maximum gives
            // false.
            ValueWithUnit maxSumCurrentWithUnit = CalculateMaxSumCurrent500V(productService, currentDevice, lastLoadGroupModuleWithBus.Mlfb);
            return CalculateSumCurrent500V(productService, modules) > maxSumCurrentWithUnit;
        }

        /// <summary>
        /// Summary table for load groups: one row per group with the group number, the base unit's
        /// slot, the total current and the maximum, plus the load voltage when the feature is on.
        /// Ex load groups take their maximum from an Ex power module instead of the base unit.
        /// </summary>
        private CalculationResult CalculateLoadGroupCurrent(Device currentDevice, ISolutionGraph solutionGraph)
        {
            var exModulesHelper = new ExModulesHelper(solutionGraph, _productService);
            var loadGroups = GetLoadGroups(currentDevice, solutionGraph, ProductService).ToList();
            // The Ex load groups are fetched up front so that each group can be matched against
            // them with IsInExLoadGroups.
            var exLoadGroups = exModulesHelper.GetExLoadGroups(currentDevice).ToList();
            if (loadGroups.Count <= 0)
            {
                return CreateEmptyLoadGroupsTable();
            }

            var dataComplete = true;
            var groupPowerTable = new DataTable();
            groupPowerTable.Columns.Add(new DataColumn("Limits.LoadGroupTable.Count", typeof(CalculationResult)));
            groupPowerTable.Columns.Add(new DataColumn("MDC.CO.Slot", typeof(CalculationResult)));
            groupPowerTable.Columns.Add(new DataColumn("Limits.LoadGroupTable.Current", typeof(CalculationResult)));
            groupPowerTable.Columns.Add(new DataColumn("Limits.LoadGroupTable.Max", typeof(CalculationResult)));

            var loadVoltageEnabled = LoadVoltageEnabled();
            if (loadVoltageEnabled)
            {
                groupPowerTable.Columns.Add(new DataColumn("Limits.LoadGroupTable.LoadVoltage", typeof(CalculationResult)));
            }

            foreach (var loadGroup in loadGroups)
            {
                // The filtered list feeds the completeness check and the total current. The
                // unfiltered loadGroup.Modules is still used for the load voltage and for the Ex
                // power module search.
                var modulesList = loadGroup.Modules.Where(module =>
                {
                    var groupNames = ProductService.GetArticleGroupNames(module.Mlfb).ToList();
                    // Don't consider modules with power supplies between 120V - 230V (except digital output RelayModule).
                    if (groupNames.Contains(ProductGroup.KeyNameCommon.SupportsVoltageUpTo230V) &&
                        !groupNames.Contains(ProductGroup.ModulesGroupName.DigitalOutputRelay))
                        return false;
                    return true;
                }).ToList();

                dataComplete = CheckIfNoRelaysModulesPropertiesAreComplete(modulesList);
                // Total current is the sum currents of the non-relay modules plus each module's
                // own consumption; see CalculateTotalCurrent.
                var current = CalculateTotalCurrent(ProductService, modulesList).AsUnit(Unit.Ampere);
                // The load voltage comes from the group's first module before filtering. With an
                // empty group, the null-conditional operator passes null as the order number.
                var loadVoltage = CalculateLoadVoltage(ProductService, loadGroup.Modules.FirstOrDefault()?.Mlfb).AsUnit(Unit.String);

                var slot = loadGroup.BaseUnit.GetSlotIncoming(solutionGraph);

                ValueWithUnit maxSumCurrent;
                // For an Ex load group, the first module recognised as an Ex power module supplies
                // the maximum through its output current. If none is found, the maximum is a null
                // ampere value.
                if (ExModulesHelper.IsInExLoadGroups(exLoadGroups, loadGroup))
                {
                    var exPowerModule =
                        loadGroup.Modules.FirstOrDefault(m => exModulesHelper.IsPowerModule(m.Mlfb))?
                            .Mlfb;
                    maxSumCurrent = exPowerModule != null ? exModulesHelper.GetOutputCurrentMax(currentDevice, exPowerModule)
                        .AsUnit(Unit.Ampere) : ValueWithUnit.CreateNull(Unit.Ampere);
                }
                else
                {
                    maxSumCurrent = CalculateMaxSumCurrent(ProductService, loadGroup.BaseUnit.Mlfb)
                        .AsUnit(Unit.Ampere);
                }


                // Values must follow the column order: count, slot, current, max, and the load
                // voltage last when that column was added.
                var groupPowerTableRow = new List<object> {
                    new CalculationResult(ValueWithUnit.Create((double)loadGroup.Count, Unit.Number)),
                    new CalculationResult(ValueWithUnit.Create(slot.Name, Unit.String)),
                    new CalculationResult(current),
                    new CalculationResult(maxSumCurrent)
                };

                if (loadVoltageEnabled)
                {
                    groupPowerTableRow.Add(new CalculationResult(loadVoltage));
                }

                groupPowerTable.Rows.Add(groupPowerTableRow.ToArray());
            }

            var calcStatus = dataComplete ? CalculationStatus.Complete : CalculationStatus.Incomplete;
            return new CalculationResult(groupPowerTable, calcStatus);
        }

        /// <summary>
        /// Builds a display string from the catalog Voltage and VoltageType joined by a space.
        /// Example: values rendering as 24 and DC give "24 DC". A missing property object or a null
        /// voltage gives a null string; a null voltage type is not checked here.
        /// </summary>
        private static ValueWithUnit CalculateLoadVoltage(IProductService productService, string articleMlfb)
        {
            ValueWithUnit voltage = productService.GetArticlePropertyValue(articleMlfb, ArticlePropertyKey.Voltage);
            ValueWithUnit voltageType = productService.GetArticlePropertyValue(articleMlfb, ArticlePropertyKey.VoltageType);

            if (voltage == null || voltageType == null)
            {
                return ValueWithUnit.CreateNull(Unit.String);
            }

            if (voltage.IsNull)
            {
                return ValueWithUnit.CreateNull(Unit.String);
            }

            return (voltage.AsString(null, false) + " " + voltageType.AsString(null, false)).As(Unit.String);
        }

        /// <summary>
        /// Calculates if a column which follows the given module can be added to a device.
        /// </summary>
        /// <param name="currentDevice">current device</param>
        /// <param name="solutionGraph">current solution graph</param>
        /// <param name="nextModule">next module which should be added</param>
        /// <param name="productService"></param>
        /// <returns>true, in case group is full, otherwise false</returns>
        public static bool CalculateLoadGroupIsFull(Device currentDevice, ISolutionGraph solutionGraph, Module nextModule, IProductService productService)
        {
            var loadGroups = GetLoadGroups(currentDevice, solutionGraph, productService).ToList();

            // no load groups available yet - every module can be plugged in
            if (loadGroups.Count == 0)
                return true;

            // Only the last group from GetLoadGroups is considered. Its modules plus nextModule
            // are checked against that group's base unit MaxSumCurrent.
            var lastLoadGroup = loadGroups[loadGroups.Count - 1];
            var modulesList = lastLoadGroup.Modules.ToList();
            var baseUnitMlfb = lastLoadGroup.BaseUnit.Mlfb;
            var modules = modulesList.Append(nextModule).ToList();

            // retrieve max current of load group's bus adapter
            var maxSumCurrent = CalculateMaxSumCurrent(productService, baseUnitMlfb);
            return LoadGroupIsFull(productService, modules, maxSumCurrent);
        }

        /// <summary>
        /// Calculates if another module in the given slot can be addded without resulting in an overflow of the current bus in the below module group.
        /// </summary>
        /// <param name="currentDevice">The current device.</param>
        /// <param name="solutionGraph">The current solution graph of </param>
        /// <param name="slot"><paramref name="nextModuleMlfb"/> should be put into this <see cref="Slot"/>.</param>
        /// <param name="nextModuleMlfb">The module identified by givin mlfb should be checked if it can be put below the selected slot.</param>
        /// <param name="productService"></param>
        /// <returns></returns>
        public static bool CalculateLoadGroupIsFull(Device currentDevice, ISolutionGraph solutionGraph, Slot slot, string nextModuleMlfb, IProductService productService)
        {
            // Walks slots backwards, starting one before the given slot position, and collects
            // distinct modules. It stops after a slot holding a base unit with infeed, whose
            // MaxSumCurrent becomes the limit. Example: slot position 6 with the infeed at slot 3
            // scans slots 5, 4 and 3. If no infeed is found, maxSumCurrent stays a null ampere
            // value.
            int currentSlot = slot.SlotPositionInRack - 1;
            List<Module> busUnits = new List<Module>();

            bool boo = true;
            ValueWithUnit maxSumCurrent = ValueWithUnit.CreateNull(Unit.Ampere);
            var rackList = CalculationHelper.GetNonExtensionRacks(currentDevice, solutionGraph).ToList();
            foreach (var rack in rackList)
            {
                while (boo && currentSlot > 0)
                {
                    var articles = solutionGraph.GetSlot(rack, currentSlot).GetArticlesAll(solutionGraph, false);
                    foreach (var article in articles)
                    {
                        if (CalculationHelper.IsBuWithInfeed(productService, article))
                        {
                            maxSumCurrent = CalculateMaxSumCurrent(productService, article.Mlfb);
                            boo = false;
                        }
                        // The slot's module is added even in the infeed slot, so the infeed module
                        // is part of the sum. The null check and Contains keep each module only
                        // once.
                        Module module = solutionGraph.GetModule(solutionGraph.GetSlot(rack, currentSlot));
                        if (!busUnits.Contains(module) && null != module)
                            busUnits.Add(module);
                    }
                    --currentSlot;
                }
            }
            // The candidate is represented by a new Module created from nextModuleMlfb and
            // appended after the collected modules.
            var modules = busUnits.Append(new Module(nextModuleMlfb)).ToList();
            return LoadGroupIsFull(productService, modules, maxSumCurrent);
        }

        /// <summary>
        /// Calculates if another module can be added to the given module without resulting in an overflow of the current bus in the module group.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="solutionGraph">The solution graph of the project.</param>
        /// <param name="module">The module after which another module is added.</param>
        /// <param name="productService"></param>
        /// <returns><code>True</code> if module group is full otherwise <code>False</code>.</returns>
        public static bool CalculateLoadGroupIsFullTillModule(Device device, ISolutionGraph solutionGraph, Module module, IProductService productService)
        {
            // Finds the load group that contains module and checks its modules up to module, as
            // cut by Until, against the base unit's MaxSumCurrent. No load groups returns true,
            // and a module outside every group returns false.
            var loadGroups = GetLoadGroups(device, solutionGraph, productService).ToList();

            // no load groups yet - every module can be plugged in
            if (loadGroups.Count == 0)
                return true;

            var lastLoadGroup = loadGroups.FirstOrDefault(loadGroup => loadGroup.Modules.Contains(module));
            if (lastLoadGroup == null)
                return false;

            // ReferenceEquals makes the cut match this exact instance, not an equal module
            // elsewhere in the group.
            var modulesList = lastLoadGroup.Modules.Until(loadGroupModule => ReferenceEquals(loadGroupModule, module)).ToList();
            var loadGroupBaseModuleMlfb = lastLoadGroup.BaseUnit.Mlfb;

            // retrieve max current of load group's bus adapter
            var maxSumCurrent = CalculateMaxSumCurrent(productService, loadGroupBaseModuleMlfb);
            return LoadGroupIsFull(productService, modulesList, maxSumCurrent);
        }

        /// <summary>
        /// The maximum input address space comes from the first interface module; a device without
        /// one yields a null bit value. For a CPU that is not an open controller, on a device with
        /// more than one rack, the extension property is added. Example: a 2048 bit base plus a
        /// 1024 bit extension gives 3072 bit.
        /// </summary>
        private CalculationResult CalculateMaxAddressSpaceInput(Device currentDevice, ISolutionGraph solutionGraph)
        {
            var interfaceModule = GetInterfaceModule(currentDevice, solutionGraph);
            if (interfaceModule == null)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
            }

            var maxAdressSpaceInput = AddressSpaceHelperEt200.GetMaxAddressSpaceInput(interfaceModule.Mlfb, ProductService);

            if (ProductService.IsMemberOfArticleGroup(interfaceModule.Mlfb, ProductGroup.ModulesGroupName.Cpu) && 
                !ProductService.IsMemberOfArticleGroup(interfaceModule.Mlfb, ProductGroup.ModulesGroupName.OpenController) &&
                currentDevice.GetArticlesUnplugged<Rack>(solutionGraph).Count() > 1)
            {
                maxAdressSpaceInput += ProductService.GetArticlePropertyValue(interfaceModule.Mlfb, ArticlePropertyKey.MaxAddressSpaceExtension);
            }

            return new CalculationResult(maxAdressSpaceInput);
        }

        /// <summary>
        /// Output mirror of CalculateMaxAddressSpaceInput, with the same interface-module, CPU and
        /// rack-count conditions.
        /// </summary>
        private CalculationResult CalculateMaxAddressSpaceOutput(Device currentDevice, ISolutionGraph solutionGraph)
        {
            var interfaceModule = GetInterfaceModule(currentDevice, solutionGraph);
            if (interfaceModule == null)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
            }

            var maxAdressSpaceOutput = AddressSpaceHelperEt200.GetMaxAddressSpaceOutput(interfaceModule.Mlfb, ProductService);

            if (ProductService.IsMemberOfArticleGroup(interfaceModule.Mlfb, ProductGroup.ModulesGroupName.Cpu) &&
                !ProductService.IsMemberOfArticleGroup(interfaceModule.Mlfb, ProductGroup.ModulesGroupName.OpenController) && 
                currentDevice.GetArticlesUnplugged<Rack>(solutionGraph).Count() > 1)
            {
                maxAdressSpaceOutput += ProductService.GetArticlePropertyValue(interfaceModule.Mlfb, ArticlePropertyKey.MaxAddressSpaceExtension);
            }

            return new CalculationResult(maxAdressSpaceOutput);
        }

        private CalculationResult CalculateMaxBackplaneBusWidth(Device currentDevice, ISolutionGraph solutionGraph)
        {
            var interfaceModule = GetInterfaceModule(currentDevice, solutionGraph);
            // A missing interface module or missing property yields the 0 m default marked
            // Incomplete. That leads to the int.MaxValue branch below, as does a null value.
            var maxBackplaneBusWidth = GetIntPropertyValueOrDefault(
                ProductService,
                interfaceModule,
                ArticlePropertyKey.MaxBackplaneBusWidth,
                ValueWithUnit.Create(0d, Unit.Meter));

            if (!maxBackplaneBusWidth.IsCompleted || maxBackplaneBusWidth.ValueWithUnit.IsNull)
            {
                /*
                * In Cloud handle this scenario as case of infinity 'pretty max backplane bus width'. 
                * Therefore in the case the property does not exisit the maximum 'integer value' will be returned instead of complete.
                * More information can be found in the device dimension helper calculation part.
                */
                return new CalculationResult(int.MaxValue.As(Unit.Meter));
            }

            return maxBackplaneBusWidth;
        }

        private CalculationResult CalculateMaxModuleCount(Device currentDevice, ISolutionGraph solutionGraph)
        {
            // The maximum module count is the interface module's MaxModuleCount. Without the
            // interface module or the property, the result is a null number marked Incomplete.
            var interfaceModule = GetInterfaceModule(currentDevice, solutionGraph);
            return GetIntPropertyValueOrDefault(ProductService, interfaceModule, ArticlePropertyKey.MaxModuleCount, ValueWithUnit.CreateNull(Unit.Number));
        }

        /// <summary>
        /// Gets the max reference data adress space.
        /// </summary>
        /// <param name="currentDevice">The current device.</param>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <returns></returns>
        private CalculationResult CalculateMaxReferenceDataAdressSpace(Device currentDevice, ISolutionGraph solutionGraph)
        {
            // Same lookup pattern as the module count, but in bits, using
            // MaxReferenceDataAdressSpace of the interface module.
            var interfaceModule = GetInterfaceModule(currentDevice, solutionGraph);
            return GetIntPropertyValueOrDefault(ProductService, interfaceModule, 
                 ArticlePropertyKey.MaxReferenceDataAdressSpace, ValueWithUnit.CreateNull(Unit.Bit));
        }

        /// <summary>
        /// Calculates the max sum current for a mlfb.
        /// </summary>
        /// <param name="productService">The product service.</param>
        /// <param name="mlfb">The mlfb.</param>
        /// <returns>The max sum current.</returns>
        private static ValueWithUnit CalculateMaxSumCurrent(IProductService productService, string mlfb)
        {
            // Reads the catalog MaxSumCurrent for an order number. It serves as the limit for base
            // units, and GetSumCurrent falls back to it for modules without a SumCurrent
            // attribute.
            return productService.GetArticlePropertyValue(mlfb, ArticlePropertyKey.MaxSumCurrent);
        }

        /// <summary>
        /// Calculates the max sum current 500 V for an mlfb.
        /// </summary>
        /// <param name="productService">The product service.</param>
        /// <param name="device">The device.</param>
        /// <param name="mlfb">The mlfb.</param>
        /// <returns>The max sum current.</returns>
        private static ValueWithUnit CalculateMaxSumCurrent500V(IProductService productService, Cyravex.Business.SelectionTool.Model.Device device, string mlfb)
        {
            // The device decides between the MaxSumCurrent500V and MinimumMaxSumCurrent500V
            // catalog properties.
            if (CalculationHelper.CanUseExtendedMaxSumCurrent500V(device))
            {
                return productService.GetArticlePropertyValue(mlfb, ArticlePropertyKey.MaxSumCurrent500V);
            }

            return productService.GetArticlePropertyValue(mlfb, ArticlePropertyKey.MinimumMaxSumCurrent500V);
        }

        private CalculationResult CalculateModuleCount(Device currentDevice, ISolutionGraph solutionGraph)
        {
            return CalculationHelper.CalculateModulesCountWithoutInterfaceModulePowerSupply(currentDevice, solutionGraph,
                ProductService);
        }

        /// <summary>
        /// The order of checks matters. The 230 V check comes first, so a non-relay module in that
        /// group shows a null current marked Complete even when its data is incomplete. Otherwise,
        /// incomplete data yields a null ampere value without an explicit status, and complete data
        /// shows the summed current.
        /// </summary>
        private static CalculationResult CalculateModuleCurrent(bool isDataComplete, ValueWithUnit moduleCurrent, IList<string> articleGroups)
        {
            if (articleGroups.Contains(ProductGroup.KeyNameCommon.SupportsVoltageUpTo230V) && !articleGroups.Contains(ProductGroup.ModulesGroupName.DigitalOutputRelay))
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
        /// Gets the module current usage type.
        /// ST 2063
        /// </summary>
        /// <param name="productService"></param>
        /// <param name="modulesList">List of <see cref="Module"/>-objects to compute.</param>
        /// <returns></returns>
        private static double CalculateModuleCurrentUsage(IProductService productService, IList<Module> modulesList)
        {
            // Non-relay modules contribute CurrentConsumtion and relay output modules
            // RelayCurrentConsumption, summed as doubles. Example: two non-relay modules at 0.02 A
            // and 0.03 A plus a relay at 0.1 A give 0.15.
            var current = modulesList.Where(module => IsNotDigitalOutputRelay(productService, module)).Sum(module => productService.GetArticlePropertyValue(module.Mlfb, ArticlePropertyKey.CurrentConsumtion).AsDouble());
            var relayCurrent = modulesList.Where(module => !IsNotDigitalOutputRelay(productService, module)).Sum(module => productService.GetArticlePropertyValue(module.Mlfb, ArticlePropertyKey.RelayCurrentConsumption).AsDouble());
            return current + relayCurrent;
        }

        /// <summary>
        /// Height of one module. Base-unit accessories are read first, and the last one in
        /// accessory order wins. The module's own height is used only when that result is not above
        /// 0 m. When the accessories include the order number checked for isBusAdapter,
        /// reference-label heights replace plain heights and can mark the result Incomplete.
        /// </summary>
        private Tuple<ValueWithUnit, CalculationStatus> CalculateModuleHeight(ISolutionGraph solutionGraph, Module module)
        {
            ValueWithUnit height = ValueWithUnit.Create("0", Unit.Meter);

            var accessories = solutionGraph.GetAccessories(module).ToList();

            var isBusAdapter = accessories.Any(accessory => "6ES7193-6LF30-0AW0" == accessory.Mlfb);

            var calculationStatus = CalculationStatus.Complete;

            foreach (Accessory accessory in accessories.Where(accessory => ProductService.IsMemberOfArticleGroup(accessory.Mlfb, GroupNameEt200.BaseUnit)))
            {
                if (isBusAdapter)
                {
                    var heigthRes = CalculateDeviceDimensionHeightWithReferenceLabel(accessory);
                    height = heigthRes.ValueWithUnit;
                    if (heigthRes.Status == CalculationStatus.Incomplete)
                    {
                        calculationStatus = CalculationStatus.Incomplete;
                    }
                }
                else
                {
                    height = ProductService.GetArticlePropertyValue(accessory.Mlfb, ArticlePropertyKey.Height);
                }
            }

            if (height <= ValueWithUnit.Create("0", Unit.Meter))
            {
                if (isBusAdapter)
                {
                    var heigthRes = CalculateDeviceDimensionHeightWithReferenceLabel(module);
                    height = heigthRes.ValueWithUnit;
                    if (heigthRes.Status == CalculationStatus.Incomplete)
                    {
                        calculationStatus = CalculationStatus.Incomplete;
                    }
                }
                else
                {
                    height = ProductService.GetArticlePropertyValue(module.Mlfb, ArticlePropertyKey.Height);
                }
            }

            return Tuple.Create(height, calculationStatus);
        }

        /// <summary>
        /// Calculates the modules height.
        /// </summary>
        /// <param name="rack">The rack.</param>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <returns>
        /// The overall modules height.
        /// </returns>
        public override ValueWithUnit CalculateModulesHeight(Rack rack, ISolutionGraph solutionGraph)
        {
            // Returns a null meter value for a null rack, for a rack with this specific order
            // number, for a rack without a device, or for a rack without modules. Otherwise it
            // returns the maximum height from CalculateModuleHeight and drops the status.
            if (rack == null)
            {
                return ValueWithUnit.CreateNull(Unit.Meter);
            }

            if (rack.Mlfb == "TST_0000014-ET-200-AL")
            {
                return ValueWithUnit.CreateNull(Unit.Meter);
            }

            var device = solutionGraph.GetDevice(rack);
            if (device == null)
            {
                return ValueWithUnit.CreateNull(Unit.Meter);
            }

            var modules = rack.GetPluggedModules(solutionGraph).ToList();
            if (!modules.Any())
            {
                return ValueWithUnit.CreateNull(Unit.Meter);
            }

            var moduleHeights = modules.Select(module => CalculateModuleHeight(solutionGraph, module));
            var heights = moduleHeights.Select(tuple => tuple.Item1);
            return heights.DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Meter)).Max();
        }

        /// <summary>
        /// Calculates the modules width.
        /// </summary>
        /// <param name="rack">The rack.</param>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <returns>
        /// The overall modules width.
        /// </returns>
        public override ValueWithUnit CalculateModulesWidth(Rack rack, ISolutionGraph solutionGraph)
        {
            // Same null and order-number guards as CalculateModulesHeight, followed by the generic
            // width helper.
            if (rack == null)
            {
                return ValueWithUnit.CreateNull(Unit.Meter);
            }

            if (rack.Mlfb == "TST_0000014-ET-200-AL")
            {
                return ValueWithUnit.CreateNull(Unit.Meter);
            }
            
            return CalculationHelper.CalculateModulesWidth(rack, solutionGraph, ProductService);
        }

        private CalculationResult CalculatePowerLoss(Device currentDevice, ISolutionGraph solutionGraph)
        {
            // Power supplies are excluded. Motor starters contribute PowerLoss times PolesCount
            // and other modules their PowerLoss; any null value marks the sum Incomplete. Example:
            // a starter with 2 W and 3 poles plus a module with 1.5 W gives 7.5 W. With no modules
            // left, the result is 0 W marked Incomplete.
            var modulesW_O_PowerSupply = currentDevice.GetArticlesPluggedInRacks<Module>(solutionGraph).Where(module => 
                !ProductService.IsMemberOfArticleGroup(module.Mlfb, GroupNameEt200.PowerSupply)).ToList();
            if (!modulesW_O_PowerSupply.Any())
            {
                return new CalculationResult(ValueWithUnit.Create("0", Unit.Watt), CalculationStatus.Incomplete);
            }

            var motorStarters = modulesW_O_PowerSupply.Where(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, ProductGroup.ModulesGroupName.MotorStarter)).ToList();
            var modulesWoMostarters = modulesW_O_PowerSupply.Except(motorStarters);

            var valueWithUnitsMostarters = motorStarters.Select(module => ProductService
                .GetArticlePropertyValue(module.Mlfb, ArticlePropertyKey.PowerLoss) * ProductService
                .GetArticlePropertyValue(module.Mlfb, ArticlePropertyKey.PolesCount)).ToList();

            var valueWithUnitsModules = modulesWoMostarters.Select(module =>
                ProductService.GetArticlePropertyValue(module.Mlfb, ArticlePropertyKey.PowerLoss)).ToList();

            var value = SumValues(valueWithUnitsModules, valueWithUnitsMostarters);
            var calculationStatus = GetCalculationStatus(valueWithUnitsMostarters, valueWithUnitsModules);
            return new CalculationResult(value, calculationStatus);
        }

        /// <summary>
        /// A fixed 99 bit, independent of the device.
        /// </summary>
        private static CalculationResult CalculateReferenceDataAddressSpace()
        {
            return new CalculationResult(ValueWithUnit.Create(99d, Unit.Bit));
        }

        /// <summary>
        /// Non-relay modules contribute GetSumCurrent. With none, DefaultIfEmpty supplies a null
        /// ampere value for Sum.
        /// </summary>
        private static ValueWithUnit CalculateSumCurrent(IProductService productService, IEnumerable<Module> modulesList)
        {
            return modulesList.Where(m => IsNotDigitalOutputRelay(productService, m)).Select(m => GetSumCurrent(productService, m)).ToList().DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Ampere)).Sum();
        }

        /// <summary>
        /// Starts at 0 A and adds the catalog SumCurrent500V of each module, including the
        /// candidate appended by CalculateLoadGroup500VIsFull.
        /// </summary>
        private static ValueWithUnit CalculateSumCurrent500V(IProductService productService, IEnumerable<Module> modules)
        {
            var currentValue = ValueWithUnit.Create("0", Unit.Ampere);
            foreach (var module in modules)
            {
                var valueToAdd = productService.GetArticlePropertyValue(module.Mlfb, ArticlePropertyKey.SumCurrent500V);
                currentValue += valueToAdd;
            }

            return currentValue;
        }

        /// <summary>
        /// LoadGroupIsFull and the summary table both use this total, so a change here affects
        /// placement checks and the displayed current alike. Example: sum currents of 2 A and 3 A
        /// plus a usage of 0.15 A give 5.15 A.
        /// </summary>
        private static ValueWithUnit CalculateTotalCurrent(IProductService productService, IList<Module> modulesList)
        {
            var sumCurrent = CalculateSumCurrent(productService, modulesList);
            ValueWithUnit moduleCurrent = ValueWithUnit.Create(CalculateModuleCurrentUsage(productService, modulesList), Unit.Ampere);
            return sumCurrent + moduleCurrent;
        }

        /// <summary>
        /// A non-relay module is incomplete only when MaxSumCurrent, the SumCurrent attribute and
        /// CurrentConsumtion are all missing. Relay modules are never checked. Any one incomplete
        /// module makes the result false.
        /// </summary>
        private bool CheckIfNoRelaysModulesPropertiesAreComplete(IEnumerable<Module> modulesList)
        {
            var dataIsComplete = true;

            // ST 3667, ST 3537
            foreach (var module in modulesList.Where(module => IsNotDigitalOutputRelay(ProductService, module)))
            {
                if (ProductService.GetArticlePropertyValue(module.Mlfb, ArticlePropertyKey.MaxSumCurrent).IsNull &&
                    module[ExistingKeyNameCommon.SumCurrent] == null &&
                    ProductService.GetArticlePropertyValue(module.Mlfb, ArticlePropertyKey.CurrentConsumtion).IsNull)
                {
                    dataIsComplete = false;
                }
            }

            return dataIsComplete;
        }

        /// <summary>
        /// A single-column advice table with one null row, returned when no load group exists.
        /// </summary>
        private static CalculationResult CreateEmptyLoadGroupsTable()
        {
            var groupPowerTable = new DataTable();
            groupPowerTable.Columns.Add(new DataColumn("Limits.LoadGroupTable.AdviceNoLoadGroup", typeof(CalculationResult)));
            groupPowerTable.Rows.Add(new CalculationResult(ValueWithUnit.CreateNull(Unit.String)));

            return new CalculationResult(groupPowerTable);
        }

        /// <summary>
        /// Incomplete if any value in any of the passed sequences IsNull. Empty input counts as
        /// Complete.
        /// </summary>
        private static CalculationStatus GetCalculationStatus(params IEnumerable<ValueWithUnit>[] values)
        {
            return values.SelectMany(vs => vs).Any(x => x.IsNull) ?
                CalculationStatus.Incomplete : CalculationStatus.Complete;
        }

        /// <summary>
        /// The first plugged module in the interface-module group across the racks, or null. The
        /// maximum-value calculations all start from this module.
        /// </summary>
        private Article? GetInterfaceModule(Device currentDevice, ISolutionGraph solutionGraph)
        {
            return currentDevice.GetPluggedModulesInRacksByArticleGroups(new[] { ProductGroup.ModulesGroupName.Interfacemodule }, solutionGraph, ProductService).FirstOrDefault();
        }

        /// <summary>
        /// Gets the value of a property from the given article and returns the value as <see cref="CalculationResult" /> with values from productserivce.
        /// </summary>
        /// <param name="productService">The product service.</param>
        /// <param name="article">The article.</param>
        /// <param name="propertyKey">The property key.</param>
        /// <param name="defaultValue"></param>
        /// <returns>
        /// The value as <see cref="CalculationResult" />.
        /// </returns>
        private static CalculationResult GetIntPropertyValueOrDefault(IProductService productService, Article? article, string propertyKey, ValueWithUnit defaultValue)
        {
            // The default result is marked Incomplete. It is returned for a null article or a null
            // property value; a found value replaces it with a plain result.
            var result = new CalculationResult(defaultValue, CalculationStatus.Incomplete);

            if (null == article)
            {
                return result;
            }

            var value = productService.GetArticlePropertyValue(article.Mlfb, propertyKey);
            return !value.IsNull ? new CalculationResult(value) : result;
        }

        /// <summary>
        /// Create partly loadgroups
        /// </summary>
        /// <param name="currentDevice"></param>
        /// <param name="solutionGraph"></param>
        /// <param name="productService"></param>
        public static IEnumerable<LoadGroupAccessory> GetLoadGroups(Device currentDevice, ISolutionGraph solutionGraph, IProductService productService)
        {
            // Builds load groups in rack and slot order over the non-extension racks. A base unit
            // article whose "Einspeisung" property reads "Mit" opens a new group, and modules seen
            // afterwards collect until the next such base unit hands them to the previous group.
            // Example: A(infeed), B, C(infeed), D gives group 1 = [A, B] and group 2 = [C, D].
            var loadGroups = new List<LoadGroupAccessory>();
            var loadGroupCounter = 0;
            var modulesWithoutLoadGroup = new List<Module>();

            var racks = solutionGraph.GetRacks(currentDevice).Where(ra => ra.RackType != "Extension").ToList();

            foreach (var rack in racks)
            {
                foreach (var module in rack.GetPluggedModules(solutionGraph))
                {
                    var hasBusAdapter = false;
                    // The module itself is checked together with its sub-articles. Any match in
                    // the interface-module group keeps the module out of every group.
                    foreach (var article in module.GetSubArticles<Article>(solutionGraph, false).Concat(module.Yield()))
                    {
                        if (productService.IsMemberOfArticleGroup(article.Mlfb, GroupNameEt200.Interfacemodule))
                        {
                            hasBusAdapter = true;
                        }

                        if (productService.IsMemberOfArticleGroup(article.Mlfb, GroupNameEt200.BaseUnit))
                        {
                            if (productService.GetArticlePropertyValue(article.Mlfb, "Einspeisung")?.AsString(null, false) == "Mit")
                            {
                                // The collected list is handed to the previous group before a new
                                // one starts. With loadGroupCounter at 0 nothing is assigned, so
                                // modules collected before the first infeed are lost when the list
                                // is replaced.
                                if (modulesWithoutLoadGroup.Count > 0 && loadGroupCounter > 0)
                                {
                                    loadGroups[loadGroupCounter - 1].Modules = modulesWithoutLoadGroup;
                                }

                                modulesWithoutLoadGroup = new List<Module>();
                                loadGroupCounter++;
                                // The cast requires the base unit article to be an Accessory; any
                                // other type throws InvalidCastException. loadGroupCounter serves
                                // both as the 1-based group number and as one more than the index
                                // of the group being filled.
                                loadGroups.Add(new LoadGroupAccessory((Accessory)article, loadGroupCounter));
                            }
                        }
                    }

                    // The module is added after its sub-articles are processed, so a module
                    // carrying the infeed base unit becomes the first member of the group it
                    // opens.
                    if (hasBusAdapter == false && null != module)
                    {
                        modulesWithoutLoadGroup.Add(module);
                    }
                }
            }

            // The last group receives the modules collected after its opening base unit.
            if (modulesWithoutLoadGroup.Count != 0 && loadGroupCounter > 0)
            {
                loadGroups[loadGroupCounter - 1].Modules = modulesWithoutLoadGroup;
            }

            return loadGroups;
        }

        /// <summary>
        /// Six-column row for the dimension table. Column 0 is an ExtendedCalculationResult
        /// carrying articleForRow, which FindInsertPositionForIoAdapter later compares. Height and
        /// width are marked Incomplete when missing; depth has no explicit status.
        /// </summary>
        private DataRow CreateSingleModuleRowForDimensions(DataTable table, Article articleForRow, string mlfb)
        {
            var height = ProductService.GetArticlePropertyValue(mlfb, ArticlePropertyKey.Height);
            var width = ProductService.GetArticlePropertyValue(mlfb, ArticlePropertyKey.Width);
            var depth = ProductService.GetArticlePropertyValue(mlfb, ArticlePropertyKey.Depth);

            var serverModuleRow = table.NewRow();
            serverModuleRow[0] = new ExtendedCalculationResult(ValueWithUnit.Create(mlfb, Unit.String), articleForRow);
            serverModuleRow[1] = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
            serverModuleRow[2] = new CalculationResult(height, height.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);
            serverModuleRow[3] = new CalculationResult(width, width.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);
            serverModuleRow[4] = new CalculationResult(depth);
            serverModuleRow[5] = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));

            return serverModuleRow;
        }

        /// <summary>
        /// Scans the accessories of all modules in the racks in order and takes the first base
        /// carrier. Its parent module is returned, or null when no accessory qualifies.
        /// </summary>
        private Module GetFirstModuleWithBaseCarrier(ISolutionGraph graph, Device device)
        {
            var accessory = device.GetArticlesAllPluggedInRacks<Module>(graph).SelectMany(m => m.GetAccessories(graph))
                .FirstOrDefault(IsBaseCarrier);
            if (accessory == null)
            {
                return null;
            }

            // The module type needed here, the query type is accessory. And therefore its parent is a module.
            return graph.GetParent<Module>(accessory);
        }

        /// <summary>
        /// With a base carrier, the server module is the first accessory in the device that belongs
        /// to both server-module groups, and the result may be null. Without a base carrier, a
        /// fixed order number is returned.
        /// </summary>
        private string GetServerModuleMlfb(ISolutionGraph graph, Device device, bool hasBaseCarrier)
        {
            if (hasBaseCarrier)
            {
                return device.GetArticlesAll<Accessory>(graph).Where(IsBaseCarrierServerModule).FirstOrDefault()?.Mlfb;
            }

            // If there is no base carrier installed, the built-in server module has to be used.
            return "6ES7193-6PA00-0AA0";
        }

        /// <summary>
        /// Both group memberships are required; either one alone is not enough.
        /// </summary>
        private bool IsBaseCarrierServerModule(Accessory accessory)
        {
            var isBaseCarrierServerModule = ProductService.IsMemberOfArticleGroup(accessory.Mlfb,
                "BaseCarrierServerAccessory");
            var isServerModule =
                ProductService.IsMemberOfArticleGroup(accessory.Mlfb, GroupNameEt200.ServerModule);
            return isBaseCarrierServerModule && isServerModule;
        }

        /// <summary>
        /// Only interface modules carry maximum address space. Every other module gets a pair of
        /// null bit values.
        /// </summary>
        private Tuple<ValueWithUnit, ValueWithUnit> GetMaxAddressSpaceInputOutput(string mlfb)
        {
            if (!ProductService.IsMemberOfArticleGroup(mlfb, GroupNameEt200.Interfacemodule))
            {
                return new Tuple<ValueWithUnit, ValueWithUnit>(
                        ValueWithUnit.CreateNull(Unit.Bit),
                        ValueWithUnit.CreateNull(Unit.Bit));
            }

            var maxAddressSpaceInput = ProductService.GetArticlePropertyValue(mlfb, ArticlePropertyKey.MaxAdressSpaceInput);

            var maxAddressSpaceOutput = ProductService.GetArticlePropertyValue(mlfb, ArticlePropertyKey.MaxAdressSpaceOutput);

            return new Tuple<ValueWithUnit, ValueWithUnit>(maxAddressSpaceInput, maxAddressSpaceOutput);
        }

        /// <summary>
        /// Only the first rack whose Type is not "Extension" is used, and no such rack yields an
        /// empty sequence. The depth, height and module-width calculations all rely on this choice.
        /// </summary>
        private static IEnumerable<Module> GetPluggedModules(Device currentDevice, ISolutionGraph solutionGraph)
        {
            var firstRackNotExtension = currentDevice.GetArticlesUnplugged<Rack>(solutionGraph).FirstOrDefault(ra => ra.Type != "Extension");
            return firstRackNotExtension != null ? firstRackNotExtension.GetPluggedModules(solutionGraph) : Array.Empty<Module>();
        }

        /// <summary>
        /// The SumCurrent attribute set on the module wins. If it is missing or not a string, the
        /// catalog MaxSumCurrent is used. Example: an attribute of "4" gives 4 A even if
        /// MaxSumCurrent is 10 A.
        /// </summary>
        private static ValueWithUnit GetSumCurrent(IProductService productService, Module module)
        {
            var sumCurrentEt200 = ValueWithUnit.Create(module[ExistingKeyNameCommon.SumCurrent] as string, Unit.Ampere);
            if (!sumCurrentEt200.IsNull)
            {
                return sumCurrentEt200;
            }

            return CalculateMaxSumCurrent(productService, module.Mlfb);
        }

        /// <summary>
        /// The single test for relay handling, used by the current sums, the usage sum and the
        /// completeness check.
        /// </summary>
        private static bool IsNotDigitalOutputRelay(IProductService productService, Module module)
        {
            return !productService.IsMemberOfArticleGroup(module.Mlfb, ProductGroup.ModulesGroupName.DigitalOutputRelay);
        }

        /// <summary>
        /// Full means strictly above the maximum, so a total equal to maxSumCurrent is not full.
        /// </summary>
        public static bool LoadGroupIsFull(IProductService productService, IList<Module> modules, ValueWithUnit maxSumCurrent)
        {
            ValueWithUnit currentWithUnit = CalculateTotalCurrent(productService, modules);
            return currentWithUnit > maxSumCurrent;
        }

        /// <summary>
        /// Flattens all sequences and sums them. With no values at all, the result is a null watt
        /// value.
        /// </summary>
        private static ValueWithUnit SumValues(params IEnumerable<ValueWithUnit>[] values)
        {
            return values.SelectMany(vs => vs)
                         .DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Watt))
                         .Sum();
        }

        /// <summary>
        /// The first member of the "IoAdapter" group in the "ET200_SP" catalog, with no edition
        /// filter, or null when the group is empty.
        /// </summary>
        private string GetIoAdapterMlfb()
        {
            var ioAdapterGroupName = "IoAdapter";
            var ioAdapter = ProductService.GetArticleGroupMembers("ET200_SP", EditionsFilterMode.None, ioAdapterGroupName).FirstOrDefault();
            return ioAdapter;
        }

        /// <summary>
        /// Linear scan over the rows. Rows whose first cell is not an ExtendedCalculationResult do
        /// not match, because the null-conditional gives null. With no match, the result equals the
        /// row count.
        /// </summary>
        private static int FindInsertPositionForIoAdapter(DataTable targetTable, Module firstModuleWithBaseCarrier)
        {
            var positionCounter = 0;
            foreach (var row in targetTable.Rows)
            {
                if (((row as DataRow)[0] as ExtendedCalculationResult)?.Article == firstModuleWithBaseCarrier)
                {
                    break;
                }

                positionCounter++;
            }

            return positionCounter;
        }

        /// <summary>
        /// Compares the BuType property with the string value "BaseCarrier" using ValueWithUnit's
        /// equality operator.
        /// </summary>
        private bool IsBaseCarrier(Accessory a)
        {
            return ProductService.GetArticlePropertyValue(a.Mlfb, ArticlePropertyKey.BuType) ==
                                 "BaseCarrier".As(Unit.String);
        }

        /// <summary>
        /// Used as the predicate that finds the interface module for the bus-width detail table.
        /// </summary>
        private bool IsInterfaceModule(Module module)
        {
            return ProductService.IsMemberOfArticleGroup(module.Mlfb, GroupNameEt200.Interfacemodule);
        }
    }
}
