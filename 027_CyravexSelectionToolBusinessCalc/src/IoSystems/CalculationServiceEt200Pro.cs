/*
 * Computes the limit values and the detailed per-module breakdown tables for an ET 200pro station
 * in the selection tool. Each computation works on a Device and the ISolutionGraph that holds its
 * racks, slots, modules and connections, and reads article data from the inherited ProductService.
 * CalculateAsResult and CalculateDetails take a value name and route it to a private calculation,
 * a CalculationHelper method or an inherited motion-control method. Currents for the L1 and L2
 * supplies are built per module and then summed or listed per rack. Load groups, which are runs of
 * modules fed by one supplying module, are rebuilt from the slot order on each call. Several
 * public static methods use those groups to decide whether another module still fits a group's
 * current budget.
 */
using System.Data;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.Shared.Units;
using Cyravex.Text;
using Cyravex.Collections.Generic;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using System.Globalization;
using System.Linq;
using System;

using Cyravex.SelectionTool.Business.Calculation.IoSystems.UtilsEt200Pro;
namespace Cyravex.SelectionTool.Business.Calculation.IoSystems
{
    /// <summary>
    ///     Calculates the diagrams / schemas of the requested values for a device.
    /// </summary>
    public class CalculationServiceEt200Pro : CalculationServiceMotionControlBase
    {
        /// <summary>
        /// Text source passed on only to the detailed ET 200pro dimension table.
        /// </summary>
        private readonly ITextProvider<string> _textProvider;
        /// <summary>
        /// Width of the terminating module, added to the module row width whenever the device has
        /// an interface module plugged.
        /// </summary>
        private static readonly ValueWithUnit TerminatingModuleWidth = ValueWithUnit.Create(19, Unit.MilliMeter);

        /// <summary>
        /// Article groups whose modules are left out of the detailed module count, because they are
        /// not counted as periphery.
        /// </summary>
        private static readonly IEnumerable<string> NotPeripheryModules = new List<string> 
        {
            "Interfacemodule",
            "PowerSupply"
        };

        /// <summary>
        ///     default constructor
        /// </summary>
        /// <param name="productService">Instance to get data from the product database</param>
        /// <param name="cpuLoadCalculatorFactory">The factory to create calculators that calculate cpu load dependent on the solutionGraph.</param>
        /// <param name="textProvider">Instance to get texts from for motionControl calculations.</param>
        /// <param name="accessorProvider">Instance to get the accessors for MotionControl calculation.</param>
        public CalculationServiceEt200Pro(IProductService productService, ICpuLoadCalculatorFactory cpuLoadCalculatorFactory, IMotionControlAccessorProvider accessorProvider, ITextProvider<string> textProvider)
            : base(productService, cpuLoadCalculatorFactory, accessorProvider)
        {
            // Stored so the dimension detail table can take its texts from it; every other
            // calculation uses the base-class services.
            _textProvider = textProvider;
        }

        /// <summary>
        /// Input address space is the general input address space of the device plus the part used
        /// by IO-Link masters; the false flag asks the IO-Link helper for input data.
        /// </summary>
        private CalculationResult CalculateAddressSpaceInput(Device device, ISolutionGraph solutionGraph)
        {
            // Passing false selects the input side of the IO-Link master calculation; the output
            // method passes true.
            var ioLinkMasterAddressSpace = CalculationHelper.CalculateAddressSpaceIoLinkMaster(device, solutionGraph, ProductService, false);
            // Only the value of the general result is used, so its status does not reach the
            // returned result.
            return new CalculationResult(CalculationHelper.CalculateAddressSpaceInput(device, solutionGraph, ProductService).ValueWithUnit + ioLinkMasterAddressSpace);
        }

        /// <summary>
        /// Output counterpart of CalculateAddressSpaceInput: the general output address space plus
        /// the IO-Link master output part.
        /// </summary>
        private CalculationResult CalculateAddressSpaceOutput(Device device, ISolutionGraph solutionGraph)
        {
            var ioLinkMasterAddressSpace = CalculationHelper.CalculateAddressSpaceIoLinkMaster(device, solutionGraph, ProductService, true);
            return new CalculationResult(CalculationHelper.CalculateAddressSpaceOutput(device, solutionGraph, ProductService).ValueWithUnit + ioLinkMasterAddressSpace);
        }

        /// <summary>
        ///     delegates the requested message to the matching method
        /// </summary>
        /// <param name="valueName">requested message</param>
        /// <param name="device">current device</param>
        /// <param name="solutionGraph">current solution</param>
        /// <exception cref="CalculationServiceException">be thrown when requested value is not supported</exception>
        /// <returns>CalculationResult</returns>
        public override CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph)
        {
            // Some value names are aliases: sketch width and module width map to the same
            // calculation, as do sketch height and device height. Names with no matching case fall
            // through to the exception below, unlike CalculateDetails, which returns an empty
            // table. Calculations not declared in this class come from
            // CalculationServiceMotionControlBase.
            switch (valueName)
            {
                case "Limits.ModuleCount.Current":
                    return CalculateModuleCount(device, solutionGraph);
                case "Limits.ModuleCount.Max":
                    return CalculateMaxModuleCount(device, solutionGraph);
                case "Limits.CurrentL1.Current":
                    return CalculateLimitsCurrent1LCurrent(device, solutionGraph);
                case "Limits.CurrentL1.Max":
                    // The L1 maximum is a fixed 5 A and does not depend on the device.
                    return CalculateMaxCurrentL1();
                case "Limits.CurrentL2.Current":
                    return CalculateLimitsCurrent2LCurrent(device, solutionGraph);
                case "Limits.CurrentL2.Max":
                    // Unlike L1, the L2 maximum is summed from the supplies of the plugged
                    // modules.
                    return CalculateMaxCurrentL2(device, solutionGraph);
                case "Limits.CurrentL2.LoadGroup":
                    // Returns the detailed L2 table wrapped in a CalculationResult instead of a
                    // single value.
                    return CalculateLoadGroupCurrent2L(device, solutionGraph);
                case "Limits.BackplaneBusWidth.Max":
                    // Fixed at 1000 mm for every device.
                    return CalculateMaxBackplaneBusWidth();
                case "Limits.BackplaneBusWidth.Current":
                    return CalculateBackplaneBusWidth(device, solutionGraph);
                case "Limits.DeviceDimensionModules.Width":
                case "Limits.Sketch.Width":
                    return CalculateDeviceDimensionModulesWidth(device, solutionGraph);
                case "Limits.DeviceDimension.Width":
                    return CalculateDeviceDimensionWidth(device, solutionGraph);
                case "Limits.Sketch.Height":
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
                case "Limits.Weight.Current":
                    return CalculateDeviceWeight(device, solutionGraph);
                case "Limits.Parameters.Current":
                    return CalculateParameterCount(device, solutionGraph);
                case "Limits.LoadGroupCurrent":
                    return CalculateLoadGroupCurrent(device, solutionGraph);
                case "Limits.LoadGroupCurrent400V":
                    return CalculateLoadGroup400V(device, solutionGraph);
                case "Limits.MotionCpuLoad":
                    return CalculateMotionCpuLoadSum(device, solutionGraph);
                case "Limits.MotionProcessingTime.Typic":
                    return CalculateMotionProcessingTime(device, solutionGraph);

                case "Limits.CurrentConsumption":
                    // Summed by the DC 24 V helper over the articles in the rack rather than by a
                    // method of this class.
                    return CalculationHelperDc24V.CalculateCurrentConsumptionSummaryForArticlesInRack(ProductService, solutionGraph, device);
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
            }

            // Thrown for any value name not covered above, so callers must only ask for supported
            // limits.
            throw new CalculationServiceException( "Calculation ET 200Pro for " + valueName + " not possible!");
        }

