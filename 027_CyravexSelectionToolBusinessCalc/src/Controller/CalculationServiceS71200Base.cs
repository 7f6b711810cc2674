/*
 * Computes the limit values and per-article detail tables for one device family from the modules,
 * signal boards and accessories that a device's racks hold. CalculateAsResult and CalculateDetails
 * take a limit name and hand it to a private or abstract calculator. Each calculator reads catalog
 * properties through ProductService and either returns one CalculationResult or builds a DataTable
 * with one row per article. Several calculators first find the CPU module: CPU-specific maxima
 * come from its properties, while module counts and backplane bus current depend on which slots
 * lie after the CPU's slot. Subclasses supply DeviceTypeName, the current backplane bus width and
 * the current backplane bus current. Safety reaction time goes through a failsafe analyzer that
 * the injected factory creates.
 */
using Cyravex.Business;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cyravex.SelectionTool.Business.Calculation.Failsafe;
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using ArticlePropertyName = Cyravex.SelectionTool.Business.Calculation.Types.CyravexNames.ProductProperties;
using ArticleGroup = Cyravex.SelectionTool.Business.Calculation.Types.CyravexNames.ArticleGroups;


namespace Cyravex.SelectionTool.Business.Calculation.Controller;

public abstract partial class CalculationServiceS71200Base : CalculationServiceBase
{
    /// <summary>
    /// Factory for the failsafe analyzer. Both the summary and the detailed safety reaction time
    /// calculations create a fresh analyzer from it on every call.
    /// </summary>
    private readonly ICpuLoadCalculatorFactory _cpuLoadCalculatorFactory;

    /// <summary>
    /// Passes null as the base class's second constructor argument. The factory is stored as given,
    /// with no null check, so a null factory only fails later, when a safety reaction time is
    /// requested.
    /// </summary>
    protected CalculationServiceS71200Base(IProductService productService, ICpuLoadCalculatorFactory cpuLoadCalculatorFactory) : base(productService, null)
    {
        _cpuLoadCalculatorFactory = cpuLoadCalculatorFactory;
    }

    /// <summary>
    /// Product-type key used to query the catalog's CPU group members. Its first CPU's slot
    /// assignment defines the slot position that separates modules counted as lying right of the
    /// CPU.
    /// </summary>
    protected abstract string DeviceTypeName { get; }

