/*
 * CalculationServiceS71500 answers named limit queries for a controller device. CalculateAsResult
 * returns a single CalculationResult per key, and CalculateDetails returns a DataTable with one
 * row per module or power segment. Both walk the racks and plugged modules of the solution graph
 * and read article groups and property values through the ProductService inherited from the base
 * class. Much of the arithmetic is handed to CalculationHelper, DetailedCalculationHelper,
 * AddressSpaceHelperS71500 and CalculationHelperDc24V. Power segments are first built into a
 * DataTable, and CalculateLoadPowerCurrent then reads its current column back out of that table.
 * Apart from the injected services the class keeps no state, so calls may come in any order.
 */
namespace Cyravex.SelectionTool.Business.Calculation.Controller
{
    using Cyravex.Business.SelectionTool.Model;
    using static Cyravex.Business.SelectionTool.Model.ArticleProperties.Values;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Business.SelectionTool.Model.Helper;
    using Cyravex.Business.SelectionTool.Model.ValueObjects;
    using Cyravex.Business.SelectionTool.Services;
    using Cyravex.Graph;
    using MotionControl;
    using Cyravex.Shared.Units;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using Cyravex.Business.SelectionTool.Plugin;
    using Cyravex.SelectionTool.Business.Calculation.MotionControl;

    internal partial class CalculationServiceS71500 : CalculationServiceMotionControlBase
    {
        /// <summary>
        /// Returned as the module limit when the CPU is in the "Redundant" group, with no article
        /// property read.
        /// </summary>
        private const int RCpuMaxModuleCountPerRack = 2;
        /// <summary>
        /// Returned as the module limit when the CPU is in the "HighlyAvailable" group, with no
        /// article property read.
        /// </summary>
        private const int HCpuMaxModuleCountPerRack = 6;

        /// <summary>
        /// All three dependencies go to the base class; ProductService, used by every calculation
        /// below, comes from there.
        /// </summary>
        public CalculationServiceS71500(IProductService productService, ICpuLoadCalculatorFactory cpuLoadCalculatorFactory, IMotionControlAccessorProvider accessorProvider) : base(productService, cpuLoadCalculatorFactory, accessorProvider)
        {
        }

        /// <summary>
        /// Article group names that keep a module out of the count. FilterModules drops any module
        /// whose groups intersect this list, so power modules, power supplies and CPUs never add to
        /// "Limits.ModuleCount.Current".
        /// </summary>
        private static IEnumerable<string> NotForModuleCout
        {
            get
            {
                yield return "Powermodule";
                yield return "PowerSupply";
                yield return "Cpu";
            }
        }

        /// <summary>
        /// Passes the inherited ProductService and the module to AddressSpaceHelperS71500, which
        /// works out the analog input area; the three wrappers below do the same for the other
        /// directions.
        /// </summary>
        private ValueWithUnit CalculateAddressSpaceAnalogInput(Module countModule)
        {
            return AddressSpaceHelperS71500.AnalogInput(ProductService, countModule);
        }

        private ValueWithUnit CalculateAddressSpaceAnalogOutput(Module countModule)
        {
            return AddressSpaceHelperS71500.AnalogOutput(ProductService, countModule);
        }

        private ValueWithUnit CalculateAddressSpaceDigitalInput(Module countModule)
        {
            return AddressSpaceHelperS71500.DigitalInput(ProductService, countModule);
        }

        private ValueWithUnit CalculateAddressSpaceDigitalOutput(Module countModule)
        {
            return AddressSpaceHelperS71500.DigitalOutput(ProductService, countModule);
        }

