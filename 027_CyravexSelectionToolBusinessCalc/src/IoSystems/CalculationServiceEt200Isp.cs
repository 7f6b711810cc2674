/*
 * Answers limit and detail queries for an ET 200iSP station. CalculateAsResult maps a limit name
 * to a single CalculationResult, and CalculateDetails maps a detail name to a per-module
 * DataTable; unknown limits throw, but unknown details return an empty table. Most values are
 * article properties that ProductService looks up by each plugged module's Mlfb, and the common
 * sums and counts are handed to CalculationHelper and DetailedCalculationHelper. Maximum limits
 * are read from the last plugged interface module, so a device without one gets null maxima. A
 * result is marked Incomplete when a needed property or a digital input's channel usage value is
 * missing.
 */
using System.Data;
using System.Globalization;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.ArticleProperties.Values;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Shared.Units;
using LimitNames = Cyravex.SelectionTool.Business.Calculation.Types.CyravexNames.LimitNames;
using DigitalModuleGroup = Cyravex.SelectionTool.Business.Calculation.Types.CyravexNames.ArticleGroups;
using ModuleGroup = Cyravex.SelectionTool.Business.Calculation.Types.CyravexNames.ArticleGroups;
using ArticleProperty = Cyravex.SelectionTool.Business.Calculation.Types.CyravexNames.ProductProperties;

namespace Cyravex.SelectionTool.Business.Calculation.IoSystems;

/// <summary>
/// Keeps no per-device data in its own fields: every method takes the device and solution graph as
/// arguments and reads product data through the inherited ProductService.
/// </summary>
internal class CalculationServiceEt200Isp : CalculationServiceBase
{
    /// <summary>
    /// A fixed 20 mm. It is added to the total module width whenever an interface module is
    /// plugged, and it is also shown as the "Offset" row of the dimension details table, so the
    /// total and the table use the same number.
    /// </summary>
    private static readonly ValueWithUnit InterfaceModuleOffset = ValueWithUnit.Create(20, Unit.MilliMeter);

    /// <summary>
    /// The groups whose modules appear in the supply current details table. A module qualifies if
    /// any one of its article groups is in this list.
    /// </summary>
    private static readonly IEnumerable<string> ElectronicModules = new List<string>
    {
        ModuleGroup.InterfaceModule,
        ModuleGroup.ElectronicModule
    };

    public CalculationServiceEt200Isp(IProductService productService) : base(productService)
    {
    }

    /// <summary>
    /// Starts from the helper's input address space and adds 4 bytes for each digital input module
    /// whose channel usage is DigitalInput6Counter2 or DigitalInput6FrequencyMeter2. For example,
    /// two such modules on a 10-byte base give 18 bytes.
    /// </summary>
    private CalculationResult CalculateAddressSpaceInput(Device device, ISolutionGraph solutionGraph)
    {
        var result = CalculationHelper.CalculateAddressSpaceInput(device, solutionGraph, ProductService);
        var addressSpaceInput = result.ValueWithUnit;
        // Only modules that have a channel usage value are visited. Modules without one add
        // nothing here and leave the status unchanged, unlike the per-module address space table.
        var digitalInputModules = device.GetPluggedModulesInRacksByArticleGroup(DigitalModuleGroup.DigitalInput, solutionGraph, ProductService)
            .Where(m => m["DigitalInputChannelUsage"] != null);
        var isCompleted = true;

        foreach (var digitalInputModule in digitalInputModules)
        {
            // A value that is set but is not a string becomes null through as, and that case marks
            // the result incomplete.
            var digitalInputType = digitalInputModule["DigitalInputChannelUsage"] as string;
            if (digitalInputType is null)
            {
                isCompleted = false;
            }

            if (digitalInputType is "DigitalInput6Counter2" or "DigitalInput6FrequencyMeter2")
            {
                addressSpaceInput += ValueWithUnit.Create(4, Unit.Byte);
            }
        }

        // The result is Complete only when the helper's base result is complete and every visited
        // channel usage value was a string.
        var calculationStatus = isCompleted && result.IsCompleted ? CalculationStatus.Complete : CalculationStatus.Incomplete;
        return new CalculationResult(addressSpaceInput, calculationStatus);
    }

    /// <summary>
    /// Outputs get no per-channel extra, so the helper's result is passed through unchanged.
    /// </summary>
    private CalculationResult CalculateAddressSpaceOutput(Device device, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculateAddressSpaceOutput(device, solutionGraph, ProductService);
    }

