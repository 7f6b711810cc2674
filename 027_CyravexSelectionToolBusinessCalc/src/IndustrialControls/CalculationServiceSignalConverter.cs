/*
 * Computes limit values and a per-module dimension table for signal-converter devices. It walks
 * the racks and their plugged modules in the solution graph and reads article properties such as
 * Height and Depth from the product service. CalculateAsResult maps a value name to one
 * calculation. Height is built by passing a running height and status through each rack in turn,
 * then adding the spacing between racks. CalculateDetails returns a module table only for the
 * device-dimension name and an empty table otherwise; width calculations are delegated to
 * CalculationHelper, and current consumption is not supported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using System.Data;

namespace Cyravex.SelectionTool.Business.Calculation.IndustrialControls;

internal class CalculationServiceSignalConverter : CalculationServiceBase
{
    private readonly IProductService _productService;

    public CalculationServiceSignalConverter(IProductService productService)
        : base(productService, null)
    {
        _productService = productService;
    }

    /// <summary>
    /// Adds (rackCount − 1) gaps of DistanceBetweenRacks, read as millimetres from the device
    /// property. Example: three racks and a value of "20" add 2 × 20 mm = 40 mm. With one or no
    /// rack, or an empty string value, height and status pass through unchanged.
    /// </summary>
    private static CalculationResult AddDistanceBetweenRacks(Device currentDevice, ValueWithUnit height, CalculationStatus status, IEnumerable<Rack> racks)
    {
        var rackCount = racks.Count();
        var distanceBetweenRacks = currentDevice["DistanceBetweenRacks.Value"];
        if (ObjectHelper.IsStringAndNullOrEmpty(distanceBetweenRacks) || rackCount <= 1)
        {
            return new CalculationResult(height, status);
        }

        var distanceBetweenRacksWithUnit = ValueWithUnit.Create(distanceBetweenRacks as string, Unit.MilliMeter);
        var distance = ValueWithUnit.Create(rackCount - 1, Unit.Number) * distanceBetweenRacksWithUnit;
        height += distance;
        return new CalculationResult(height, status);
    }

    /// <summary>
    /// Used for a rack without modules: the rack's own Height property is added. If that property
    /// is null, the height stays as it was and the status becomes Incomplete.
    /// </summary>
    private Tuple<ValueWithUnit, CalculationStatus> AddEmptyRackHeight(Rack rack, ValueWithUnit height, CalculationStatus status)
    {
        var rackHeight = _productService.GetArticlePropertyValue(rack.Mlfb, "Height");
        if (rackHeight.IsNull)
        {
            status = CalculationStatus.Incomplete;
        }
        else
        {
            height += (rackHeight);
        }

        return new Tuple<ValueWithUnit, CalculationStatus>(height, status);
    }

    /// <summary>
    /// Only the tallest module counts, starting from 0 m. Any null module height marks the status
    /// Incomplete. The maximum is added only while the status is still Complete, so once an earlier
    /// rack has left the status Incomplete, the module heights of later racks are no longer added.
    /// </summary>
    private Tuple<ValueWithUnit, CalculationStatus> AddHighestModuleOnRackHeight(IEnumerable<Module> modules, ValueWithUnit height, CalculationStatus status)
    {
        var highestModuleHeight = ValueWithUnit.Create("0", Unit.Meter);
        foreach (var module in modules)
        {
            var moduleHeight = ProductService.GetArticlePropertyValue(module.Mlfb, "Height");
            if (moduleHeight > highestModuleHeight)
            {
                highestModuleHeight = moduleHeight;
            }

            if (moduleHeight.IsNull)
            {
                status = CalculationStatus.Incomplete;
            }
        }

        if (status == CalculationStatus.Complete)
        {
            height += highestModuleHeight;
        }

        return new Tuple<ValueWithUnit, CalculationStatus>(height, status);
    }

    /// <summary>
    /// Appends one row whose cells follow the column order set up in
    /// CalculateDetailedModuleDimensions: order number, slot label, height, depth and an
    /// always-null width. When the device has more than one rack, the slot name gets the rack name
    /// in brackets: slot "4" on rack "R2" becomes "4(R2)", and a null rack name adds nothing. The
    /// height and depth cells are Incomplete when their property is null.
    /// </summary>
    private void AddModuleDimensionsToTable(DataTable table, Module module, bool hasManyRacks, Rack currentRack, ISolutionGraph solutionGraph)
    {
        var outputSlot = module.GetSlotIncoming(solutionGraph).Name;
        if (hasManyRacks)
        {
            outputSlot += currentRack.Name != null ? "(" + currentRack.Name + ")" : string.Empty;
        }

        var color = ValueWithUnit.Create(outputSlot, Unit.String);

        var height = _productService.GetArticlePropertyValue(module.Mlfb, "Height");
        var depth = _productService.GetArticlePropertyValue(module.Mlfb, "Depth");
        var realHeight = height;
        var realDepth = depth;

        var mlfb = new CalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String));
        var slot = new CalculationResult(color);
        var heightResult = new CalculationResult(realHeight, height.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);
        var depthResult = new CalculationResult(realDepth, depth.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);
        var width = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));

        table.Rows.Add(mlfb, slot, heightResult, depthResult, width);
    }

    /// <summary>
    /// Chooses between the rack's own height (no modules plugged) and the tallest module's height.
    /// The running height and status are passed in and returned updated.
    /// </summary>
    private Tuple<ValueWithUnit, CalculationStatus> AddRackHeight(Rack rack, ValueWithUnit height, CalculationStatus status, ISolutionGraph solutionGraph)
    {
        var modules = GetPluggedModules(rack, solutionGraph).ToList();
        if (!modules.Any())
        {
            return AddEmptyRackHeight(rack, height, status);
        }

        return AddHighestModuleOnRackHeight(modules, height, status);
    }

    /// <summary>
    /// Unknown value names throw CalculationServiceException; the Sketch names reuse the
    /// DeviceDimension calculations.
    /// </summary>
    public override CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph)
    {
        switch (valueName)
        {
            case "Limits.ModuleCount.Current":
                return CalculateModuleCount(device, solutionGraph);

            case "Limits.DeviceDimension.Width":
            case "Limits.Sketch.Width":
                return CalculateDeviceDimensionWidth(device, solutionGraph);

            case "Limits.DeviceDimension.Height":
            case "Limits.Sketch.Height":
                return CalculateDeviceDimensionHeight(device, solutionGraph);

            case "Limits.DeviceDimension.Depth":
                return CalculateDeviceDimensionDepth(device, solutionGraph);

            case "Limits.DeviceDimensionModules.Width":
                return CalculateDeviceDimensionModulesWidth(device, solutionGraph);

            default:
                throw new CalculationServiceException("Calculation of " + valueName + " for Signal Converters not possible.");
        }
    }

    public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Rows follow the rack order given by DetailedCalculationHelper, module by module within each
    /// rack.
    /// </summary>
    public DataTable CalculateDetailedModuleDimensions(Device device, ISolutionGraph solutionGraph)
    {
        var orderedRacks = DetailedCalculationHelper.GetOrderedRacks(device, solutionGraph);

        var titleNames = new[] { "Limits.OrderNumber", "MDC.CO.Slot", "Limits.DeviceDimension.Height", "Limits.DeviceDimension.Depth", "Limits.DeviceDimension.Width" };
        var table = DetailedCalculationHelper.GetEmptyDataTableWithColumns(titleNames.Length, titleNames);

        // Rack names are appended to slot labels only when there is more than one rack.
        var moduleHasManyRacks = orderedRacks.Count > 1;

        foreach (var rack in orderedRacks)
        {
            var insertedModules = rack.GetPluggedModules(solutionGraph);

            foreach (var module in insertedModules)
            {
                AddModuleDimensionsToTable(table, module, moduleHasManyRacks, rack, solutionGraph);
            }
        }

        return table;
    }

    public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
    {
        if (valueName == "Limits.DeviceDimension")
        {
            return CalculateDetailedModuleDimensions(device, solutionGraph);
        }

        return new DataTable();
    }

    /// <summary>
    /// Takes the depth of the first unplugged rack, or a null metre value if there is no rack, and
    /// combines it with + with the module depths aggregated by CalculationHelper. The returned
    /// status comes from that module aggregation only.
    /// </summary>
    private CalculationResult CalculateDeviceDimensionDepth(Device currentDevice, ISolutionGraph solutionGraph)
    {
        var rackDepth = ValueWithUnit.CreateNull(Unit.Meter);
        var currentRack = currentDevice.GetArticlesUnplugged<Rack>(solutionGraph).FirstOrDefault();
        if (null != currentRack)
        {
            rackDepth = _productService.GetArticlePropertyValue(currentRack.Mlfb, "Depth");
        }

        var countModules = currentDevice.GetArticlesPluggedInRacks<Module>(solutionGraph).ToList();
        var moduleDepth = CalculationHelper.CalculateDimensionInDouble(countModules.Select(
            countModule => _productService.GetArticlePropertyValue(countModule.Mlfb, "Depth")));

        var dimension = moduleDepth.ValueWithUnit;

        return new CalculationResult(rackDepth + dimension, moduleDepth.Status);
    }

    /// <summary>
    /// Starts at 0 m with status Complete, and each rack updates the pair in turn, so an Incomplete
    /// status from any rack carries through to the result.
    /// </summary>
    private CalculationResult CalculateDeviceDimensionHeight(Device currentDevice, ISolutionGraph solutionGraph)
    {
        var heightCalculation = new Tuple<ValueWithUnit, CalculationStatus>(ValueWithUnit.Create("0", Unit.Meter), CalculationStatus.Complete);
        var ordererRacks = currentDevice.GetArticlesUnplugged<Rack>(solutionGraph).ToList();
        foreach (var rack in ordererRacks)
        {
            heightCalculation = AddRackHeight(rack, heightCalculation.Item1, heightCalculation.Item2, solutionGraph);
        }

        return AddDistanceBetweenRacks(currentDevice, heightCalculation.Item1, heightCalculation.Item2, ordererRacks);
    }

    private CalculationResult CalculateDeviceDimensionModulesWidth(Device currentDevice, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculateDimensionModulesWidth(currentDevice, solutionGraph, _productService);
    }

    private CalculationResult CalculateDeviceDimensionWidth(Device currentDevice, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculateDeviceDimensionWidth(currentDevice, solutionGraph, _productService);
    }

    /// <summary>
    /// Counts the modules plugged into any rack of the device and returns the count as a plain
    /// number.
    /// </summary>
    private CalculationResult CalculateModuleCount(Device currentDevice, ISolutionGraph solutionGraph)
    {
        var countModules = currentDevice.GetArticlesPluggedInRacks<Module>(solutionGraph).Count();
        return new CalculationResult(ValueWithUnit.Create(countModules, Unit.Number));
    }

    /// <summary>
    /// A null rack yields an empty sequence instead of a call on null.
    /// </summary>
    private static IEnumerable<Module> GetPluggedModules(Rack rack, ISolutionGraph solutionGraph)
    {
        return null != rack
            ? rack.GetPluggedModules(solutionGraph)
            : Enumerable.Empty<Module>();
    }
}