    /// <summary>
    /// Maps a fully qualified limit name to its calculator. Names ending in ".Current" measure the
    /// configured device, and names ending in ".Max" mostly read a CPU property. An unknown name
    /// throws, so callers must only pass names listed here.
    /// </summary>
    public override CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph)
    {
        switch (valueName)
        {
            // Counts only occupied slots after the slot that holds the CPU, not every module in
            // the rack.
            case "Limits.ModuleCount.Current":
                return CalculateModulesRightOfCpuCount(device, solutionGraph);
            case "Limits.ModuleCount.Max":
                return CalculateMaxModuleCount(device, solutionGraph);
            case "Limits.BackplaneBusWidth.Current":
                return CalculateBackplaneBusWidth(device, solutionGraph);
            case "Limits.BackplaneBusWidth.Max":
                return CalculateMaxBackplaneBusWidth(device, solutionGraph);
            // Three different limit names deliberately share one width calculation over the
            // plugged modules.
            case "Limits.DeviceDimension.Width":
            case "Limits.DeviceDimensionModules.Width":
            case "Limits.Sketch.Width":
                return CalculationHelper.CalculateDimensionModulesWidth(device, solutionGraph, ProductService);
            case "Limits.DeviceDimension.Height":
            case "Limits.Sketch.Height":
                return CalculateDeviceDimensionHeight(device, solutionGraph);
            case "Limits.DeviceDimension.Depth":
                return CalculateDeviceDimensionDepth(device, solutionGraph);
            case "Limits.BackplaneBusCurrent.Current":
                return CalculateBackplaneBusCurrentCurrent(device, solutionGraph);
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
                return CalculateInputOutputSignals(device, solutionGraph);
            case "Limits.BackplaneBusCurrent.Max":
                return CalculateMaxBackplaneBusCurrent(device, solutionGraph);
            // Delegates to the 24 V helper, which sums current consumption over the articles in
            // the rack.
            case "Limits.CurrentConsumption":
                return CalculationHelperDc24V.CalculateCurrentConsumptionSummaryForArticlesInRack(ProductService,
                    solutionGraph, device);
            case "Limits.SafetyReactionTime.Max":
                return CalculateSafetyReactionTime(device, solutionGraph);
            // Unlike CalculateDetails, an unsupported name is an error here. The exception message
            // carries the device type id and the requested name.
            default:
                throw new CalculationServiceException(
                    $"Calculation of {device.DeviceTypeId} for {valueName} not possible!");
        }
    }

    /// <summary>
    /// Detail keys are group names without the ".Current" or ".Max" suffix. The one exception is
    /// the safety reaction time, which uses the same full name as in CalculateAsResult. An unknown
    /// key returns an empty DataTable instead of throwing.
    /// </summary>
    public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
    {
        switch (valueName)
        {
            case "Limits.ModuleCount":
                return CalculateDetailedModulesRightOfCpuCount(device, solutionGraph, ProductService);
            case "Limits.DeviceDimension":
                return DetailedCalculationHelper.CalculateDetailedModuleDimensions(device, solutionGraph, ProductService);
            case "Limits.InputOutputSignals":
                return CalculateDetailedDigitalAnalogInputOutput(device, solutionGraph, ProductService);
            case "Limits.PowerLoss":
                return CalculateDetailedModulePowerLoss(device, solutionGraph);
            case "Limits.AdressSpace":
                return CalculateDetailedAddressSpace(device, solutionGraph);
            case "Limits.BackplaneBusWidth":
                return DetailedCalculationHelper.CalculateDetailedBackplaneBusWidth(device, solutionGraph, ProductService);
            case "Limits.BackplaneBusCurrent":
                return CalculateDetailedBackplaneBusCurrent(device, solutionGraph);
            case "Limits.CurrentConsumption":
                return CalculationHelperDc24V.CalculateDetailedCurrentConsumptionForArticlesInRack(ProductService,
                    solutionGraph, device, false);
            case "Limits.SafetyReactionTime.Max":
                return CalculateDetailedSafetyReactionTime(device, solutionGraph);
            default:
                return new DataTable();
        }
    }

    /// <summary>
    /// The solution graph is not used: the result depends only on the single article's catalog
    /// data.
    /// </summary>
    public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
    {
        return CalculationHelperDc24V.CalculateCurrentConsumptionForSingleArticle(ProductService, article);
    }

    /// <summary>
    /// Collects the modules plugged in the given rack to the right of the CPU's catalog slot
    /// position. It adds signal-group accessories of the device's modules and the signal boards
    /// plugged into modules. Only the first part depends on the rack argument; the accessories and
    /// signal boards are taken from the whole device.
    /// </summary>
    protected IEnumerable<Article> GetAllFilteredArticlesInRack(Device device, ISolutionGraph solutionGraph,
        Rack rack)
    {
        // The CPU order number is the first CPU group member that the catalog lists for
        // DeviceTypeName, not the CPU actually plugged. First() throws InvalidOperationException
        // when the catalog returns no slot assignment for it.
        var cpuMlfb = ProductService
            .GetArticleGroupMembers(DeviceTypeName, EditionsFilterMode.Use, new[] { ArticleGroup.Cpu })
            .FirstOrDefault();
        int cpuSlotPosition = ProductService.GetSlotAssignment(cpuMlfb).First().SlotPositionInRack;

        // The comparison is strictly greater, so the CPU's own slot and every slot to its left are
        // excluded. Empty slots yield null modules and are filtered out afterwards.
        IEnumerable<Module> pluggedModules = rack.GetSlots(solutionGraph, false)
            .Where(slot => slot.SlotPositionInRack > cpuSlotPosition)
            .ToList().Select(s => s.PluggedModule(solutionGraph))
            .Where(m => m != null);
        // Only accessories that the helper classifies as belonging to the signal group are kept,
        // so other accessories never count as signals.
        IEnumerable<Accessory> acc = device.GetArticlesAllWithOrderOnly<Module>(solutionGraph, false)
            .SelectMany(module => module.GetAccessories(solutionGraph))
            .Where(accessory => DetailedCalculationHelper.CheckIfModuleBelongsToSignalGroup(accessory.Mlfb, ProductService));

        List<Article> signals = new List<Article>();
        signals.AddRange(pluggedModules);
        signals.AddRange(acc);
        signals.AddRange(GetPluggedSignalBoards(solutionGraph, device));

        return signals;
    }

    /// <summary>
    /// Walks the rack's slots in GetSlots order, skips up to the first slot holding a CPU, skips
    /// that slot too, then counts occupied slots. Example: slots [power supply, empty, CPU, module,
    /// empty, module] give 2. With no CPU, SkipWhile consumes every slot and the count is 0.
    /// </summary>
    private CalculationResult CalculateModulesRightOfCpuCount(Device currentDevice, ISolutionGraph solutionGraph)
    {
        // SingleOrDefault yields null for a device without a rack, which returns a null number
        // below. It throws if the device has more than one unplugged rack.
        var currentRack = currentDevice.GetArticlesUnplugged<Rack>(solutionGraph).SingleOrDefault();
        if (null == currentRack)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Number));
        }

        return new CalculationResult(ValueWithUnit.Create(currentRack
            .GetSlots(solutionGraph, false)
            .SkipWhile(slot => HasNoCpuPlugged(solutionGraph, slot))
            .Skip(1)
            .Count(slot => slot.HasModule(solutionGraph)).ToString(), Unit.Number));
    }

    /// <summary>
    /// Reads the maximum module count from the plugged CPU's catalog entry. A missing CPU or a
    /// missing property both give a null number marked Incomplete.
    /// </summary>
    private CalculationResult CalculateMaxModuleCount(Device currentDevice, ISolutionGraph solutionGraph)
    {
        Article cpuModule = GetCpuModule(currentDevice, solutionGraph);
        if (null == cpuModule)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Number), CalculationStatus.Incomplete);
        }

        var valueWithUnit = ProductService.GetArticlePropertyValue(cpuModule.Mlfb, ArticlePropertyName.MaxModuleCount);
        return !valueWithUnit.IsNull
            ? new CalculationResult(valueWithUnit)
            : new CalculationResult(ValueWithUnit.CreateNull(Unit.Number), CalculationStatus.Incomplete);
    }

    /// <summary>
    /// Same pattern as the maximum module count, but with a null result in meters. That result
    /// carries no explicit Incomplete status.
    /// </summary>
    private CalculationResult CalculateMaxBackplaneBusWidth(Device currentDevice, ISolutionGraph solutionGraph)
    {
        Article cpuModule = GetCpuModule(currentDevice, solutionGraph);
        if (null == cpuModule)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));
        }

        var valueWithUnit =
            ProductService.GetArticlePropertyValue(cpuModule.Mlfb, ArticlePropertyName.MaxBackplaneBusWidth);
        return !valueWithUnit.IsNull ? new CalculationResult(valueWithUnit) : new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));
    }

    /// <summary>
    /// Subclasses supply the current bus width, because how it is measured differs per derived
    /// device type.
    /// </summary>
    protected abstract CalculationResult CalculateBackplaneBusWidth(Device currentDevice, ISolutionGraph solutionGraph);

    /// <summary>
    /// Feeds the Height property of every module plugged in the device's racks to the dimension
    /// helper, which reduces them to one value.
    /// </summary>
    private CalculationResult CalculateDeviceDimensionHeight(Device currentDevice, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculateDimensionInDouble(currentDevice.GetArticlesPluggedInRacks<Module>(solutionGraph)
            .ToList().Select(countModule => ProductService.GetArticlePropertyValue(countModule.Mlfb, ArticlePropertyName.Height)));
    }

    /// <summary>
    /// Same as the height calculation, using each plugged module's Depth property.
    /// </summary>
    private CalculationResult CalculateDeviceDimensionDepth(Device currentDevice, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculateDimensionInDouble(currentDevice.GetArticlesPluggedInRacks<Module>(solutionGraph)
            .ToList().Select(countModule =>
                ProductService.GetArticlePropertyValue(countModule.Mlfb, ArticlePropertyName.Depth)));
    }

    /// <summary>
    /// Gathers rack modules except power supplies and power modules, then adds signal boards and
    /// signal-group accessories. It sums their "PowerLoss" property in watts. Power supplies are
    /// left out, so the result covers only the consumers.
    /// </summary>
    private CalculationResult CalculatePowerLoss(Device device, ISolutionGraph solutionGraph)
    {
        IEnumerable<Module> modules = device.GetArticlesPluggedInRacks<Module>(solutionGraph).Where(module =>
            !ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroup.PowerSupply) &&
            !ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroup.Powermodule));
        var signalboards = GetPluggedSignalBoards(solutionGraph, device);
        var acs = device.GetArticlesAllWithOrderOnly<Module>(solutionGraph, false)
            .SelectMany(module => module.GetAccessories(solutionGraph))
            .Where(accessory => DetailedCalculationHelper.CheckIfModuleBelongsToSignalGroup(accessory.Mlfb, ProductService));
        List<Article> signalsAndModules = new List<Article>();
        signalsAndModules.AddRange(modules);
        signalsAndModules.AddRange(signalboards);
        signalsAndModules.AddRange(acs);

        // With nothing to sum, the result is a null watt value marked Incomplete rather than 0 W.
        if (!signalsAndModules.Any())
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Watt), CalculationStatus.Incomplete);
        }
        return CalculationHelper.CalculateTotalSumFromPropertiesInDouble(
            signalsAndModules
                .Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, "PowerLoss")), Unit.Watt);
    }

    /// <summary>
    /// Reads the CPU's maximum input address space through the address space helper. It converts
    /// the value to bytes and rounds up, so for instance 12 bit becomes 1.5 byte and is reported as
    /// 2 byte. A zero value is still returned but marked Incomplete. Without a CPU the result is a
    /// null bit value with no explicit status.
    /// </summary>
    private CalculationResult CalculateMaxAddressSpaceInput(Device currentDevice, ISolutionGraph solutionGraph)
    {
        Article cpuModule = GetCpuModule(currentDevice, solutionGraph);
        if (null == cpuModule)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
        }

        var addressSpaceInput = AddressSpaceHelperS71200.MaxInput(ProductService, cpuModule.Mlfb);
        return new CalculationResult(addressSpaceInput.AsUnit(Unit.Byte).Ceiling(),
            addressSpaceInput != 0.As(Unit.Byte) ? CalculationStatus.Complete : CalculationStatus.Incomplete);
    }

    /// <summary>
    /// Output counterpart of the maximum input address space, with the same byte conversion,
    /// rounding and zero handling.
    /// </summary>
    private CalculationResult CalculateMaxAddressSpaceOutput(Device currentDevice, ISolutionGraph solutionGraph)
    {
        Article cpuModule = GetCpuModule(currentDevice, solutionGraph);
        if (null == cpuModule)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
        }

        var addressSpaceOutput = AddressSpaceHelperS71200.MaxOutput(ProductService, cpuModule.Mlfb);
        return new CalculationResult(addressSpaceOutput.AsUnit(Unit.Byte).Ceiling(),
            addressSpaceOutput != 0.As(Unit.Byte) ? CalculationStatus.Complete : CalculationStatus.Incomplete);
    }

    /// <summary>
    /// Totals the digital inputs, digital outputs, analog inputs and analog outputs. For each kind
    /// it intersects the digital or analog group list with the input or output group list. The CPU
    /// group is appended so that channels on the CPU itself are counted. The result is a one-row
    /// table with one column per signal kind.
    /// </summary>
    private CalculationResult CalculateInputOutputSignals(Device device, ISolutionGraph solutionGraph)
    {
        // Intersect also removes duplicate group names. The CPU group is appended after the
        // intersection, so it is included whether or not it appears in both lists.
        var digitalInputArticleGroups = ArticleGroup.DigitalModules.Intersect(ArticleGroup.SignalInputModules)
                        .Concat(new List<string> { ArticleGroup.Cpu })
            .ToList();
        var diCounts = GetPluggedModules(device, solutionGraph, digitalInputArticleGroups);

        var digitalOutputArticleGroups = ArticleGroup.DigitalModules.Intersect(ArticleGroup.SignalOutputModules)
            .Concat(new List<string> { ArticleGroup.Cpu })
            .ToList();
        var digitalOutputCounts = GetPluggedModules(device, solutionGraph, digitalOutputArticleGroups);

        var analogInputArticleGroups = ArticleGroup.AnalogModules.Intersect(ArticleGroup.SignalInputModules)
            .Concat(new List<string> { ArticleGroup.Cpu })
            .ToList();
        var analogInputCounts = GetPluggedModules(device, solutionGraph, analogInputArticleGroups);

        var analogOutputArticleGroups = ArticleGroup.AnalogModules.Intersect(ArticleGroup.SignalOutputModules)
            .Concat(new List<string> { ArticleGroup.Cpu })
            .ToList();
        var analogOutputCounts = GetPluggedModules(device, solutionGraph, analogOutputArticleGroups);

        // Despite its name, this table holds all four signal totals in a single row, in the column
        // order added here.
        var diTable = new DataTable();
        diTable.Columns.Add(new DataColumn("Limits.DigitalInput", typeof(CalculationResult)));
        diTable.Columns.Add(new DataColumn("Limits.DigitalOutput", typeof(CalculationResult)));
        diTable.Columns.Add(new DataColumn("Limits.AnalogInput", typeof(CalculationResult)));
        diTable.Columns.Add(new DataColumn("Limits.AnalogOutput", typeof(CalculationResult)));
        // Each total is the integer sum of the matching count property over the modules found for
        // that signal kind. A module without the property contributes whatever the sum helper
        // makes of a null value.
        var digitalInput = CalculationHelper.CalculateTotalSumFromPropertiesInInt(
            diCounts.Select(diModule =>
                ProductService.GetArticlePropertyValue(diModule.Mlfb, ArticlePropertyName.DigitalInputCount)), Unit.Number);
        var digitalOutput = CalculationHelper.CalculateTotalSumFromPropertiesInInt(
            digitalOutputCounts.Select(doModule =>
                ProductService.GetArticlePropertyValue(doModule.Mlfb, ArticlePropertyName.DigitalOutputCount)), Unit.Number);
        var analogInput = CalculationHelper.CalculateTotalSumFromPropertiesInInt(
            analogInputCounts.Select(aiModule =>
                ProductService.GetArticlePropertyValue(aiModule.Mlfb, ArticlePropertyName.AnalogInputCount)), Unit.Number);
        var analogOutput = CalculationHelper.CalculateTotalSumFromPropertiesInInt(analogOutputCounts.Select(
            aoModule => ProductService.GetArticlePropertyValue(aoModule.Mlfb, ArticlePropertyName.AnalogOutputCount)), Unit.Number);
        diTable.Rows.Add(digitalInput, digitalOutput, analogInput, analogOutput);

        return new CalculationResult(diTable);
    }

    /// <summary>
    /// Reads how much current the CPU can supply to the backplane bus. A missing CPU or a missing
    /// property gives a null ampere value marked Incomplete.
    /// </summary>
    private CalculationResult CalculateMaxBackplaneBusCurrent(Device device, ISolutionGraph solutionGraph)
    {
        Article cpuModule = GetCpuModule(device, solutionGraph);
        if (null == cpuModule)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Ampere), CalculationStatus.Incomplete);
        }

        var valueWithUnit =
            ProductService.GetArticlePropertyValue(cpuModule.Mlfb, ArticlePropertyName.CurrentSupplyBackplaneBus);
        return !valueWithUnit.IsNull
            ? new CalculationResult(valueWithUnit)
            : new CalculationResult(ValueWithUnit.CreateNull(Unit.Ampere), CalculationStatus.Incomplete);
    }

    /// <summary>
    /// Subclasses supply how much backplane bus current the configured modules draw.
    /// </summary>
    protected abstract CalculationResult CalculateBackplaneBusCurrentCurrent(Device device, ISolutionGraph solutionGraph);

    /// <summary>
    /// Picks the first module in the racks that is in the CPU group or the IM-with-CPU group. It
    /// falls back to an empty order number when none exists, so the analyzer always receives a
    /// non-null string.
    /// </summary>
    private CalculationResult CalculateSafetyReactionTime(Device device, ISolutionGraph solutionGraph)
    {
        var cpuMlfb = device.GetArticlesAllPluggedInRacks<Module>(solutionGraph)
            .FirstOrDefault(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroup.Cpu)
                                      || ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroup.ImWithCpu))?.Mlfb ?? string.Empty;

        // A new analyzer is built from the current solution graph for each request, so no timing
        // state is carried between calls.
        var cpuLoadCalculator = _cpuLoadCalculatorFactory.CreateFailsafeAnalyzer(solutionGraph);
        var timingData = cpuLoadCalculator.TimingData(device, cpuMlfb);
        return new CalculationResult(LimitsHelperFailsafeReactionTime.CreateDataTableFrom(timingData));
    }

    /// <summary>
    /// Combines three sources for the given article groups: modules plugged in racks, accessories
    /// in the device, and signal boards. Accessories are wrapped into new Module objects built from
    /// their order number so they fit the Module sequence. Union drops duplicates according to
    /// Module equality.
    /// </summary>
    private IEnumerable<Module> GetPluggedModules(Device device, ISolutionGraph solutionGraph,
        List<string> articleGroups)
    {
        var modulesInRack = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(device, articleGroups,
            solutionGraph, ProductService, false);
        var accessoiresInRack = SolutionProductHelper.GetAccessoriesInDeviceByArticleGroups(device, articleGroups,
            solutionGraph, ProductService, null, false);
        var signalBoards = GetPluggedSignalBoards(solutionGraph, device)
            .Where(sb => articleGroups.Any(ag => ProductService.IsMemberOfArticleGroup(sb.Mlfb, ag)));
        return modulesInRack.Union(accessoiresInRack.Select(acc => new Module(acc.Mlfb))).Union(signalBoards);
    }

    /// <summary>
    /// Signal boards are found among the modules plugged into other modules in the racks, not in
    /// rack slots, which is why they are added separately everywhere.
    /// </summary>
    private IEnumerable<Module> GetPluggedSignalBoards(ISolutionGraph solutionGraph, Device device)
    {
        var pluggedModules = device.GetArticlesPluggedInRacks<Module>(solutionGraph);
        return CalculationServiceBase.GetModulesPluggedInModules(solutionGraph, pluggedModules)
            .Where(m => ProductService.IsMemberOfArticleGroup(m.Mlfb, ArticleGroup.Signalboard));
    }

    /// <summary>
    /// True for an empty slot or a slot whose module is not a CPU. Used as the SkipWhile predicate
    /// that positions a walk just before the CPU slot.
    /// </summary>
    private bool HasNoCpuPlugged(ISolutionGraph solutionGraph, Slot slot)
    {
        var slotModule = slot.PluggedModule(solutionGraph);
        return null == slotModule || !ProductService.IsMemberOfArticleGroup(slotModule.Mlfb, ArticleGroup.Cpu);
    }

    /// <summary>
    /// Returns the first CPU plugged in the device's racks, or null. The explicit null check
    /// protects against the helper returning no sequence at all.
    /// </summary>
    private Article GetCpuModule(Device currentDevice, ISolutionGraph solutionGraph)
    {
        var cpuModule = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(currentDevice, new List<string> { ArticleGroup.Cpu },
            solutionGraph, ProductService, false);
        if (null == cpuModule)
        {
            return null;
        }

        return cpuModule.FirstOrDefault();
    }

    /// <summary>
    /// Thin wrappers that expose the per-module address space helpers for the four signal kinds.
    /// </summary>
    private ValueWithUnit CalculateAddressSpaceAnalogInput(Module countModule)
    {
        return AddressSpaceHelperS71200.AnalogInput(ProductService, countModule);
    }

    private ValueWithUnit CalculateAddressSpaceAnalogOutput(Module countModule)
    {
        return AddressSpaceHelperS71200.AnalogOutput(ProductService, countModule);
    }

    private ValueWithUnit CalculateAddressSpaceDigitalInput(Module countModule)
    {
        return AddressSpaceHelperS71200.DigitalInput(ProductService, countModule);
    }

    private ValueWithUnit CalculateAddressSpaceDigitalOutput(Module countModule)
    {
        return AddressSpaceHelperS71200.DigitalOutput(ProductService, countModule);
    }

    /// <summary>
    /// Builds one row per article from GetAllArticlesInRack for each ordered rack. Each row holds
    /// the order number, the slot, the input size and the output size in bytes. The two Max columns
    /// are always filled with a null string value.
    /// </summary>
    private DataTable CalculateDetailedAddressSpace(Device device, ISolutionGraph solutionGraph)
    {
        var orderedRacks = DetailedCalculationHelper.GetOrderedRacks(device, solutionGraph);
        var columnNamesTable = new[]
        {
            "Limits.OrderNumber",
            "MDC.CO.Slot",
            "Limits.AdressSpaceIn.Current",
            "Limits.AdressSpaceIn.Max",
            "Limits.AdressSpaceOut.Current",
            "Limits.AdressSpaceOut.Max",
        };

        DataTable table = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columnNamesTable.Length, columnNamesTable);
        // True as soon as there are two racks. It then adds the rack name in parentheses to each
        // slot name, for example slot "3" in rack "R1" gives "3(R1)".
        bool isMoreThanTwoRacks = orderedRacks.Count > 1;
        foreach (Rack rack in orderedRacks)
        {
            // Accessories and signal boards are gathered device-wide by GetAllArticlesInRack, so
            // with several racks they appear again in each rack's rows.
            IEnumerable<Article> pluggedModulesPluggedInCurrentRack = GetAllArticlesInRack(device, solutionGraph, rack);
            foreach (Article module in pluggedModulesPluggedInCurrentRack)
            {
                string slotName = module.GetSlotIncoming(solutionGraph).Name;
                if (isMoreThanTwoRacks) slotName +=  rack.Name != null ? "(" + rack.Name + ")" : string.Empty;
                var slotIdentifier = ValueWithUnit.Create(slotName, Unit.String);
                // These flags record whether any group branch applied to the input or output side.
                // If none did, the cell becomes a plain null value instead of a byte value with a
                // Complete or Incomplete status.
                bool hasBeenCalcuilated = false;
                bool hasBeenCalcuilatedOutput = false;
                var valueInputAnalog = ValueWithUnit.CreateNull(Unit.Bit);
                var valueInputDigital = ValueWithUnit.CreateNull(Unit.Bit);
                var valueOutputAnalog = ValueWithUnit.CreateNull(Unit.Bit);
                var valueOutputDigital = ValueWithUnit.CreateNull(Unit.Bit);
                // In the analog chain only the first matching group counts, and the combined
                // input-output group takes precedence over the input-only and output-only groups.
                // The digital chain below is evaluated independently, so a module can receive both
                // analog and digital values.
                if (ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroup.AnalogInputOutput))
                {
                    valueInputAnalog = AddressSpaceHelperS71200.AnalogInputDetails(ProductService, module);
                    valueOutputAnalog = AddressSpaceHelperS71200.AnalogOutputDetails(ProductService, module);
                    hasBeenCalcuilated = true;
                    hasBeenCalcuilatedOutput = true;
                }
                else if (ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroup.AnalogInput))
                {
                    valueInputAnalog = AddressSpaceHelperS71200.AnalogInputDetails(ProductService, module);
                    hasBeenCalcuilated = true;
                }
                else if (ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroup.AnalogOutput))
                {
                    valueOutputAnalog = AddressSpaceHelperS71200.AnalogOutputDetails(ProductService, module);
                    hasBeenCalcuilatedOutput = true;
                }
               
                // The technology module and IO-Link master branches are reached only when none of
                // the digital groups matched. They fill both digital directions through their own
                // helpers.
                if (ProductService.IsMemberOfArticleGroup(module.Mlfb,ArticleGroup.DigitalInputOutput))
                {
                    valueOutputDigital = AddressSpaceHelperS71200.DigitalOutputDetails(ProductService, module);
                    valueInputDigital = AddressSpaceHelperS71200.DigitalInputDetails(ProductService, module);
                    hasBeenCalcuilated = true;
                    hasBeenCalcuilatedOutput = true;
                }
                else if (ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroup.DigitalInput))
                {
                    valueInputDigital = AddressSpaceHelperS71200.DigitalInputDetails(ProductService, module);
                    hasBeenCalcuilated = true;
                }
                else if (ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroup.DigitalOutput))
                {
                    valueOutputDigital = AddressSpaceHelperS71200.DigitalOutputDetails(ProductService, module);
                    hasBeenCalcuilatedOutput = true;
                }
                else if (ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroup.TechnologyModule))
                {
                    valueOutputDigital = CalculationHelper.CalculateAddressSpaceTechnologyModuleOutput(device.ProductType, module, ProductService);
                    valueInputDigital = CalculationHelper.CalculateAddressSpaceTechnologyModuleInput(device.ProductType, module, ProductService);
                    hasBeenCalcuilated = true;
                    hasBeenCalcuilatedOutput = true;
                }
                else if (ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroup.IoLinkMaster))
                {
                    valueOutputDigital = AddressSpaceHelperS71200.CalculateAddressSpaceOutputIoLinkMaster(module);
                    valueInputDigital = AddressSpaceHelperS71200.CalculateAddressSpaceInputIoLinkMaster(module);
                    hasBeenCalcuilated = true;
                    hasBeenCalcuilatedOutput = true;
                }
                
                // A CPU overwrites all four values with its onboard address space, whatever the
                // earlier branches set, and marks both sides as calculated.
                if (ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroup.Cpu))
                {
                    valueOutputAnalog = AddressSpaceHelperS71200.AnalogOutputDetails(ProductService, module);
                    valueInputAnalog = AddressSpaceHelperS71200.AnalogInputDetails(ProductService, module);
                    valueInputDigital = AddressSpaceHelperS71200.DigitalInputDetails(ProductService, module);
                    valueOutputDigital = AddressSpaceHelperS71200.DigitalOutputDetails(ProductService, module);
                    hasBeenCalcuilated = true;
                    hasBeenCalcuilatedOutput = true;
                }

                // The analog and digital parts are added only when at least one side has a value.
                // Otherwise the total stays a null bit value and the cell is marked Incomplete
                // below.
                bool hasValueForInput = !valueInputAnalog.IsNull || !valueInputDigital.IsNull;
                bool hasValueForOutput = !valueOutputAnalog.IsNull || !valueOutputDigital.IsNull;
                var tempValueForInput = ValueWithUnit.CreateNull(Unit.Bit);
                var tempValueForOutput = ValueWithUnit.CreateNull(Unit.Bit);
                if (hasValueForInput)
                {
                    tempValueForInput = valueInputAnalog + valueInputDigital;
                }

                if (hasValueForOutput)
                {
                    tempValueForOutput = valueOutputAnalog + valueOutputDigital;
                }

                var itemIdentifier = new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String));
                var slotIdentifierResult = new CalculationResult(slotIdentifier);

                // For a calculated side the bit total is shown in bytes, Complete if a value
                // existed and Incomplete otherwise. For a side that was never calculated the cell
                // is null in bits.
                var valueInputAnalogDigital = hasBeenCalcuilated ?
                    new CalculationResult(tempValueForInput.AsUnit(Unit.Byte), hasValueForInput ? CalculationStatus.Complete : CalculationStatus.Incomplete) : 
                    new CalculationResult(ValueWithUnit.CreateNull(tempValueForInput.Unit));

                var valueInputNull = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));

                var valueOutputAnalogDigital = hasBeenCalcuilatedOutput ?
                    new CalculationResult(tempValueForOutput.AsUnit(Unit.Byte), hasValueForOutput ? CalculationStatus.Complete : CalculationStatus.Incomplete) :
                    new CalculationResult(ValueWithUnit.CreateNull(tempValueForOutput.Unit));

                var valueOutputNull = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));

                table.Rows.Add(itemIdentifier, slotIdentifierResult, valueInputAnalogDigital, valueInputNull, valueOutputAnalogDigital, valueOutputNull);
            }
        }
        return table;
    }



    /// <summary>
    /// Builds one row per article with its order number, its slot and the backplane bus current it
    /// draws. Modules plugged at or left of the CPU's catalog slot position are blanked, because
    /// they do not draw from that bus.
    /// </summary>
    private DataTable CalculateDetailedBackplaneBusCurrent(Device device, ISolutionGraph solutionGraph)
    {
        var orderedRacks = DetailedCalculationHelper.GetOrderedRacks(device, solutionGraph);
        var columnNamesTable = new[]
        {
            "Limits.OrderNumber",
            "MDC.CO.Slot",
            "Limits.BackplaneBusCurrent.Current",
        };

        DataTable table = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columnNamesTable.Length, columnNamesTable);
        bool isMoreThanTwoRacks = orderedRacks.Count > 1;

        // As in GetAllFilteredArticlesInRack, the reference position is the catalog slot of the
        // first CPU listed for DeviceTypeName. First() throws if the catalog has no assignment for
        // it.
        var cpuMlfb = ProductService
            .GetArticleGroupMembers(DeviceTypeName, EditionsFilterMode.Use, new[] { ArticleGroup.Cpu })
            .FirstOrDefault();
        int cpuSlotPosition = ProductService.GetSlotAssignment(cpuMlfb).First().SlotPositionInRack;

        foreach (Rack rack in orderedRacks)
        {
            IEnumerable<Article> pluggedModulesPluggedInCurrentRack = GetAllArticlesInRack(device, solutionGraph, rack);
            foreach (Article module in pluggedModulesPluggedInCurrentRack)
            {
                var slot = module.GetSlotIncoming(solutionGraph);
                string slotName = slot.Name;
                if (isMoreThanTwoRacks) slotName += rack.Name != null ? "(" + rack.Name + ")" : string.Empty;
                var slotIdentifier = ValueWithUnit.Create(slotName, Unit.String);
                // Falls back to the maximum consumption property only when the first lookup
                // returns a null reference. A returned value whose IsNull is true does not trigger
                // the fallback.
                var moduleValue = ProductService.GetArticlePropertyValue(module.Mlfb, ArticlePropertyName.CurrentConsumptionBackplaneBus)
                                  ?? ProductService.GetArticlePropertyValue(module.Mlfb, ArticlePropertyName.CurrentConsumptionMaxBackplaneBus);

                var itemIdentifier = new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String));
                var slotIdentifierResult = new CalculationResult(slotIdentifier);
                // A missing consumption value stays in the row but is marked Incomplete, so the
                // row is still listed.
                var value = new CalculationResult(moduleValue, moduleValue.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);
                bool isSignalboard = ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroup.Signalboard);
                // Example: with the CPU at position 1, the module in slot 1 and anything further
                // left get a null cell with no status, while slot 2 shows its value. Accessories
                // and signal boards keep their value regardless of slot.
                if (cpuSlotPosition >= slot.SlotPositionInRack && !(module is Accessory) && !isSignalboard)
                {
                    value = new CalculationResult(ValueWithUnit.CreateNull(moduleValue.Unit));
                }
                table.Rows.Add(itemIdentifier, slotIdentifierResult, value);
            }
        }
        return table;
    }

    /// <summary>
    /// Builds one row per periphery module that sits after the CPU in its rack. Its current count
    /// is 1 and its Max column is a null string value. Modules in any NotPeripheryModules group are
    /// skipped before the slot check.
    /// </summary>
    private DataTable CalculateDetailedModulesRightOfCpuCount(Device device, ISolutionGraph solutionGraph,
        IProductService productService)
    {
        var orderedRacks = DetailedCalculationHelper.GetOrderedRacks(device, solutionGraph);
        var columnNamesTable = new[]
        {
            "Limits.OrderNumber",
            "MDC.CO.Slot",
            "Limits.ModuleCount.Current",
            "Limits.ModuleCount.Max"
        };

        DataTable table = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columnNamesTable.Length, columnNamesTable);
        foreach (Rack rack in orderedRacks)
        {
            IEnumerable<Module> pluggedModulesPluggedInCurrentRack = rack.GetPluggedModules(solutionGraph);

            foreach (Module module in pluggedModulesPluggedInCurrentRack)
            {
                var isNoPeripheryModule =
                    productService.GetArticleGroupNames(module.Mlfb).Intersect(DetailedCalculationHelper.NotPeripheryModules).Any();
                if (isNoPeripheryModule)
                {
                    continue;
                }

                // The slots after the CPU are recomputed for every module. The double negation
                // below is true exactly when the module's slot is one of those slots.
                var slotAfterCpu = rack.GetSlots(solutionGraph, false).SkipWhile(slot => HasNoCpuPlugged(solutionGraph, slot)).Skip(1);
                var moduleSlot = module.GetSlotIncoming(solutionGraph);
                if (!slotAfterCpu.All(slotAfterCpu => slotAfterCpu != moduleSlot))
                {
                    var slotIdentifier = moduleSlot.Name;
                    // The rack name is appended only when there are several racks and the rack has
                    // a non-empty name.
                    if (orderedRacks.Count > 1 && !string.IsNullOrEmpty(rack.Name))
                    {
                        slotIdentifier += rack.Name != null ? "(" + rack.Name + ")" : string.Empty;
                    }

                    var value = ValueWithUnit.Create(slotIdentifier, Unit.String);
                    var itemIdentifier = new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String));
                    var slotIdentifierResult = new CalculationResult(value);
                    var present = new CalculationResult(ValueWithUnit.Create(1.0, Unit.Number));
                    var empty = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                    table.Rows.Add(itemIdentifier, slotIdentifierResult, present, empty);
                }
            }
        }

        return table;
    }

    /// <summary>
    /// Builds one row per article in each rack with its order number, slot and typical power loss.
    /// Power supplies and power modules are skipped, as in the summed power loss.
    /// </summary>
    private DataTable CalculateDetailedModulePowerLoss(Device device, ISolutionGraph solutionGraph)
    {
        var orderedRacks = DetailedCalculationHelper.GetOrderedRacks(device, solutionGraph);
        var columnNamesTable = new[]
        {
            "Limits.OrderNumber",
            "MDC.CO.Slot",
            "Limits.PowerLoss.Typic"
        };

        DataTable table = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columnNamesTable.Length, columnNamesTable);
        foreach (var rack in orderedRacks)
        {
            foreach (Article article in GetAllArticlesInRack(device, solutionGraph, rack))
            {
                if (ProductService.IsMemberOfArticleGroup(article.Mlfb, ArticleGroup.PowerSupply) ||
                    ProductService.IsMemberOfArticleGroup(article.Mlfb, ArticleGroup.Powermodule))
                {
                    continue;
                }

                string slotName = article.GetSlotIncoming(solutionGraph).Name;
                if (orderedRacks.Count > 1 && !string.IsNullOrEmpty(rack.Name))
                {
                    slotName += rack.Name != null ? "(" + rack.Name + ")" : string.Empty;
                }

                var slotIdentifier = ValueWithUnit.Create(slotName, Unit.String);
                var powerLossValue = ProductService.GetArticlePropertyValue(article.Mlfb, ArticlePropertyName.PowerLoss);

                ValueWithUnit powerLoss = powerLossValue;
                var itemIdentifier = new CalculationResult(ValueWithUnit.Create(article.Mlfb, Unit.String));
                var slotIdentifierResult = new CalculationResult(slotIdentifier);
                // A missing property yields a null value in the property's unit, marked
                // Incomplete, so the row still appears in the table.
                var value = new CalculationResult(powerLoss.IsNull ? ValueWithUnit.CreateNull(powerLoss.Unit) : powerLoss,
                    powerLossValue.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);

                table.Rows.Add(itemIdentifier, slotIdentifierResult , value);
            }
        }
        return table;
    }

    /// <summary>
    /// Uses the same CPU lookup and empty-string fallback as the summary safety calculation. It
    /// returns the analyzer's timing data as a detailed table, passing null as the helper's second
    /// argument.
    /// </summary>
    private DataTable CalculateDetailedSafetyReactionTime(Device device, ISolutionGraph solutionGraph)
    {
        var cpuMlfb = device.GetArticlesAllPluggedInRacks<Module>(solutionGraph)
            .FirstOrDefault(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroup.Cpu)
                                      || ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroup.ImWithCpu))?.Mlfb ?? string.Empty;

        var cpuLoadCalculator = _cpuLoadCalculatorFactory.CreateFailsafeAnalyzer(solutionGraph);
        var timingData = cpuLoadCalculator.TimingData(device, cpuMlfb);
        return LimitsHelperFailsafeReactionTime.CreateDetailedDataTableFrom(timingData, null);
    }

    /// <summary>
    /// Unlike GetAllFilteredArticlesInRack, this takes every module plugged in the rack, whatever
    /// its position relative to the CPU. It then adds the device-wide signal-group accessories and
    /// signal boards, in that order.
    /// </summary>
    private IEnumerable<Article> GetAllArticlesInRack(Device device, ISolutionGraph solutionGraph,
        Rack currentRack)
    {
        List<Article> articles = new List<Article>();
        IEnumerable<Module> pluggedModulesPluggedInCurrentRack = currentRack.GetPluggedModules(solutionGraph);
        IEnumerable<Accessory> accHighFeature = device.GetArticlesAllWithOrderOnly<Module>(solutionGraph, false)
            .SelectMany(module => module.GetAccessories(solutionGraph))
            .Where(accessory => DetailedCalculationHelper.CheckIfModuleBelongsToSignalGroup(accessory.Mlfb, ProductService));

        articles.AddRange(pluggedModulesPluggedInCurrentRack);
        articles.AddRange(accHighFeature);
        articles.AddRange(GetPluggedSignalBoards(solutionGraph, device));

        return articles;
    }
}