    /// <summary>
    /// Maps a limit name to its calculation. Current values are summed over the plugged modules,
    /// most maximum values are read from the interface module, and any name not listed throws
    /// CalculationServiceException.
    /// </summary>
    public override CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph)
    {
        // SketchWidth and SketchHeight reuse the module-width and height calculations.
        // PowerSupplyCurrentMax is answered with a null ampere value instead of a property lookup.
        return valueName switch
        {
            LimitNames.ModuleCountCurrent => CalculateModuleCount(device, solutionGraph),
            LimitNames.ModuleCountMax => CalculateMaxModuleCount(device, solutionGraph),
            LimitNames.ReferenceDataAdressSpaceCurrent => CalculateReferenceDataAddressSpace(),
            LimitNames.ReferenceDataAdressSpaceMax => CalculateMaxReferenceDataAddressSpace(device, solutionGraph),
            LimitNames.PowerSupplyCurrentCurrent => CalculatePowerSupplyCurrentCurrent(device, solutionGraph),
            LimitNames.PowerSupplyCurrentMax => new CalculationResult(ValueWithUnit.CreateNull(Unit.Ampere)),
            LimitNames.BackplaneBusWidthMax => CalculateMaxBackplaneBusWidth(device, solutionGraph),
            LimitNames.BackplaneBusWidthCurrent => CalculateBackplaneBusWidth(device, solutionGraph),
            LimitNames.DeviceDimensionModulesWidth => CalculateDeviceDimensionModuleWidth(device, solutionGraph),
            LimitNames.SketchWidth => CalculateDeviceDimensionModuleWidth(device, solutionGraph),
            LimitNames.DeviceDimensionWidth => CalculateDeviceDimensionWidth(device, solutionGraph),
            LimitNames.DeviceDimensionHeight => CalculateDeviceDimensionHeight(device, solutionGraph),
            LimitNames.SketchHeight => CalculateDeviceDimensionHeight(device, solutionGraph),
            LimitNames.DeviceDimensionDepth => CalculateDeviceDimensionDepth(device, solutionGraph),
            LimitNames.PowerLossTypic => CalculatePowerLoss(device, solutionGraph),
            LimitNames.AddressSpaceInCurrent => CalculateAddressSpaceInput(device, solutionGraph),
            LimitNames.AddressSpaceInMax => CalculateMaxAddressSpaceInput(device, solutionGraph),
            LimitNames.AddressSpaceOutCurrent => CalculateAddressSpaceOutput(device, solutionGraph),
            LimitNames.AddressSpaceOutMax => CalculateMaxAddressSpaceOutput(device, solutionGraph),
            LimitNames.WeightCurrent => CalculateDeviceWeight(device, solutionGraph),
            LimitNames.ParametersCurrent => CalculateParameterCount(device, solutionGraph),
            _ => throw new CalculationServiceException($"Calculation ET 200iSP for {valueName} not possible!"),
        };
    }

    /// <summary>
    /// Sums the Width property, in meters, of every plugged module whose groups include neither the
    /// interface module group nor the power supply group. A module that belongs to several groups
    /// is left out if any one of them matches.
    /// </summary>
    private CalculationResult CalculateBackplaneBusWidth(Device currentDevice, ISolutionGraph solutionGraph)
    {
        var notBackplaneModules = new List<string>
        {
            ModuleGroup.InterfaceModule,
            ModuleGroup.PowerSupply
        };
        return
            CalculationHelper.CalculateTotalSumFromPropertiesInDouble(
                currentDevice.GetArticlesPluggedInRacks<Module>(solutionGraph)
                    .Select(module => new
                    {
                        module,
                        modulesGroups = ProductService.GetArticleGroupNames(module.Mlfb)
                    })
                    .Where(a => !a.modulesGroups.Any(notBackplaneModules.Contains))
                    .Select(a => a.module)
                    .Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, ArticleProperty.Width)), Unit.Meter);
    }

    /// <summary>
    /// Watchdog articles get a consumption scaled by the device's digital output module count.
    /// Every other article goes through the single-article 24 V helper, and its normal value is
    /// derived from the maximum.
    /// </summary>
    public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
    {
        if (ProductService.IsMemberOfArticleGroup(article.Mlfb, ModuleGroup.Watchdog))
        {
            return CalculateWatchdogCurrentConsumptionInfo(article, solutionGraph);
        }

        return CalculationHelperDc24V.CalculateNormalFromMax(
            CalculationHelperDc24V.CalculateCurrentConsumptionForSingleArticle(ProductService, article));
    }

    /// <summary>
    /// Builds one row per plugged module, rack by rack in the helper's order, with order number,
    /// slot, input address space and output address space. Both max columns are null in every row.
    /// </summary>
    private DataTable CalculateDetailedAddressSpace(Device device, ISolutionGraph solutionGraph)
    {
        var racks = DetailedCalculationHelper.GetOrderedRacks(device, solutionGraph);

        var columnNames = new[]
        {
            LimitNames.OrderNumber,
            LimitNames.Slot,
            LimitNames.AddressSpaceInCurrent,
            LimitNames.AddressSpaceInMax,
            LimitNames.AddressSpaceOutCurrent,
            LimitNames.AddressSpaceOutMax
        };

        var dataTable = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columnNames.Length, columnNames);

        // The rack name is appended to slot labels only when there are several racks, so a
        // single-rack table keeps plain slot names.
        var hasMoreThanOneRack = racks.Count > 1;

        foreach (var rack in racks)
        {
            foreach (var module in rack.GetPluggedModules(solutionGraph))
            {
                // The group names are turned into a list once because they are tested three times
                // below.
                var moduleGroups = ProductService.GetArticleGroupNames(module.Mlfb).ToList();
                var addressSpaceInput =
                    DetailedCalculationHelper.CalculateDetailedAddressSpaceInputForEt200(device, module, moduleGroups, ProductService);
                var addressSpaceOutput =
                    DetailedCalculationHelper.CalculateDetailedAddressSpaceOutputForEt200(device, module, moduleGroups, ProductService);

                var inputAddressSpaceWithUnit = addressSpaceInput.ValueWithUnit;
                var isCompleted = addressSpaceInput.IsCompleted;

                // Digital input modules get the same 4-byte extra for counter or frequency-meter
                // usage as the device total. Here, however, a module with no usage value set marks
                // its own row incomplete.
                if (moduleGroups.Intersect(new List<string>{ DigitalModuleGroup.DigitalInput }).Any())
                {
                    if (module["DigitalInputChannelUsage"] is null)
                    {
                        isCompleted = false;
                    }
                    inputAddressSpaceWithUnit += CalculateDigitalInputChannelUsage(module);
                }

                // The input and output cells stay null for modules outside the signal input or
                // signal output groups, even when the helper computed a value for them.
                var isAddressInput = moduleGroups.Intersect(ArticleGroup.SignalInputModules).Any();
                var isAddressOutput = moduleGroups.Intersect(ArticleGroup.SignalOutputModules).Any();
                var status = isCompleted ? CalculationStatus.Complete : CalculationStatus.Incomplete;

                var slotNameBuf = module.GetSlotIncoming(solutionGraph).Name;
                if (hasMoreThanOneRack)
                {
                    // For example, slot "3" in rack "R2" becomes "3(R2)"; a rack with a null name
                    // adds nothing.
                    slotNameBuf += rack.Name != null ? "(" + rack.Name + ")" : string.Empty;
                }
                
                var orderNoResult = new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String));
                var slotNameResult = new CalculationResult(ValueWithUnit.Create(slotNameBuf, Unit.String));
                var inputResult = isAddressInput
                    ? new CalculationResult(inputAddressSpaceWithUnit, status)
                    : new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                var maxInputResult = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                // The output cell keeps the helper's result and its status. The input cell is
                // rebuilt from the adjusted value and the adjusted status.
                var outputResult = isAddressOutput ? addressSpaceOutput : new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
                var maxOutputResult = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));

                dataTable.Rows.Add(
                [
                    orderNoResult,
                    slotNameResult,
                    inputResult,
                    maxInputResult,
                    outputResult,
                    maxOutputResult
                ]);
            }
        }

        return dataTable;
    }

    /// <summary>
    /// Produces one row per plugged module with its Height, Width and Depth properties. The cells
    /// are, in order, order number, slot, height, width, depth and a null value, and they fill the
    /// six columns in that order.
    /// </summary>
    internal DataTable CalculateDetailedModuleDimensions(Device device, ISolutionGraph solutionGraph)
    {
        var racks = DetailedCalculationHelper.GetOrderedRacks(device, solutionGraph);

        var dataTable = DetailedCalculationHelper.GetEmptyDataTableWithColumns(6, LimitNames.OrderNumber, LimitNames.Slot,
            LimitNames.DeviceDimensionHeight, LimitNames.DeviceDimensionModulesWidth, LimitNames.DeviceDimensionDepth,
            LimitNames.DeviceDimensionWidth);

        var hasMoreThanOneRack = racks.Count > 1;

        foreach (var rack in racks)
        {
            var modules = rack.GetPluggedModules(solutionGraph).ToList();
            // For an empty rack this is -1, so no index matches it and the loop body never runs.
            var lastModuleIndex = modules.Count - 1;
            for (int moduleIndex = 0; moduleIndex < modules.Count; moduleIndex++)
            {
                var isLastModule = moduleIndex == lastModuleIndex;
                var module = modules[moduleIndex];
                var rackNumber = module.GetSlotIncoming(solutionGraph).Name;
                if (hasMoreThanOneRack)
                {
                    rackNumber += rack.Name != null ? "(" + rack.Name + ")" : string.Empty;
                }

                var height = ProductService.GetArticlePropertyValue(module.Mlfb, ArticleProperty.Height);
                var depth = ProductService.GetArticlePropertyValue(module.Mlfb, ArticleProperty.Depth);
                var width = ProductService.GetArticlePropertyValue(module.Mlfb, ArticleProperty.Width);

                // The last module of each rack takes the width of its terminal module accessory
                // when it has one. If no such accessory is attached, the module's own width stays.
                if (isLastModule)
                {
                    var accessory = module.GetAccessories(solutionGraph).FirstOrDefault(acc =>
                        ProductService.IsMemberOfArticleGroup(acc.Mlfb, ModuleGroup.Terminalmodule));

                    if (accessory is not null)
                    {
                        width = ProductService.GetArticlePropertyValue(accessory.Mlfb, ArticleProperty.Width);
                    }
                }

                var mlfb = height;

                var orderNoResult = new CalculationResult(ValueWithUnit.Create(module.Mlfb,
                    Unit.String));
                var rackNoResult = new CalculationResult(ValueWithUnit.Create(rackNumber, Unit.String));
                // Each dimension cell is Incomplete on its own when its property is missing, so a
                // missing depth does not affect the height or width cells.
                var heightResult = new CalculationResult(mlfb, height.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);
                var widthResult = new CalculationResult(width, width.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);
                var depthResult = new CalculationResult(depth, depth.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);
                var weightResult = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));

                dataTable.Rows.Add(
                [
                    orderNoResult,
                    rackNoResult,
                    heightResult,
                    widthResult,
                    depthResult,
                    weightResult
                ]);
            }
        }

        // If any interface module is plugged, one extra row named "Offset" carries
        // InterfaceModuleOffset in the fourth cell. This is the same 20 mm that
        // CalculateDeviceDimensionModuleWidth adds to the total.
        if (device.GetPluggedModulesInRacksByArticleGroup(ModuleGroup.InterfaceModule, solutionGraph, ProductService)
            .Any())
        {
            dataTable.Rows.Add(
            [
                new CalculationResult(ValueWithUnit.Create("Offset", Unit.String)),
                new CalculationResult(ValueWithUnit.CreateNull(Unit.String)),
                new CalculationResult(ValueWithUnit.CreateNull(Unit.String)),
                new CalculationResult(InterfaceModuleOffset),
                new CalculationResult(ValueWithUnit.CreateNull(Unit.String)),
                new CalculationResult(ValueWithUnit.CreateNull(Unit.String))
            ]);
        }

        return dataTable;
    }

    /// <summary>
    /// Unlike CalculateAsResult, an unknown detail name returns an empty table instead of throwing.
    /// </summary>
    public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
    {
        return valueName switch
        {
            LimitNames.ModuleCount => DetailedCalculationHelper.CalculateDetailedModuleCount(device, solutionGraph, ProductService),
            LimitNames.DeviceDimension => CalculateDetailedModuleDimensions(device, solutionGraph),
            LimitNames.Weight => DetailedCalculationHelper.CalculateDetailedModuleWeight(device, solutionGraph, ProductService),
            LimitNames.InputOutputSignals => CalculateDetailedDigitalAnalogInputOutput(device, solutionGraph, ProductService),
            LimitNames.PowerLoss => CalculateModulesDetailsPowerLoss(device, solutionGraph),
            LimitNames.AddressSpace => CalculateDetailedAddressSpace(device, solutionGraph),
            LimitNames.BackplaneBusCurrent => DetailedCalculationHelper.CalculateDetailedBackplaneBusCurrent(device, solutionGraph, ProductService),
            LimitNames.BackplaneBusWidth => DetailedCalculationHelper.CalculateDetailedBackplaneBusWidth(device, solutionGraph, ProductService),
            LimitNames.PowerSupplyCurrent => CalculateDetailsModuleCurrentConsumption(device, solutionGraph),
            _ => new DataTable()
        };
    }

    /// <summary>
    /// Lists only modules in an ElectronicModules group. The current cell is the module's
    /// CurrentConsumption property, and the max cell is a null milliampere value marked Complete.
    /// </summary>
    private DataTable CalculateDetailsModuleCurrentConsumption(Device device, ISolutionGraph solutionGraph)
    {
        var racks = DetailedCalculationHelper.GetOrderedRacks(device, solutionGraph);

        var columnNames = new[]
        {
            LimitNames.OrderNumber,
            LimitNames.Slot,
            LimitNames.PowerSupplyCurrentCurrent,
            LimitNames.PowerSupplyCurrentMax
        };

        var dataTable = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columnNames.Length, columnNames);

        var hasMoreThanOneRack = racks.Count > 1;

        foreach (var rack in racks)
        {
            var modules = rack.GetPluggedModules(solutionGraph);
            foreach (var module in modules)
            {
                // A module that belongs to both groups is still listed only once, because the
                // intersection is only tested with Any.
                if (ProductService.GetArticleGroupNames(module.Mlfb).Intersect(ElectronicModules).Any())
                {
                    var slotNameBuf = module.GetSlotIncoming(solutionGraph).Name;
                    if (hasMoreThanOneRack)
                    {
                        slotNameBuf += rack.Name != null ? "(" + rack.Name + ")" : string.Empty;
                    }

                    // The property is passed to CreateWithStatus as it is, so this table shows the
                    // catalogue value per module and not the watchdog scaling used in the totals.
                    var currentConsumption = ProductService.GetArticlePropertyValue(module.Mlfb, ArticleProperty.CurrentConsumption);

                    var orderNoResult = DetailedCalculationHelper.CreateWithStatus(ValueWithUnit.Create(module.Mlfb, Unit.String));
                    var slotNameResult = DetailedCalculationHelper.CreateWithStatus(ValueWithUnit.Create(slotNameBuf, Unit.String));
                    var currentResult = DetailedCalculationHelper.CreateWithStatus(currentConsumption);
                    var maxCurrentResult = new CalculationResult(ValueWithUnit.CreateNull(Unit.MilliAmpere), CalculationStatus.Complete);

                    dataTable.Rows.Add(
                    [
                        orderNoResult,
                        slotNameResult,
                        currentResult,
                        maxCurrentResult
                    ]);
                }
            }
        }

        return dataTable;
    }

    private CalculationResult CalculateDeviceDimensionDepth(Device device, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculateDeviceDimensionDepth(device, solutionGraph, ProductService);
    }

    /// <summary>
    /// Passes every plugged module's Height to CalculateDimensionInDouble, which decides how the
    /// heights are combined.
    /// </summary>
    private CalculationResult CalculateDeviceDimensionHeight(Device currentDevice, ISolutionGraph solutionGraph)
    {
        return
            CalculationHelper.CalculateDimensionInDouble(
                currentDevice.GetArticlesPluggedInRacks<Module>(solutionGraph)
                    .Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, ArticleProperty.Height)));
    }

    /// <summary>
    /// Sums, in meters, the Width of all terminal module accessories of the plugged modules, then
    /// adds InterfaceModuleOffset if an interface module is plugged; the modules' own widths are
    /// not included. Example: two 60 mm terminal modules plus the offset give 140 mm, that is 0.14
    /// m.
    /// </summary>
    private CalculationResult CalculateDeviceDimensionModuleWidth(Device device, ISolutionGraph solutionGraph)
    {
        var modulePluggedInRacks = device.GetArticlesPluggedInRacks<Module>(solutionGraph).ToList();
        var totalAccessorySumWithoutTerminalmodule =
            CalculationHelper.CalculateTotalSumFromPropertiesInDouble(
                modulePluggedInRacks
                    .SelectMany(item => item.GetAccessories(solutionGraph)).Where(module =>
                        ProductService.IsMemberOfArticleGroup(module.Mlfb, ModuleGroup.Terminalmodule))
                    .Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, ArticleProperty.Width)),
                Unit.Meter);
        var totalWidth = totalAccessorySumWithoutTerminalmodule.ValueWithUnit;

        if (device.GetPluggedModulesInRacksByArticleGroup(ModuleGroup.InterfaceModule, solutionGraph, ProductService)
            .Any())
        {
            totalWidth += InterfaceModuleOffset;
        }

        // The offset is a constant, so the status comes only from the accessory width sum.
        return new CalculationResult(totalWidth, totalAccessorySumWithoutTerminalmodule.Status);
    }

    private CalculationResult CalculateDeviceDimensionWidth(Device device, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculateDeviceDimensionWidth(device, solutionGraph, ProductService);
    }

    private CalculationResult CalculateDeviceWeight(Device device, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculateDimensionWeight(device, solutionGraph, ProductService);
    }

    /// <summary>
    /// Returns the extra input address space for one digital input module: 4 bytes for the counter
    /// or frequency-meter usages, otherwise the null bit value. The null bit value is also returned
    /// when no usage value is set; the caller decides on completeness.
    /// </summary>
    private static ValueWithUnit CalculateDigitalInputChannelUsage(Module digitalInputModule)
    {
        if (digitalInputModule["DigitalInputChannelUsage"] is null)
        {
            return ValueWithUnit.CreateNull(Unit.Bit);
        }

        var addressSpaceInput = ValueWithUnit.CreateNull(Unit.Bit);
        if (digitalInputModule["DigitalInputChannelUsage"] is string digitalInputType)
        {
            if (digitalInputType is "DigitalInput6Counter2" or "DigitalInput6FrequencyMeter2")
            {
                addressSpaceInput += ValueWithUnit.Create(4, Unit.Byte);
            }
        }

        return addressSpaceInput;
    }

    /// <summary>
    /// Reads MaxAdressSpaceInput from the interface module. With no interface module the result is
    /// a null bit value, and a missing property gives a null value marked Incomplete.
    /// </summary>
    private CalculationResult CalculateMaxAddressSpaceInput(Device currentDevice, ISolutionGraph solutionGraph)
    {
        var interfaceModule = GetInterfaceModule(currentDevice, solutionGraph);
        if (interfaceModule is null)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
        }

        var valueWithUnit = ProductService.GetArticlePropertyValue(interfaceModule.Mlfb, ArticleProperty.MaxAdressSpaceInput);
        return valueWithUnit.IsNull
            ? new CalculationResult(valueWithUnit, CalculationStatus.Incomplete)
            : new CalculationResult(valueWithUnit);
    }

    /// <summary>
    /// Follows the same pattern as the input maximum, using MaxAdressSpaceOutput.
    /// </summary>
    private CalculationResult CalculateMaxAddressSpaceOutput(Device currentDevice, ISolutionGraph solutionGraph)
    {
        var interfaceModule = GetInterfaceModule(currentDevice, solutionGraph);
        if (interfaceModule is null)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
        }

        var valueWithUnit = ProductService.GetArticlePropertyValue(interfaceModule.Mlfb, ArticleProperty.MaxAdressSpaceOutput);
        return valueWithUnit.IsNull ? new CalculationResult(valueWithUnit, CalculationStatus.Incomplete) : new CalculationResult(valueWithUnit);
    }

    /// <summary>
    /// Follows the same pattern, reading MaxBackplaneBusWidth, with a null meter value when no
    /// interface module is plugged.
    /// </summary>
    private CalculationResult CalculateMaxBackplaneBusWidth(Device currentDevice, ISolutionGraph solutionGraph)
    {
        var interfaceModule = GetInterfaceModule(currentDevice, solutionGraph);
        if (interfaceModule is null)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));
        }

        var valueWithUnit =
            ProductService.GetArticlePropertyValue(interfaceModule.Mlfb, ArticleProperty.MaxBackplaneBusWidth);
        return valueWithUnit.IsNull ? new CalculationResult(valueWithUnit, CalculationStatus.Incomplete) : new CalculationResult(valueWithUnit);
    }

    /// <summary>
    /// Follows the same pattern, reading MaxModuleCount, with a null number when no interface
    /// module is plugged.
    /// </summary>
    private CalculationResult CalculateMaxModuleCount(Device currentDevice, ISolutionGraph solutionGraph)
    {
        var interfaceModule = GetInterfaceModule(currentDevice, solutionGraph);
        if (interfaceModule is null)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Number));
        }

        var valueWithUnit = ProductService.GetArticlePropertyValue(interfaceModule.Mlfb, ArticleProperty.MaxModuleCount);
        return valueWithUnit.IsNull ? new CalculationResult(valueWithUnit, CalculationStatus.Incomplete) : new CalculationResult(valueWithUnit);
    }

    /// <summary>
    /// Follows the same pattern, reading MaxReferenceDataAdressSpace, with a null bit value when no
    /// interface module is plugged.
    /// </summary>
    private CalculationResult CalculateMaxReferenceDataAddressSpace(Device currentDevice, ISolutionGraph solutionGraph)
    {
        var interfaceModule = GetInterfaceModule(currentDevice, solutionGraph);
        if (interfaceModule is null)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
        }

        var valueWithUnit = ProductService.GetArticlePropertyValue(interfaceModule.Mlfb, ArticleProperty.MaxReferenceDataAdressSpace);
        return valueWithUnit.IsNull ? new CalculationResult(valueWithUnit, CalculationStatus.Incomplete) : new CalculationResult(valueWithUnit);
    }

    /// <summary>
    /// Delegates to the shared helper, so any change to which modules are counted belongs there.
    /// </summary>
    private CalculationResult CalculateModuleCount(Device currentDevice, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculateModulesCountWithoutInterfaceModulePowerSupply(currentDevice, solutionGraph,
            ProductService);
    }

    /// <summary>
    /// Produces one row per plugged module with order number, slot and typical power loss. Here the
    /// slot label is SlotPositionInRack formatted with the invariant culture, not the slot name
    /// that the other tables use.
    /// </summary>
    private DataTable CalculateModulesDetailsPowerLoss(Device device, ISolutionGraph solutionGraph)
    {
        var racks = DetailedCalculationHelper.GetOrderedRacks(device, solutionGraph);

        var dataTable = DetailedCalculationHelper.GetEmptyDataTableWithColumns(3, LimitNames.OrderNumber, LimitNames.Slot,
            LimitNames.PowerLossTypic);

        var hasMoreThanOneRack = racks.Count > 1;

        foreach (var rack in racks)
        {
            var modules = rack.GetPluggedModules(solutionGraph);
            foreach (var module in modules)
            {
                var rackNumber = module.GetSlotIncoming(solutionGraph).SlotPositionInRack.ToString(CultureInfo
                    .InvariantCulture);
                if (hasMoreThanOneRack)
                {
                    rackNumber += rack.Name != null ? "(" + rack.Name + ")" : string.Empty;
                }

                // Power supplies and ordinary modules both show the PowerLoss property, marked
                // Incomplete when it is missing. Reserve modules get a null cell, and no property
                // is looked up for them.
                if (ProductService.GetArticleGroupNames(module.Mlfb).Contains(ModuleGroup.PowerSupply))
                {
                    var powerLoss = ProductService.GetArticlePropertyValue(module.Mlfb, ArticleProperty.PowerLoss);

                    var orderNoResult = new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String));
                    var rackNoResult = new CalculationResult(ValueWithUnit.Create(rackNumber, Unit.String));
                    var powerLossResult = new CalculationResult(powerLoss,
                        powerLoss.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);

                    dataTable.Rows.Add(
                    [
                        orderNoResult,
                        rackNoResult,
                        powerLossResult
                    ]);
                }
                else if (ProductService.IsMemberOfArticleGroup(module.Mlfb, ModuleGroup.Reservemodule))
                {
                    var orderNoResult = new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String));
                    var rackNoResult = new CalculationResult(ValueWithUnit.Create(rackNumber, Unit.String));
                    var powerLossResult = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));

                    dataTable.Rows.Add(
                    [
                        orderNoResult,
                        rackNoResult,
                        powerLossResult
                    ]);
                }
                else
                {
                    var powerLoss = ProductService.GetArticlePropertyValue(module.Mlfb, ArticleProperty.PowerLoss);

                    var orderNoResult = new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String));
                    var rackNoResult = new CalculationResult(ValueWithUnit.Create(rackNumber, Unit.String));
                    var powerLossResult = new CalculationResult(powerLoss,
                        powerLoss.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);

                    dataTable.Rows.Add(
                    [
                        orderNoResult,
                        rackNoResult,
                        powerLossResult
                    ]);
                }
            }
        }

        return dataTable;
    }

    private CalculationResult CalculateParameterCount(Device device, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculateParameterCount(device, solutionGraph, ProductService);
    }

    /// <summary>
    /// Adds two sums in watts. The first covers power supplies, each using PowerLossMax when it is
    /// set and PowerLoss otherwise. The second covers all other modules except reserve modules and
    /// watchdogs.
    /// </summary>
    private CalculationResult CalculatePowerLoss(Device currentDevice, ISolutionGraph solutionGraph)
    {
        var powerSupplyModules = currentDevice.GetPluggedModulesInRacksByArticleGroup(ModuleGroup.PowerSupply, solutionGraph, ProductService)
            .ToList();
        var powerSupplyPowerLosses = new List<ValueWithUnit>();
        foreach (var powerSupplyModule in powerSupplyModules)
        {
            var powerLossMax = ProductService.GetArticlePropertyValue
                (powerSupplyModule.Mlfb, ArticleProperty.PowerLossMax);

            powerSupplyPowerLosses
                .Add(!powerLossMax.IsNull
                    ? powerLossMax
                    : ProductService.GetArticlePropertyValue(powerSupplyModule.Mlfb, ArticleProperty.PowerLoss));
        }

        var resultPowerSupplyModules =
            CalculationHelper.CalculateTotalSumFromPropertiesInDouble(powerSupplyPowerLosses, Unit.Watt);

        // Watchdogs are excluded here as well as from the power supply sum, so their power loss is
        // not part of this total.
        var modulesWithoutPowerSupply = currentDevice.GetArticlesPluggedInRacks<Module>(solutionGraph)
            .Where(mod => !ProductService.IsMemberOfArticleGroup(mod.Mlfb, ModuleGroup.PowerSupply)).Where(mod =>
                !ProductService.IsMemberOfArticleGroup(mod.Mlfb, ModuleGroup.Reservemodule)).Where(mod =>
                !ProductService.IsMemberOfArticleGroup(mod.Mlfb, ModuleGroup.Watchdog)).ToList();
        // For the non-supply modules the choice is made once for the whole list: PowerLossMax is
        // used if any module has it. Only when every value is null, or the list is empty, are all
        // modules switched to PowerLoss. So in a mix, a module that has only PowerLoss does not
        // get its PowerLoss used.
        var powerLossMaxList = modulesWithoutPowerSupply
            .Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, ArticleProperty.PowerLossMax))
            .ToList();
        if (powerLossMaxList.All(m => m.IsNull))
        {
            powerLossMaxList = modulesWithoutPowerSupply
                .Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, ArticleProperty.PowerLoss))
                .ToList();
        }

        var resultModulesWithoutPowerSupply =
            CalculationHelper.CalculateTotalSumFromPropertiesInDouble(powerLossMaxList, Unit.Watt);

        var totalPowerLoss = resultPowerSupplyModules.ValueWithUnit + resultModulesWithoutPowerSupply.ValueWithUnit;
        // The total is Complete only when both partial sums are complete.
        var isCompleted = resultPowerSupplyModules.IsCompleted && resultModulesWithoutPowerSupply.IsCompleted;

        return new CalculationResult(totalPowerLoss,
            isCompleted ? CalculationStatus.Complete : CalculationStatus.Incomplete);
    }

    /// <summary>
    /// Sums CurrentConsumption in amperes over the plugged interface and electronic modules,
    /// leaving out reserve modules, relay output modules and watchdogs. It then adds each
    /// watchdog's scaled consumption and converts the total to milliamperes through Ceiling.
    /// </summary>
    private CalculationResult CalculatePowerSupplyCurrentCurrent(Device device, ISolutionGraph solutionGraph)
    {
        // Watchdogs are picked from this same list, so a watchdog that is in neither group adds no
        // current.
        var plugesModules = device.GetPluggedModulesInRacksByArticleGroups([ModuleGroup.InterfaceModule, ModuleGroup.ElectronicModule], solutionGraph, ProductService).ToList();
        var watchDogs = plugesModules
            .Where(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, ModuleGroup.Watchdog)).ToList();

        var powerConsumptionWithoutWatchDogAndRelayModule =
        CalculationHelper.CalculateTotalSumFromPropertiesInDouble(
            plugesModules
                .Where(module => !ProductService.IsMemberOfArticleGroup(module.Mlfb, ModuleGroup.Reservemodule))
                .Where(module => !ProductService.IsMemberOfArticleGroup(module.Mlfb, ModuleGroup.RelayOutputModule))
                .Except(watchDogs)
                .Select(module => ProductService.GetArticlePropertyValue(module.Mlfb,
                    ArticleProperty.CurrentConsumption)),
            Unit.Ampere);
        var totalSum = powerConsumptionWithoutWatchDogAndRelayModule.ValueWithUnit;

        var watchDogCurrent = CalculateTotalWatchDogsCurrent(watchDogs, device, solutionGraph);
        // The status comes only from the non-watchdog sum, so a missing watchdog consumption does
        // not mark the result incomplete.
        return new CalculationResult((totalSum + watchDogCurrent).AsUnit(Unit.MilliAmpere).Ceiling(),
            powerConsumptionWithoutWatchDogAndRelayModule.Status);
    }

    /// <summary>
    /// Returns a fixed 99-bit value that does not depend on the device.
    /// </summary>
    private static CalculationResult CalculateReferenceDataAddressSpace()
    {
        return new CalculationResult(ValueWithUnit.Create(99, Unit.Bit));
    }

    /// <summary>
    /// Adds up each watchdog's base CurrentConsumption scaled by the device's digital output module
    /// count, starting from a null ampere value.
    /// </summary>
    private ValueWithUnit CalculateTotalWatchDogsCurrent(IEnumerable<Module> watchDogs, Device device,
        ISolutionGraph solutionGraph)
    {
        var watchDogCurrent = ValueWithUnit.CreateNull(Unit.Ampere);
        foreach (var watchDog in watchDogs)
        {
            var watchDogBaseConsumption = ProductService.GetArticlePropertyValue(watchDog.Mlfb, ArticleProperty.CurrentConsumption);
            watchDogCurrent += CalculateWatchDogCurrentConsumption(watchDogBaseConsumption, solutionGraph, device);
        }

        return watchDogCurrent;
    }

    /// <summary>
    /// Multiplies the base consumption by the number of plugged modules in the DigitalOutput group.
    /// For example, 2 mA with three such modules gives 6 mA.
    /// </summary>
    private ValueWithUnit CalculateWatchDogCurrentConsumption(ValueWithUnit watchDogBaseConsumption, ISolutionGraph solutionGraph, Device device)
    {
        var amountDigitalOutputModulesPluggedInRacks = device.GetArticlesPluggedInRacks<Module>(solutionGraph)
            .Count(art => ProductService.IsMemberOfArticleGroup(art.Mlfb, DigitalModuleGroup.DigitalOutput));
        return watchDogBaseConsumption * ValueWithUnit.Create(amountDigitalOutputModulesPluggedInRacks, Unit.Number);
    }

    /// <summary>
    /// Finds the article's device through the graph and reports the scaled watchdog consumption as
    /// both the normal and the maximum value. Each is flagged as valid only when the value is not
    /// null.
    /// </summary>
    private CurrentConsumptionInfo CalculateWatchdogCurrentConsumptionInfo(Article article,
        ISolutionGraph solutionGraph)
    {
        var device = solutionGraph.GetDevice(article);
        var currentConsumption = ProductService.GetArticlePropertyValue(article.Mlfb, ArticleProperty.CurrentConsumption);
        var watchdogCurrentConsumption =
            CalculateWatchDogCurrentConsumption(currentConsumption, solutionGraph, device);

        return new CurrentConsumptionInfo(watchdogCurrentConsumption.AsDouble(), !watchdogCurrentConsumption.IsNull,
            watchdogCurrentConsumption.AsDouble(), !watchdogCurrentConsumption.IsNull);
    }

    /// <summary>
    /// Returns the last interface module found in the racks, or null when there is none. Every Max
    /// calculation uses this module when several are plugged.
    /// </summary>
    private Module GetInterfaceModule(Device currentDevice, ISolutionGraph solutionGraph)
    {
        var interfaceModules =
            currentDevice.GetPluggedModulesInRacksByArticleGroup(
                ModuleGroup.InterfaceModule,
                solutionGraph,
                ProductService);
        // The null-conditional operator keeps a null sequence from throwing, and LastOrDefault
        // yields null for an empty one.
        return interfaceModules?.LastOrDefault();
    }
}
