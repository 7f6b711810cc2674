/*
 * Computes S7-400 configuration limits for one device in a solution graph: dimensions, address
 * space, module counts, backplane bus current, extension racks, power loss and current
 * consumption. Callers name a value by string. CalculateAsResult answers with a single
 * CalculationResult, and CalculateDetails answers with a per-module or per-rack DataTable. Most
 * figures are article properties read from the product service by each article's Mlfb and combined
 * through ValueWithUnit arithmetic. For backplane current, racks holding a Cpu or Im4611 module
 * count as central racks, and other racks typed "Extension" count as extension racks. The
 * maximum-value methods take a separate path once two or more CPUs are plugged into the racks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using Unit = Cyravex.Shared.Units.Unit;

namespace Cyravex.SelectionTool.Business.Calculation.Controller
{
    /// <summary>
    /// S7-400 variant of CalculationServiceBase. The constructor gives the same product service
    /// instance to the base class and also keeps it in _productService, and the private helpers
    /// below read catalogue data through it.
    /// </summary>
    public class CalculationServiceS7400 : CalculationServiceBase
    {
        /// <summary>
        /// Serves two roles: the article group name that identifies power supply modules, and the
        /// prefix of the source labels in the backplane tables.
        /// </summary>
        private const string Powersupply = "PowerSupply";
        /// <summary>
        /// Fallback label used in source texts when a central rack has no name.
        /// </summary>
        private const string Rack = "Rack";
        /// <summary>
        /// Fallback label used when an extension rack has no name.
        /// </summary>
        private const string ExtensionRack = "ExtensionRack";
        /// <summary>
        /// Prefix of the source label that the detailed backplane table gives modules in extension
        /// racks, e.g. "IM (UR2)".
        /// </summary>
        private const string InterfaceModule = "IM";
        private readonly IProductService _productService;

        public CalculationServiceS7400(IProductService productService) : base(productService)
        {
            _productService = productService;
        }

        /// <summary>
        /// Returns the Height property of the rack article itself, not a sum over its modules. A
        /// null rack gives a null value in meters.
        /// </summary>
        public override ValueWithUnit CalculateModulesHeight(Rack rack, ISolutionGraph solutionGraph)
        {
            if (null == rack)
            {
                return ValueWithUnit.CreateNull(Unit.Meter);
            }

            return _productService.GetArticlePropertyValue(rack.Mlfb, "Height");
        }

        /// <summary>
        /// Returns the Width property of the rack article itself. A null rack gives a null value in
        /// meters.
        /// </summary>
        public override ValueWithUnit CalculateModulesWidth(Rack rack, ISolutionGraph solutionGraph)
        {
            if (null == rack)
            {
                return ValueWithUnit.CreateNull(Unit.Meter);
            }

            return ProductService.GetArticlePropertyValue(rack.Mlfb, "Width");
        }


        /// <summary>
        /// Address space of an analog input module is its AnalogInputCount times the input
        /// resolution from CalculationHelper, rounded up by Ceiling. For example, a count of 8 and
        /// a resolution of 16 give 128 before rounding.
        /// </summary>
        private ValueWithUnit CalculateAddressSpaceAnalogInput(IArticle countModule)
        {
            var analogInputCount = _productService.GetArticlePropertyValue(countModule.Mlfb, "AnalogInputCount");

            // When the catalogue has no channel count, the null count is combined with a null Bit
            // value and the resolution is never looked up.
            if (analogInputCount.IsNull)
            {
                return analogInputCount * ValueWithUnit.CreateNull(Unit.Bit);
            }

            var resolution = CalculationHelper.GetAnalogInputResolution(countModule.Mlfb, _productService);
            return (resolution * analogInputCount).Ceiling();
        }

        /// <summary>
        /// Mirrors CalculateAddressSpaceAnalogInput, using AnalogOutputCount and the output
        /// resolution.
        /// </summary>
        private ValueWithUnit CalculateAddressSpaceAnalogOutput(IArticle countModule)
        {
            var analogOutputCount = _productService.GetArticlePropertyValue(countModule.Mlfb, "AnalogOutputCount");

            if (analogOutputCount.IsNull)
            {
                return analogOutputCount * ValueWithUnit.CreateNull(Unit.Bit);
            }

            var resolution = CalculationHelper.GetAnalogOutputResolution(countModule.Mlfb, _productService);
            return (resolution * analogOutputCount).Ceiling();
        }

        /// <summary>
        /// Multiplies the DigitalInputCount property by a null Bit value and rounds up with
        /// Ceiling. Unlike the analog variants, it has no resolution lookup and no separate branch
        /// for a missing count.
        /// </summary>
        private ValueWithUnit CalculateAddressSpaceDigitalInput(IArticle countModule)
        {
            return (_productService.GetArticlePropertyValue(countModule.Mlfb, "DigitalInputCount") * ValueWithUnit.CreateNull(Unit.Bit)).Ceiling();
        }

        /// <summary>
        /// Same pattern as CalculateAddressSpaceDigitalInput, applied to DigitalOutputCount.
        /// </summary>
        private ValueWithUnit CalculateAddressSpaceDigitalOutput(IArticle countModule)
        {
            return (_productService.GetArticlePropertyValue(countModule.Mlfb, "DigitalOutputCount") * ValueWithUnit.CreateNull(Unit.Bit)).Ceiling();
        }

        /// <summary>
        /// Summary backplane bus result. The device's unplugged racks are split into central and
        /// extension racks, each kind gets a three-column table (source, current, max), and the
        /// extension rows are merged into the central table. Racks that are neither central nor
        /// typed "Extension" produce no rows.
        /// </summary>
        private CalculationResult CalculateBackplaneBusCurrent(Device device, ISolutionGraph solutionGraph)
        {
            var racks = device.GetArticlesUnplugged<Rack>(solutionGraph).ToList();
            // Materialised with ToList because GetExtensionsRacks and the central table both
            // enumerate this set again.
            var centralRacks = GetRacksWithCpuOrIm461Module(solutionGraph, racks).ToList();

            var centralRackBackplaneBusCurrent = GetCentralRackBackplaneBusCurrent(solutionGraph, centralRacks);
            // The name says current, but this holds the lazily filtered extension racks. They are
            // enumerated inside GetExtentionsRackBackplaneBusCurrent.
            var extensionsRackBackplaneBusCurrent = GetExtensionsRacks(racks, centralRacks);
            var extentionsRackBackplaneBusCurrent = GetExtentionsRackBackplaneBusCurrent(solutionGraph, extensionsRackBackplaneBusCurrent);
            // Both tables declare the same three column names and no primary key, so
            // DataTable.Merge appends the extension rows after the central rows.
            centralRackBackplaneBusCurrent.Merge(extentionsRackBackplaneBusCurrent);

            // With no central or extension rack, a single row of three null ampere results is
            // added so the table is never empty, and the result is marked Incomplete.
            if (centralRackBackplaneBusCurrent.Rows.Count ==0)
            {
                centralRackBackplaneBusCurrent.Rows.Add(
                    new CalculationResult(ValueWithUnit.CreateNull(Unit.Ampere)),
                    new CalculationResult(ValueWithUnit.CreateNull(Unit.Ampere)),
                    new CalculationResult(ValueWithUnit.CreateNull(Unit.Ampere)));

                return new CalculationResult(centralRackBackplaneBusCurrent, CalculationStatus.Incomplete);
            }

            return new CalculationResult(centralRackBackplaneBusCurrent, CalculationStatus.Complete);
        }

        /// <summary>
        /// Reads a module's own CurrentConsumptionBackplaneBus property. It serves as the Select
        /// method group in GetCentralRackBackplaneBusCurrent and for central-rack rows in the
        /// detailed table.
        /// </summary>
        private ValueWithUnit CalculateCentralRackBackplaneBusCurrentModule(Module module)
        {
            return _productService.GetArticlePropertyValue(module.Mlfb, "CurrentConsumptionBackplaneBus");
        }

        /// <summary>
        /// Detailed backplane table with one row per plugged module, walking racks in the order
        /// from DetailedCalculationHelper.GetOrderedRacks. Its columns are order number, slot,
        /// source label, the module's own consumption, and the supply maximum. The maximum is only
        /// filled for power supply modules.
        /// </summary>
        private DataTable CalculateDetailedBackplaneBusCurrent(Device device, ISolutionGraph solutionGraph)
        {
            var orderedRacks = DetailedCalculationHelper.GetOrderedRacks(device, solutionGraph);
            var centralRacks = GetRacksWithCpuOrIm461Module(solutionGraph, orderedRacks).ToList();
            var extensionsRacks = GetExtensionsRacks(orderedRacks, centralRacks).ToList();

            string[] columns =
                {
                    "Limits.OrderNumber",
                    "MDC.CO.Slot",
                    "Limits.BackplaneBusCurrentSource",
                    "Limits.BackplaneBusCurrent.Current",
                    "Limits.BackplaneBusCurrent.Max"
                };
            var dataTable = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columns.Length, columns);
            // Slot texts get a rack suffix only when the device has more than one rack. For
            // example, slot "3" in rack "UR1" becomes "3 (UR1)", while a single-rack device shows
            // just "3".
            bool haveMultipleRacks = orderedRacks.Count > 1;
            foreach (var currentRack in orderedRacks)
            {
                var pluggedModules = currentRack.GetPluggedModules(solutionGraph);

                foreach (var currentModule in pluggedModules)
                {
                    // Item1 is the module's supply maximum and Item2 says whether that maximum is
                    // known. Item2 can be cleared again below for extension-rack modules.
                    var maxBackplaneBusCurrentWithIsSetProperty = GetMaxBackplaneBusCurrent(currentModule);
                    var backplaneBusCurrent = maxBackplaneBusCurrentWithIsSetProperty.Item1;
                    var isMaximumCurrentSet = maxBackplaneBusCurrentWithIsSetProperty.Item2;
                    // Starts as a null ampere value. Modules in racks that are neither central nor
                    // extension keep this null current and an empty source label.
                    var currentBackplaneBusCurrent = ValueWithUnit.CreateNull(Unit.Ampere);
                    // Despite its name, moduleName holds the rack's name. It only appears inside
                    // the source label.
                    var moduleName = currentRack.Name;
                    var moduleArtikelNumberOrName = string.Empty;

                    if (centralRacks.Contains(currentRack))
                    {
                        currentBackplaneBusCurrent += CalculateCentralRackBackplaneBusCurrentModule(
                            currentModule);
                        moduleName = moduleName ?? Rack;
                        moduleArtikelNumberOrName = Powersupply + " (" + moduleName + ")";
                    }
                    else if (extensionsRacks.Contains(currentRack))
                    {
                        var currentConsumptionBackplaneBus = _productService.GetArticlePropertyValue(
                            currentModule.Mlfb,
                            "CurrentConsumptionBackplaneBus");
                        // In an extension rack, a module without a consumption value marks its row
                        // Incomplete unless it belongs to the power supply group. Power supply
                        // modules are exempt from this check.
                        if (currentConsumptionBackplaneBus.IsNull && !_productService.IsMemberOfArticleGroup(currentModule.Mlfb,
                            Powersupply))
                        {
                            isMaximumCurrentSet = false;
                        }
                        currentBackplaneBusCurrent += currentConsumptionBackplaneBus;
                        moduleName = moduleName ?? ExtensionRack;
                        moduleArtikelNumberOrName = InterfaceModule + " (" + moduleName + ")";
                    }


                    // The slot name comes from the graph edge that the module is plugged into.
                    var actualSlot = currentModule.GetSlotIncoming(solutionGraph).Name;

                    if (haveMultipleRacks)
                    {
                        actualSlot += currentRack.Name != null
                            ? " (" + currentRack.Name + ")"
                            : string.Empty;
                    }

                    var typeOfCurrentSlot = ValueWithUnit.Create(actualSlot, Cyravex.Shared.Units.Unit.String);


                    var orderNumber = new CalculationResult(
                        ValueWithUnit.Create(
                            currentModule.Mlfb,
                            Cyravex.Shared.Units.Unit.String));

                    var actualSlotCalclationResult = new CalculationResult(typeOfCurrentSlot);
                    var backplaneBusCurrentSource = new CalculationResult(
                        ValueWithUnit.Create(
                            moduleArtikelNumberOrName,
                            Cyravex.Shared.Units.Unit.String));
                    // The current column is Complete only while isMaximumCurrentSet is still true.
                    // It turns false for a power supply lacking CurrentSupplyBackplaneBus, or for
                    // an extension-rack module lacking consumption.
                    var busCurrentCurrent = new CalculationResult(
                        currentBackplaneBusCurrent,
                        isMaximumCurrentSet
                            ? CalculationStatus.Complete
                            : CalculationStatus.Incomplete);
                    var busCurrentMax = new CalculationResult(
                        backplaneBusCurrent);

                    // Argument order must match the columns array above: order number, slot,
                    // source, current, max.
                    dataTable.Rows.Add(orderNumber, actualSlotCalclationResult,
                        backplaneBusCurrentSource, busCurrentCurrent, busCurrentMax);
                }
            }
            return dataTable;
        }

        /// <summary>
        /// Groups a rack's modules by shared backplane supply. A rack outside the RackUr2h group
        /// yields one list with all its plugged modules. A RackUr2h rack yields two lists, one for
        /// the first half of its slots and one for the second half.
        /// </summary>
        private IEnumerable<List<Module>> GetPluggedModulesPerRack(ISolutionGraph solutionGraph, Rack currentRack)
        {
            var pluggedModules = currentRack.GetPluggedModules(solutionGraph).ToList();
            if (!ProductService.IsMemberOfArticleGroup(currentRack.Mlfb, "RackUr2h"))
            {
                return new List<List<Module>> { pluggedModules };
            }

            var slots = currentRack.GetSlots(solutionGraph).ToList();
            // Integer division puts the middle slot of an odd count on the right. With 19 slots,
            // slots 0 to 8 form the left half and slots 9 to 18 the right half.
            int halfOfSlots = slots.Count / 2;
            var slotsLeft = slots.Take(halfOfSlots).Where(slot => slot.HasModule(solutionGraph)).ToList();
            // Except drops the occupied left slots. The empty left slots it keeps are removed by
            // the HasModule filter, so slotsRight ends up as the occupied slots of the second
            // half.
            var slotsRight = slots.Except(slotsLeft).Where(slot => slot.HasModule(solutionGraph));
            // Distinct merges a module that PluggedModule returns for several slots into one
            // entry, so its consumption is not summed twice.
            var modulesLeft = slotsLeft.Select(slot => slot.PluggedModule(solutionGraph)).Distinct().ToList();
            var modulesRight = slotsRight.Select(slot => slot.PluggedModule(solutionGraph)).Distinct().ToList();

            return new List<List<Module>> { modulesLeft, modulesRight };
        }

        /// <summary>
        /// Detailed dimension table with one row per plugged module. Height and depth are read from
        /// the module's properties and marked Incomplete when missing. The width column is always a
        /// null String-unit result.
        /// </summary>
        public DataTable CalculateDetailedModuleDimensions(Device device, ISolutionGraph solutionGraph)
        {
            var orderedRacks = DetailedCalculationHelper.GetOrderedRacks(device, solutionGraph);

            string[] columns =
                {
                    "Limits.OrderNumber",
                    "MDC.CO.Slot",
                    "Limits.DeviceDimension.Height",
                    "Limits.DeviceDimension.Depth",
                    "Limits.DeviceDimension.Width"
                };
            var dataTable = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columns.Length, columns);

            bool haveMultipleRacks = orderedRacks.Count > 1;
            foreach (var currentRack in orderedRacks)
            {
                var pluggedModules = currentRack.GetPluggedModules(solutionGraph);
                foreach (var currentModule in pluggedModules)
                {
                    var actualSlot = currentModule.GetSlotIncoming(solutionGraph).Name;
                    if (haveMultipleRacks)
                    {
                        // Unlike the backplane table, this rack suffix has no leading space: slot
                        // "3" in rack "UR1" becomes "3(UR1)".
                        actualSlot += currentRack.Name != null
                            ? "(" + currentRack.Name + ")"
                            : string.Empty;
                    }
                    var typeOfCurrentSlot = ValueWithUnit.Create(actualSlot, Cyravex.Shared.Units.Unit.String);

                    var height = _productService.GetArticlePropertyValue(currentModule.Mlfb, "Height");
                    var depth = _productService.GetArticlePropertyValue(currentModule.Mlfb, "Depth");
                    var moduleHeight = height;
                    var moduleDepth = depth;
                    var orderNumber = new CalculationResult(
                        ValueWithUnit.Create(
                            currentModule.Mlfb,
                            Cyravex.Shared.Units.Unit.String));
                    var actualSlotCalculationResult = new CalculationResult(typeOfCurrentSlot);
                    var moduleHeightCalculationResult = new CalculationResult(
                            moduleHeight,
                            height.IsNull
                                ? CalculationStatus.Incomplete
                                : CalculationStatus.Complete);
                    var moduleDepthCalculationResult = new CalculationResult(
                            moduleDepth,
                            depth.IsNull
                                ? CalculationStatus.Incomplete
                                : CalculationStatus.Complete);
                    var moduleWidthCalculationResult = new CalculationResult(
                        ValueWithUnit.CreateNull(Cyravex.Shared.Units.Unit.String));

                    dataTable.Rows.Add(orderNumber, actualSlotCalculationResult,
                        moduleHeightCalculationResult, moduleDepthCalculationResult,
                        moduleWidthCalculationResult);
                }
            }
            return dataTable;
        }

        /// <summary>
        /// Device depth is the first rack's Depth plus the value that
        /// CalculationHelper.CalculateDimensionInDouble derives from the depths of all modules
        /// plugged in racks. The status comes only from that module result, so a missing rack depth
        /// does not by itself mark the result Incomplete.
        /// </summary>
        private CalculationResult CalculateDeviceDimensionDepth(Device currentDevice, ISolutionGraph solutionGraph)
        {
            var depthRack = ValueWithUnit.CreateNull(Unit.Meter);
            var rack = currentDevice.GetArticlesUnplugged<Rack>(solutionGraph).FirstOrDefault();
            if(null!=rack)
            {
                depthRack = _productService.GetArticlePropertyValue(rack.Mlfb, "Depth");
            }

            var modulesInRacks = currentDevice.GetArticlesPluggedInRacks<Module>(solutionGraph).ToList();
            var result = CalculationHelper.CalculateDimensionInDouble(modulesInRacks.Select(countModule => _productService.GetArticlePropertyValue(countModule.Mlfb, "Depth")));

            var value = result.ValueWithUnit;

            return new CalculationResult(depthRack + value, result.Status);
        }

        /// <summary>
        /// Device height is the sum of all rack heights plus one rack distance, in millimeters, for
        /// each gap between racks. For example, three racks with DistanceBetweenRacks "40" add 2 ×
        /// 40 mm to the summed heights.
        /// </summary>
        private CalculationResult CalculateDeviceDimensionHeight(Device currentDevice, ISolutionGraph solutionGraph)
        {
            var racks = currentDevice.GetArticlesUnplugged<Rack>(solutionGraph).ToList();
            var totalHeight =
                CalculationHelper.CalculateTotalSumFromPropertiesInDouble(
                    racks.Select(rack => _productService.GetArticlePropertyValue(rack.Mlfb, "Height")), Unit.Meter);
            var valueWithUnit = totalHeight.ValueWithUnit;
            var distanceBetweenRacksValue = currentDevice["DistanceBetweenRacks.Value"];
            // If the distance is an empty string or there are no racks, the summed heights alone
            // are returned as Incomplete. The rack check also keeps the multiplier racks.Count - 1
            // from becoming negative.
            if (ObjectHelper.IsStringAndNullOrEmpty(distanceBetweenRacksValue) || racks.Count <= 0)
            {
                return new CalculationResult(valueWithUnit, CalculationStatus.Incomplete);
            }

            var distanceBetweenRacksValueWithUnit = ValueWithUnit.Create(distanceBetweenRacksValue as string, Unit.MilliMeter);
            valueWithUnit += ValueWithUnit.Create(racks.Count - 1, Unit.Number) * distanceBetweenRacksValueWithUnit;
            
            return new CalculationResult(valueWithUnit, totalHeight.Status);
        }

        /// <summary>
        /// Width of the modules alone, delegated to CalculationHelper with this service's product
        /// service.
        /// </summary>
        private CalculationResult CalculateDeviceDimensionModulesWidth(Device currentDevice,
            ISolutionGraph solutionGraph)
        {
            return CalculationHelper.CalculateDimensionModulesWidth(currentDevice, solutionGraph, _productService);
        }

        /// <summary>
        /// Overall device width, delegated to CalculationHelper.
        /// </summary>
        private CalculationResult CalculateDeviceDimensionWidth(Device currentDevice,
            ISolutionGraph solutionGraph)
        {
            return CalculationHelper.CalculateDeviceDimensionWidth(currentDevice, solutionGraph, _productService);
        }

        /// <summary>
        /// Current number of extension racks as counted by CalculationHelper, wrapped as a result
        /// with default status.
        /// </summary>
        private static CalculationResult CalculateLimitsExtensionRackCountCurrent(Device device,
            ISolutionGraph solutionGraph)
        {
            return new CalculationResult(CalculationHelper.CalculateLimitsExtensionRackCountCurrent(device, solutionGraph));
        }

        /// <summary>
        /// The allowed maximum is the fixed count 21, independent of the configuration.
        /// </summary>
        private static CalculationResult CalculateLimitsExtensionRackCountMax()
        {
            return new CalculationResult(ValueWithUnit.Create(21, Unit.Number));
        }

        /// <summary>
        /// With more than one CPU in the racks, the maximum input address space is the largest CPU
        /// value from CalculateMaxAddressSpaceInputLessCpu. Otherwise it is the first CPU's
        /// AdressSpaceInput, or a null Bit value when no CPU is plugged. The thresholds here (&gt;
        /// 1) and in the LessCpu method (&lt; 2) are complementary, so the two methods never call
        /// each other in a loop.
        /// </summary>
        private CalculationResult CalculateMaxAddressSpaceInput(Device currentDevice, ISolutionGraph solutionGraph)
        {
            if (currentDevice.GetPluggedModulesInRacksByArticleGroups(new[] { "Cpu" }, solutionGraph, _productService, false).ToList().Count > 1)
            {
                return new CalculationResult(
                    CalculateMaxAddressSpaceInputLessCpu(currentDevice, solutionGraph));
            }

            var cpuModule = GetCpuModule(currentDevice, solutionGraph);
            if (null == cpuModule)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
            }

            var maxAddressSpaceInput = _productService.GetArticlePropertyValue(cpuModule.Mlfb, "AdressSpaceInput");

            return new CalculationResult(maxAddressSpaceInput);
        }

        /// <summary>
        /// With two or more CPUs, returns the sum of every CPU's AdressSpaceInput. For example,
        /// 4096 and 8192 give 12288. Since at least two values exist on that path, DefaultIfEmpty
        /// never supplies its null. Otherwise it falls back to the single-CPU maximum.
        /// </summary>
        public ValueWithUnit CalculateMaxAddressSpaceInputAllCpuMax(Device currentDevice, ISolutionGraph solutionGraph)
        {
            const string cpu = "Cpu";

            var pluggedCpus = currentDevice.GetPluggedModulesInRacksByArticleGroups(new[] { cpu }, solutionGraph, _productService, false).ToList();

            var sumMaxAddressSpaceInput = pluggedCpus.Select(cpu => _productService.GetArticlePropertyValue(cpu.Mlfb, "AdressSpaceInput")).ToList();

            if (pluggedCpus.Count >= 2)
            {
                return sumMaxAddressSpaceInput.DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Bit)).Sum();
            }            

            return CalculateMaxAddressSpaceInput(currentDevice, solutionGraph).ValueWithUnit;
        }

        /// <summary>
        /// Returns the largest AdressSpaceInput among two or more CPUs. Fewer CPUs hand back to
        /// CalculateMaxAddressSpaceInput.
        /// </summary>
        public ValueWithUnit CalculateMaxAddressSpaceInputLessCpu(Device currentDevice, ISolutionGraph solutionGraph)
        {
            const string cpu = "Cpu";

            var pluggedCpus = currentDevice.GetPluggedModulesInRacksByArticleGroups(new[] { cpu }, solutionGraph, _productService, false).ToList();
            if (pluggedCpus.Count < 2)
            {
                return CalculateMaxAddressSpaceInput(currentDevice, solutionGraph).ValueWithUnit;
            }
            // A one-element array holds the running maximum. The Where lambda captures it and is
            // evaluated lazily inside the foreach, so each comparison sees the value stored in the
            // previous iteration.
            var maxAddressSpaceInput = new[] { ValueWithUnit.CreateNull(Unit.Bit) };

            // A value replaces the holder when the holder equals zero bytes or the value is
            // larger. Once the first value, say 2048, is held, 8192 replaces it and a following
            // 4096 does not, leaving 8192.
            foreach (var maxCurrentAddressSpaceInput in pluggedCpus.Select(cpu => _productService.GetArticlePropertyValue(cpu.Mlfb, "AdressSpaceInput"))
                         .Where(maxCurrentAddressSpaceInput => maxAddressSpaceInput[0] == 0.As(Unit.Byte) || maxCurrentAddressSpaceInput > maxAddressSpaceInput[0]))
            {
                maxAddressSpaceInput[0] = maxCurrentAddressSpaceInput;
            }

            return maxAddressSpaceInput[0];
        }

        /// <summary>
        /// Output counterpart of CalculateMaxAddressSpaceInput. Unlike the input version, a CPU
        /// without AdressSpaceOutput yields an Incomplete result instead of a default-status one.
        /// </summary>
        private CalculationResult CalculateMaxAddressSpaceOutput(Device currentDevice, ISolutionGraph solutionGraph)
        {
            if (currentDevice.GetPluggedModulesInRacksByArticleGroups(new[] { "Cpu" }, solutionGraph, _productService, false).ToList().Count > 1)
            {
                return new CalculationResult(CalculateMaxAddressSpaceOutputLessCpu(currentDevice, solutionGraph));
            }

            var cpuModule = GetCpuModule(currentDevice, solutionGraph);
            if (null == cpuModule)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
            }

            var maxAddressSpaceOutput = _productService.GetArticlePropertyValue(cpuModule.Mlfb, "AdressSpaceOutput");
            return maxAddressSpaceOutput.IsNull
                ? new CalculationResult(maxAddressSpaceOutput, CalculationStatus.Incomplete)
                : new CalculationResult(maxAddressSpaceOutput);
        }

        /// <summary>
        /// Sums AdressSpaceOutput over all CPUs when two or more are plugged. Otherwise it returns
        /// the single-CPU maximum.
        /// </summary>
        public ValueWithUnit CalculateMaxAddressSpaceOutputAllCpu(Device currentDevice, ISolutionGraph solutionGraph)
        {
            const string cpu = "Cpu";

            var pluggedCpus = currentDevice.GetPluggedModulesInRacksByArticleGroups(new[] { cpu }, solutionGraph, _productService, false).ToList();

            var sumMaxAddressSpaceOutput = pluggedCpus.Select(cpu => _productService.GetArticlePropertyValue(cpu.Mlfb, "AdressSpaceOutput")).ToList();

            if (pluggedCpus.Count >= 2)
            {
                return sumMaxAddressSpaceOutput.DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Bit)).Sum();
            }            

            return CalculateMaxAddressSpaceOutput(currentDevice, solutionGraph).ValueWithUnit;
        }

        /// <summary>
        /// Largest AdressSpaceOutput among two or more CPUs, found with the same captured-array
        /// loop as the input variant.
        /// </summary>
        public ValueWithUnit CalculateMaxAddressSpaceOutputLessCpu(Device currentDevice, ISolutionGraph solutionGraph)
        {
            const string cpu = "Cpu";

            var pluggedCpus = currentDevice.GetPluggedModulesInRacksByArticleGroups(new[] { cpu }, solutionGraph, _productService, false).ToList();
            if (pluggedCpus.Count < 2)
            {
                return CalculateMaxAddressSpaceOutput(currentDevice, solutionGraph).ValueWithUnit;
            }
            var maxAddressSpaceOutput = new[] { ValueWithUnit.CreateNull(Unit.Bit) };

            foreach (var maxCurrentAddressSpaceOutput in pluggedCpus.Select(cpu => _productService.GetArticlePropertyValue(cpu.Mlfb, "AdressSpaceOutput"))
                                                                .Where(maxCurrentAddressSpaceOutput => maxAddressSpaceOutput[0] == 0.As(Unit.Byte) || maxCurrentAddressSpaceOutput > maxAddressSpaceOutput[0]))
            {
                maxAddressSpaceOutput[0] = maxCurrentAddressSpaceOutput;
            }

            return maxAddressSpaceOutput[0];
        }

        /// <summary>
        /// Maximum module count. Several CPUs defer to CalculateMaxModuleCountLessCpu. A single CPU
        /// gives its MaxModuleCount, marked Incomplete when missing, and no CPU gives a null
        /// Number.
        /// </summary>
        private CalculationResult CalculateMaxModuleCount(Device currentDevice, ISolutionGraph solutionGraph)
        {
            if (currentDevice.GetPluggedModulesInRacksByArticleGroups(new[] { "Cpu" }, solutionGraph, _productService, false).ToList().Count > 1)
            {
                return new CalculationResult(CalculateMaxModuleCountLessCpu(currentDevice, solutionGraph));
            }

            var cpuModule = GetCpuModule(currentDevice, solutionGraph);
            if (null == cpuModule)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Number));
            }

            var maxModuleCount = _productService.GetArticlePropertyValue(cpuModule.Mlfb, "MaxModuleCount");

            return maxModuleCount.IsNull
                ? new CalculationResult(maxModuleCount, CalculationStatus.Incomplete)
                : new CalculationResult(maxModuleCount);
        }

        /// <summary>
        /// Returns an int rather than a ValueWithUnit. With two or more CPUs it sums each CPU's
        /// MaxModuleCount converted by AsInt, so 32 and 64 give 96.
        /// </summary>
        public int CalculateMaxModuleCountAllCpu(Device currentDevice, ISolutionGraph solutionGraph)
        {
            const string cpu = "Cpu";

            var pluggedCpu = currentDevice.GetPluggedModulesInRacksByArticleGroups(new[] { cpu }, solutionGraph, _productService, false).ToList();

            if (pluggedCpu.Count >= 2)
            {
                return pluggedCpu.Sum(cpu => _productService.GetArticlePropertyValue(cpu.Mlfb, "MaxModuleCount").AsInt());
            }            

            return (int)CalculateMaxModuleCount(currentDevice, solutionGraph).Value;
        }

        /// <summary>
        /// For two or more CPUs, the limit is the smallest non-null MaxModuleCount, whereas the
        /// address space methods take the largest. For example, 32 and 64 give 32. When every CPU
        /// lacks the property, DefaultIfEmpty yields a null Number.
        /// </summary>
        public ValueWithUnit CalculateMaxModuleCountLessCpu(Device currentDevice, ISolutionGraph solutionGraph)
        {
            const string cpu = "Cpu";

            var pluggedCpus = currentDevice.GetPluggedModulesInRacksByArticleGroups(new[] { cpu }, solutionGraph, _productService, false).ToList();
            if (pluggedCpus.Count < 2)
            {
                return CalculateMaxModuleCount(currentDevice, solutionGraph).ValueWithUnit;
            }
           

            return pluggedCpus.Select(cpu => _productService.GetArticlePropertyValue(cpu.Mlfb, "MaxModuleCount"))
                .Where(c => !c.IsNull)
                .DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Number))
                .Min();
        }

        /// <summary>
        /// Counts modules plugged in the device's racks, leaving out members of the Cpu, power
        /// supply and ActivationModule groups. The count is expressed in Unit.Number.
        /// </summary>
        private CalculationResult CalculateModuleCount(Device currentDevice, ISolutionGraph solutionGraph)
        {
            return new CalculationResult(currentDevice.GetArticlesPluggedInRacks<Module>(solutionGraph)
                .Where(module =>
                    !_productService.IsMemberOfArticleGroup((module.Mlfb), "Cpu") &&
                    !_productService.IsMemberOfArticleGroup(module.Mlfb, Powersupply) &&
                    !_productService.IsMemberOfArticleGroup((module.Mlfb), "ActivationModule"))
                .Count()
                .As(Unit.Number));
        }

        /// <summary>
        /// Typical power loss, delegated to CalculationHelper.
        /// </summary>
        private CalculationResult CalculatePowerLoss(Device currentDevice, ISolutionGraph solutionGraph)
        {
            return CalculationHelper.CalculatePowerLoss(currentDevice, solutionGraph, _productService);
        }

        /// <summary>
        /// Central-rack backplane table with one row per supply group from
        /// GetPluggedModulesPerRack. Each row holds a source label, the summed consumption of every
        /// module in the group, and the CurrentSupplyBackplaneBus of the group's first power
        /// supply. The maximum stays a null ampere value when the group has no power supply. All
        /// results keep the default status.
        /// </summary>
        private DataTable GetCentralRackBackplaneBusCurrent(ISolutionGraph solutionGraph,
            IEnumerable<Rack> cpuRacks)
        {
            var dt = new DataTable();
            dt.Columns.Add(new DataColumn("Limits.BackplaneBusCurrentSource", typeof(CalculationResult)));
            dt.Columns.Add(new DataColumn("Limits.BackplaneBusCurrent.Current", typeof(CalculationResult)));
            dt.Columns.Add(new DataColumn("Limits.BackplaneBusCurrent.Max", typeof(CalculationResult)));

            foreach (var currentRack in cpuRacks)
            {
                var pluggedModulesLists = GetPluggedModulesPerRack(solutionGraph, currentRack).ToList();
                for (var i = 0; i < pluggedModulesLists.Count; i++)
                {
                    var pluggedModules = pluggedModulesLists[i];
                    var maximalCurrentSupplyBackplaneBus = ValueWithUnit.CreateNull(Unit.Ampere);
                    var powerSupply = pluggedModules.FirstOrDefault(module =>
                        _productService.IsMemberOfArticleGroup(module.Mlfb, Powersupply));
                    if (null != powerSupply)
                    {
                        maximalCurrentSupplyBackplaneBus = _productService.GetArticlePropertyValue(
                            powerSupply.Mlfb,
                            "CurrentSupplyBackplaneBus");
                    }

                    // DefaultIfEmpty supplies a null milliampere value so that Sum has an element
                    // when the group holds no modules.
                    var currentUsageBackplaneBus = pluggedModules.Select(CalculateCentralRackBackplaneBusCurrentModule).DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.MilliAmpere)).Sum();
                    var rackName = currentRack.Name ?? Rack;
                    // The numbered suffix only appears for split racks. A RackUr2h rack named
                    // "UR2H" yields "PowerSupply (UR2H_1)" and "PowerSupply (UR2H_2)".
                    var suffix = pluggedModulesLists.Count > 1 ? "_" + (i + 1) : string.Empty;
                    var value = Powersupply + " (" + rackName + suffix + ")";
                    dt.Rows.Add(
                        new CalculationResult(ValueWithUnit.Create(value,Cyravex.Shared.Units.Unit.String)),
                        new CalculationResult(currentUsageBackplaneBus),
                        new CalculationResult(maximalCurrentSupplyBackplaneBus));
                }
            }
            return dt;
        }

        /// <summary>
        /// First module in the Cpu group plugged in the device's racks. The null-conditional
        /// operators return null when the lookup gives null or no CPU is found.
        /// </summary>
        private Article GetCpuModule(Device currentDevice, ISolutionGraph solutionGraph)
        {
            var pluggedCpus = currentDevice.GetPluggedModulesInRacksByArticleGroups(new[] { "Cpu" }, solutionGraph, _productService, false)?.ToList();
            return pluggedCpus?.FirstOrDefault();
        }

        /// <summary>
        /// Extension-rack backplane table, built per supply group like the central table but
        /// labelled "IM(name)". A group without a power supply gets null Number values marked
        /// Incomplete for both current and maximum.
        /// </summary>
        private DataTable GetExtentionsRackBackplaneBusCurrent(ISolutionGraph solutionGraph,
            IEnumerable<Rack> extentionsRacks)
        {
            var dt = new DataTable();
            dt.Columns.Add(new DataColumn("Limits.BackplaneBusCurrentSource", typeof(CalculationResult)));
            dt.Columns.Add(new DataColumn("Limits.BackplaneBusCurrent.Current", typeof(CalculationResult)));
            dt.Columns.Add(new DataColumn("Limits.BackplaneBusCurrent.Max", typeof(CalculationResult)));

            foreach (var currentRack in extentionsRacks)
            {
                var rackName = currentRack.Name ?? ExtensionRack;

                var pluggedModulesList = GetPluggedModulesPerRack(solutionGraph, currentRack).ToList();
                for (var i = 0; i < pluggedModulesList.Count; i++)
                {
                    var pluggedModules = pluggedModulesList[i];
                    var powerSupply = pluggedModules.FirstOrDefault(module =>
                        _productService.IsMemberOfArticleGroup(module.Mlfb, Powersupply));

                    var suffix = pluggedModulesList.Count > 1 ? "_" + (i + 1) : string.Empty;
                    var value = ValueWithUnit.Create("IM(" + rackName + suffix + ")", Cyravex.Shared.Units.Unit.String);

                    if (null==powerSupply)
                    {
                        dt.Rows.Add(                            
                            new CalculationResult(value),
                            new  CalculationResult(ValueWithUnit.CreateNull(Unit.Number), CalculationStatus.Incomplete),
                            new CalculationResult(ValueWithUnit.CreateNull(Unit.Number), CalculationStatus.Incomplete));
                        continue;
                    }


                    var maximalCurrentSupplyBackplaneBus = _productService.GetArticlePropertyValue(
                            powerSupply.Mlfb,
                            "CurrentSupplyBackplaneBus");

                    var maxCurrentSupply = maximalCurrentSupplyBackplaneBus;

                    // The sum is requested in Unit.Ampere, although the same property is summed
                    // without a unit in the central rack table.
                    var sumCurrentUsageBackplaneBus = CalculationHelper.CalculateTotalSumFromPropertiesInDouble(pluggedModules
                        .Select(module => _productService.GetArticlePropertyValue(module.Mlfb, "CurrentConsumptionBackplaneBus")), Unit.Ampere);
                    var currentCurrentSupply = sumCurrentUsageBackplaneBus.ValueWithUnit;

                    

                    // The current status comes from the summing helper, and the maximum is
                    // Incomplete when the power supply lacks CurrentSupplyBackplaneBus.
                    dt.Rows.Add(                       
                        new CalculationResult(value),
                        new CalculationResult(currentCurrentSupply, sumCurrentUsageBackplaneBus.Status),
                        new CalculationResult(maxCurrentSupply,
                            maximalCurrentSupplyBackplaneBus.IsNull
                                ? CalculationStatus.Incomplete
                                : CalculationStatus.Complete));
                }
            }
            return dt;
        }
        /// <summary>
        /// Extension racks are those not among the central racks whose RackType is exactly
        /// "Extension". The Where is lazy, so cpuRacks is consulted again on every enumeration.
        /// </summary>
        private static IEnumerable<Rack> GetExtensionsRacks(IEnumerable<Rack> racks, IEnumerable<Rack> cpuRacks)
        {
            return racks.Where(rack => false == cpuRacks.Contains(rack) && rack.RackType == "Extension");
        }

        /// <summary>
        /// Method that gets the max backplane bus current of a power supply module
        /// Also returns a bool stating if the maximum has been defined
        /// </summary>
        /// <param name="module"></param>
        /// <returns></returns>
        private Tuple<ValueWithUnit, bool> GetMaxBackplaneBusCurrent(IArticle module)
        {
            var result = ValueWithUnit.CreateNull(Unit.Ampere);
            var isMaxPropertySet = true;
            if (!_productService.IsMemberOfArticleGroup(module.Mlfb, Powersupply))
            {
                // Any module outside the power supply group counts as having a known maximum, so
                // it never marks a detail row Incomplete by itself.
                return new Tuple<ValueWithUnit, bool>(result, true);
            }

            var maxBackplaneBusCurrent = _productService.GetArticlePropertyValue(module.Mlfb,
                "CurrentSupplyBackplaneBus");

            // A power supply lacking CurrentSupplyBackplaneBus returns its null value together
            // with false.
            if (maxBackplaneBusCurrent.IsNull) isMaxPropertySet = false;

            return new Tuple<ValueWithUnit, bool>(maxBackplaneBusCurrent, isMaxPropertySet);
        }

        /// <summary>
        /// A rack counts as central when any of its plugged modules belongs to the Cpu group or the
        /// Im4611 group.
        /// </summary>
        private IEnumerable<Rack> GetRacksWithCpuOrIm461Module(ISolutionGraph solutionGraph, IEnumerable<Rack> racks)
        {
            return racks.Where(rack => rack.GetPluggedModules(solutionGraph).Any(
                module => _productService.IsMemberOfArticleGroup(module.Mlfb, "Cpu") ||
                          _productService.IsMemberOfArticleGroup(module.Mlfb, "Im4611")));
        }

        /// <summary>
        /// Maps a detail value name to its table. The switch compares names exactly and
        /// case-sensitively, and an unknown name yields an empty DataTable instead of an exception.
        /// </summary>
        public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
        {
            switch (valueName)
            {
                case "Limits.ModuleCount":
                    return DetailedCalculationHelper.CalculateDetailedModuleCount(device, solutionGraph, _productService);
                case "Limits.DeviceDimension":
                    return CalculateDetailedModuleDimensions(device, solutionGraph);
                case "Limits.InputOutputSignals":
                    return CalculateDetailedDigitalAnalogInputOutput(device, solutionGraph, _productService);
                case "Limits.PowerLoss":
                    return DetailedCalculationHelper.CalculateDetailedModulePowerLoss(device, solutionGraph, _productService);
                case "Limits.AdressSpace":
                    return DetailedCalculationHelper.CalculateDetailedAddressSpace(device, solutionGraph, _productService);
                case "Limits.BackplaneBusCurrent":
                    return CalculateDetailedBackplaneBusCurrent(device, solutionGraph);
                case "Limits.ExtensionRackCount":
                    return DetailedCalculationHelper.CalculateDetailedExtensionRackCount(device, solutionGraph, _productService);
                case "Limits.CurrentConsumption":
                    return CalculationHelperDc24V.CalculateDetailedCurrentConsumptionForArticlesInRack(ProductService, solutionGraph, device);
                default:
                    return new DataTable();
            }
        }

        /// <summary>
        /// Maps a summary value name to its calculation. The Sketch width and height names share
        /// the device dimension paths, and an unknown name throws CalculationServiceException with
        /// that name in the message.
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
                case "Limits.Sketch.Width":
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
                    return CalculateInputOutputSignals(device, solutionGraph, _productService);
                case "Limits.BackplaneBusCurrent":
                    return CalculateBackplaneBusCurrent(device, solutionGraph);
                case "Limits.ExtensionRackCount.Current":
                    return CalculateLimitsExtensionRackCountCurrent(device, solutionGraph);
                case "Limits.ExtensionRackCount.Max":
                    return CalculateLimitsExtensionRackCountMax();
                case "Limits.DeviceDimensionModules.Width":
                    return CalculateDeviceDimensionModulesWidth(device, solutionGraph);
                case "Limits.CurrentConsumption":
                    return CalculationHelperDc24V.CalculateCurrentConsumptionSummaryForArticlesInRack(ProductService,solutionGraph, device);
                default:
                    throw new CalculationServiceException(
                        "Calculation S7-400 for " + valueName + " not possible!");
            }


        }

        /// <summary>
        /// A power supply article gets its consumption from its own article data. Any other article
        /// gets the consumption of its rack from CalculationHelperDc24V, which is then converted by
        /// CalculateNormalFromMax.
        /// </summary>
        public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article,
            ISolutionGraph solutionGraph)
        {
            if (_productService.IsMemberOfArticleGroup(article.Mlfb, Powersupply))
            {
                return CalculationHelperDc24V.CalculateCurrentConsumptionForSingleArticle(_productService, article);
            }

            return CalculationHelperDc24V.CalculateNormalFromMax(CalculationHelperDc24V.CalculateCurrentConsumptionInRack(_productService, solutionGraph, article));
        }
    }
    
}