        /// <summary>
        /// The key is matched exactly and selects one calculation. Two pairs of keys share a method
        /// (height and sketch height, module width and sketch width). The power-segment key
        /// "Limist.PowerSegments" is matched as written, both here and in CalculateDetails. Any
        /// other key throws CalculationServiceException.
        /// </summary>
        public override CalculationResult CalculateAsResult(
            string valueName,
            Device device,
            ISolutionGraph solutionGraph)
        {
            switch (valueName)
            {
                case "Limits.ModuleCount.Current":
                    return this.CalculateModuleCount(device, solutionGraph);
                case "Limits.ModuleCount.Max":
                    return this.CalculateMaxModuleCount(device, solutionGraph);
                case "Limits.DeviceDimension.Width":
                    return this.CalculateDeviceDimensionWidth(device, solutionGraph);
                case "Limits.DeviceDimension.Height":
                case "Limits.Sketch.Height":
                    return this.CalculateDeviceDimensionHeight(device, solutionGraph);
                case "Limits.DeviceDimension.Depth":
                    return this.CalculateDeviceDimensionDepth(device, solutionGraph);
                case "Limits.PowerLoss.Typic":
                    return this.CalculatePowerLoss(device, solutionGraph);
                case "Limits.AdressSpaceIn.Current":
                    return this.CalculateAddressSpaceInput(device, solutionGraph);
                case "Limits.AdressSpaceIn.Max":
                    return this.CalculateMaxAddressSpaceInput(device, solutionGraph);
                case "Limits.AdressSpaceOut.Current":
                    return this.CalculateAddressSpaceOutput(device, solutionGraph);
                case "Limits.AdressSpaceOut.Max":
                    return this.CalculateMaxAddressSpaceOutput(device, solutionGraph);
                case "Limits.InputOutputSignals":
                    // The only case that passes ProductService explicitly, because
                    // CalculateInputOutputSignals takes the service as a parameter.
                    return this.CalculateInputOutputSignals(device, solutionGraph, this.ProductService);
                case "Limist.PowerSegments":
                    return this.CalculatePowerSegments(device, solutionGraph);
                case "Limits.LoadPower.Current":
                    return this.CalculateLoadPowerCurrent(device, solutionGraph);
                case "Limits.LoadPower.Max":
                    return this.CalculateLoadPowerMax(device, solutionGraph);
                case "Limits.DeviceDimensionModules.Width":
                case "Limits.Sketch.Width":
                    return this.CalculateDeviceDimensionModulesWidth(device, solutionGraph);
                case "Limits.MotionCpuLoad":
                    return this.CalculateMotionCpuLoadSum(device, solutionGraph);
                case "Limits.MotionProcessingTime.Typic":
                    return this.CalculateMotionProcessingTime(device, solutionGraph);
                case "Limits.CurrentConsumption":
                    // Both current-consumption keys go straight to the DC 24 V helper and do not
                    // use this class's own module walk.
                    return CalculationHelperDc24V.CalculateCurrentConsumptionSummaryForArticlesInRack(ProductService, solutionGraph, device);
                case "Limits.LimitsSumCurrentConsumption":
                    return CalculationHelperDc24V.CalculateSumCurrentConsumptionForArticlesInRack(ProductService, solutionGraph, device);
                case "CycleTimes.SelectionCriteria.Title":
                    return this.CalculateCycleTimesSelectionCriteria();
                case "Limits.SafetyReactionTime.Max":
                    return this.CalculateSafetyReactionTime(device, solutionGraph);
                case "Limits.MotionResources":
                    return this.CalculateMotionResourcesSum(device, solutionGraph);
                case "Limits.MotionExtendedResources":
                    return this.CalculateMotionExtendedResourcesSum(device, solutionGraph);
                case "Limits.FailsafeRuntime":
                    return this.CalculatedFailsafeRuntime(device, solutionGraph);
                case "Limits.FailsafeExtendedRuntime":
                    return this.CalculatedFailsafeExtendedRuntime(device, solutionGraph);
                default:
                    throw new CalculationServiceException("Calculation Controller-1500 for " + valueName + " not possible!");
            }
        }

        /// <summary>
        /// Per-article current consumption, worked out from the article's place in its rack by the
        /// DC 24 V helper.
        /// </summary>
        public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
        {
            return CalculationHelperDc24V.CalculateCurrentConsumptionInRack(ProductService, solutionGraph, article);
        }

