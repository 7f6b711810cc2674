/*
 * Computes limit values and detail tables for one device of this IO system, chosen by a text value
 * name. Each calculation reads the modules and articles that the solution graph places in the
 * device's racks, and looks up their article groups and properties through the inherited
 * ProductService. The device property ActiveBackplaneBus selects between two paths for the maximum
 * module count, the power loss and the power segment tables, both summary and detailed. The
 * summary power segment table is also the input to the load current: that calculation sums its
 * current-consumption column and converts the total into amperes.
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
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.IoSystems;

/// <summary>
/// Declares no fields of its own, so every result depends only on the device and graph passed in
/// and on the product data reached through ProductService.
/// </summary>
internal class CalculationServiceEt200Mp : CalculationServiceBase
{
    public CalculationServiceEt200Mp(IProductService productService) : base(productService)
    {
    }

    /// <summary>
    /// Article group names that keep a module out of the current module count. A module is counted
    /// only when none of its group names equals one of these strings, compared with the default
    /// string equality.
    /// </summary>
    private static IEnumerable<string> NotForModuleCount
    {
        get
        {
            yield return "Powermodule";
            yield return "PowerSupply";
            yield return "Cpu";
            yield return "Interfacemodule";
        }
    }

    private CalculationResult CalculateAddressSpaceInput(Device device, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculateAddressSpaceInput(device, solutionGraph, ProductService);
    }

    private CalculationResult CalculateAddressSpaceOutput(Device device, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculateAddressSpaceOutput(device, solutionGraph, ProductService);
    }

    /// <summary>
    /// Keys must match the text exactly as written, spellings included. Some keys share a method:
    /// both height keys map to the same method, and so do both width keys. Any unknown name throws
    /// CalculationServiceException instead of returning an empty result.
    /// </summary>
    public override CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph)
    {
        return valueName switch
        {
            "Limits.ModuleCount.Current" => CalculateModuleCount(device, solutionGraph),
            "Limits.ModuleCount.Max" => CalculateMaxModuleCount(device, solutionGraph),
            "Limits.DeviceDimension" => CalculateDeviceDimensionWithActiveBackplaneWidth(device, solutionGraph),
            "Limits.DeviceDimension.Height" => CalculateDeviceDimensionHeight(device, solutionGraph),
            "Limits.Sketch.Height" => CalculateDeviceDimensionHeight(device, solutionGraph),
            "Limits.DeviceDimension.Depth" => CalculateDeviceDimensionDepth(device, solutionGraph),
            "Limits.PowerLoss.Typic" => CalculatePowerLoss(device, solutionGraph),
            "Limits.AdressSpaceIn.Current" => CalculateAddressSpaceInput(device, solutionGraph),
            "Limits.AdressSpaceIn.Max" => CalculateMaxAddressSpaceInput(device, solutionGraph),
            "Limits.AdressSpaceOut.Current" => CalculateAddressSpaceOutput(device, solutionGraph),
            "Limits.AdressSpaceOut.Max" => CalculateMaxAddressSpaceOutput(device, solutionGraph),
            "Limits.InputOutputSignals" => CalculateInputOutputSignals(device, solutionGraph, ProductService),
            "Limist.PowerSegments" => CalculatePowerSegments(device, solutionGraph),
            "Limits.LoadPower.Current" => CalculateLoadPowerCurrent(device, solutionGraph),
            "Limits.LoadPower.Max" => CalculateLoadPowerMax(device, solutionGraph),
            "Limits.DeviceDimensionModules.Width" => CalculateDeviceDimensionModulesWidth(device, solutionGraph),
            "Limits.Sketch.Width" => CalculateDeviceDimensionModulesWidth(device, solutionGraph),
            "Limits.Weight.Current" => CalculateDeviceWeight(device, solutionGraph),
            "Limits.CurrentConsumption" => CalculationHelperDc24V.CalculateCurrentConsumptionSummaryForArticlesInRack(ProductService, solutionGraph, device),
            _ => throw new CalculationServiceException("Calculation ET 200Mp for " + valueName + " not possible!")
        };
    }

    public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
    {
        return CalculationHelperDc24V.CalculateCurrentConsumptionInRack(ProductService, solutionGraph, article);
    }

    /// <summary>
    /// Unlike CalculateAsResult, an unknown name returns an empty DataTable instead of throwing.
    /// Several keys here are group names, such as "Limits.ModuleCount" and "Limits.AdressSpace",
    /// and not the ".Current" or ".Max" forms used for single values.
    /// </summary>
    public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
    {
        return valueName switch
        {
            "Limits.ModuleCount" => DetailedCalculationHelper.CalculateDetailedModuleCount(device, solutionGraph, ProductService),
            "Limits.DeviceDimension" => DetailedCalculationHelper.CalculateDetailedModuleDimensions(device, solutionGraph, ProductService),
            "Limits.InputOutputSignals" => CalculateDetailedDigitalAnalogInputOutput(device, solutionGraph, ProductService),
            "Limits.PowerLoss" => CalculateDetailedPowerLoss(device, solutionGraph),
            "Limits.AdressSpace" => DetailedCalculationHelper.CalculateDetailedAddressSpaceForEt200(device, solutionGraph, ProductService),
            "Limist.PowerSegments" => CalculateDetailedPowerSegments(device, solutionGraph),
            "Limits.CurrentConsumption" => CalculationHelperDc24V.CalculateDetailedCurrentConsumptionForArticlesInRack(ProductService, solutionGraph, device, true),
            _ => new DataTable()
        };
    }

    private CalculationResult CalculateDeviceDimensionDepth(Device device, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculateDeviceDimensionDepth(device, solutionGraph, ProductService);
    }

    private CalculationResult CalculateDeviceDimensionHeight(Device currentDevice, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculateDimensionHeight(currentDevice, solutionGraph, ProductService);
    }

    private CalculationResult CalculateDeviceDimensionModulesWidth(Device currentDevice, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculateDimensionModulesWidth(currentDevice, solutionGraph, ProductService);
    }

    private CalculationResult CalculateDeviceDimensionWithActiveBackplaneWidth(Device currentDevice, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculateDeviceDimensionWithActiveBackplaneWidth(currentDevice, solutionGraph, ProductService);
    }

    private CalculationResult CalculateDeviceWeight(Device device, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculateDimensionWeight(device, solutionGraph, ProductService);
    }

    /// <summary>
    /// Returns a null ampere value when no module is plugged or none belongs to the "Powermodule"
    /// group. Otherwise it sums the current-consumption cells of the summary power segment table,
    /// which are in watts, then converts that sum to a current for a 24 V module.
    /// </summary>
    private CalculationResult CalculateLoadPowerCurrent(Device device, ISolutionGraph solutionGraph)
    {
        var modules = device.GetArticlesPluggedInRacks<Module>(solutionGraph).ToList();
        if (!modules.Any())
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Ampere));
        }

        var powerModule = modules.FirstOrDefault(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Powermodule"));
        if (powerModule == null)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Ampere));
        }

        var powerSegments = (DataTable)CalculatePowerSegments(device, solutionGraph).Value;
        var sumPower = ValueWithUnit.CreateNull(Unit.Watt);
        foreach (DataRow row in powerSegments.Rows)
        {
            // Skips rows with fewer than three cells. For example, the "no power segment" table
            // has one column, so its only row is skipped and the sum stays at its null starting
            // value.
            if (row?.ItemArray.Length < 3)
            {
                continue;
            }

            // Needed because a null row makes the comparison above evaluate to false rather than
            // true, so the null row is not skipped there.
            if (row == null)
            {
                continue;
            }

            // Index 1 is the "CurrentForEt200Mp" column in both table layouts built by
            // CalculatePowerSegments. Each cell holds a CalculationResult.
            var power = ((CalculationResult)row.ItemArray[1]).ValueWithUnit;
            sumPower += power;
        }

        return new CalculationResult(CalculationHelper.ConvertPowerToCurrentFor24VModule(sumPower)
            .Round(3));
    }

    /// <summary>
    /// Takes "MaxSumCurrent" from the first module in the "Powermodule" group. A missing property
    /// value still comes back as the result, but marked Incomplete.
    /// </summary>
    private CalculationResult CalculateLoadPowerMax(Device device, ISolutionGraph solutionGraph)
    {
        var modules = device.GetArticlesPluggedInRacks<Module>(solutionGraph).ToList();
        if (!modules.Any())
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Watt));
        }

        var powerModule = modules.FirstOrDefault(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Powermodule"));
        if (powerModule == null)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Watt));
        }

        var maxCurrent =
            ProductService.GetArticlePropertyValue(powerModule.Mlfb, "MaxSumCurrent");

        if (!maxCurrent.IsNull)
        {
            return new CalculationResult(maxCurrent);
        }

        return new CalculationResult(maxCurrent, CalculationStatus.Incomplete);
    }

    /// <summary>
    /// The limit comes from the last interface module that GetInterfaceModule finds. With no
    /// interface module the result is a null bit value.
    /// </summary>
    private CalculationResult CalculateMaxAddressSpaceInput(Device currentDevice, ISolutionGraph solutionGraph)
    {
        var interfaceModule = GetInterfaceModule(currentDevice, solutionGraph);
        if (interfaceModule == null)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
        }

        var value = ProductService.GetArticlePropertyValue(interfaceModule.Mlfb, "MaxAdressSpace");
        if (!value.IsNull)
        {
            return new CalculationResult(value);
        }

        return new CalculationResult(value, CalculationStatus.Incomplete);
    }

    /// <summary>
    /// Reads the same "MaxAdressSpace" property as the input limit, so both limits come from one
    /// interface module value.
    /// </summary>
    private CalculationResult CalculateMaxAddressSpaceOutput(Device currentDevice, ISolutionGraph solutionGraph)
    {
        var interfaceModule = GetInterfaceModule(currentDevice, solutionGraph);
        if (interfaceModule == null)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Bit));
        }

        var value = ProductService.GetArticlePropertyValue(interfaceModule.Mlfb, "MaxAdressSpace");
        if (!value.IsNull)
        {
            return new CalculationResult(value);
        }

        return new CalculationResult(value, CalculationStatus.Incomplete);
    }

    /// <summary>
    /// An interface module is required first, even when the backplane bus is active. With the bus
    /// active, the limit comes from the device's "ActiveBackplaneBusSlots" key instead of the
    /// interface module property.
    /// </summary>
    private CalculationResult CalculateMaxModuleCount(Device currentDevice, ISolutionGraph solutionGraph)
    {
        var interfaceModule = GetInterfaceModule(currentDevice, solutionGraph);
        if (interfaceModule == null)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Number));
        }

        if (IsBackplaneBusEnabled(currentDevice))
        {
            return CalculateMaxBackplaneBusModuleCount(currentDevice);
        }

        // The ?? fallback turns a null lookup into a null Number value, so the IsNull check below
        // can run without a null reference.
        var value = ProductService.GetArticlePropertyValue(interfaceModule.Mlfb, "MaxModuleCountPerRack")
                     ?? ValueWithUnit.CreateNull(Unit.Number);

        if (!value.IsNull)
        {
            return new CalculationResult(value);
        }

        return new CalculationResult(value, CalculationStatus.Incomplete);
    }

    /// <summary>
    /// GetKeyValueAsInt yields an empty nullable when the key is absent. That case becomes a null
    /// Number result marked Incomplete.
    /// </summary>
    private CalculationResult CalculateMaxBackplaneBusModuleCount(Device currentDevice)
    {
        var activeBackplaneBusSlotsValue = currentDevice.GetKeyValueAsInt("ActiveBackplaneBusSlots");
        var value = activeBackplaneBusSlotsValue.HasValue
            ? activeBackplaneBusSlotsValue.Value.As(Unit.Number)
            : ValueWithUnit.CreateNull(Unit.Number);

        if (!value.IsNull)
        {
            return new CalculationResult(value);
        }

        return new CalculationResult(value, CalculationStatus.Incomplete);
    }

    /// <summary>
    /// Shared switch that chooses the backplane bus path in the module count, power loss and power
    /// segment calculations.
    /// </summary>
    private static bool IsBackplaneBusEnabled(Device currentDevice)
    {
        return currentDevice.GetProperty("ActiveBackplaneBus").IsTruthy();
    }

    /// <summary>
    /// Counts modules whose article groups share no name with NotForModuleCount. Example: one
    /// interface module, one power supply and four signal modules give a count of 4.
    /// </summary>
    private CalculationResult CalculateModuleCount(Device currentDevice, ISolutionGraph solutionGraph)
    {
        return new CalculationResult(ValueWithUnit.Create(currentDevice.GetArticlesPluggedInRacks<Module>(solutionGraph)
            .Count(mod => !ProductService.GetArticleGroupNames(mod.Mlfb).Intersect(NotForModuleCount).Any()), Unit.Number));
    }

    /// <summary>
    /// A null result from the helper becomes 0 W marked Incomplete. With the backplane bus active,
    /// the bus accessory's power loss is added. The total is Complete only if the module loss, the
    /// bus loss and the summation are all Complete. For example, 12.5 W Complete plus 1.2 W
    /// Complete gives 13.7 W Complete, while a missing bus accessory makes the total Incomplete.
    /// </summary>
    private CalculationResult CalculatePowerLoss(Device currentDevice, ISolutionGraph solutionGraph)
    {
        var result = CalculationHelper.CalculatePowerLoss(currentDevice, solutionGraph, ProductService)
                     ?? new CalculationResult(0.As(Unit.Watt), CalculationStatus.Incomplete);

        if (!IsBackplaneBusEnabled(currentDevice))
        {
            return result;
        }

        var backplaneResult = CalculateBackplanePowerLoss(currentDevice, solutionGraph);
        var calcStatus = result.Status == CalculationStatus.Complete && backplaneResult.Status == CalculationStatus.Complete
            ? CalculationStatus.Complete
            : CalculationStatus.Incomplete;

        var totalResult = CalculationHelper.CalculateTotalSumFromPropertiesInDouble([result.ValueWithUnit, backplaneResult.ValueWithUnit], Unit.Watt);
        totalResult.Status = calcStatus == CalculationStatus.Complete && totalResult.Status == CalculationStatus.Complete
            ? CalculationStatus.Complete
            : CalculationStatus.Incomplete;
        return totalResult;
    }

    /// <summary>
    /// Returns a null watt value marked Incomplete both when the bus is off and when no bus
    /// accessory is found.
    /// </summary>
    private CalculationResult CalculateBackplanePowerLoss(Device currentDevice, ISolutionGraph solutionGraph)
    {
        if (!IsBackplaneBusEnabled(currentDevice))
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Watt), CalculationStatus.Incomplete);
        }

        return PowerLoss(BackplaneBusModule(currentDevice, solutionGraph));
    }

    /// <summary>
    /// A missing "PowerLoss" property is passed on as a null value and marks the result Incomplete.
    /// </summary>
    private CalculationResult PowerLoss(Article? backplaneBusModule)
    {
        if (backplaneBusModule is null)
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Watt), CalculationStatus.Incomplete);
        }

        var powerLossValue = ProductService.GetArticlePropertyValue(backplaneBusModule.Mlfb, "PowerLoss");
        return new CalculationResult(powerLossValue, powerLossValue.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);
    }

    /// <summary>
    /// Searches all device articles, not only those plugged in racks, and takes the first one that
    /// PowerLoss and the power segment tables should treat as the bus accessory.
    /// </summary>
    private Article? BackplaneBusModule(Device currentDevice, ISolutionGraph solutionGraph)
    {
        return currentDevice.GetArticlesAll<Article>(solutionGraph).FirstOrDefault(IsActiveBackplaneBus);
    }

    /// <summary>
    /// Both conditions must hold: membership in the "ActiveBackplaneBus" group and the article Type
    /// "Accessory".
    /// </summary>
    private bool IsActiveBackplaneBus(Article a)
    {
        return ProductService.IsMemberOfArticleGroup(a.Mlfb, "ActiveBackplaneBus") && a.Type == "Accessory";
    }

    /// <summary>
    /// Wraps the table in a CalculationResult. CalculateLoadPowerCurrent reads this same table, so
    /// changing its columns also changes the load current.
    /// </summary>
    private CalculationResult CalculatePowerSegments(
        Device device,
        ISolutionGraph solutionGraph)
    {
        var table = IsBackplaneBusEnabled(device)
            ? CalculatePowerSegmentsWithActiveBackPlane(device, solutionGraph)
            : CalculatePowerSegmentsWithoutActiveBackPlane(device, solutionGraph);

        return new CalculationResult(table);
    }

    /// <summary>
    /// With no segments, the table gets a single advice column holding one null string row.
    /// Otherwise it gets three columns and one row per segment: the segment index, then current,
    /// then maximum.
    /// </summary>
    private DataTable CalculatePowerSegmentsWithoutActiveBackPlane(Device device, ISolutionGraph solutionGraph)
    {
        var toTable = new DataTable();
        var powerSegments = CalculationHelper.GetPowerSegments(device, solutionGraph, ProductService, false, false).ToList();

        if (!powerSegments.Any())
        {
            toTable.Columns.Add(new DataColumn("Limits.PowerSegmentTableAdviceNoPowerSegment", typeof(CalculationResult)));
            toTable.Rows.Add(new CalculationResult(ValueWithUnit.CreateNull(Unit.String)));
            return toTable;
        }
        
        toTable.Columns.Add(new DataColumn("Limits.Powersegment", typeof(CalculationResult)));
        toTable.Columns.Add(new DataColumn("Limits.PowerSegmentsTable.CurrentForEt200Mp", typeof(CalculationResult)));
        toTable.Columns.Add(new DataColumn("Limits.PowerSegmentsTable.MaxForEt200Mp", typeof(CalculationResult)));
        foreach (var segment in powerSegments)
        {
            var segmentConsumers = segment.Consumers.Cast<Article>().ToList();
            var segmentSupplies = segment.Supplies.Cast<Article>().ToList();
            // The index becomes a string stored with the Number unit.
            var rowDescription = new CalculationResult(ValueWithUnit.Create(segment.Index.ToString(), Unit.Number));
            AddPowerSegmentTableRow(toTable, rowDescription, segmentSupplies, segmentConsumers);
        }

        return toTable;
    }

    /// <summary>
    /// PowerSegmentsForInterface runs first, on the same collections that the sums below read, so
    /// the sums see the collections as that call leaves them. The maximum uses every supply. The
    /// current uses only consumers outside the "PowerSupply" group. The values are added in column
    /// order: description, current, maximum.
    /// </summary>
    private void AddPowerSegmentTableRow(DataTable toTable, CalculationResult rowDescription, ICollection<Article> powerSegmentSupplyModules,
        ICollection<Article> powerSegmentConsumers)
    {
        CalculationHelper.PowerSegmentsForInterface("Interfacemodule", powerSegmentSupplyModules, powerSegmentConsumers, ProductService);

        var maxPowerConsumption = CalculateMaxPowerConsumption(powerSegmentSupplyModules);

        var modulesWithoutPs = powerSegmentConsumers.Where(m => !ProductService.IsMemberOfArticleGroup(m.Mlfb, "PowerSupply"));

        var currentPowerConsumption = CalculateCurrentPowerConsumption(modulesWithoutPs);
        toTable.Rows.Add(rowDescription, currentPowerConsumption, maxPowerConsumption);
    }

    /// <summary>
    /// Collects every plugged module outside the "PowerSupply230V" group, plus the bus accessory
    /// when one exists, into a single sum row. If nothing is found, the table is returned with no
    /// columns at all, unlike the advice column used on the path without the bus.
    /// </summary>
    private DataTable CalculatePowerSegmentsWithActiveBackPlane(Device device, ISolutionGraph solutionGraph)
    {
        var toTable = new DataTable();
        var modulesWithoutPs = device.GetArticlesAllPluggedInRacks<Module>(solutionGraph)
            .Where(m => !ProductService.IsMemberOfArticleGroup(m.Mlfb, "PowerSupply230V"));
        var backplaneBus = BackplaneBusModule(device, solutionGraph)?.Yield();

        var powerSegmentsModules = modulesWithoutPs.Concat(backplaneBus ?? Enumerable.Empty<Article>()).ToList();

        if (!powerSegmentsModules.Any())
        {
            return toTable;
        }

        toTable.Columns.Add(new DataColumn("Limits.ModuleDescription", typeof(CalculationResult)));
        toTable.Columns.Add(new DataColumn("Limits.PowerSegmentsTable.CurrentForEt200Mp", typeof(CalculationResult)));
        toTable.Columns.Add(new DataColumn("Limits.PowerSegmentsTable.MaxForEt200Mp", typeof(CalculationResult)));

        // IsTextId marks the description as a text key, not a value to show as written.
        var rowDescription = new CalculationResult(ValueWithUnit.Create("Limits.PowerSegmentSumColumn", Unit.String))
        {
            IsTextId = true
        };

        // Two separate lists of the same articles act as both supplies and consumers. Each module
        // therefore adds its "PowerSupplyBackplaneBus" value to the maximum and its consumption to
        // the current. PowerSegmentsForInterface is called here and again inside
        // AddPowerSegmentTableRow on these lists.
        var modules = powerSegmentsModules.ToList();
        var modules2 = powerSegmentsModules.ToList();
        CalculationHelper.PowerSegmentsForInterface("Interfacemodule", modules, modules2, ProductService);

        AddPowerSegmentTableRow(toTable, rowDescription, modules, modules2);

        return toTable;
    }

    /// <summary>
    /// Sums "PowerSupplyBackplaneBus" over the given modules in watts. The status is then set to
    /// Complete whatever the summation reported, so this column never shows Incomplete.
    /// </summary>
    private CalculationResult CalculateMaxPowerConsumption(IEnumerable<Article> powerSegmentsModules)
    {
        var calcResult = CalculationHelper.CalculateTotalSumFromPropertiesInDouble(
            powerSegmentsModules.Select(module =>
                ProductService.GetArticlePropertyValue(module.Mlfb, "PowerSupplyBackplaneBus")), Unit.Watt);

        calcResult.Status = CalculationStatus.Complete;
        return calcResult;
    }

    /// <summary>
    /// An empty consumer list gives 0 W instead of a null value. Otherwise the result is the
    /// helper's sum of the "PowerConsumptionBackplaneBus" values in watts.
    /// </summary>
    private CalculationResult CalculateCurrentPowerConsumption(IEnumerable<Article> modulesWithoutPs)
    {
        var modulesList = modulesWithoutPs.ToList();
        if (!modulesList.Any())
        {
            return new CalculationResult(0.As(Unit.Watt));
        }

        var modulesPowerConsumption = modulesList
            .Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, "PowerConsumptionBackplaneBus"))
            .ToList();

        if (!modulesPowerConsumption.Any())
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Watt), CalculationStatus.Incomplete);
        }

        return CalculationHelper.CalculateTotalSumFromPropertiesInDouble(
            modulesPowerConsumption, Unit.Watt);
    }

    /// <summary>
    /// Returns the last match when several interface modules are plugged, and null when there is
    /// none.
    /// </summary>
    private Module? GetInterfaceModule(Device currentDevice, ISolutionGraph solutionGraph)
    {
        return SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(currentDevice, "Interfacemodule",
            solutionGraph, ProductService).LastOrDefault();
    }

    private DataTable CalculateDetailedPowerSegments(Device device, ISolutionGraph solutionGraph)
    {
        if (!IsBackplaneBusEnabled(device))
        {
            return CalculateDetailedPowerSegmentsWithoutActiveBackplane(device, solutionGraph);
        }

        return CalculateDetailedPowerSegmentsWithActiveBackplane(device, solutionGraph);
    }

    /// <summary>
    /// Lists each consumer article of each segment with its segment index in five columns. Supplies
    /// appear only if they are also consumers of a segment.
    /// </summary>
    private DataTable CalculateDetailedPowerSegmentsWithoutActiveBackplane(Device device, ISolutionGraph solutionGraph)
    {
        var column = new[]
        {
            "Limits.OrderNumber",
            "MDC.CO.Slot",
            "Limits.Powersegment",
            "Limits.PowerSegmentsTable.CurrentForEt200Mp",
            "Limits.PowerSegmentsTable.MaxForEt200Mp"
        };

        var toTable = DetailedCalculationHelper.GetEmptyDataTableWithColumns(column.Length, column);

        var segments = CalculationHelper.GetPowerSegments(device, solutionGraph, ProductService, false, false);
        foreach (var segment in segments)
        {
            var consumers = segment.Consumers.Cast<Article>();
            var powersegment =
                new CalculationResult(ValueWithUnit.Create(segment.Index, Unit.Number));
            foreach (var article in consumers)
            {
                var (orderNumber, slot, currentPowerConsumption, maxPowerConsumption) = PowerSegmentEntry(solutionGraph, article);

                toTable.Rows.Add(orderNumber,
                    slot,
                    powersegment,
                    currentPowerConsumption,
                    maxPowerConsumption);
            }
        }

        return toTable;
    }

    /// <summary>
    /// Lists articles plugged in racks outside the "PowerSupply230V" group, then the bus accessory
    /// last if found. There is no segment column, because this path treats everything as one sum.
    /// </summary>
    private DataTable CalculateDetailedPowerSegmentsWithActiveBackplane(Device device, ISolutionGraph solutionGraph)
    {
        var column = new[]
        {
            "Limits.OrderNumber",
            "MDC.CO.Slot",
            "Limits.PowerSegmentsTable.CurrentForEt200Mp",
            "Limits.PowerSegmentsTable.MaxForEt200Mp"
        };

        var table = DetailedCalculationHelper.GetEmptyDataTableWithColumns(column.Length, column);

        var articles = device.GetArticlesPluggedInRacks<Article>(solutionGraph)
            .Where(m => !ProductService.IsMemberOfArticleGroup(m.Mlfb, "PowerSupply230V"));
        var ps = BackplaneBusModule(device, solutionGraph)?.Yield() ?? Enumerable.Empty<Article>();

        foreach (var article in articles.Concat(ps))
        {
            var (orderNumber, slot, currentPowerConsumption, maxPowerConsumption) = PowerSegmentEntry(solutionGraph, article);

            table.Rows.Add(orderNumber,
                slot,
                currentPowerConsumption,
                maxPowerConsumption);
        }

        return table;
    }

    /// <summary>
    /// The slot is the name of the article's incoming slot, or an empty string. The current cell is
    /// filled unless the article is an interface module with supply voltage connected. The maximum
    /// cell is filled for articles that are neither the bus nor an interface module, and for any
    /// article with supply voltage connected. So a signal module gets both cells, an interface
    /// module without supply gets only current, one with supply gets only maximum, and a bus
    /// accessory without supply gets only current. Cells not filled keep a null string value.
    /// </summary>
    private (CalculationResult orderNumber, CalculationResult slot, CalculationResult currentPowerConsumption, CalculationResult maxPowerConsumption) PowerSegmentEntry(
        ISolutionGraph solutionGraph, Article article)
    {
        var orderNumber = new CalculationResult(ValueWithUnit.Create(article.Mlfb, Unit.String));
        var slot = new CalculationResult(ValueWithUnit.Create(article.GetSlotIncoming(solutionGraph)?.Name ?? string.Empty, Unit.String));
        var currentPowerConsumption = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
        if (!IsInterfaceModule(article) || !IsSupplyVoltageConnected(article))
        {
            currentPowerConsumption = DetailedCalculationHelper.GetPowerConsumptionBackplane(ProductService, article, currentPowerConsumption);
        }

        var maxPowerConsumption = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));
        if ((!IsActiveBackplaneBus(article) && !IsInterfaceModule(article)) || IsSupplyVoltageConnected(article))
        {
            maxPowerConsumption = DetailedCalculationHelper.GetPowerSupplyBackplaneBus(ProductService, article,
                maxPowerConsumption);
        }

        return (orderNumber, slot, currentPowerConsumption, maxPowerConsumption);
    }

    /// <summary>
    /// Reads the "SupplyVoltageConnected" property from the graph element itself, not from product
    /// data.
    /// </summary>
    private static bool IsSupplyVoltageConnected(IGraphElement module)
    {
        return module.GetProperty("SupplyVoltageConnected").IsTruthy();
    }

    private bool IsInterfaceModule(IArticle module)
    {
        return ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule");
    }

    /// <summary>
    /// With the backplane bus active, the module power loss table gains one extra row for the bus
    /// accessory. Without the bus it is returned unchanged.
    /// </summary>
    private DataTable CalculateDetailedPowerLoss(Device device, ISolutionGraph solutionGraph)
    {
        var result = DetailedCalculationHelper.CalculateDetailedModulePowerLoss(device, solutionGraph, ProductService, true);
        if (!IsBackplaneBusEnabled(device))
        {
            return result;
        }

        return AppendBackplaneBusPowerLossRow(result, device, solutionGraph);
    }

    /// <summary>
    /// Changes and returns the same table instance. The three values fill its first three columns
    /// in order, and DataRowCollection.Add throws if the table has fewer columns. The slot stays
    /// empty because no slot is looked up for the accessory.
    /// </summary>
    private DataTable AppendBackplaneBusPowerLossRow(DataTable toTable, Device device, ISolutionGraph solutionGraph)
    {
        var backplaneBusModule = BackplaneBusModule(device, solutionGraph);
        if (backplaneBusModule is null)
        {
            return toTable;
        }

        var orderNumber = new CalculationResult(ValueWithUnit.Create(backplaneBusModule.Mlfb, Unit.String));
        var slot = new CalculationResult(ValueWithUnit.Create(string.Empty, Unit.String));
        var powerLoss = PowerLoss(backplaneBusModule);
        toTable.Rows.Add(orderNumber, slot, powerLoss);
        return toTable;
    }
}
