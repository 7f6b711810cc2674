/*
 * Builds calculated limit values and detail tables for one device from the modules plugged into
 * its racks in a solution graph, with article properties and article groups looked up through the
 * product service. CalculateAsResult and CalculateDetails are the two public entry points, and
 * each picks a private method or shared helper by matching a string value name. The single-value
 * methods return one CalculationResult, such as a module count, a CPU maximum or a signal sum. The
 * detail methods return a DataTable with one row per module. Missing data becomes a null value,
 * often with Incomplete status, rather than an exception. A name neither switch knows has
 * different outcomes: CalculateAsResult throws, while CalculateDetails returns an empty table.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.Shared.Units;
using Entity = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;

namespace Cyravex.SelectionTool.Business.Calculation.Controller
{
    /// <summary>
    /// Services for calculating details of a device.
    /// </summary>
    /// <inheritdoc />
    internal class CalculationDetailsServiceLogo : CalculationServiceBase
    {
        /// <summary>
        /// Passes the product service and null to the base constructor; every lookup below goes
        /// through the base's ProductService.
        /// </summary>
        public CalculationDetailsServiceLogo(IProductService productService) :
            base(productService, null)
        {
        }

        /// <summary>
        /// Group names for modules that supply digital inputs: groups that are both digital and
        /// signal-input, plus "Cpu" so that inputs built into the CPU are counted too. Intersect
        /// and Concat are deferred, so the sequence is rebuilt each time it is enumerated.
        /// </summary>
        private static readonly IEnumerable<string> DigitalInputGroups =
            Entity.DigitalModules.Intersect(Entity.SignalInputModules).Concat(new[] { "Cpu" });

        /// <summary>
        /// Digital and signal-output groups plus "Cpu", used to find modules whose digital outputs
        /// are summed.
        /// </summary>
        private static readonly IEnumerable<string> DigitalOutputGroups =
            Entity.DigitalModules.Intersect(Entity.SignalOutputModules).Concat(new[] { "Cpu" });

        /// <summary>
        /// Analog and signal-input groups plus "Cpu", used to find modules whose analog inputs are
        /// summed.
        /// </summary>
        private static readonly IEnumerable<string> AnalogInputGroups =
            Entity.AnalogModules.Intersect(Entity.SignalInputModules).Concat(new[] { "Cpu" });

        /// <summary>
        /// Analog and signal-output groups plus "Cpu", used to find modules whose analog outputs
        /// are summed.
        /// </summary>
        private static readonly IEnumerable<string> AnalogOutputGroups =
            Entity.AnalogModules.Intersect(Entity.SignalOutputModules).Concat(new[] { "Cpu" });

        /// <summary>
        /// Builds one row per analog or CPU module across the device's racks, in the order
        /// GetOrderedRacks returns them. Each row holds the order number, slot, analog input count
        /// and analog output count. The two max columns are left as null strings in every row.
        /// </summary>
        private DataTable CalculateDetailedAnalogInputOutput(Device device, ISolutionGraph solutionGraph)
        {
            // Rack order sets the row order of the table.
            var racks = DetailedCalculationHelper.GetOrderedRacks(device, solutionGraph);

            // These names serve as both the column names and the column count of the table, so
            // each row below must add exactly six values in this order.
            string[] columnNames =
            {
                "Limits.OrderNumber",
                "MDC.CO.Slot",
                "Limits.AnalogInput",
                "Limits.MaxAnalogInput",
                "Limits.AnalogOutput",
                "Limits.MaxAnalogOutput"
            };

            var dataTable = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columnNames.Length, columnNames);

            // The rack name is added to the slot text only when there is more than one rack,
            // because slot numbers then repeat across racks.
            bool multiRack = racks.Count > 1;

            foreach (var rack in racks)
            {
                foreach (var module in rack.GetPluggedModules(solutionGraph))
                {
                    // Skips every module outside the analog input, analog output and CPU groups
                    // before any property lookup.
                    if (!CheckIfModuleBelongsToAiAoGroup(module.Mlfb))
                    {
                        continue;
                    }

                    // Invariant culture keeps the slot number's text the same whatever the current
                    // locale.
                    var slotPositionInRack = module.GetSlotIncoming(solutionGraph).SlotPositionInRack.ToString(
                        System.Globalization.CultureInfo.InvariantCulture);

                    // Worked example: slot position 3 in rack "R1" gives "3(R1)" with several
                    // racks and "3" with one rack. A rack with a null name gives plain "3" even
                    // with several racks.
                    var slotName = multiRack
                        ? slotPositionInRack + (rack.Name != null ? "(" + rack.Name + ")" : string.Empty)
                        : slotPositionInRack;

                    var slot = slotName.As(Unit.String);

                    // Both counts are read for every module, but the group checks below decide
                    // which of them go into the row.
                    var analogInputs = ProductService.GetArticlePropertyValue(
                        module.Mlfb,
                        "AnalogInputCount");

                    var analogOutputs = ProductService.GetArticlePropertyValue(
                        module.Mlfb,
                        "AnalogOutputCount");

                    // Start as null numbers, so a count that does not apply to the module, or is
                    // missing, leaves its cell null.
                    ValueWithUnit analogInputSum = ValueWithUnitExtensions.Null(Unit.Number);
                    ValueWithUnit analogOutputSum = ValueWithUnitExtensions.Null(Unit.Number);

                    // Combined I/O modules and CPUs take both counts. Otherwise "AnalogOutput" is
                    // tested before "AnalogInput", so a module in both of those groups, but not in
                    // the combined group, shows only its output count.
                    if (ProductService.IsMemberOfArticleGroup(module.Mlfb, "AnalogInputOutput") ||
                        ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu"))
                    {
                        if (!analogInputs.IsNull)
                        {
                            analogInputSum = analogInputs;
                        }

                        if (!analogOutputs.IsNull)
                        {
                            analogOutputSum = analogOutputs;
                        }
                    }
                    else if (ProductService.IsMemberOfArticleGroup(module.Mlfb, "AnalogOutput"))
                    {
                        // A null property leaves the output sum null, and cellValue5 then marks it
                        // Incomplete.
                        if (!analogOutputs.IsNull)
                        {
                            analogOutputSum = analogOutputs;
                        }
                    }
                    else if (ProductService.IsMemberOfArticleGroup(module.Mlfb, "AnalogInput"))
                    {
                        // A null input count leaves the sum null, and for an "AnalogInput" member
                        // cellValue3 then marks it Incomplete.
                        if (!analogInputs.IsNull)
                        {
                            analogInputSum = analogInputs;
                        }
                    }


                    var cellValue1 = new CalculationResult(module.Mlfb.As(Unit.String));
                    var cellValue2 = new CalculationResult(slot);

                    // Incomplete only when the input sum is null and the module is in the
                    // "AnalogInput" group. A null sum on a CPU or combined module that is not in
                    // that group still counts as Complete.
                    var cellValue3 = new CalculationResult(
                        analogInputSum,
                        analogInputSum.IsNull && ProductService.IsMemberOfArticleGroup(module.Mlfb, "AnalogInput")
                            ? CalculationStatus.Incomplete
                            : CalculationStatus.Complete);

                    // The max analog input column gets no per-module value.
                    var cellValue4 = new CalculationResult(ValueWithUnitExtensions.Null(Unit.String));

                    // Same rule as the input column: Incomplete only for null sums on
                    // "AnalogOutput" members.
                    var cellValue5 = new CalculationResult(
                        analogOutputSum,
                        analogOutputSum.IsNull &&
                        ProductService.IsMemberOfArticleGroup(module.Mlfb, "AnalogOutput")
                            ? CalculationStatus.Incomplete
                            : CalculationStatus.Complete);

                    var cellValue6 = new CalculationResult(ValueWithUnitExtensions.Null(Unit.String));

                    // Values are added in the column order declared in columnNames.
                    dataTable.Rows.Add(cellValue1, cellValue2, cellValue3, cellValue4, cellValue5, cellValue6);
                }
            }

            return dataTable;
        }

        /// <summary>
        /// Digital counterpart of CalculateDetailedAnalogInputOutput, with the same rows, slot
        /// naming and group branching. It adds a filter: a count is shown only when the helper
        /// reports the module as input type, output type or CPU.
        /// </summary>
        private DataTable CalculateDetailedDigitalInputOutput(Device device, ISolutionGraph solutionGraph)
        {
            var racks = DetailedCalculationHelper.GetOrderedRacks(device, solutionGraph);

            string[] columnNames =
            {
                "Limits.OrderNumber",
                "MDC.CO.Slot",
                "Limits.DigitalInput",
                "Limits.MaxDigitalInput",
                "Limits.DigitalOutput",
                "Limits.MaxDigitalOutput"
            };

            var dataTable = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columnNames.Length, columnNames);

            var multiRack = racks.Count > 1;

            foreach (var rack in racks)
            {
                foreach (var module in rack.GetPluggedModules(solutionGraph))
                {
                    // Skips every module outside the digital input, digital output and CPU groups.
                    if (!CheckIfModuleBelongsToDiDoGroup(module.Mlfb))
                    {
                        continue;
                    }

                    var slotPositionInRack = module.GetSlotIncoming(solutionGraph).SlotPositionInRack.ToString(
                        System.Globalization.CultureInfo.InvariantCulture);

                    // Same slot naming as the analog table: for example "5(Main)" with several
                    // racks and "5" with one.
                    var slotName = multiRack
                        ? slotPositionInRack + (rack.Name != null ? "(" + rack.Name + ")" : string.Empty)
                        : slotPositionInRack;

                    var slot = slotName.As(Unit.String);

                    var digitalInputs = ProductService.GetArticlePropertyValue(
                        module.Mlfb,
                        "DigitalInputCount");

                    var digitalOutputs = ProductService.GetArticlePropertyValue(
                        module.Mlfb,
                        "DigitalOutputCount");

                    // Null numbers until a group branch below copies in a present count.
                    var digitalInputSum = ValueWithUnitExtensions.Null(Unit.Number);
                    var digitalOutputSum = ValueWithUnitExtensions.Null(Unit.Number);

                    // "DigitalOutput" is tested before "DigitalInput", so a module in both groups,
                    // but not in "DigitalInputOutput", gets only its output count.
                    if (ProductService.IsMemberOfArticleGroup(module.Mlfb, "DigitalInputOutput") ||
                        ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu"))
                    {
                        if (!digitalInputs.IsNull)
                        {
                            digitalInputSum = digitalInputs;
                        }

                        if (!digitalOutputs.IsNull)
                        {
                            digitalOutputSum = digitalOutputs;
                        }
                    }
                    else if (ProductService.IsMemberOfArticleGroup(module.Mlfb, "DigitalOutput"))
                    {
                        if (!digitalOutputs.IsNull)
                        {
                            digitalOutputSum = digitalOutputs;
                        }
                    }
                    else if (ProductService.IsMemberOfArticleGroup(module.Mlfb, "DigitalInput"))
                    {
                        if (!digitalInputs.IsNull)
                        {
                            digitalInputSum = digitalInputs;
                        }
                    }

                    // The results of these helper checks decide whether the sums appear in the row
                    // at all, separately from the group branching above.
                    var isTypeInput = DetailedCalculationHelper.CheckIfModuleIsOfTypeInput(
                        module.Mlfb,
                        ProductService);
                    var isTypeOutput = DetailedCalculationHelper.CheckIfModuleIsOfTypeOutput(
                        module.Mlfb,
                        ProductService);
                    var isCpu = DetailedCalculationHelper.CheckIfModuleIsCpu(module.Mlfb, ProductService);

                    var cellValue1 = new CalculationResult(module.Mlfb.As(Unit.String));
                    var cellValue2 = new CalculationResult(slot);

                    // A module that is neither input type nor CPU shows a null string here even if
                    // it has an input count. The status is still computed from digitalInputSum, so
                    // a null sum on a "DigitalInput" member is Incomplete whichever value is
                    // shown.
                    var cellValue3 = new CalculationResult(
                        isTypeInput || isCpu ? digitalInputSum : ValueWithUnitExtensions.Null(Unit.String),
                        digitalInputSum.IsNull && ProductService.IsMemberOfArticleGroup(
                            module.Mlfb,
                            "DigitalInput")
                            ? CalculationStatus.Incomplete
                            : CalculationStatus.Complete);

                    // The max digital input column is always left null.
                    var cellValue4 = new CalculationResult(ValueWithUnitExtensions.Null(Unit.String));

                    // Output counts are shown only for output-type modules or CPUs, with the
                    // status rule mirroring the input column.
                    var cellValue5 = new CalculationResult(
                        isTypeOutput || isCpu ? digitalOutputSum : ValueWithUnitExtensions.Null(Unit.String),
                        digitalOutputSum.IsNull && ProductService.IsMemberOfArticleGroup(
                            module.Mlfb,
                            "DigitalOutput")
                            ? CalculationStatus.Incomplete
                            : CalculationStatus.Complete);

                    // The max digital output column is always left null.
                    var cellValue6 = new CalculationResult(ValueWithUnitExtensions.Null(Unit.String));

                    dataTable.Rows.Add(cellValue1, cellValue2, cellValue3, cellValue4, cellValue5, cellValue6);
                }
            }

            return dataTable;
        }

        /// <summary>
        /// This method and the three below hand the device, graph and product service straight to
        /// CalculationHelper and add no logic of their own.
        /// </summary>
        private CalculationResult CalculateDeviceDimensionDepth(Device currentDevice, ISolutionGraph solutionGraph)
        {
            return CalculationHelper.CalculateDeviceDimensionDepth(
                currentDevice,
                solutionGraph,
                ProductService);
        }

        private CalculationResult CalculateDeviceDimensionHeight(Device currentDevice, ISolutionGraph solutionGraph)
        {
            return CalculationHelper.CalculateDimensionHeight(currentDevice, solutionGraph, ProductService);
        }

        /// <summary>
        /// Serves both "Limits.Sketch.Width" and "Limits.DeviceDimensionModules.Width", which
        /// differ from the device width calculation further down.
        /// </summary>
        private CalculationResult CalculateDeviceDimensionModulesWidth(Device currentDevice, ISolutionGraph solutionGraph)
        {
            return CalculationHelper.CalculateDimensionModulesWidth(currentDevice, solutionGraph, ProductService);
        }

        private CalculationResult CalculateDeviceDimensionWidth(Device currentDevice, ISolutionGraph solutionGraph)
        {
            return CalculationHelper.CalculateDeviceDimensionWidth(currentDevice, solutionGraph, ProductService);
        }

        /// <summary>
        /// Totals one signal count over all plugged modules in the matching groups, CPU included.
        /// For example, "Limits.DigitalInput" over a CPU with 8 inputs and a module with 4 gathers
        /// both values, and the helper then totals them.
        /// </summary>
        private CalculationResult CalculateInputOutputSignalsCurrent(
            Device device,
            ISolutionGraph solutionGraph,
            string valueName)
        {
            // All four module lists are queried before the switch, so even an unsupported name
            // queries the graph before the exception is thrown.
            var digitalInputModules = SolutionProductHelper
                .GetPluggedModulesInRacksByArticleGroups(device, DigitalInputGroups, solutionGraph, ProductService, false);
            var digitalOutputModules = SolutionProductHelper
                .GetPluggedModulesInRacksByArticleGroups(device, DigitalOutputGroups, solutionGraph, ProductService, false);
            var analogInputModules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(
                device,
                AnalogInputGroups,
                solutionGraph,
                ProductService,
                false);
            var analogOutputModules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(
                device,
                AnalogOutputGroups,
                solutionGraph,
                ProductService,
                false);

            var relevantProperties = new List<ValueWithUnit>();

            // Only these four names are handled here, and they are the same four that
            // CalculateAsResult routes to this method.
            switch (valueName)
            {
                case "Limits.AnalogInput":
                    // Takes the property value of each module selected by the matching group list.
                    relevantProperties.Add(analogInputModules.Select(module => ProductService.GetArticlePropertyValue(
                        module.Mlfb, "AnalogInputCount")));

                    break;

                case "Limits.AnalogOutput":
                    relevantProperties.Add(analogOutputModules.Select(module => ProductService.GetArticlePropertyValue(
                        module.Mlfb, "AnalogOutputCount")));

                    break;

                case "Limits.DigitalInput":
                    relevantProperties.Add(digitalInputModules.Select(module => ProductService.GetArticlePropertyValue(
                        module.Mlfb, "DigitalInputCount")));

                    break;

                case "Limits.DigitalOutput":
                    relevantProperties.Add(digitalOutputModules.Select(module => ProductService.GetArticlePropertyValue(
                        module.Mlfb, "DigitalOutputCount")));

                    break;

                // Any other name is rejected with a CalculationServiceException.
                default:
                    throw new CalculationServiceException("Unsupported limit requested");
            }

            // The first collected value supplies the unit for the total. With nothing collected,
            // the result is a null number marked Incomplete.
            return relevantProperties.Any()
                ? CalculationHelper.CalculateTotalSumFromPropertiesInInt(relevantProperties, relevantProperties.First().Unit)
                : new CalculationResult(
                    ValueWithUnitExtensions.Null(Unit.Number),
                    CalculationStatus.Incomplete);
        }

        /// <summary>
        /// Returns a null result without inspecting any device or graph.
        /// </summary>
        private static CalculationResult CalculateLimitsExtensionRackCountCurrent()
        {
            return new CalculationResult(ValueWithUnitExtensions.Null(Unit.Ampere));
        }

        /// <summary>
        /// Like the method above, this returns a fixed null number with no lookup.
        /// </summary>
        private static CalculationResult CalculateLimitsExtensionRackCountMax()
        {
            return new CalculationResult(ValueWithUnitExtensions.Null(Unit.Number));
        }

        /// <summary>
        /// This method and the three below read a CPU maximum. They return a null number marked
        /// Incomplete when there is no CPU or when the CPU lacks the property.
        /// </summary>
        private CalculationResult CalculateMaxAnalogInputCount(Device currentDevice, ISolutionGraph solutionGraph)
        {
            // Only the first plugged CPU found is used, so a second CPU's properties are ignored.
            var cpuModule = GetCpuModule(currentDevice, solutionGraph);

            if (cpuModule == null)
            {
                return new CalculationResult(ValueWithUnitExtensions.Null(Unit.Number), CalculationStatus.Incomplete);
            }

            // The CPU's value is returned unchanged, in the unit the product service supplies.
            var maxAnalogInputs = ProductService.GetArticlePropertyValue(
                cpuModule.Mlfb,
                "MaxAnalogInputCount");

            if (maxAnalogInputs.IsNull)
            {
                return new CalculationResult(ValueWithUnitExtensions.Null(Unit.Number), CalculationStatus.Incomplete);
            }

            return new CalculationResult(maxAnalogInputs);
        }

        private CalculationResult CalculateMaxAnalogOutputCount(Device currentDevice, ISolutionGraph solutionGraph)
        {
            var cpuModule = GetCpuModule(currentDevice, solutionGraph);

            if (cpuModule == null)
            {
                return new CalculationResult(ValueWithUnitExtensions.Null(Unit.Number), CalculationStatus.Incomplete);
            }

            var maxAnalogOutputs = ProductService.GetArticlePropertyValue(
                cpuModule.Mlfb,
                "MaxAnalogOutputCount");

            if (maxAnalogOutputs.IsNull)
            {
                return new CalculationResult(ValueWithUnitExtensions.Null(Unit.Number), CalculationStatus.Incomplete);
            }

            return new CalculationResult(maxAnalogOutputs);
        }

        private CalculationResult CalculateMaxDigitalInputCount(Device currentDevice, ISolutionGraph solutionGraph)
        {
            var cpuModule = GetCpuModule(currentDevice, solutionGraph);

            if (cpuModule == null)
            {
                return new CalculationResult(ValueWithUnitExtensions.Null(Unit.Number), CalculationStatus.Incomplete);
            }

            var maxDigitalInputs = ProductService.GetArticlePropertyValue(
                cpuModule.Mlfb,
                "MaxDigitalInputCount");

            if (maxDigitalInputs.IsNull)
            {
                return new CalculationResult(ValueWithUnitExtensions.Null(Unit.Number), CalculationStatus.Incomplete);
            }

            return new CalculationResult(maxDigitalInputs);
        }

        private CalculationResult CalculateMaxDigitalOutputCount(Device currentDevice, ISolutionGraph solutionGraph)
        {
            var cpuModule = GetCpuModule(currentDevice, solutionGraph);

            if (cpuModule == null)
            {
                return new CalculationResult(ValueWithUnitExtensions.Null(Unit.Number), CalculationStatus.Incomplete);
            }

            var maxDigitalOutputs = ProductService.GetArticlePropertyValue(
                cpuModule.Mlfb,
                "MaxDigitalOutputCount");

            if (maxDigitalOutputs.IsNull)
            {
                return new CalculationResult(ValueWithUnitExtensions.Null(Unit.Number), CalculationStatus.Incomplete);
            }

            return new CalculationResult(maxDigitalOutputs);
        }

        /// <summary>
        /// Reads the per-rack module limit from the CPU.
        /// </summary>
        private CalculationResult CalculateMaxModuleCount(Device currentDevice, ISolutionGraph solutionGraph)
        {
            var cpuModule = GetCpuModule(currentDevice, solutionGraph);

            // With no CPU the null result uses the constructor's default status, unlike the
            // Incomplete status returned below when the property is missing.
            if (cpuModule == null)
            {
                return new CalculationResult(ValueWithUnitExtensions.Null(Unit.Number));
            }

            var maxModuleCount = ProductService.GetArticlePropertyValue(
                cpuModule.Mlfb,
                "MaxModuleCountPerRack");

            if (maxModuleCount.IsNull)
            {
                return new CalculationResult(ValueWithUnitExtensions.Null(Unit.Number), CalculationStatus.Incomplete);
            }

            return new CalculationResult(maxModuleCount);
        }

        /// <summary>
        /// Counts the plugged modules that are not in any of the excluded groups. For example, a
        /// rack holding a power supply and three signal modules gives 3.
        /// </summary>
        private CalculationResult CalculateModuleCount(Device currentDevice, ISolutionGraph solutionGraph)
        {
            // Modules which cannot be counted as additional modules
            var notPeripheryModules =
                new List<string>
                {
                    "EmbeddedController",
                    "PowerSupply",
                    "ExpansionModule",
                    "DigitalOutputRelay"
                };

            // A module in even one excluded group is left out. Count returns an int, which is then
            // wrapped as a unitless Number.
            var moduleCount =
                currentDevice.GetArticlesPluggedInRacks<Module>(solutionGraph)
                    .Where(module => !ProductService.GetArticleGroupNames(module.Mlfb).Intersect(notPeripheryModules).Any())
                    .Count()
                    .As(Unit.Number);

            return new CalculationResult(moduleCount);
        }

        /// <summary>
        /// Passes the device, graph and service to the shared power-loss helper.
        /// </summary>
        private CalculationResult CalculatePowerLoss(Device currentDevice, ISolutionGraph solutionGraph)
        {
            return CalculationHelper.CalculatePowerLoss(currentDevice, solutionGraph, ProductService);
        }

        /// <summary>
        /// True when the module's groups overlap the analog input groups or the analog output
        /// groups. Both lists contain "Cpu", so every CPU passes.
        /// </summary>
        private bool CheckIfModuleBelongsToAiAoGroup(string mlfb)
        {
            var aiAoGroups = Entity.AnalogModules.Intersect(Entity.SignalInputModules).Concat(new[] { "Cpu" });

            var aoGroups = Entity.AnalogModules.Intersect(Entity.SignalOutputModules).Concat(new[] { "Cpu" });

            // The group names are materialized once, because both Intersect calls enumerate them.
            var mlfbGroups = ProductService.GetArticleGroupNames(mlfb).ToList();

            return mlfbGroups.Intersect(aiAoGroups).Any() || mlfbGroups.Intersect(aoGroups).Any();
        }

        /// <summary>
        /// Digital counterpart: true for modules in digital input or digital output groups, or in
        /// "Cpu".
        /// </summary>
        private bool CheckIfModuleBelongsToDiDoGroup(string mlfb)
        {
            var diDoGroups = Entity.DigitalModules.Intersect(Entity.SignalInputModules).Concat(new[] { "Cpu" });

            var doGroups = Entity.DigitalModules.Intersect(Entity.SignalOutputModules).Concat(new[] { "Cpu" });

            var mlfbGroups = ProductService.GetArticleGroupNames(mlfb).ToList();

            return mlfbGroups.Intersect(diDoGroups).Any() || mlfbGroups.Intersect(doGroups).Any();
        }

        /// <summary>
        /// Returns the first plugged module in the "Cpu" group, or null when there is none.
        /// </summary>
        private Article GetCpuModule(Device currentDevice, ISolutionGraph solutionGraph)
        {
            var cpuModules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(
                currentDevice,
                new List<string> { "Cpu" },
                solutionGraph,
                ProductService,
                false);

            // The null-conditional operator also covers a null list from the helper, giving null
            // instead of an exception.
            return cpuModules?.FirstOrDefault();
        }

        /// <summary>
        /// Calculates detailed view data for a device.
        /// </summary>
        public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
        {
            // Each name here asks for a per-module table. Summary values use other names and go
            // through CalculateAsResult.
            switch (valueName)
            {
                // The module-count, dimension and power-loss tables come from
                // DetailedCalculationHelper instead of this class.
                case "Limits.ModuleCount":
                    return DetailedCalculationHelper.CalculateDetailedModuleCount(device, solutionGraph, ProductService);

                case "Limits.DeviceDimension":
                    return DetailedCalculationHelper.CalculateDetailedModuleDimensions(
                        device,
                        solutionGraph,
                        ProductService);

                // The digital and analog I/O tables are built by the private methods above.
                case "Limits.DigitalInputsOutputs":
                    return CalculateDetailedDigitalInputOutput(device, solutionGraph);

                case "Limits.AnalogInputsOutputs":
                    return CalculateDetailedAnalogInputOutput(device, solutionGraph);

                case "Limits.PowerLoss":
                    return DetailedCalculationHelper.CalculateDetailedModulePowerLoss(
                        device,
                        solutionGraph,
                        ProductService,
                        false);

                // The current-consumption table comes from the DC 24 V helper.
                case "Limits.CurrentConsumption":
                    return CalculationHelperDc24V.CalculateDetailedCurrentConsumptionForArticlesInRack(
                        ProductService, solutionGraph, device, false);
            }

            // An unmatched name gives an empty DataTable with no columns instead of an exception.
            return new DataTable();
        }

        /// <summary>
        /// Main method for calculating isolated values of a <see cref="Device"/> represented by <see cref="ISolutionGraph"/>.
        /// </summary>
        /// <param name="valueName">Name of the requested property to calculate.</param>
        /// <param name="device">Device to have the calculation run with</param>
        /// <param name="solutionGraph">The graph of the <see cref="Device"/>.</param>
        public override CalculationResult CalculateAsResult(
            string valueName,
            Device device,
            ISolutionGraph solutionGraph)
        {
            // Routes each value name to a single-value calculation. Several names can share one
            // target.
            switch (valueName)
            {
                case "Limits.ModuleCount.Current":
                    return CalculateModuleCount(device, solutionGraph);

                case "Limits.ModuleCount.Max":
                    return CalculateMaxModuleCount(device, solutionGraph);

                case "Limits.DeviceDimension.Width":
                    return CalculateDeviceDimensionWidth(device, solutionGraph);

                // Two names share the height calculation.
                case "Limits.DeviceDimension.Height":
                case "Limits.Sketch.Height":
                    return CalculateDeviceDimensionHeight(device, solutionGraph);

                case "Limits.DeviceDimension.Depth":
                    return CalculateDeviceDimensionDepth(device, solutionGraph);

                case "Limits.PowerLoss.Typic":
                    return CalculatePowerLoss(device, solutionGraph);

                // The four maximum limits are read from the CPU module's properties.
                case "Limits.MaxAnalogInput":
                    return CalculateMaxAnalogInputCount(device, solutionGraph);

                case "Limits.MaxAnalogOutput":
                    return CalculateMaxAnalogOutputCount(device, solutionGraph);

                case "Limits.MaxDigitalInput":
                    return CalculateMaxDigitalInputCount(device, solutionGraph);

                case "Limits.MaxDigitalOutput":
                    return CalculateMaxDigitalOutputCount(device, solutionGraph);

                // These four names share one method, which receives the name and picks the
                // property to total.
                case "Limits.DigitalOutput":
                case "Limits.AnalogInput":
                case "Limits.AnalogOutput":
                case "Limits.DigitalInput":
                    return CalculateInputOutputSignalsCurrent(device, solutionGraph, valueName);

                case "Limits.ExtensionRackCount.Current":
                    return CalculateLimitsExtensionRackCountCurrent();

                case "Limits.ExtensionRackCount.Max":
                    return CalculateLimitsExtensionRackCountMax();

                // Both of these widths cover the modules only, not the full device width handled
                // above.
                case "Limits.Sketch.Width":
                case "Limits.DeviceDimensionModules.Width":
                    return CalculateDeviceDimensionModulesWidth(device, solutionGraph);

                // The summary current consumption is delegated to the DC 24 V helper.
                case "Limits.CurrentConsumption":
                    return CalculationHelperDc24V.CalculateCurrentConsumptionSummaryForArticlesInRack(
                        ProductService, solutionGraph, device);
            }

            // The message includes the requested name, which helps trace which limit had no
            // handler.
            throw new CalculationServiceException("Calculation LOGO for " + valueName + " not possible!");
        }

        /// <inheritdoc/>
        public override CurrentConsumptionInfo CalculateCurrentConsumption(
            Article article,
            ISolutionGraph solutionGraph)
        {
            // Returns NaN for both numeric values and false for both flags, whatever article is
            // passed.
            return new CurrentConsumptionInfo(double.NaN, false, double.NaN, false);
        }
    }
}