        /// <summary>
        /// Sums the catalogue Width of every module plugged in the device's racks except interface
        /// modules and power supplies, giving a result in metres. A module is skipped if any one of
        /// its article groups is in the excluded list.
        /// </summary>
        private CalculationResult CalculateBackplaneBusWidth(Device currentDevice, ISolutionGraph solutionGraph)
        {
            // Holds the same two groups as NotPeripheryModules but is kept as a separate local
            // list.
            var notBackplaneModules = new List<string> 
            {
                "Interfacemodule",
                "PowerSupply",
            };

            return CalculationHelper.CalculateTotalSumFromPropertiesInDouble(
                currentDevice.GetArticlesPluggedInRacks<Module>(solutionGraph)
                             .Select(module => new {module, modulesGroups = ProductService.GetArticleGroupNames(module.Mlfb)})
                             .Where(a => !a.modulesGroups.Any(mG => notBackplaneModules.Contains(mG)))
                             .Select(a => a.module)
                             .Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, "Width")), Unit.Meter);
        }

        /// <summary>
        /// L1 current for one module. Start with the catalogue CurrentConsumptionL1, or 0 A when it
        /// is missing. For digital input and digital input/output modules, add the EncoderCurrent
        /// set on this module instance (in mA). Finally, add the consumption of RFID readers
        /// connected to the module. A null module throws ArgumentException.
        /// </summary>
        private ValueWithUnit CalculateCurrent1LForModule(Article module, ISolutionGraph solutionGraph)
        {
            if (null == module)
            {
                throw new ArgumentException("module is not set");
            }

            // Default used when the catalogue has no L1 consumption, so a missing property counts
            // as zero instead of making the sum null.
            var current1LValue = ValueWithUnit.Create("0", Unit.Ampere);
            var currentConsumptionL1 = ProductService.GetArticlePropertyValue(module.Mlfb, "CurrentConsumptionL1");

            if (!currentConsumptionL1.IsNull)
            {
                current1LValue = currentConsumptionL1;
            }

            var sum1LCurrent = current1LValue;

            if (ProductService.IsMemberOfArticleGroup(module.Mlfb, "DigitalInput")
                    || ProductService.IsMemberOfArticleGroup(module.Mlfb, "DigitalInputOutput"))
            {
                var encoderCurrentValue = ValueWithUnit.Create("0", Unit.MilliAmpere);
                // EncoderCurrent is read from the module instance's own property bag, not from the
                // catalogue, so it reflects the value set in the configuration.
                var encoderCurrentProperty = ValueWithUnit.Create(module["EncoderCurrent"] as string, Unit.MilliAmpere);

                if (!encoderCurrentProperty.IsNull)
                {
                    encoderCurrentValue = encoderCurrentProperty;
                }

                sum1LCurrent += encoderCurrentValue;
            }

            // Readers fed through this module count toward its L1 load.
            sum1LCurrent += GetReaderConsumption(module, solutionGraph);

            // The round trip through decimal limits the double to 15 significant digits, so binary
            // noise such as 0.30000000000000004 comes back as 0.3 before the value is shown or
            // summed.
            return ValueWithUnit.Create(Convert.ToDouble(Convert.ToDecimal(sum1LCurrent.AsDouble())),sum1LCurrent.Unit);
        }

        /// <summary>
        /// L2 current for one module. Start with the catalogue CurrentConsumptionL2, or 0 mA when
        /// it is missing. For digital output and digital input/output modules, add the instance
        /// SumCurrent, which is stored in amperes and converted to milliamperes. For example, a
        /// base of 20 mA plus a SumCurrent of "1.5" gives 1520 mA. A null module throws
        /// ArgumentException.
        /// </summary>
        private ValueWithUnit CalculateCurrent2LForModule(Article module)
        {
            if (null == module)
            {
                throw new ArgumentException("module is not set");
            }

            var current2LValue = ValueWithUnit.Create("0", Unit.MilliAmpere);
            var currentConsumptionL2 = ProductService.GetArticlePropertyValue(module.Mlfb, "CurrentConsumptionL2");

            if (!currentConsumptionL2.IsNull)
            {
                current2LValue = currentConsumptionL2;
            }

            if (ProductService.IsMemberOfArticleGroup(module.Mlfb, "DigitalOutput")
                || ProductService.IsMemberOfArticleGroup(module.Mlfb, "DigitalInputOutput"))
            {
                var outputL2CurrentValue = ValueWithUnit.Create("0", Unit.MilliAmpere); 
                // The instance SumCurrent string is read as amperes; an absent property yields a
                // null value, and the zero default is then kept.
                var outputL2CurrentProperty = ValueWithUnit.Create(module["SumCurrent"] as string, Unit.Ampere);

                if (!outputL2CurrentProperty.IsNull)
                {
                    outputL2CurrentValue = outputL2CurrentProperty.AsUnit(Unit.MilliAmpere);
                }

                // Only output-capable modules reach this sum; every other module returns just its
                // catalogue L2 consumption.
                return current2LValue + outputL2CurrentValue;
            }

            return current2LValue;
        }

        public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
        {
            // Per-article current consumption is delegated to the DC 24 V helper, the same one
            // used for the Limits.CurrentConsumption summary.
            return CalculationHelperDc24V.CalculateCurrentConsumptionInRack(ProductService, solutionGraph, article);
        }

        /// <summary>
        /// Builds one row per plugged module, rack by rack in the order the helper returns. Each
        /// row holds the order number, the slot label, the L1 current in mA and the L1 maximum.
        /// Only interface modules fill the maximum column, with their CurrentSupplyL1. Every other
        /// module leaves that column null and shows its own L1 current from
        /// CalculateCurrent1LForModule.
        /// </summary>
        private DataTable CalculateDetailedCurrent1L(Device device, ISolutionGraph solutionGraph)
        {
            var racks = DetailedCalculationHelper.GetOrderedRacks(device, solutionGraph);

            String[] columnsNameArray1 = { "Limits.OrderNumber", "MDC.CO.Slot", "Limits.CurrentL1.Current", "Limits.CurrentL1.Max" };
            var resultTable1 = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columnsNameArray1.Length, columnsNameArray1);

            // When there is more than one rack, the rack name is appended to the slot label, so
            // that equal slot names in different racks can still be told apart.
            bool advancedDiag = racks.Count > 1;

            foreach (var rack in racks)
            {
                var modules = rack.GetPluggedModules(solutionGraph);

                foreach (var module in modules)
                {
                    var row = module.GetSlotIncoming(solutionGraph).Name;

                    if (advancedDiag)
                    {
                        // A rack without a name adds nothing, so its label is just the slot name.
                        row += rack.Name != null ? "(" + rack.Name + ")" : string.Empty;
                    }

                    var mlfbCeValue = new CalculationResult(ValueWithUnit.Create(module.Mlfb));
                    var slotCeValue = new CalculationResult(ValueWithUnit.Create(row));

                    CalculationResult current1LValueCe;
                    var maxCurrent1LValueCe = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));

                    // Interface modules supply L1 rather than consume from it, so their row shows
                    // their own consumption against their supply capacity.
                    if (ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule"))
                    {
                        var maxCurrentSupplyL1 = ProductService.GetArticlePropertyValue(module.Mlfb, "CurrentSupplyL1").AsUnit(Unit.MilliAmpere);
                        var interfaceCurrent1LValue = GetInterfaceModuleCurrentConsumption(module.Mlfb).AsUnit(Unit.MilliAmpere);

                        current1LValueCe = new CalculationResult(interfaceCurrent1LValue);
                        maxCurrent1LValueCe = new CalculationResult(maxCurrentSupplyL1);
                    }
                    else
                    {
                        var current1LValue = CalculateCurrent1LForModule(module, solutionGraph).AsUnit(Unit.MilliAmpere);

                        // A null current is kept in the table but marked Incomplete, so the
                        // missing data is visible to the consumer.
                        current1LValueCe = current1LValue.IsNull ? new CalculationResult(current1LValue, CalculationStatus.Incomplete) : new CalculationResult(current1LValue);
                    }

                    resultTable1.Rows.Add(mlfbCeValue, slotCeValue, current1LValueCe, maxCurrent1LValueCe);
                }
            }

            return resultTable1;
        }

        /// <summary>
        /// Lists the modules of each 24 V load group, as found by GetLoadGroups, in group order.
        /// Supplying modules (interface modules, power modules and ET200ProSumCurrent2LMax modules)
        /// fill only the maximum column, with a null current. All other modules fill only the
        /// current column with their L2 consumption. When there are no load groups, only the empty
        /// table with its columns is returned.
        /// </summary>
        private DataTable CalculateDetailedCurrent2L(Device device, ISolutionGraph solutionGraph)
        {
            String[] columnsNameArray = { "Limits.OrderNumber", "MDC.CO.Slot", "Limits.CurrentL2.LoadGroup", "Limits.CurrentL2.Current", "Limits.CurrentL2.Max" };

            var resultTable = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columnsNameArray.Length, columnsNameArray);

            var loadGroups = GetLoadGroups(device, solutionGraph, ProductService).ToList();

            if (loadGroups.Count <= 0)
            {
                return resultTable;
            }

            foreach (var loadGroup in loadGroups)
            {
                foreach (var module in loadGroup.Modules.ToList())
                {
                    var row = module.GetSlotIncoming(solutionGraph).Name;

                    var mlfbCeValue = new CalculationResult(ValueWithUnit.Create(module.Mlfb));
                    var slotCeValue = new CalculationResult(ValueWithUnit.Create(row));
                    // The group's Count value is repeated on each row so the rows can be grouped
                    // by load group.
                    var countCeValue = new CalculationResult(ValueWithUnit.Create(loadGroup.Count));

                    var current2LValueCe = new CalculationResult(ValueWithUnit.CreateNull(Unit.Ampere));
                    var maxCurrent2LValueCe = new CalculationResult(ValueWithUnit.CreateNull(Unit.Ampere));
                    // A module in any of these three groups is treated as an L2 supplier, and its
                    // row shows a supply limit instead of a consumption.
                    if (ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule")
                        || ProductService.IsMemberOfArticleGroup(module.Mlfb, "Powermodule")
                        || ProductService.IsMemberOfArticleGroup(module.Mlfb, "ET200ProSumCurrent2LMax"))
                    {
                        // The first accessory in the Terminalmodule group provides the supply
                        // limit; a supplier without one keeps a null maximum unless the
                        // SumCurrent2LMax branch below sets it.
                        var terminalModule = module.GetAccessories(solutionGraph).FirstOrDefault(item => ProductService
                            .IsMemberOfArticleGroup(item.Mlfb, "Terminalmodule"));

                        bool isModuleSumCurrent2LMax = ProductService.IsMemberOfArticleGroup(module.Mlfb, "ET200ProSumCurrent2LMax");

                        if (terminalModule != null)
                        {
                            var maxCurrentSupplyL2 = ProductService.GetArticlePropertyValue(terminalModule.Mlfb, "PowerSupplyMax");

                            maxCurrent2LValueCe =
                                new CalculationResult(
                                    MaxL2ValueValidation(maxCurrentSupplyL2)
                                    .AsUnit(Unit.MilliAmpere));
                        }
                        // Runs after the terminal module branch, so for a module that has both,
                        // its own SumCurrent2LMax overrides the terminal module value; both are
                        // capped at 10 A and shown in mA.
                        if (isModuleSumCurrent2LMax)
                        {
                            var sumCurrent2L = ProductService.GetArticlePropertyValue(module.Mlfb, "SumCurrent2LMax");

                            maxCurrent2LValueCe =
                                new CalculationResult(
                                    MaxL2ValueValidation(sumCurrent2L)
                                    .AsUnit(Unit.MilliAmpere));
                        }
                    }
                    else
                    {
                        var current2LValue = CalculateCurrent2LForModule(module).AsUnit(Unit.MilliAmpere);
                        current2LValueCe = current2LValue.IsNull ? new CalculationResult(current2LValue, CalculationStatus.Incomplete)
                            : new CalculationResult(current2LValue);
                    }
                    resultTable.Rows.Add(mlfbCeValue, slotCeValue, countCeValue, current2LValueCe, maxCurrent2LValueCe);
                }
            }

            return resultTable;
        }


        /// <summary>
        /// Caps an L2 supply limit at 10 A: for example, 16 A becomes 10 A, while 8 A is returned
        /// unchanged. The result is a new 10 A value, so the unit of a capped input is not kept.
        /// </summary>
        private static ValueWithUnit MaxL2ValueValidation(ValueWithUnit currentSupply2LValue)
        {
            var currentSupply2LValueToCompare = ValueWithUnit.Create(10, Unit.Ampere);
            if (currentSupply2LValue > currentSupply2LValueToCompare)
            {
                return ValueWithUnit.Create(10, Unit.Ampere);
            }
            return currentSupply2LValue;
        }

        /// <summary>
        /// Detail rows for the 24 V load groups. Each module of each group gets one row holding its
        /// instance SumCurrent in amperes and the group's Count value. The maximum column is left
        /// null on every row. When there are no load groups, the empty table is returned.
        /// </summary>
        private DataTable CalculateDetailedGroupCurrent(Device device, ISolutionGraph solutionGraph)
        {
            String[] columnsNameArray2 = { "Limits.OrderNumber", "MDC.CO.Slot", "Limits.LoadGroupTable.Count", "Limits.LoadGroupTable.Current", "Limits.LoadGroupTable.Max" };

            var resultTable2 = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columnsNameArray2.Length, columnsNameArray2);

            var loadGroups = GetLoadGroups(device, solutionGraph, ProductService).ToList();

            if (loadGroups.Count <= 0)
            {
                return resultTable2;
            }

            foreach (var loadGroup in loadGroups)
            {
                foreach (var module in loadGroup.Modules.ToList())
                {
                    // Read from the module instance; for a module that the load-group checks have
                    // not given a SumCurrent, this is null.
                    var currentConsumption = ValueWithUnit.Create(module["SumCurrent"] as string, Unit.Ampere);
                    var row = module.GetSlotIncoming(solutionGraph).Name;
                    var mlfbCeValue = new CalculationResult(ValueWithUnit.Create(module.Mlfb));
                    var slotCeValue = new CalculationResult(ValueWithUnit.Create(row));
                    var countCeValue = new CalculationResult(ValueWithUnit.Create(loadGroup.Count));
                    var sumCurrentGroupValueCe = new CalculationResult(currentConsumption.AsUnit(Unit.Ampere));
                    var maxSumCurrentGroupValueCe = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));

                    resultTable2.Rows.Add(mlfbCeValue, slotCeValue, countCeValue, sumCurrentGroupValueCe, maxSumCurrentGroupValueCe);
                }
            }

            return resultTable2;
        }

        /// <summary>
        /// Same layout as the 24 V group table, but for the 400 V groups from GetLoadGroups400V and
        /// their SumCurrent400V values. A missing value is marked Incomplete here, whereas the 24 V
        /// table does not mark it.
        /// </summary>
        private DataTable CalculateDetailedGroupCurrent400V(Device device, ISolutionGraph solutionGraph)
        {
            String[] columnsNameArray2 = { "Limits.OrderNumber", "MDC.CO.Slot", "Limits.LoadGroupTable.Count", "Limits.LoadGroupTable.Current", "Limits.LoadGroupTable.Max" };

            var resultTable2 = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columnsNameArray2.Length, columnsNameArray2);

            var loadGroups = GetLoadGroups400V(device, solutionGraph, ProductService).ToList();

            if (loadGroups.Count <= 0)
            {
                return resultTable2;
            }

            foreach (var loadGroup in loadGroups)
            {
                foreach (var module in loadGroup.Modules.ToList())
                {
                    var currentConsumption = ValueWithUnit.Create(module["SumCurrent400V"] as string, Unit.Ampere);
                    var row = module.GetSlotIncoming(solutionGraph).Name;
                    var mlfbCeValue = new CalculationResult(ValueWithUnit.Create(module.Mlfb));
                    var slotCeValue = new CalculationResult(ValueWithUnit.Create(row));
                    var countCeValue = new CalculationResult(ValueWithUnit.Create(loadGroup.Count));
                    var sumCurrentGroupValueCe = new CalculationResult(currentConsumption.AsUnit(Unit.Ampere),currentConsumption.IsNull?CalculationStatus.Incomplete:CalculationStatus.Complete);
                    var maxSumCurrentGroupValueCe = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                    resultTable2.Rows.Add(mlfbCeValue, slotCeValue, countCeValue, sumCurrentGroupValueCe, maxSumCurrentGroupValueCe);
                }
            }


            return resultTable2;
        }

        /// <summary>
        /// Lists every plugged module that counts toward the module limit, one row each with a
        /// count of 1. Interface modules and power supplies are skipped. The slot label is the
        /// numeric slot position, written with the invariant culture, plus the rack name when there
        /// are several racks. The maximum column stays null.
        /// </summary>
        private DataTable CalculateDetailedModuleCount(Device device, ISolutionGraph solutionGraph)
        {
            var racks = DetailedCalculationHelper.GetOrderedRacks(device, solutionGraph);

            String[] columnsNameArray = { "Limits.OrderNumber", "MDC.CO.Slot", "Limits.ModuleCount.Current", "Limits.ModuleCount.Max" };

            var resultTable = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columnsNameArray.Length, columnsNameArray);

            bool advancedDiag = racks.Count > 1;

            foreach (var rack in racks)
            {
                var modules = rack.GetPluggedModules(solutionGraph);

                foreach (var module in modules)
                {
                    var articles = ProductService.GetArticleGroupNames(module.Mlfb);
                    // Any shared group name excludes the module; the Intersect check is the same
                    // rule as the Where clause in CalculateBackplaneBusWidth.
                    if (articles.Intersect(NotPeripheryModules).Any())
                    {
                        continue;
                    }
                    var row = module.GetSlotIncoming(solutionGraph).SlotPositionInRack.ToString(CultureInfo.InvariantCulture);

                    if (advancedDiag)
                    {
                        row += rack.Name != null ? "(" + rack.Name + ")" : string.Empty;
                    }

                    var mlfbCeValue = new CalculationResult(ValueWithUnit.Create(module.Mlfb));
                    var slotCeValue = new CalculationResult(ValueWithUnit.Create(row));
                    var moduleCountCeValue = new CalculationResult(ValueWithUnit.Create(1D));
                    var maxModuleCountCeValue = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));

                    resultTable.Rows.Add(mlfbCeValue, slotCeValue, moduleCountCeValue, maxModuleCountCeValue);
                }
            }

            return resultTable;
        }

        /// <summary>
        ///     delegates the requested message to the matching method
        /// </summary>
        /// <param name="valueName">requested message</param>
        /// <param name="device">current device</param>
        /// <param name="solutionGraph">current solution</param>
        /// <exception cref="CalculationServiceException">be thrown when requested value is not supported</exception>
        /// <returns>DataTable</returns>
        public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
        {
            // Routes a detail request to a table builder, either here, in
            // DetailedCalculationHelper, in CalculationHelperDc24V or in the base class. An
            // unsupported name gives an empty DataTable rather than an exception.
            switch (valueName)
            {

                // Uses this class's own table, which leaves out interface modules and power
                // supplies.
                case "Limits.ModuleCount":
                    
                    return CalculateDetailedModuleCount(device, solutionGraph);

                case "Limits.DeviceDimension":
                    return DetailedCalculationHelper.CalculateDetailedModuleDimensionsForEt200Pro(device, solutionGraph, ProductService, _textProvider);
                case "Limits.InputOutputSignals":
                    return CalculateDetailedDigitalAnalogInputOutput(device, solutionGraph, ProductService);
                case "Limits.PowerLoss":
                    return DetailedCalculationHelper.CalculateDetailedModulePowerLoss(device, solutionGraph, ProductService,false);
                case "Limits.AdressSpace":
                    return DetailedCalculationHelper.CalculateDetailedAddressSpaceForEt200(device, solutionGraph, ProductService);
                // The case label has to match the requested value name character for character, so
                // it must be kept exactly as callers send it.
                case "Limist.PowerSegments":
                    return DetailedCalculationHelper.CalculateDetailedPowerSegments(device, solutionGraph, ProductService);

                case "Limits.Weight":
                    return DetailedCalculationHelper.CalculateDetailedModuleWeight(device, solutionGraph, ProductService);

                case "Limits.BackplaneBusWidth":
                    return DetailedCalculationHelper.CalculateDetailedBackplaneBusWidth(device, solutionGraph, ProductService);

                case "Limits.CurrentL1":
                    return CalculateDetailedCurrent1L(device, solutionGraph);

                case "Limits.CurrentL2":
                    return CalculateDetailedCurrent2L(device, solutionGraph);

                case "Limits.LoadGroupCurrent":
                    return CalculateDetailedGroupCurrent(device, solutionGraph);

                case "Limits.LoadGroupCurrent400V":
                    return CalculateDetailedGroupCurrent400V(device, solutionGraph);

                case "Limits.CurrentConsumption":
                    // The false argument is passed through to the DC 24 V helper unchanged.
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
            }

            // Empty result for unknown names, so the caller gets a table with no columns and no
            // rows.
            return new DataTable();
        }

        private CalculationResult CalculateDeviceDimensionDepth(Device device, ISolutionGraph solutionGraph)
        {
            return CalculationHelper.CalculateDeviceDimensionDepth(device, solutionGraph, ProductService);
        }

        private CalculationResult CalculateDeviceDimensionHeight(Device currentDevice, ISolutionGraph solutionGraph)
        {
            return CalculationHelper.CalculateDimensionHeight(currentDevice, solutionGraph, ProductService);
        }

        /// <summary>
        /// Width of the module row. Sum the catalogue Width of every plugged module whose instance
        /// flag ModuleInSeparateRack is false, then add the 19 mm terminating module if any
        /// interface module is plugged. For example, modules totalling 270 mm plus 19 mm give 289
        /// mm. The status of the width sum is passed on to the result.
        /// </summary>
        private CalculationResult CalculateDeviceDimensionModulesWidth(Device device, ISolutionGraph solutionGraph)
        {
            var widths = CalculationHelper.CalculateTotalSumFromPropertiesInDouble(device.GetArticlesPluggedInRacks<Module>(solutionGraph)
              .ToList().Where(module => false == module.GetBooleanProperty("ModuleInSeparateRack"))
              .Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, "Width"))
              , Unit.Meter);
            
            var moduleIntended = widths.ValueWithUnit;
            // True whenever at least one interface module is plugged in the device's racks.
            var interfaceModuleNotInSeperateRack =
                device.GetPluggedModulesInRacksByArticleGroup("Interfacemodule", solutionGraph, ProductService)
                    .Any();
            if (interfaceModuleNotInSeperateRack)
            {
                moduleIntended += TerminatingModuleWidth;
            }
            return new CalculationResult(moduleIntended, widths.Status);
        }

        private CalculationResult CalculateDeviceDimensionWidth(Device currentDevice, ISolutionGraph solutionGraph)
        {
            return CalculationHelper.CalculateDeviceDimensionWidth(ProductService, currentDevice, solutionGraph);
        }

        private CalculationResult CalculateDeviceWeight(Device device, ISolutionGraph solutionGraph)
        {
            return CalculationHelper.CalculateDimensionWeight(device, solutionGraph, ProductService);
        }

        /// <summary>
        /// Total L1 current in mA. Sum the per-module L1 currents of electronic modules, motor
        /// starters and F-switches, then add the interface module's own consumption, convert to mA
        /// and round up. Without an interface module the result is a null ampere value. For
        /// example, modules totalling 0.1234 A plus an interface module using 50 mA give 173.4 mA,
        /// which is reported as 174 mA.
        /// </summary>
        private CalculationResult CalculateLimitsCurrent1LCurrent(Device device, ISolutionGraph solutionGraph)
        {
            var moduleGroups = new List<string> { "ElectronicModule", "MotorStarter", "Fswitch" };

            // The false flag is passed through to the plugged-module query unchanged.
            var pluggedModules = device.GetPluggedModulesInRacksByArticleGroups(moduleGroups, solutionGraph, ProductService, false);

            var interfaceModule = GetInterfaceModule(device, solutionGraph);

            if (null == interfaceModule)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Ampere));
            }

            // Looked up before the sum is built, so the interface module's own consumption is
            // added on top of the module sum.
            var interfaceL1CurrentConsumtion = GetInterfaceModuleCurrentConsumption(interfaceModule.Mlfb);


            var ct = CalculationHelper.CalculateTotalSumFromPropertiesInDouble(pluggedModules.Select(module => CalculateCurrent1LForModule(module, solutionGraph)),
                Unit.Ampere).ValueWithUnit;
            // A module sum of exactly 0 A is reported as null and Incomplete, so the interface
            // module's consumption is not shown alone as if it were the whole load.
            if (ct == 0.As(Unit.Ampere))
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.MilliAmpere),CalculationStatus.Incomplete);
            }
            return new CalculationResult((ct + interfaceL1CurrentConsumtion).AsUnit(Unit.MilliAmpere).Ceiling());
        }

        /// <summary>
        /// Total L2 current of electronic modules, motor starters and F-switches.
        /// ET200ProSumCurrent2LMax modules are left out because CalculateMaxCurrentL2 counts them
        /// on the supply side. The result is Incomplete when any single module current comes back
        /// null.
        /// </summary>
        private CalculationResult CalculateLimitsCurrent2LCurrent(Device device, ISolutionGraph solutionGraph)
        {
            var moduleGroups = new List<string> { "ElectronicModule", "MotorStarter", "Fswitch" };

            var pluggedModules = device.GetPluggedModulesInRacksByArticleGroups(moduleGroups, solutionGraph, ProductService, false);

            // Starts from a null ampere value, which the per-module currents are added to.
            var sumCurrent2L = ValueWithUnit.CreateNull(Unit.Ampere);
            var isSingle2LCurrentKnown = true;

            foreach (var module in pluggedModules.Where(item => false == ProductService.IsMemberOfArticleGroup(item.Mlfb,"ET200ProSumCurrent2LMax")))
            {
                var calculateCurrent2LForModule = CalculateCurrent2LForModule(module);
                sumCurrent2L += calculateCurrent2LForModule;
                if (calculateCurrent2LForModule.IsNull)
                {
                    isSingle2LCurrentKnown = false;
                }
            }

            return new CalculationResult(sumCurrent2L, isSingle2LCurrentKnown ? CalculationStatus.Complete : CalculationStatus.Incomplete);
        }



        /// <summary>
        /// Builds the 400 V load-group summary as a table wrapped in a CalculationResult. There is
        /// one row per group, holding the group's Count value, the slot name of its supplying
        /// module, the sum of the members' SumCurrent400V and the supplier's MaxSumCurrent400V. A
        /// missing maximum is marked Incomplete. With no groups, the table has a single advice
        /// column with one null row.
        /// </summary>
        private CalculationResult CalculateLoadGroup400V(Device device, ISolutionGraph solutionGraph)
        {
            var resultTable = new DataTable();
            var loadGroups = GetLoadGroups400V(device, solutionGraph, ProductService).ToList();

            if (loadGroups.Count > 0)
            {
                resultTable.Columns.Add(new DataColumn("Limits.LoadGroupTable.Count", typeof(CalculationResult)));
                resultTable.Columns.Add(new DataColumn("MDC.CO.Slot", typeof(CalculationResult)));
                resultTable.Columns.Add(new DataColumn("Limits.LoadGroupTable.Current", typeof(CalculationResult)));
                resultTable.Columns.Add(new DataColumn("Limits.LoadGroupTable.Max", typeof(CalculationResult)));
            }

            if (loadGroups.Count > 0)
            {

                foreach (var loadGroup in loadGroups)
                {
                    // Member currents are read from each module instance's SumCurrent400V string
                    // and summed in amperes; the sum's status is passed on to the current cell.
                    var loadGroupSumCurrent = CalculationHelper.CalculateTotalSumFromPropertiesInDouble(
                        loadGroup.Modules.ToList().Select(module => module["SumCurrent400V"] as string).ToValueWithUnits(Unit.Ampere), Unit.Ampere);
                    var currentValueCe = new CalculationResult(loadGroupSumCurrent.ValueWithUnit.AsUnit(Unit.Ampere), loadGroupSumCurrent.Status);
                    // The slot of the module that opens the group names the row.
                    var slot = loadGroup.ModuleWithSupply.GetSlotIncoming(solutionGraph);
                    var maxSumCurrentGroupProperty = ProductService.GetArticlePropertyValue(loadGroup.ModuleWithSupply.Mlfb, "MaxSumCurrent400V");
                    var maxSumCurrentGroup = maxSumCurrentGroupProperty.AsUnit(Unit.Ampere);
                    resultTable.Rows.Add(new CalculationResult(ValueWithUnit.Create(loadGroup.Count)),
                                         new CalculationResult(ValueWithUnit.Create(slot.Name)),
                                         currentValueCe,
                                         new CalculationResult(maxSumCurrentGroup, maxSumCurrentGroupProperty.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete));
                }
            }
            else
            {
                resultTable.Columns.Add(new System.Data.DataColumn("Limits.LoadGroupTable.AdviceNoLoadGroup", typeof(CalculationResult)));
                resultTable.Rows.Add(new CalculationResult(ValueWithUnit.CreateNull(Unit.String)));
            }

           

            return new CalculationResult(resultTable);
        }


        /// <summary>
        /// Decides whether the last 400 V load group has room for nextModule. It sums the
        /// SumCurrent400V of the group's members, treating a missing value as 0, adds half of the
        /// next module's catalogue MaxSumCurrent, and returns true when this exceeds the supplier's
        /// MaxSumCurrent400V. With no 400 V group at all it returns true. double.Parse throws on a
        /// member value that is not a number.
        /// </summary>
        public static bool CalculateLoadGroup400VIsFull(Device currentDevice, ISolutionGraph solutionGraph, Module nextModule, IProductService productService)
        {
            var loadGroups = GetLoadGroups400V(currentDevice, solutionGraph, productService).ToList();
            if (0 == loadGroups.Count)
            {
                return true;
            }

            // Only the last group is checked, the one a module appended at the end of the rack
            // would join.
            var loadGroup = loadGroups[loadGroups.Count - 1];
            var loadGroupModules = loadGroup.Modules.ToList();
            var loadGroupMaxSumCurrentP = productService.GetArticlePropertyValue(loadGroup.ModuleWithSupply.Mlfb, "MaxSumCurrent400V");
            var loadGroupMaxSumCurrent = loadGroupMaxSumCurrentP.AsDouble();

            var loadGroupModulesSumCurrent = loadGroupModules.Sum(module => double.Parse(module["SumCurrent400V"] as string ?? "0", CultureInfo.InvariantCulture));
            
            var nextModuleCurrentP = productService.GetArticlePropertyValue(nextModule.Mlfb, "MaxSumCurrent");
            var nextModuleCurrent = nextModuleCurrentP.AsDouble() / 2;
            nextModule["SumCurrent"] = nextModuleCurrent.ToString(CultureInfo.InvariantCulture);

            var test = loadGroupModulesSumCurrent + nextModuleCurrent;

            return loadGroupMaxSumCurrent < test;
        }

        /// <summary>
        /// Slot-based variant for a module to be placed at a given slot. It walks backwards from
        /// the slot before the given one, collecting each module, until it meets a Module400V that
        /// has a supply plug, whose MaxSumCurrent400V becomes the limit. The collected
        /// SumCurrent400V values plus half of the new article's catalogue SumCurrent400V are then
        /// compared with that limit.
        /// </summary>
        public static bool CalculateLoadGroup400VIsFull(Device currentDevice, ISolutionGraph solutionGraph, Slot slot, string nextModuleMlfb, IProductService productService)
        {
            var slotNumber = slot.SlotPositionInRack - 1;
            var loadGroupModules = new List<Module>();
            var isLoadGroupMaxSumCurrent = true;
            // Stays 0 when no supplier is found, so any positive current then counts as exceeding
            // the limit and the method returns true.
            var loadGroupMaxSumCurrent = 0.0;
            foreach (var rack in solutionGraph.GetRacks(currentDevice))
            {
                while (isLoadGroupMaxSumCurrent && slotNumber > 0)
                {
                    var module = solutionGraph.GetModule(solutionGraph.GetSlot(rack, slotNumber));
                    if (null != module)
                    {
                        // The supplying module is also added to the collected list below, so its
                        // own SumCurrent400V counts toward the sum.
                        if (productService.IsMemberOfArticleGroup(module.Mlfb, "Module400V") && ModuleHasSupplyPlug(module, solutionGraph, productService))
                        {
                            loadGroupMaxSumCurrent = productService.GetArticlePropertyValue(module.Mlfb, "MaxSumCurrent400V").AsDouble();
                            isLoadGroupMaxSumCurrent = false;
                        }
                        // The Contains check keeps a module from being counted twice; the slot
                        // number is still decremented so the walk moves on.
                        if (loadGroupModules.Contains(module))
                        {
                            slotNumber--;
                            continue;
                        }
                        loadGroupModules.Add(module);
                    }
                    slotNumber--;
                }
            }
            // A module without a SumCurrent400V value counts as 0; a value that is not a number
            // makes double.Parse throw FormatException.
            var loadGroupModulesSumCurrent = loadGroupModules.Sum(module => double.Parse(module["SumCurrent400V"] as string ?? "0", CultureInfo.InvariantCulture));
            var newModuleCurrent = productService.GetArticlePropertyValue(nextModuleMlfb, "SumCurrent400V").AsDouble() / 2;
            var sumCurrent = loadGroupModulesSumCurrent + newModuleCurrent;
            return loadGroupMaxSumCurrent < sumCurrent;
        }

        /// <summary>
        /// Builds the 24 V load-group summary as a table wrapped in a CalculationResult. There is
        /// one row per group from GetLoadGroups, holding the group's Count value, the slot name of
        /// its supplier, the sum of the members' instance SumCurrent in amperes and the supplier's
        /// MaxSumCurrent. The maximum is marked Incomplete when it is missing. With no groups, the
        /// table has a single advice column with one null row.
        /// </summary>
        private CalculationResult CalculateLoadGroupCurrent(Device currentDevice, ISolutionGraph solutionGraph)
        {
            var resultTable = new System.Data.DataTable();
            var loadGroups = GetLoadGroups(currentDevice, solutionGraph, ProductService).ToList();

            if (loadGroups.Count > 0)
            {
                resultTable.Columns.Add(new DataColumn("Limits.LoadGroupTable.Count", typeof(CalculationResult)));
                resultTable.Columns.Add(new DataColumn("MDC.CO.Slot", typeof(CalculationResult)));
                resultTable.Columns.Add(new DataColumn("Limits.LoadGroupTable.Current", typeof(CalculationResult)));
                resultTable.Columns.Add(new DataColumn("Limits.LoadGroupTable.Max", typeof(CalculationResult)));
            }

            if (loadGroups.Count > 0)
            {
                foreach (var loadGroup in loadGroups)
                {
                    var modules = loadGroup.Modules.ToList();
                    var maxSumCurrentProperty = ProductService.GetArticlePropertyValue(loadGroup.ModuleWithSupply.Mlfb, "MaxSumCurrent");
                    var maxSumCurrent = maxSumCurrentProperty;
                    var slot = loadGroup.ModuleWithSupply.GetSlotIncoming(solutionGraph);
                    // Only the value of the sum is kept, so an incomplete member current does not
                    // change the status of the current cell.
                    var loadGroupSumCurrent = CalculationHelper.CalculateTotalSumFromPropertiesInDouble(modules.Select(module => module["SumCurrent"] as string)
                        .ToValueWithUnits(Unit.Ampere), Unit.Ampere).ValueWithUnit;

                    resultTable.Rows.Add(new CalculationResult(ValueWithUnit.Create(loadGroup.Count)),
                                         new CalculationResult(ValueWithUnit.Create(slot.Name)),
                                         new CalculationResult(loadGroupSumCurrent.AsUnit(Unit.Ampere)),
                                         new CalculationResult(maxSumCurrent.AsUnit(Unit.Ampere),
                                         maxSumCurrentProperty.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete));
                }
            }
            else
            {
                resultTable.Columns.Add(new System.Data.DataColumn("Limits.LoadGroupTable.AdviceNoLoadGroup", typeof(CalculationResult)));
                resultTable.Rows.Add(new CalculationResult(ValueWithUnit.CreateNull(Unit.String)));
            }

           

            return new CalculationResult(resultTable);
        }

        private CalculationResult CalculateLoadGroupCurrent2L(Device currentDevice, ISolutionGraph solutionGraph)
        {
            return new CalculationResult(CalculateDetailedCurrent2L(currentDevice, solutionGraph));
        }


        /// <summary>
        /// Decides whether the last 24 V load group has room for nextModule. The next module is
        /// assumed to draw half of its catalogue MaxSumCurrent, and the method returns true when
        /// the members' SumCurrent sum plus that estimate exceeds the supplier's MaxSumCurrent. For
        /// example, a 10 A limit with members at 3 A and 4 A and a next module rated 8 A gives 7 +
        /// 4 = 11 &gt; 10, so the group is full. With no groups it returns true.
        /// </summary>
        public static bool CalculateLoadGroupIsFull(Device currentDevice, ISolutionGraph solutionGraph, Module nextModule, IProductService productService)
        {
            var loadGroups = GetLoadGroups(currentDevice, solutionGraph, productService).ToList();
            if (0 == loadGroups.Count)
            {
                return true;
            }

            var loadGroup = loadGroups[loadGroups.Count - 1];
            var loadGroupModules = loadGroup.Modules.ToList();
            var loadGroupMaxSumCurrent = productService.GetArticlePropertyValue(loadGroup.ModuleWithSupply.Mlfb, "MaxSumCurrent").AsDouble();
            var loadGroupModulesSumCurrent = loadGroupModules.Sum(module => double.Parse(module["SumCurrent"] as string ?? "0", CultureInfo.InvariantCulture));
            var nextModuleCurrent = productService.GetArticlePropertyValue(nextModule.Mlfb, "MaxSumCurrent").AsDouble() / 2;
            // The estimate is written into the next module's SumCurrent, so later load-group sums
            // and detail tables include it once the module is part of the group.
            nextModule["SumCurrent"] = nextModuleCurrent.ToString(CultureInfo.InvariantCulture);
            var test = loadGroupModulesSumCurrent + nextModuleCurrent;
            return loadGroupMaxSumCurrent < test;
        }

        /// <summary>
        /// Slot-based variant for the 24 V groups. It walks backwards from the slot before the
        /// given one, collecting each module, until it meets an interface module or electronic
        /// power module, whose MaxSumCurrent becomes the limit. The collected SumCurrent values
        /// plus half of the new article's catalogue MaxSumCurrent are then compared with that
        /// limit.
        /// </summary>
        public static bool CalculateLoadGroupIsFull(Device currentDevice, ISolutionGraph solutionGraph, Slot slot, string nextModuleMlfb, IProductService productService)
        {
            var slotNumber = slot.SlotPositionInRack - 1;
            var loadGroupModules = new List<Module>();
            var isLoadGroupMaxSumCurrent = true;
            // Stays 0 when the walk reaches the start without finding a supplier, so any positive
            // current then returns true.
            var loadGroupMaxSumCurrent = 0.0;
            foreach (var rack in solutionGraph.GetRacks(currentDevice))
            {
                while (isLoadGroupMaxSumCurrent && slotNumber > 0)
                {
                    var module = solutionGraph.GetModule(solutionGraph.GetSlot(rack, slotNumber));
                    if (null != module)
                    {
                        // The supplier is found, recorded as the limit and also collected, so its
                        // own SumCurrent takes part in the sum.
                        if (productService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule") ||
                            productService.IsMemberOfArticleGroup(module.Mlfb, "PowermoduleElectronic"))
                        {
                            loadGroupMaxSumCurrent = productService.GetArticlePropertyValue(module.Mlfb, "MaxSumCurrent").AsDouble();
                            isLoadGroupMaxSumCurrent = false;
                        }
                        if (loadGroupModules.Contains(module))
                        {
                            slotNumber--;
                            continue;
                        }
                        loadGroupModules.Add(module);
                    }
                    slotNumber--;
                }
            }
            // Members without SumCurrent count as 0, while a value that is not a number makes
            // double.Parse throw.
            var loadGroupModulesSumCurrent = loadGroupModules.Sum(module => double.Parse(module["SumCurrent"] as string ?? "0", CultureInfo.InvariantCulture));
            var newModuleCurrent = productService.GetArticlePropertyValue(nextModuleMlfb, "MaxSumCurrent").AsDouble() / 2;
            var sumCurrent = loadGroupModulesSumCurrent + newModuleCurrent;
            return loadGroupMaxSumCurrent < sumCurrent;
        }


        /// <summary>
        /// The input address-space maximum is the MaxAdressSpaceInput of the interface module. The
        /// result is null when there is no interface module, and Incomplete when the property is
        /// missing.
        /// </summary>
        private CalculationResult CalculateMaxAddressSpaceInput(Device currentDevice, ISolutionGraph solutionGraph)
        {
            var interfaceModule = GetInterfaceModule(currentDevice, solutionGraph);

            if (null == interfaceModule)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
            }
            
            var addressSpaceInput = ProductService.GetArticlePropertyValue(interfaceModule.Mlfb, "MaxAdressSpaceInput");

            if (addressSpaceInput.IsNull)
            {
                return new CalculationResult(addressSpaceInput, CalculationStatus.Incomplete);
            }
            
            return new CalculationResult(addressSpaceInput);
        }

        /// <summary>
        /// The output address-space maximum is the MaxAdressSpaceOutput of the interface module,
        /// with the same null and Incomplete handling as the input side.
        /// </summary>
        private CalculationResult CalculateMaxAddressSpaceOutput(Device currentDevice, ISolutionGraph solutionGraph)
        {
            var interfaceModule = GetInterfaceModule(currentDevice, solutionGraph);

            if (null == interfaceModule)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
            }

            var addressSpaceOutput = ProductService.GetArticlePropertyValue(interfaceModule.Mlfb, "MaxAdressSpaceOutput");

            if (addressSpaceOutput.IsNull)
            {
                return new CalculationResult(addressSpaceOutput, CalculationStatus.Incomplete);
            }
            
            return new CalculationResult(addressSpaceOutput);
        }

        private static CalculationResult CalculateMaxBackplaneBusWidth()
        {
            return new CalculationResult(ValueWithUnit.Create(1000, Unit.MilliMeter));
        }

        private static CalculationResult CalculateMaxCurrentL1()
        {
            return new CalculationResult(ValueWithUnit.Create(5, Unit.Ampere));
        }

        /// <summary>
        /// L2 supply maximum in mA, summed from power modules, the interface module and
        /// ET200ProSumCurrent2LMax modules. Each of them adds the PowerSupplyMax of its terminal
        /// module and, when it is itself a SumCurrent2LMax module, its own SumCurrent2LMax; each
        /// value is capped at 10 A. For example, an interface module with a 16 A terminal (capped
        /// to 10 A) and a power module with an 8 A terminal give 18000 mA.
        /// </summary>
        private CalculationResult CalculateMaxCurrentL2(Device device, ISolutionGraph solutionGraph)
        {
            var interfaceModule = GetInterfaceModule(device, solutionGraph);

            // Without an interface module there is no L2 maximum, and the result is a null ampere
            // value.
            if (null == interfaceModule)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Ampere));
            }

            var modules = new List<Article>();
            IEnumerable<Article> powerModules = GetPowerModules(device, solutionGraph);
            IEnumerable<Article> sumCurrent2LModules = GetModulesWithL2MaxCapability(device, solutionGraph);
            modules.AddRange(powerModules);
            modules.Add(interfaceModule);
            modules.AddRange(sumCurrent2LModules);
            // Starts from a null ampere value, which the supply contributions are added to.
            var maximalCurrentSupply = ValueWithUnit.CreateNull(Unit.Ampere);

            foreach (var module in modules)
            {
                var terminalModule = module.GetAccessories(solutionGraph).FirstOrDefault(item => ProductService.IsMemberOfArticleGroup(item.Mlfb, "Terminalmodule"));
                bool isModuleSumCurrent2LMax = ProductService.IsMemberOfArticleGroup(module.Mlfb, "ET200ProSumCurrent2LMax");
                if (terminalModule != null)
                {
                    var maxCurrentSupply = MaxL2ValueValidation(ProductService.GetArticlePropertyValue(terminalModule.Mlfb, "PowerSupplyMax"));

                    maximalCurrentSupply += maxCurrentSupply;
                }
                if (isModuleSumCurrent2LMax)
                {
                    var sumCurrent2L = MaxL2ValueValidation(ProductService.GetArticlePropertyValue(module.Mlfb, "SumCurrent2LMax"));

                    maximalCurrentSupply += sumCurrent2L;
                }
            }
            return new CalculationResult(maximalCurrentSupply.AsUnit(Unit.MilliAmpere));
        }

        /// <summary>
        /// The module-count maximum is the MaxModuleCount of the interface module. The result is
        /// null without an interface module, and Incomplete when the property is missing.
        /// </summary>
        private CalculationResult CalculateMaxModuleCount(Device currentDevice, ISolutionGraph solutionGraph)
        {
            var interfaceModule = GetInterfaceModule(currentDevice, solutionGraph);

            if (null == interfaceModule)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Number));
            }
            
            var modules = ProductService.GetArticlePropertyValue(interfaceModule.Mlfb, "MaxModuleCount");

            if (modules.IsNull)
            {
                return new CalculationResult(modules, CalculationStatus.Incomplete);
            }
            
            return new CalculationResult(modules);
        }

        private CalculationResult CalculateModuleCount(Device currentDevice, ISolutionGraph solutionGraph)
        {
            // The current count leaves interface modules and power supplies out, in line with the
            // detailed count table.
            return CalculationHelper.CalculateModulesCountWithoutInterfaceModulePowerSupply(currentDevice, solutionGraph, ProductService);
        }

        private CalculationResult CalculateParameterCount(Device device, ISolutionGraph solutionGraph)
        {
            return CalculationHelper.CalculateParameterCount(device, solutionGraph, ProductService);
        }

        private CalculationResult CalculatePowerLoss(Device currentDevice, ISolutionGraph solutionGraph)
        {
            return CalculationHelper.CalculatePowerLoss(currentDevice, solutionGraph, ProductService);
        }


        /// <summary>
        /// Creates a new DisconnectionGroupFinder for each call and returns its groups for the
        /// device.
        /// </summary>
        public static IEnumerable<DisconnectingGroupModule> GetDisconnectionGroups(Device currentDevice, ISolutionGraph solutionGraph, IProductService productService)
        {
            DisconnectionGroupFinder disconnectionGroupFinder = new DisconnectionGroupFinder();
            return disconnectionGroupFinder.GetDisconnectionGroups(currentDevice,solutionGraph,productService);
        }

        /// <summary>
        /// Takes the last interface module in rack and slot order, or null when none is plugged;
        /// callers treat null as "no value" and return a null result.
        /// </summary>
        private Article GetInterfaceModule(Device currentDevice, ISolutionGraph solutionGraph)
        {
            return currentDevice.GetPluggedModulesInRacksByArticleGroup("Interfacemodule", solutionGraph, ProductService).LastOrDefault();
        }

        /// <summary>
        ///     Gets the devices current consumption based on its properties and the solution graphs edges.
        /// </summary>
        /// <param name="mlfb">Article name, that supplies power segments.</param>
        /// <returns>ValueWithUnit in milli ampere.</returns>
        private ValueWithUnit GetInterfaceModuleCurrentConsumption(string mlfb)
        {
            // Reads CurrentConsumtion first and falls back to CurrentConsumptionMax when that is
            // missing, so the result can still be null. The unit is the catalogue's, and callers
            // convert it to mA themselves.
            var currentConsumptionValue = ProductService.GetArticlePropertyValue(mlfb, "CurrentConsumtion");

            if (currentConsumptionValue.IsNull)
            {
                currentConsumptionValue = ProductService.GetArticlePropertyValue(mlfb, "CurrentConsumptionMax");
            }

            return currentConsumptionValue;
        }

        /// <summary>
        /// Liefert alle Modulgruppen <see cref="LoadGroupModule"/> mit den Geräten, die mit dem 24V Netzteil versorgt werden.
        /// </summary>
        /// <param name="currentDevice">Das in <see cref="ISolutionGraph"/> eingeschlossene Device</param>
        /// <param name="solutionGraph">Enthält <paramref name="currentDevice"/></param>
        /// <param name="productService">Zur ermittlung der produktbezogenen Artikelgruppen</param>
        /// <returns><see cref="LoadGroupModule"/>></returns>
        private static IEnumerable<LoadGroupModule> GetLoadGroups(Device currentDevice, ISolutionGraph solutionGraph, IProductService productService)
        {
            // Walks every slot of every rack in order. Each interface module or electronic power
            // module opens a new group with the next 1-based index, closes the previous group and
            // is itself added as the first member. Modules before the first supplier are collected
            // but never assigned to a group. For example, the slots IM, DI, DO, PM, DI give group
            // 1 = [IM, DI, DO] and group 2 = [PM, DI].
            var loadGroups = new List<LoadGroupModule>();
            var loadGroupIndex = 0;
            var loadGroupModules = new List<Module>();
            foreach (var rack in solutionGraph.GetRacks(currentDevice))
            {
                foreach (var slot in solutionGraph.GetSlots(rack))
                {
                    var module = solutionGraph.GetModule(slot);
                    if (null != module)
                    {
                        if (productService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule") ||
                            productService.IsMemberOfArticleGroup(module.Mlfb, "PowermoduleElectronic"))
                        {
                            // The members of a group are handed over only when the next supplier
                            // appears; the last group is handed over after the loops.
                            if (loadGroupModules.Count > 0 && loadGroupIndex > 0)
                            {
                                loadGroups[loadGroupIndex - 1].Modules = loadGroupModules;
                            }
                            // A fresh list is needed because the previous list object now belongs
                            // to the group that was just closed.
                            loadGroupModules = new List<Module>();
                            loadGroupIndex++;

                            loadGroups.Add(new LoadGroupModule(module, loadGroupIndex));
                        }
                        loadGroupModules.Add(module);
                    }
                }
            }

            // Assigns the members collected since the last supplier to the final group; without
            // this step the last group would keep no member list from this method.
            if (loadGroupModules.Count != 0 && loadGroupIndex > 0)
            {
                loadGroups[loadGroupIndex - 1].Modules = loadGroupModules;
            }

            return loadGroups;
        }

        /// <summary>
        /// Builds the 400 V groups. A Module400V that has a supply plug opens a new group and is
        /// itself its first member. The 400 V modules that follow are added to it, while a module
        /// outside Module400V ends the run of collected members. For example, the slots S1, A, S2,
        /// B, where S1 and S2 have supply plugs, give group 1 = [S1, A] and group 2 = [S2, B].
        /// </summary>
        public static IEnumerable<LoadGroupModule> GetLoadGroups400V(Device currentDevice, ISolutionGraph solutionGraph, IProductService productService)
        {
            var loadGroups = new List<LoadGroupModule>();
            var loadGroupIndex = 0;
            var loadGroupModules = new List<Module>();
            foreach (var rack in solutionGraph.GetRacks(currentDevice))
            {
                foreach (var slot in solutionGraph.GetSlots(rack))
                {
                    var module = solutionGraph.GetModule(slot);
                    if (null != module)
                    {
                        // Only a 400 V module with a SupplyPlug accessory opens a group; a 400 V
                        // module without one joins the current run.
                        if (productService.IsMemberOfArticleGroup(module.Mlfb, "Module400V") && ModuleHasSupplyPlug(module, solutionGraph, productService))
                        {
                            if (loadGroupModules.Count > 0 && loadGroupIndex > 0)
                            {
                                loadGroups[loadGroupIndex - 1].Modules = loadGroupModules;
                            }
                            loadGroupModules = new List<Module>();
                            loadGroupIndex++;
                            loadGroups.Add(new LoadGroupModule(module, loadGroupIndex));
                        }
                        // A module that is not a 400 V module hands the collected members to the
                        // current group and starts an empty list, so it never becomes a member
                        // itself.
                        if (!productService.IsMemberOfArticleGroup(module.Mlfb, "Module400V"))
                        {
                            if (loadGroupModules.Count > 0 && loadGroupIndex > 0)
                            {
                                loadGroups[loadGroupIndex - 1].Modules = loadGroupModules;
                            }
                            loadGroupModules = new List<Module>();
                        }
                        else
                        {
                            // Reached for every 400 V module, including one that has just opened a
                            // group, so each supplier is the first member of its own group.
                            loadGroupModules.Add(module);
                        }
                    }
                }
            }

            if (loadGroupModules.Count != 0 && loadGroupIndex > 0)
            {
                loadGroups[loadGroupIndex - 1].Modules = loadGroupModules;
            }

            return loadGroups;
        }

        /// <summary>
        /// All modules plugged in the device's racks that belong to the Powermodule group; they are
        /// candidates for L2 supply through their terminal modules.
        /// </summary>
        private IEnumerable<Article> GetPowerModules(Device currentDevice, ISolutionGraph solutionGraph)
        {
            return currentDevice.GetPluggedModulesInRacksByArticleGroup("Powermodule", solutionGraph, ProductService);
        }

        /// <summary>
        /// Modules that declare their own SumCurrent2LMax and so add to the L2 maximum.
        /// </summary>
        private IEnumerable<Article> GetModulesWithL2MaxCapability(Device currentDevice, ISolutionGraph solutionGraph)
        {
            return currentDevice.GetPluggedModulesInRacksByArticleGroup("ET200ProSumCurrent2LMax", solutionGraph, ProductService);
        }


        /// <summary>
        /// Current drawn by RFID readers fed through a module. It follows the direct incoming
        /// connections of type IdentCommunication to their source devices, takes those devices'
        /// unplugged articles (with the true flag passed to the query), keeps the ones in the
        /// Reader group and sums their CurrentConsumtion.
        /// </summary>
        private ValueWithUnit GetReaderConsumption(Article module, ISolutionGraph solutionGraph)
        {
            // The null argument is passed to the connection query unchanged.
            return ConnectionHelper.GetDirectIncomingConnections(solutionGraph, module, null)
                                .Where(connection => "IdentCommunication".Equals(connection.ConnectionType))
                                .Select(connection => connection.Source)
                                .OfType<Device>()
                                .SelectMany(device => device.GetArticlesUnpluggedWithOrderOnly<Article>(solutionGraph, true))
                                .Where(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "Reader"))
                                .Select(reader => ProductService.GetArticlePropertyValue(reader.Mlfb, "CurrentConsumtion"))
                                .DefaultIfEmpty(ValueWithUnit.CreateNull(Unit.Ampere))
                                .Sum();
        }



        /// <summary>
        /// Rebuilds all 400 V groups on every call and reports whether any of them lists this
        /// module, so the cost grows with the number of slots.
        /// </summary>
        public static bool IsMemberOf400VLoadGroup(Module module, Device device, ISolutionGraph solutionGraph, IProductService productService)
        {
            return GetLoadGroups400V(device, solutionGraph, productService).Any(lg => lg.Modules.Contains(module));
        }

        /// <summary>
        /// Same membership check for the 24 V groups built by GetLoadGroups, also rebuilt on each
        /// call.
        /// </summary>
        public static bool IsMemberOfLoadGroup(Module module, Device device, ISolutionGraph solutionGraph, IProductService productService)
        {
            return GetLoadGroups(device, solutionGraph, productService).Any(lg => lg.Modules.Contains(module));
        }

        /// <summary>
        /// True when the graph lists at least one accessory of the module in the SupplyPlug group;
        /// a null accessory collection counts as no supply plug.
        /// </summary>
        private static bool ModuleHasSupplyPlug(Module module, ISolutionGraph solutionGraph, IProductService productService)
        {
            var accessories = solutionGraph.GetAccessories(module);
            return null != accessories && accessories.Any(ac => productService.IsMemberOfArticleGroup(ac.Mlfb, "SupplyPlug"));
        }
    }
}