        /// <summary>
        /// Builds one row per counted module across the ordered racks, in six columns: order
        /// number, slot, input current, input max, output current, output max. The max columns are
        /// always null strings here, because the per-module table has no limit to show.
        /// </summary>
        private DataTable CalculateDetailedAddressSpace(Device device, ISolutionGraph solutionGraph)
        {
            List<Rack> racks = DetailedCalculationHelper.GetOrderedRacks(device, solutionGraph);
            string[] colNames = new[]
            {
                "Limits.OrderNumber",
                "MDC.CO.Slot",
                "Limits.AdressSpaceIn.Current",
                "Limits.AdressSpaceIn.Max",
                "Limits.AdressSpaceOut.Current",
                "Limits.AdressSpaceOut.Max"
            };

            DataTable dt = DetailedCalculationHelper.GetEmptyDataTableWithColumns(colNames.Length, colNames);
            // The rack name is added to the slot only when more than one rack exists. For example,
            // slot "3" in rack "R1" becomes "3(R1)" with two racks and stays "3" with one.
            bool createSingleTitle = racks.Count > 1;

            foreach (Rack rack in racks)
            {
                List<Module> modulesToCount = rack.GetPluggedModules(solutionGraph).ToList();

                foreach (Module countModule in modulesToCount)
                {
                    // Keeps signal modules, CPUs and technology modules, as decided by
                    // CheckIfModuleBelongsToSignalModules; all other modules get no row.
                    if (!CheckIfModuleBelongsToSignalModules(countModule.Mlfb))
                    {
                        continue;
                    }

                    string moduleSlot = countModule.GetSlotIncoming(solutionGraph).Name.ToString(CultureInfo.InvariantCulture);
                    if (createSingleTitle)
                    {
                        moduleSlot += rack.Name != null ? $"({rack.Name})" : string.Empty;
                    }

                    var slotModule = ValueWithUnit.Create(moduleSlot);

                    //A module has an input or output memory area, the other one is a null value.
                    bool hasInput = false;
                    bool hasOutput = false;
                    
                    // All four parts start as null Bit values. Each group branch below fills only
                    // the directions that module has, so unused parts stay null.
                    var addressSpaceIn = ValueWithUnit.CreateNull(Unit.Bit);
                    var addressSpaceDigitalInput = ValueWithUnit.CreateNull(Unit.Bit);
                    var addressSpaceOut = ValueWithUnit.CreateNull(Unit.Bit);
                    var addressSpaceDigitalOutput = ValueWithUnit.CreateNull(Unit.Bit);

                    // The analog chain and the digital chain are separate if statements. A module
                    // in both an analog group and a digital group therefore gets both parts, which
                    // are added together further down.
                    if (ProductService.IsMemberOfArticleGroup(countModule.Mlfb, "AnalogInputOutput"))
                    {
                        addressSpaceIn = AddressSpaceHelperS71500.AnalogInput(ProductService, countModule);
                        addressSpaceOut = AddressSpaceHelperS71500.AnalogOutput(ProductService, countModule);
                        hasInput = true;
                        hasOutput = true;
                    }
                    else if (ProductService.IsMemberOfArticleGroup(countModule.Mlfb, "AnalogInput"))
                    {
                        addressSpaceIn = AddressSpaceHelperS71500.AnalogInput(ProductService, countModule);
                        hasInput = true;
                    }
                    else if (ProductService.IsMemberOfArticleGroup(countModule.Mlfb, "AnalogOutput"))
                    {
                        addressSpaceOut = AddressSpaceHelperS71500.AnalogOutput(ProductService, countModule);
                        hasOutput = true;
                    }

                    if (ProductService.IsMemberOfArticleGroup(countModule.Mlfb, "DigitalInputOutput"))
                    {
                        addressSpaceDigitalOutput = AddressSpaceHelperS71500.DigitalOutput(ProductService, countModule);
                        addressSpaceDigitalInput = AddressSpaceHelperS71500.DigitalInput(ProductService, countModule);
                        hasInput = true;
                        hasOutput = true;
                    }
                    else if (ProductService.IsMemberOfArticleGroup(countModule.Mlfb, "DigitalInput"))
                    {
                        addressSpaceDigitalInput = AddressSpaceHelperS71500.DigitalInputAddressSpace(ProductService, countModule);
                        hasInput = true;

                        if (AddressSpaceHelperS71500.IsFailsafe(ProductService, countModule))
                        {
                            addressSpaceDigitalOutput = AddressSpaceHelperS71500.DigitalOutputAddressSpace(this.ProductService, countModule);
                            hasOutput = true;
                        }
                    }
                    else if (ProductService.IsMemberOfArticleGroup(countModule.Mlfb, "DigitalOutput"))
                    {
                        addressSpaceDigitalOutput = AddressSpaceHelperS71500.DigitalOutputAddressSpace(ProductService, countModule);
                        hasOutput = true;

                        if (AddressSpaceHelperS71500.IsFailsafe(ProductService, countModule))
                        {
                            addressSpaceDigitalInput = AddressSpaceHelperS71500.DigitalInputAddressSpace(this.ProductService, countModule);
                            hasInput = true;
                        }
                    }
                    else if (ProductService.IsMemberOfArticleGroup(countModule.Mlfb, "TechnologyModule"))
                    {
                        addressSpaceDigitalOutput = CalculationHelper.CalculateAddressSpaceTechnologyModuleOutput(device.ProductType, countModule, ProductService);
                        addressSpaceDigitalInput = CalculationHelper.CalculateAddressSpaceTechnologyModuleInput(device.ProductType, countModule, ProductService);
                        hasOutput = true;
                        hasInput = true;
                    }

                    // These checks set inGreen and outGreen. Those flags decide whether the analog
                    // and digital parts are added together, and whether each cell below is marked
                    // Complete or Incomplete.
                    var hasAnyInput = addressSpaceIn != null || addressSpaceDigitalInput != null;
                    var hasAnyOutput = addressSpaceOut != null || addressSpaceDigitalOutput != null;

                    bool inGreen = hasAnyInput;
                    bool outGreen = hasAnyOutput;

                    ValueWithUnit totalInput = ValueWithUnit.CreateNull(Unit.Bit);
                    ValueWithUnit totalOutput = ValueWithUnit.CreateNull(Unit.Bit);
                    if (inGreen)
                    {
                        // Analog and digital parts of the same direction are summed with the
                        // ValueWithUnit operator, so a combined module shows one total per
                        // direction.
                        totalInput = addressSpaceIn + addressSpaceDigitalInput;
                    }

                    if (outGreen)
                    {
                        totalOutput = addressSpaceOut + addressSpaceDigitalOutput;
                    }

                    var calculationResultMlfb = new CalculationResult(ValueWithUnit.Create(countModule.Mlfb));
                    var calculationResultSlot = new CalculationResult(slotModule);
                    // When the module has no input (or, in the output line, no output), the cell
                    // holds a null value in totalInput's unit rather than a total.
                    var calculationResultAdressSpaceInCurrent = hasInput ? new CalculationResult(totalInput, inGreen ? CalculationStatus.Complete : CalculationStatus.Incomplete) : new CalculationResult(ValueWithUnit.CreateNull(totalInput.Unit));
                    var calculationResultAdressSpaceInMax = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                    var calculationResultAdressSpaceOutCurrent = hasOutput ? new CalculationResult(totalOutput, outGreen ? CalculationStatus.Complete : CalculationStatus.Incomplete) : new CalculationResult(ValueWithUnit.CreateNull(totalInput.Unit));
                    var calculationResultAdressSpaceOutMax = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                    // The cell order must match colNames; the table's columns are taken by
                    // position from that array.
                    dt.Rows.Add(calculationResultMlfb, calculationResultSlot, calculationResultAdressSpaceInCurrent, calculationResultAdressSpaceInMax, calculationResultAdressSpaceOutCurrent, calculationResultAdressSpaceOutMax);
                }
            }

            return dt;
        }

