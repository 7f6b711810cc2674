/*
 * Answers named limit and detail queries for one device in a solution graph. CalculateAsResult
 * sends each value name to a private calculator, an inherited base method or a shared helper, and
 * CalculateDetails does the same for per-row DataTables. The address-space values add up digital
 * input and output counts, taken from the product service, over the modules plugged in the
 * device's racks. A missing count marks the result Incomplete but does not stop the sum. The max
 * address-space values come from the CPU module found in the device. An unknown name throws in
 * CalculateAsResult but gives an empty table in CalculateDetails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.Controller
{
    /// <summary>
    /// Fills in the controller-specific limits on top of the motion-control base class, which
    /// provides ProductService and the motion, cycle-time and failsafe calculations used below.
    /// </summary>
    internal class CalculationServiceS71500DriveController : CalculationServiceMotionControlBase
    {
        /// <summary>
        /// Only forwards its dependencies to the base class. Every product-property lookup in this
        /// class goes through the inherited ProductService.
        /// </summary>
        public CalculationServiceS71500DriveController(IProductService productService, ICpuLoadCalculatorFactory cpuLoadCalculatorFactory, IMotionControlAccessorProvider accessorProvider)
            : base(productService, cpuLoadCalculatorFactory, accessorProvider)
        {
        }

        /// <summary>
        /// Turns the module's DigitalInputCount property into bits by multiplying it by one bit,
        /// then rounds up. For example, 16 inputs become 16 bit. The detailed table reads an IsNull
        /// result from this method as a missing count.
        /// </summary>
        private ValueWithUnit CalculateAddressSpaceDigitalInput(Module module)
        {
            return (ProductService.GetArticlePropertyValue(module.Mlfb, "DigitalInputCount") *
                    ValueWithUnit.Create("1", Unit.Bit)).Ceiling();
        }

        /// <summary>
        /// Mirrors the input calculation, using the DigitalOutputCount property of the module.
        /// </summary>
        private ValueWithUnit CalculateAddressSpaceDigitalOutput(Module module)
        {
            return (ProductService.GetArticlePropertyValue(module.Mlfb, "DigitalOutputCount") *
                    ValueWithUnit.Create("1", Unit.Bit)).Ceiling();
        }

        private CalculationResult CalculateAddressSpaceInput(Device device, ISolutionGraph solutionGraph)
        {
            // Takes the modules from all racks of the device, unlike the dimension calculations,
            // which call GetArticlesPluggedInRacks.
            IEnumerable<Module> pluggedModules = device.GetArticlesAllPluggedInRacks<Module>(solutionGraph);
            // The sum starts as a null bit value, so a device with no plugged modules returns that
            // null value with Complete status.
            ValueWithUnit input = ValueWithUnit.CreateNull(Unit.Bit);
            bool isComplete = true;

            foreach (Module module in pluggedModules)
            {
                // A module without the property does not end the loop. The other modules are still
                // added, and the final result carries Incomplete status. For example, three
                // modules with one count missing give the sum of the rest, marked Incomplete.
                if (ProductService.GetArticlePropertyValue(module.Mlfb, "DigitalInputCount") == null)
                {
                    isComplete = false;
                }

                input += CalculateAddressSpaceDigitalInput(module);
            }

            // Uses the one-argument constructor when every module had a count, and states
            // Incomplete explicitly otherwise.
            return isComplete ? new CalculationResult(input) : new CalculationResult(input, CalculationStatus.Incomplete);
        }

        private CalculationResult CalculateAddressSpaceOutput(Device device, ISolutionGraph solutionGraph)
        {
            // Same walk as the input sum, but reading DigitalOutputCount, so the two totals can
            // disagree in completeness.
            IEnumerable<Module> pluggedModules = device.GetArticlesAllPluggedInRacks<Module>(solutionGraph);
            ValueWithUnit output = ValueWithUnit.CreateNull(Unit.Bit);
            bool isComplete = true;

            foreach (Module module in pluggedModules)
            {
                if (ProductService.GetArticlePropertyValue(module.Mlfb, "DigitalOutputCount") == null)
                {
                    isComplete = false;
                }

                output += CalculateAddressSpaceDigitalOutput(module);
            }

            return isComplete ? new CalculationResult(output) : new CalculationResult(output, CalculationStatus.Incomplete);
        }

        /// <summary>
        /// Maps a limit name to its calculation. Some names share a calculator: the sketch height
        /// uses the device height, and the sketch width uses the widest rack's module width, not
        /// the device width. Any name not listed throws CalculationServiceException with the name
        /// in the message.
        /// </summary>
        public override CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph)
        {
            switch (valueName)
            {
                case "Limits.DeviceDimension.Width":
                    return CalculateDeviceDimensionWidth(device, solutionGraph);
                case "Limits.DeviceDimension.Height":
                case "Limits.Sketch.Height":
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
                case "Limits.InputOutputSignals":
                    return CalculateInputOutputSignals(device, solutionGraph, ProductService);
                case "Limits.DeviceDimensionModules.Width":
                case "Limits.Sketch.Width":
                    return CalculateDeviceDimensionModulesWidth(device, solutionGraph);
                case "Limits.MotionCpuLoad":
                    return CalculateMotionCpuLoadSum(device, solutionGraph);
                case "Limits.MotionProcessingTime.Typic":
                    return CalculateMotionProcessingTime(device, solutionGraph);
                case "Limits.CurrentConsumption":
                    // The summary and the sum of current consumption are separate helper calls on
                    // the same rack articles.
                    return CalculationHelperDc24V.CalculateCurrentConsumptionSummaryForArticlesInRack(ProductService, solutionGraph, device);
                case "Limits.LimitsSumCurrentConsumption":
                    return CalculationHelperDc24V.CalculateSumCurrentConsumptionForArticlesInRack(ProductService, solutionGraph, device);
                case "CycleTimes.SelectionCriteria.Title":
                    return CalculateCycleTimesSelectionCriteria();
                case "Limits.SafetyReactionTime.Max":
                    return CalculateSafetyReactionTime(device, solutionGraph);
                case "Limits.MotionResources":
                    return CalculateMotionResourcesSum(device, solutionGraph);
                case "Limits.MotionExtendedResources":
                    return CalculateMotionExtendedResourcesSum(device, solutionGraph);
                case "Limits.FailsafeRuntime":
                    return CalculatedFailsafeRuntime(device, solutionGraph);
                case "Limits.FailsafeExtendedRuntime":
                    return CalculatedFailsafeExtendedRuntime(device, solutionGraph);
                default:
                    throw new CalculationServiceException("Calculation Controller-1500 for " + valueName + " not possible!");
            }
        }

        /// <summary>
        /// Per-article current consumption is delegated entirely to the DC 24 V helper, using the
        /// article's rack context in the solution graph.
        /// </summary>
        public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
        {
            return CalculationHelperDc24V.CalculateCurrentConsumptionInRack(ProductService, solutionGraph, article);
        }

        /// <summary>
        /// Builds one row per plugged module, rack by rack, in the order the helper returns the
        /// racks. The six columns are order number, slot, and current and max address space for
        /// input and output.
        /// </summary>
        private DataTable CalculateDetailedAddressSpace(Device device, ISolutionGraph solutionGraph)
        {
            var racks = DetailedCalculationHelper.GetOrderedRacks(device, solutionGraph);

            var columns = new[] { "Limits.OrderNumber", "MDC.CO.Slot", "Limits.AdressSpaceIn.Current", "Limits.AdressSpaceIn.Max", "Limits.AdressSpaceOut.Current", "Limits.AdressSpaceOut.Max" };

            var dataTable = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columns.Length, columns);

            // The rack name is only needed to tell slots apart when the device has more than one
            // rack.
            var multipleRacks = racks.Count > 1;
            foreach (var rack in racks)
            {
                var modules = rack.GetPluggedModules(solutionGraph);
                foreach (var module in modules)
                {
                    var slot = module.GetSlotIncoming(solutionGraph).Name.ToString(CultureInfo.InvariantCulture);

                    if (multipleRacks)
                    {
                        // Appends the rack name in parentheses. For example, slot 3 in rack R1
                        // becomes "3(R1)". A rack without a name leaves the slot unchanged.
                        slot += rack.Name != null ? "(" + rack.Name + ")" : string.Empty;
                    }

                    ValueWithUnit slotValue = ValueWithUnit.Create(slot, Unit.String);

                    ValueWithUnit input = CalculateAddressSpaceDigitalInput(module);
                    ValueWithUnit output = CalculateAddressSpaceDigitalOutput(module);
                    // Completeness is judged per module from whether its bit value is null, not
                    // from the property lookup used in the summed totals.
                    bool inputComplete = !input.IsNull;
                    bool outputComplete = !output.IsNull;

                    var currentPartNumberValue = new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String));
                    var currentSlotValue = new CalculationResult(slotValue);
                    var currentAddressSpaceInputValue = new CalculationResult(input, inputComplete ? CalculationStatus.Complete : CalculationStatus.Incomplete);
                    // Per-module rows have no maximum, so the max columns hold null string values.
                    var maxAddressSpaceInValue = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                    var currentAddressSpaceOutValue = new CalculationResult(output, outputComplete ? CalculationStatus.Complete : CalculationStatus.Incomplete);
                    var maxAddressSpaceOutValue = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                    // The values must be added in the same order as the columns array, or they
                    // land under the wrong headers.
                    dataTable.Rows.Add(currentPartNumberValue, currentSlotValue, currentAddressSpaceInputValue, maxAddressSpaceInValue, currentAddressSpaceOutValue, maxAddressSpaceOutValue);
                }
            }

            return dataTable;
        }

        /// <summary>
        /// Returns a detail table for a limit name. Unlike CalculateAsResult, an unknown name
        /// returns an empty DataTable instead of throwing.
        /// </summary>
        public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
        {
            switch (valueName)
            {
                case "Limits.DeviceDimension":
                    return DetailedCalculationHelper.CalculateDetailedModuleDimensionsWithoutMountingRail(device, solutionGraph, ProductService);

                case "Limits.InputOutputSignals":
                    return CalculateDetailedDigitalAnalogInputOutput(device, solutionGraph, ProductService);

                case "Limits.PowerLoss":
                    return DetailedCalculationHelper.CalculateDetailedModulePowerLoss(device, solutionGraph, ProductService, false);

                case "Limits.AdressSpace":
                    return CalculateDetailedAddressSpace(device, solutionGraph);

                case "Limits.CurrentConsumption":
                    return CalculationHelperDc24V.CalculateDetailedCurrentConsumptionForArticlesInRack(ProductService, solutionGraph, device, false);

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

        private CalculationResult CalculateDeviceDimensionDepth(Device currentDevice, ISolutionGraph solutionGraph)
        {
            // Collects the Depth property of every plugged module. The Select is lazy, so the
            // lookups run when the helper enumerates the values.
            IEnumerable<ValueWithUnit> depthValues = currentDevice.GetArticlesPluggedInRacks<Module>(solutionGraph).ToList().Select(
                module => ProductService.GetArticlePropertyValue(module.Mlfb, "Depth"));
            return CalculationHelper.CalculateDimensionInDouble(depthValues);
        }

        private CalculationResult CalculateDeviceDimensionHeight(Device currentDevice, ISolutionGraph solutionGraph)
        {
            // Same pattern as depth, using the Height property of each plugged module.
            IEnumerable<ValueWithUnit> heightValues = currentDevice.GetArticlesPluggedInRacks<Module>(solutionGraph).ToList().Select(
                countModule => ProductService.GetArticlePropertyValue(countModule.Mlfb, "Height"));
            return CalculationHelper.CalculateDimensionInDouble(heightValues);
        }

        private CalculationResult CalculateDeviceDimensionModulesWidth(Device currentDevice, ISolutionGraph solutionGraph)
        {
            // Reports the widest rack's module width. Racks are compared by the helper's width for
            // their plugged modules.
            var racks = currentDevice.GetArticlesUnplugged<Rack>(solutionGraph);
            // Starting at 0 m means a device without racks reports 0 m, still marked Complete.
            ValueWithUnit largestRackWidth = ValueWithUnit.Create("0", Unit.Meter);
            foreach (var rack in racks)
            {
                var detailedModulesWidth = CalculationHelper.CalculateModulesWidth(rack, solutionGraph, ProductService);
                // Only a strictly larger width replaces the current one, so between equal widths
                // the first rack wins. The value is rebuilt from its string and unit.
                if (detailedModulesWidth.CompareTo(largestRackWidth) > 0)
                {
                    largestRackWidth = ValueWithUnit.Create(detailedModulesWidth.AsString(), detailedModulesWidth.Unit);
                }
            }

            return new CalculationResult(largestRackWidth, CalculationStatus.Complete);
        }

        private CalculationResult CalculateDeviceDimensionWidth(Device currentDevice, ISolutionGraph solutionGraph)
        {
            return CalculationHelper.CalculateDeviceDimensionWidth(currentDevice, solutionGraph, ProductService);
        }

        private CalculationResult CalculateMaxAddressSpaceInput(Device currentDevice, ISolutionGraph solutionGraph)
        {
            Article cpuModule = CalculationHelper.GetCpuModule(currentDevice, solutionGraph, ProductService);

            // With no CPU module found, the result is a null bit value built with the one-argument
            // constructor.
            if (null == cpuModule) return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));

            var result = AddressSpaceHelperS71500.MaxInput(ProductService, cpuModule.Mlfb);
            // A maximum equal to 0 byte is treated as unknown and marked Incomplete. Any other
            // value is Complete.
            return new CalculationResult(result, result != 0.As(Unit.Byte) ? CalculationStatus.Complete : CalculationStatus.Incomplete);
        }

        private CalculationResult CalculateMaxAddressSpaceOutput(Device currentDevice, ISolutionGraph solutionGraph)
        {
            Article cpuModule = CalculationHelper.GetCpuModule(currentDevice, solutionGraph, ProductService);

            if (null == cpuModule) return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));

            var result = AddressSpaceHelperS71500.MaxOutput(ProductService, cpuModule.Mlfb);
            // Same zero check as the input maximum, applied to the output value from the helper.
            return new CalculationResult(result, result != 0.As(Unit.Byte) ? CalculationStatus.Complete : CalculationStatus.Incomplete);
        }

        private CalculationResult CalculatePowerLoss(Device currentDevice, ISolutionGraph solutionGraph)
        {
            // Power loss for the whole device is delegated to the shared helper with this class's
            // product service.
            return CalculationHelper.CalculatePowerLoss(currentDevice, solutionGraph, ProductService);
        }
    }
}
