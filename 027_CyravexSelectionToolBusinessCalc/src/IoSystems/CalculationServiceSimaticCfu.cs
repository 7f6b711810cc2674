/*
 * Answers limit calculations for a CFU device by walking its racks to the modules plugged in them
 * and reading article properties such as Width, Height, Depth and Weight from the product service.
 * Height and depth take the maximum over modules and their accessories, while weight and module
 * width add them up. Device width and the detailed signal, power segment and weight tables go to
 * the shared helpers. Each result carries a Complete or Incomplete status, which drops to
 * Incomplete when an ordered accessory lacks the needed property. Current consumption goes through
 * the DC 24 V helper, first for the in-rack maximum and then for the derived normal value.
 */
namespace Cyravex.SelectionTool.Business.Calculation.IoSystems;

using System.Data;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Shared.Units;
using static CalculationHelper;
using static DetailedCalculationHelper;

public class CalculationServiceSimaticCfu : CalculationServiceBase
{
    /// <summary>
    /// The feature service is optional and is passed on as null when omitted.
    /// </summary>
    public CalculationServiceSimaticCfu(IProductService productService, IFeatureService featureService = null)
        : base(productService, featureService)
    {
    }

    /// <summary>
    /// Unknown value names throw here, whereas CalculateDetails answers them with an empty table.
    /// </summary>
    public override CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph) =>
        valueName switch
        {
            "Limits.DeviceDimension.Width" => CalculateDeviceDimensionWidth(device, solutionGraph),
            "Limits.DeviceDimensionModules.Width" => CalculateDeviceDimensionModuleWidth(device, solutionGraph),
            "Limits.DeviceDimension.Height" => CalculateDeviceDimensionHeight(device, solutionGraph),
            "Limits.DeviceDimension.Depth" => CalculateDeviceDimensionDepth(device, solutionGraph),
            "Limits.Weight.Current" => CalculateDeviceWeight(device, solutionGraph),
            _ => throw new CalculationServiceException($"Calculation SIMATIC CFU for {valueName} not possible!"),
        };

    /// <summary>
    /// Sums each plugged module's weight, including its accessories, starting from 0 kg, so modules
    /// of 0.35 kg and 0.40 kg give 0.75 kg. One Incomplete module marks the whole sum Incomplete.
    /// </summary>
    private CalculationResult CalculateDeviceWeight(Device device, ISolutionGraph solutionGraph)
    {
        var sum = ValueWithUnit.Create("0", Unit.KiloGram);
        var status = CalculationStatus.Complete;
        foreach (var module in GetPluggedModules(device, solutionGraph))
        {
            var result = CalculateModuleWeight(solutionGraph, module);
            sum += result.ValueWithUnit;
            if (result.Status == CalculationStatus.Incomplete)
            {
                status = CalculationStatus.Incomplete;
            }
        }

        return new CalculationResult(sum, status);
    }

    /// <summary>
    /// Takes the article's current consumption in its rack as a maximum and derives the normal
    /// value from it.
    /// </summary>
    public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
    {
        return CalculationHelperDc24V.CalculateNormalFromMax(CalculationHelperDc24V.CalculateCurrentConsumptionInRack(ProductService, solutionGraph, article));
    }

    /// <summary>
    /// Value names not listed yield an empty DataTable instead of an exception, so callers get no
    /// rows rather than an error.
    /// </summary>
    public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
    {
        return valueName switch
        {
            "Limits.InputOutputSignals" => CalculateDetailedDigitalAnalogInputOutput(device, solutionGraph, ProductService),
            "Limits.DeviceDimension" => CalculateDetailedModuleDimensions(device, solutionGraph),
            "Limist.PowerSegments" => DetailedCalculationHelper.CalculateDetailedPowerSegments(device, solutionGraph, ProductService),
            "Limits.Weight" => DetailedCalculationHelper.CalculateDetailedModuleWeight(device, solutionGraph, ProductService),
            "Limits.CurrentConsumption" => CalculateDetailedCurrentConsumption(device, solutionGraph),
            _ => new DataTable(),
        };
    }

    /// <summary>
    /// Builds one row per plugged module with order number, slot, height, width and depth. The
    /// sixth column receives a null string-unit result.
    /// </summary>
    private DataTable CalculateDetailedModuleDimensions(Device device, ISolutionGraph solutionGraph)
    {
        string[] columns =
        [
            "Limits.OrderNumber",
            "MDC.CO.Slot",
            "Limits.DeviceDimension.Height",
            "Limits.DeviceDimensionModules.Width",
            "Limits.DeviceDimension.Depth",
            "Limits.DeviceDimension.Width",
        ];

        // The table is created with all six columns up front, so the early return below still
        // hands back the column layout.
        var emptyDataTableWithColumns = GetEmptyDataTableWithColumns(columns.Length, columns);
        // Materialized because the modules are enumerated twice, once by Any and once by the loop,
        // and GetPluggedModules returns a deferred SelectMany.
        var modules = GetPluggedModules(device, solutionGraph).ToList();

        // Unless at least one module belongs to the Interfacemodule article group, no rows are
        // produced at all.
        if (!modules.Any(m => ProductService.IsMemberOfArticleGroup(m.Mlfb, "Interfacemodule")))
        {
            return emptyDataTableWithColumns;
        }

        foreach (var module in modules)
        {
            // A module without a slot in the graph gets a null slot name in its row.
            var slot = solutionGraph.GetSlot(module)?.Name;
            // Height includes the module's accessories through CalculateModuleHeight, whereas
            // width and depth below are the module's own article values only.
            var height = CalculateModuleHeight(solutionGraph, module).ValueWithUnit;
            var width = ProductService.GetArticlePropertyValue(module.Mlfb, "Width");
            var depth = ProductService.GetArticlePropertyValue(module.Mlfb, "Depth");

            // The order-number cell also carries the module itself.
            var calcResultOrderNr =
                new ExtendedCalculationResult(ValueWithUnit.Create(module.Mlfb, Unit.String), module);

            var calcResultSlot =
                new CalculationResult(ValueWithUnit.Create(slot, Unit.String));

            // Each dimension cell is Incomplete exactly when its value is null.
            var calcResultHeight =
                new CalculationResult(height, height.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);

            var calcResultWidth =
                new CalculationResult(width, width.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);

            var calcResultDepth =
                new CalculationResult(depth, depth.IsNull ? CalculationStatus.Incomplete : CalculationStatus.Complete);

            var calcResultWeight = new CalculationResult(ValueWithUnit.CreateNull(Unit.String));

            emptyDataTableWithColumns.Rows.Add([
                calcResultOrderNr,
                calcResultSlot,
                calcResultHeight,
                calcResultWidth,
                calcResultDepth,
                calcResultWeight,
            ]);
        }

        return emptyDataTableWithColumns;
    }

    private DataTable CalculateDetailedCurrentConsumption(Device device, ISolutionGraph solutionGraph)
    {
        // Takes the modules in all of the device's racks and asks the helper to add a row for the
        // summed current.
        var modulesInRacks = device.GetArticlesPluggedInRacks<Module>(solutionGraph);
        return CalculationHelperDc24V.CalculateDetailedCurrentConsumption(ProductService, modulesInRacks, withSumCurrent: true);
    }

    /// <summary>
    /// Device depth is the largest module depth, starting from 0 m, so a device without modules
    /// gives 0 m Complete. Any Incomplete module marks the result Incomplete.
    /// </summary>
    private CalculationResult CalculateDeviceDimensionDepth(Device currentDevice, ISolutionGraph solutionGraph)
    {
        var plugedModules = GetPluggedModules(currentDevice, solutionGraph);
        var maxDepth = ValueWithUnit.Create("0", Unit.Meter);

        var status = CalculationStatus.Complete;
        foreach (var module in plugedModules)
        {
            var result = CalculateModuleDepth(solutionGraph, module);
            if (result.ValueWithUnit > maxDepth)
            {
                maxDepth = result.ValueWithUnit;
            }

            if (result.Status == CalculationStatus.Incomplete)
            {
                status = CalculationStatus.Incomplete;
            }
        }

        return new CalculationResult(maxDepth, status);
    }

    /// <summary>
    /// Uses the same maximum-over-modules rule as depth, so modules of 0.10 m and 0.125 m give
    /// 0.125 m.
    /// </summary>
    private CalculationResult CalculateDeviceDimensionHeight(Device currentDevice, ISolutionGraph solutionGraph)
    {
        var plugedModules = GetPluggedModules(currentDevice, solutionGraph);
        var maxHeight = ValueWithUnit.Create("0", Unit.Meter);

        var status = CalculationStatus.Complete;
        foreach (var module in plugedModules)
        {
            var result = CalculateModuleHeight(solutionGraph, module);
            if (result.ValueWithUnit > maxHeight)
            {
                maxHeight = result.ValueWithUnit;
            }

            if (result.Status == CalculationStatus.Incomplete)
            {
                status = CalculationStatus.Incomplete;
            }
        }

        return new CalculationResult(maxHeight, status);
    }

    /// <summary>
    /// Adds up the plugged modules' own Width values. With no modules the result is a null width
    /// marked Incomplete; otherwise it is marked Complete even when some widths are missing.
    /// </summary>
    private CalculationResult CalculateDeviceDimensionModuleWidth(Device device, ISolutionGraph solutionGraph)
    {
        var width = ValueWithUnit.CreateNull(Unit.Meter);

        var modules = GetPluggedModules(device, solutionGraph).ToList();
        if (!modules.Any())
        {
            return new CalculationResult(width, CalculationStatus.Incomplete);
        }

        foreach (var module in modules)
        {
            var value = ProductService.GetArticlePropertyValue(module.Mlfb, "Width");
            width += value;
        }

        return new CalculationResult(width, CalculationStatus.Complete);
    }

    private CalculationResult CalculateDeviceDimensionWidth(Device currentDevice, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculateDeviceDimensionWidth(currentDevice, solutionGraph, ProductService);
    }

    /// <summary>
    /// Starts from the module's own weight and adds each accessory's weight. The status becomes
    /// Incomplete only when an ordered accessory has no weight, so a missing weight on the module
    /// itself or on a non-ordered accessory leaves it Complete.
    /// </summary>
    private CalculationResult CalculateModuleWeight(ISolutionGraph solutionGraph, Module module)
    {
        var width = ValueWithUnit.CreateNull(Unit.KiloGram);
        var status = true;
        var valueModule = ProductService.GetArticlePropertyValue(module.Mlfb, "Weight");
        if (!valueModule.IsNull)
        {
            width = valueModule;
        }

        foreach (var accessory in solutionGraph.GetAccessories(module))
        {
            var valueAccessory = ProductService.GetArticlePropertyValue(accessory.Mlfb, "Weight");

            if (valueAccessory.IsNull && accessory.IsOrder)
            {
                status = false;
            }

            width += valueAccessory;
        }

        return new CalculationResult(width, status ? CalculationStatus.Complete : CalculationStatus.Incomplete);
    }

    /// <summary>
    /// Takes the largest of the module's depth and its accessories' depths, so a 0.12 m module with
    /// a 0.15 m accessory gives 0.15 m. An ordered accessory without a depth makes the result
    /// Incomplete.
    /// </summary>
    private CalculationResult CalculateModuleDepth(ISolutionGraph solutionGraph, Module module)
    {
        var maxDepth = ValueWithUnit.CreateNull(Unit.Meter);
        var status = true;
        var valueModule = ProductService.GetArticlePropertyValue(module.Mlfb, "Depth");
        if (!valueModule.IsNull)
        {
            maxDepth = valueModule;
        }

        foreach (var accessory in solutionGraph.GetAccessories(module))
        {
            var valueAccessory = ProductService.GetArticlePropertyValue(accessory.Mlfb, "Depth");

            if (valueAccessory.IsNull && accessory.IsOrder)
            {
                status = false;
            }

            if (valueAccessory > maxDepth)
            {
                maxDepth = valueAccessory;
            }
        }

        return new CalculationResult(maxDepth, status ? CalculationStatus.Complete : CalculationStatus.Incomplete);
    }

    /// <summary>
    /// Mirrors CalculateModuleDepth for the Height property, keeping the largest value and the same
    /// completeness rule.
    /// </summary>
    private CalculationResult CalculateModuleHeight(ISolutionGraph solutionGraph, Module module)
    {
        var maxHeight = ValueWithUnit.CreateNull(Unit.Meter);

        var valueModule = ProductService.GetArticlePropertyValue(module.Mlfb, "Height");
        if (!valueModule.IsNull)
        {
            maxHeight = valueModule;
        }

        var accessories = solutionGraph.GetAccessories(module).ToList();
        var status = true;
        foreach (var accessory in accessories)
        {
            var valueAccessory = ProductService.GetArticlePropertyValue(accessory.Mlfb, "Height");

            if (valueAccessory.IsNull && accessory.IsOrder)
            {
                status = false;
            }

            if (valueAccessory > maxHeight)
            {
                maxHeight = valueAccessory;
            }
        }

        return new CalculationResult(maxHeight, status ? CalculationStatus.Complete : CalculationStatus.Incomplete);
    }

    /// <summary>
    /// Collects the device's racks and flattens the modules plugged in each, in rack order. The
    /// SelectMany is deferred, so each enumeration walks the racks again.
    /// </summary>
    private static IEnumerable<Module> GetPluggedModules(Device currentDevice, ISolutionGraph solutionGraph)
    {
        return currentDevice.GetArticlesUnplugged<Rack>(solutionGraph).SelectMany(rack => rack.GetPluggedModules(solutionGraph));
    }
}