        /// <summary>
        /// The keys here name a whole limit family, without the ".Current" or ".Max" suffix. Unlike
        /// CalculateAsResult, an unknown key returns an empty DataTable instead of throwing.
        /// </summary>
        public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
        {
            switch (valueName)
            {
                case "Limits.ModuleCount":
                    return DetailedCalculationHelper.CalculateDetailedModuleCount(device, solutionGraph, ProductService);
                case "Limits.DeviceDimension":
                    return DetailedCalculationHelper.CalculateDetailedModuleDimensions(device, solutionGraph, ProductService);
                case "Limits.InputOutputSignals":
                    return this.CalculateDetailedDigitalAnalogInputOutput(device, solutionGraph, this.ProductService);
                case "Limits.PowerLoss":
                    return DetailedCalculationHelper.CalculateDetailedModulePowerLoss(device, solutionGraph, ProductService, true);
                case "Limits.AdressSpace":
                    return this.CalculateDetailedAddressSpace(device, solutionGraph);
                case "Limist.PowerSegments":
                    // Calls the public static builder and passes the inherited service in
                    // explicitly.
                    return CalculateDetailedPowerSegmentsForS71500(device, solutionGraph, ProductService);
                case "Limits.CurrentConsumption":
                    return CalculationHelperDc24V.CalculateDetailedCurrentConsumptionForArticlesInRack(ProductService, solutionGraph, device, true);
                case "CycleTimes.SelectionCriteria.Title":
                    return this.CalculateDetailedCycleTimesSelectionCriteria();
                case "Limits.MotionCpuLoad":
                    return this.CalculateDetailedLoadPercentages(device, solutionGraph);
                case "Limits.SafetyReactionTime.Max":
                    return this.CalculateDetailedSafetyReactionTime(device, solutionGraph);
                case "Limits.MotionResources":
                    return this.CalculateDetailedMotionResources(device, solutionGraph);
                case "Limits.MotionExtendedResources":
                    return this.CalculateDetailedMotionExtendedResources(device, solutionGraph);
                case "Limits.FailsafeRuntime":
                    return this.CalculatedDetailedFailsafeRuntime(device, solutionGraph);
                case "Limits.FailsafeExtendedRuntime":
                    return this.CalculatedDetailedFailsafeExtendedRuntime(device, solutionGraph);
            }

            return new DataTable();
        }

        /// <summary>
        /// Reads the "Depth" property of every module plugged in any rack and lets
        /// CalculationHelper.CalculateDimensionInDouble turn that list into one dimension.
        /// </summary>
        private CalculationResult CalculateDeviceDimensionDepth(Device currentDevice, ISolutionGraph solutionGraph)
        {
            return CalculationHelper.CalculateDimensionInDouble(currentDevice.GetArticlesPluggedInRacks<Module>(solutionGraph).ToList().Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, "Depth")));
        }

        /// <summary>
        /// Works like the depth calculation, but reads the "Height" property. This method serves
        /// both the device-dimension height key and the sketch height key.
        /// </summary>
        private CalculationResult CalculateDeviceDimensionHeight(Device currentDevice, ISolutionGraph solutionGraph)
        {
            return CalculationHelper.CalculateDimensionInDouble(currentDevice.GetArticlesPluggedInRacks<Module>(solutionGraph).ToList().Select(countModule => ProductService.GetArticlePropertyValue(countModule.Mlfb, "Height")));
        }

        /// <summary>
        /// Returns the module width of the widest rack. The result starts at 0 m, so a device
        /// without racks yields 0 m, and the status is always Complete.
        /// </summary>
        private CalculationResult CalculateDeviceDimensionModulesWidth(Device currentDevice, ISolutionGraph solutionGraph)
        {
            IEnumerable<Rack> racks = currentDevice.GetArticlesUnplugged<Rack>(solutionGraph);
            var maxWidth = ValueWithUnit.Create("0", Unit.Meter);
            foreach (Rack rack in racks)
            {
                var rackWidth = CalculationHelper.CalculateModulesWidth(rack, solutionGraph, this.ProductService);
                if (rackWidth.CompareTo(maxWidth) > 0)
                {
                    // Keeps a copy rebuilt from the rack width's string form and unit; CompareTo
                    // drives the running maximum.
                    maxWidth = ValueWithUnit.Create(rackWidth.AsString(null, false), rackWidth.Unit);
                }
            }

            return new CalculationResult(maxWidth, CalculationStatus.Complete);
        }

        private CalculationResult CalculateDeviceDimensionWidth(
            Device currentDevice,
            ISolutionGraph solutionGraph)
        {
            return CalculationHelper.CalculateDeviceDimensionWidth(currentDevice, solutionGraph, ProductService);
        }

        /// <summary>
        /// Returns a null Watt value when the racks hold no modules or no module is in the
        /// "Powermodule" group. Otherwise it rebuilds the power-segment table and sums its current
        /// column.
        /// </summary>
        private CalculationResult CalculateLoadPowerCurrent(
            Device device,
            ISolutionGraph solutionGraph)
        {
            List<Module> modules = device.GetArticlesPluggedInRacks<Module>(solutionGraph).ToList();
            if (!modules.Any())
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Watt));
            }

            Module module = modules.FirstOrDefault(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Powermodule"));
            if (null == module)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Watt));
            }

            DataTable powerSegments = (DataTable)this.CalculatePowerSegments(device, solutionGraph).Value;

            ValueWithUnit outputCurrentOfPowerSegment = ValueWithUnit.CreateNull(Unit.Watt);
            // Only rows with at least three cells are read, which skips the one-cell "no power
            // segment" row. Column 1 is the current consumption written by
            // AddPowerSegmentsToTable. For example, segments at 5 W and 8 W give 13 W.
            foreach (DataRow row in powerSegments.Rows.Cast<DataRow>().Where(row => row.ItemArray.Length >= 3))
            {
                if (row.ItemArray[1] is CalculationResult result)
                {
                    outputCurrentOfPowerSegment += result.ValueWithUnit;
                }
            }

            return new CalculationResult(outputCurrentOfPowerSegment);
        }

        /// <summary>
        /// Reads "MaxSumCurrent" from the first module in the "Powermodule" group. It returns a
        /// null Ampere value when there are no modules or no power module, and a null value marked
        /// Incomplete when the property is missing.
        /// </summary>
        private CalculationResult CalculateLoadPowerMax(Device device, ISolutionGraph solutionGraph)
        {
            List<Module> modules = device.GetArticlesPluggedInRacks<Module>(solutionGraph).ToList();
            if (!modules.Any())
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Ampere));
            }

            Module module = modules.FirstOrDefault(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Powermodule"));
            if (null == module)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Ampere));
            }

            ValueWithUnit limit = this.ProductService.GetArticlePropertyValue(module.Mlfb, "MaxSumCurrent");
            if (!limit.IsNull)
            {
                return new CalculationResult(limit);
            }

            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Ampere), CalculationStatus.Incomplete);
        }

        /// <summary>
        /// Takes the input limit from the device's CPU. A result of zero bytes is marked
        /// Incomplete; with no CPU the result is a null Bit value.
        /// </summary>
        private CalculationResult CalculateMaxAddressSpaceInput(Device currentDevice, ISolutionGraph solutionGraph)
        {
            Article article = CalculationHelper.GetCpuModule(currentDevice, solutionGraph, ProductService);

            if (null == article)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
            }

            var result = AddressSpaceHelperS71500.MaxInput(ProductService, article.Mlfb);
            return new CalculationResult(result, result != 0.As(Unit.Byte) ? CalculationStatus.Complete : CalculationStatus.Incomplete);
        }

        /// <summary>
        /// Works like the input limit, but uses the CPU's output limit.
        /// </summary>
        private CalculationResult CalculateMaxAddressSpaceOutput(Device currentDevice, ISolutionGraph solutionGraph)
        {
            Article article = CalculationHelper.GetCpuModule(currentDevice, solutionGraph, ProductService);

            if (null == article)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
            }

            var result = AddressSpaceHelperS71500.MaxOutput(ProductService, article.Mlfb);
            return new CalculationResult(result, result != 0.As(Unit.Byte) ? CalculationStatus.Complete : CalculationStatus.Incomplete);
        }

        /// <summary>
        /// Works through the cases in order: no CPU gives Incomplete; a "Redundant" CPU gives 2; a
        /// "HighlyAvailable" CPU gives 6; then the "MaxModuleCount" property. Redundant is checked
        /// first, so a CPU in both groups gets 2.
        /// </summary>
        private CalculationResult CalculateMaxModuleCount(Device currentDevice, ISolutionGraph solutionGraph)
        {
            Article module = CalculationHelper.GetCpuModule(currentDevice, solutionGraph, ProductService);

            if (null == module)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Number), CalculationStatus.Incomplete);
            }

            if (this.ProductService.IsMemberOfArticleGroup(module.Mlfb, "Redundant"))
            {
                return new CalculationResult(ValueWithUnit.Create(RCpuMaxModuleCountPerRack, Unit.Number), CalculationStatus.Complete);
            }

            if (this.ProductService.IsMemberOfArticleGroup(module.Mlfb, "HighlyAvailable"))
            {
                return new CalculationResult(ValueWithUnit.Create(HCpuMaxModuleCountPerRack, Unit.Number), CalculationStatus.Complete);
            }

            var maxModuleCount = ProductService.GetArticlePropertyValue(module.Mlfb, "MaxModuleCount");
            var maxModuleCountPerRack = ProductService.GetArticlePropertyValue(module.Mlfb, "MaxModuleCountPerRack");
            // When only the per-rack limit exists, one slot is taken off for the CPU. For example,
            // a per-rack limit of 32 gives 31.
            if (maxModuleCount.IsNull && !maxModuleCountPerRack.IsNull)
            {
                return new CalculationResult(maxModuleCountPerRack - ValueWithUnit.Create(1, Unit.Number));//Minus the cpu
            }
            if (maxModuleCount.IsNull)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Number), CalculationStatus.Incomplete);
            }
            return new CalculationResult(maxModuleCount);
        }

        /// <summary>
        /// Counts the filtered modules in the first rack and returns that count only if every rack
        /// has the same count. For example, racks with 4 and 4 give 4, while 4 and 5 give a null
        /// Incomplete result.
        /// </summary>
        private CalculationResult CalculateModuleCount(Device currentDevice, ISolutionGraph solutionGraph)
        {
            IEnumerable<Rack> racks = currentDevice.GetArticlesUnplugged<Rack>(solutionGraph);

            if (racks is null)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Number), CalculationStatus.Incomplete);
            }
            
            // With no racks the count falls back to 0. All then holds for the empty sequence, so 0
            // is returned.
            var refCount = (int)(racks.FirstOrDefault()?.GetArticlesPlugged<Module>(solutionGraph).Count(FilterModules) ?? 0);

            if (racks.All(rack => rack.GetArticlesPlugged<Module>(solutionGraph).Count(FilterModules).Equals(refCount)))
            {
                return new CalculationResult(ValueWithUnit.Create(refCount, Unit.Number));
            }

            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Number), CalculationStatus.Incomplete);
        }

        /// <summary>
        /// Filters only modules that are counted for module 
        /// </summary>
        private Func<Module, bool> FilterModules => mod => !this.ProductService.GetArticleGroupNames(mod.Mlfb).Intersect(NotForModuleCout).Any();

        /// <summary>
        /// Power loss is summed over the device's modules by CalculationHelper.
        /// </summary>
        private CalculationResult CalculatePowerLoss(Device currentDevice, ISolutionGraph solutionGraph)
        {
            return CalculationHelper.CalculatePowerLoss(currentDevice, solutionGraph, ProductService);
        }

        /// <summary>
        /// Chooses the power-segment builder by whether the device's active backplane bus is on.
        /// Both builders return a CalculationResult that wraps the same table layout.
        /// </summary>
        private CalculationResult CalculatePowerSegments(Device device, ISolutionGraph solutionGraph)
        {
            if (!ActiveBackplaneBusHelper.IsActiveBackplaneBusActive(device))
            {
                return CalculatePowerSegmentsWithoutActiveBackPlane(device, solutionGraph, ProductService, true);
            }
            return CalculatePowerSegmentsWithActiveBackPlane(device, solutionGraph);
        }

        /// <summary>
        /// Calculates output current of power supply module
        /// Considering an active backplane bus
        /// </summary>
        private CalculationResult CalculatePowerSegmentsWithActiveBackPlane(Device device, ISolutionGraph solutionGraph)
        {
            var dt = new DataTable();

            // Both trailing flags are true here, while the path without an active backplane passes
            // hasCpu and false.
            List<PowerSegment> powerSegments = CalculationHelper.GetPowerSegments(device, solutionGraph, ProductService, true, true).ToList();
            AddPowerSegmentsToTable(powerSegments, dt);

            return new CalculationResult(dt);
        }
        
        /// <summary>
        /// Calculates output current of power supply module
        /// Without considering an active backplane bus
        /// </summary>
        private CalculationResult CalculatePowerSegmentsWithoutActiveBackPlane(Device device, ISolutionGraph solutionGraph, IProductService productService, bool hasCpu)
        {
            var dt = new DataTable();

            List<PowerSegment> powerSegments = CalculationHelper.GetPowerSegments(device, solutionGraph, productService, hasCpu, false).ToList();
            AddPowerSegmentsToTable(powerSegments, dt);
        
            return new CalculationResult(dt);
        }
        
        /// <summary>
        /// Adds the columns only once the result is known. With segments there are three columns
        /// and one row per segment: index, current consumption, maximum supply. Without segments
        /// there is a single advice column holding one null row. CalculateLoadPowerCurrent relies
        /// on this layout.
        /// </summary>
        private void AddPowerSegmentsToTable(List<PowerSegment> powerSegments, DataTable dt)
        {
            if (powerSegments.Any())
            {
                dt.Columns.Add(new DataColumn("Limits.Powersegment", typeof(CalculationResult)));
                dt.Columns.Add(new DataColumn("Limits.PowerSegmentsTable.CurrentForS71500", typeof(CalculationResult)));
                dt.Columns.Add(new DataColumn("Limits.PowerSegmentsTable.MaxForS71500", typeof(CalculationResult)));

                foreach (PowerSegment powerSegment in powerSegments)
                {
                    var powerSegmentModules = powerSegment.Supplies
                        .Cast<Article>()
                        .ToList();

                    var subsystemsModules = powerSegment.Consumers
                        .Cast<Article>()
                        .ToList();

                    // Called with the supply list and the consumer list before the sums below are
                    // taken from those same lists.
                    CalculationHelper.PowerSegmentsForInterface("Cpu", powerSegmentModules, subsystemsModules, this.ProductService);

                    var maxPowerConsumption = this.CalculateMaxPowerConsumption(powerSegmentModules);
                    // Power supplies are left out of the consumer side, so they count only toward
                    // the maximum and not toward consumption.
                    var modulesWithoutPs = subsystemsModules
                        .Where(m => !this.ProductService.IsMemberOfArticleGroup(m.Mlfb, "PowerSupply"));
                    var currentPowerConsumption = this.CalculateCurrentPowerConsumption(modulesWithoutPs);

                    dt.Rows.Add(new CalculationResult(ValueWithUnit.Create(powerSegment.Index.ToString(), Unit.Number)), currentPowerConsumption, maxPowerConsumption);
                }
            }
            else
            {
                dt.Columns.Add(new DataColumn("Limits.PowerSegmentTableAdviceNoPowerSegment", typeof(CalculationResult)));
                dt.Rows.Add(new CalculationResult(ValueWithUnit.CreateNull(Unit.String)));
            }
        }

        /// <summary>
        /// Adds up "PowerSupplyBackplaneBus" over the segment's supplies in watts. The status is
        /// then set to Complete, whatever status the helper returned.
        /// </summary>
        private CalculationResult CalculateMaxPowerConsumption(IEnumerable<Article> powerSegmentsModules)
        {
            var maxPowerConsumption = CalculationHelper.CalculateTotalSumFromPropertiesInDouble(
                powerSegmentsModules.Select(
                    module => this.ProductService.GetArticlePropertyValue(
                        module.Mlfb,
                        "PowerSupplyBackplaneBus")), Unit.Watt);
            maxPowerConsumption.Status = CalculationStatus.Complete;
            return maxPowerConsumption;
        }

        /// <summary>
        /// Adds up "PowerConsumptionBackplaneBus" over the consumers in watts; a segment with no
        /// consumers gives 0 W.
        /// </summary>
        private CalculationResult CalculateCurrentPowerConsumption(IEnumerable<Article> modulesWithoutPs)
        {
            var authorizingModules = modulesWithoutPs.ToList();
            if (!authorizingModules.Any())
            {
                return new CalculationResult(0.As(Unit.Watt));
            }

            List<ValueWithUnit> modulesPowerConsumption = authorizingModules
                .Select(
                    module => this.ProductService.GetArticlePropertyValue(
                        module.Mlfb,
                        "PowerConsumptionBackplaneBus"))
                .ToList();

            if (!modulesPowerConsumption.Any())
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.Watt),
                    CalculationStatus.Incomplete);
            }

            return CalculationHelper.CalculateTotalSumFromPropertiesInDouble(modulesPowerConsumption, Unit.Watt);
        }
        
        /// <summary>
        /// Builds one row per consumer module in each power segment. A segment list with no entries
        /// returns the header-only table. The foreach casts each consumer to Module, so every
        /// consumer must be one.
        /// </summary>
        public static DataTable CalculateDetailedPowerSegmentsForS71500(Device device, ISolutionGraph solutionGraph, IProductService productService)
        {
            string[] colNames = 
            {
                "Limits.OrderNumber",
                "MDC.CO.Slot",
                "Limits.Powersegment",
                "Limits.PowerSegmentsTable.CurrentForS71500",
                "Limits.PowerSegmentsTable.MaxForS71500"
            };

            DataTable dt = DetailedCalculationHelper.GetEmptyDataTableWithColumns(colNames.Length, colNames);

            // The active-backplane flag is read from the device here, instead of being chosen by
            // CalculatePowerSegments.
            List<PowerSegment> powerSegments = CalculationHelper.GetPowerSegments(device, solutionGraph, productService, true, ActiveBackplaneBusHelper.IsActiveBackplaneBusActive(device)).ToList();
            if (!powerSegments.Any())
            {
                return dt;
            }

            foreach (PowerSegment powerSegment in powerSegments)
            {
                
                foreach (Module module in powerSegment.Consumers)
                {
                    bool isCpu = productService.IsMemberOfArticleGroup(module.Mlfb, "Cpu");
                    bool isSupplyVoltageConnected = module.GetProperty("SupplyVoltageConnected").IsTruthy();

                    string moduleSlot = module.GetSlotIncoming(solutionGraph).Name;

                    var slotModule = new CalculationResult(ValueWithUnit.Create(module.Mlfb));
                    var slotRack = new CalculationResult(ValueWithUnit.Create(moduleSlot));
                    var index = new CalculationResult(ValueWithUnit.Create((double)powerSegment.Index, Unit.Number));
                    var powerSegmentCurrentForS71500 = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                    var powerSegmentMaxForS71500 = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                    
                    // A CPU shows its backplane consumption only when its supply voltage is not
                    // connected, and its backplane supply only when it is. Every other module gets
                    // both. For example, a CPU with supply voltage connected fills only the max
                    // column.
                    if (!isCpu || !isSupplyVoltageConnected)
                    {
                        powerSegmentCurrentForS71500 = DetailedCalculationHelper.GetPowerConsumptionBackplane(productService, module, powerSegmentCurrentForS71500);
                    }
                    if (!isCpu || isSupplyVoltageConnected)
                    {
                        powerSegmentMaxForS71500 = DetailedCalculationHelper.GetPowerSupplyBackplaneBus(productService, module, powerSegmentMaxForS71500);
                    }

                    dt.Rows.Add(slotModule, slotRack, index, powerSegmentCurrentForS71500, powerSegmentMaxForS71500);
                }
            }
            return dt;
        }
        /// <summary>
        /// Returns true when any of the article's groups is a signal input group, a signal output
        /// group, "Cpu" or "TechnologyModule". This is why CPUs also get rows in the address-space
        /// table.
        /// </summary>
        private bool CheckIfModuleBelongsToSignalModules(string mlfb)
        {
            var articlesAvailable = ArticleGroup.SignalInputModules.Concat(new List<string>() { "Cpu", "TechnologyModule" });
            var articlesOut = ArticleGroup.SignalOutputModules.Concat(new List<string>() { "TechnologyModule" });

            var articlesGroupsIn = this.ProductService.GetArticleGroupNames(mlfb).ToList();
            return articlesGroupsIn.Intersect(articlesAvailable).Any() || articlesGroupsIn.Intersect(articlesOut).Any();
        }
    }
}
