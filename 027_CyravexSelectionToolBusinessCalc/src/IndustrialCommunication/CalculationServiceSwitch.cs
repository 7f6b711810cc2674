/*
 * Answers dimension and weight queries for a switch device by matching a value name and reading
 * per-article properties from the product service. Width and height first look at the device's
 * unplugged racks and fall back to articles in the "Switch" article group, while depth and weight
 * use only that group. When nothing qualifies, each returns a null value in meters or grams
 * instead of throwing. Current consumption is worked out per single article through the 24 V
 * helper, and detail queries get an empty table.
 */
using System.Data;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.IndustrialCommunication;

/// <summary>
/// Passes null as the feature service to the base, so this class has no feature service to use.
/// </summary>
internal class CalculationServiceSwitch(IProductService productService) : CalculationServiceBase(productService, null)
{
    public override CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph)
    {
        // The three width names share one calculation, and the two height names share another. Any
        // other name throws, including "Limits.CurrentConsumption", which has no case here.
        switch (valueName)
        {
            case "Limits.DeviceDimension.Width":
            case "Limits.DeviceDimensionModules.Width":
            case "Limits.Sketch.Width":
                return CalculateDeviceDimensionWidth(device, solutionGraph);
            case "Limits.DeviceDimension.Height":
            case "Limits.Sketch.Height":
                return CalculateDeviceDimensionHeight(device, solutionGraph);
            case "Limits.DeviceDimension.Depth":
                return CalculateDeviceDimensionDepth(device, solutionGraph);
            case "Limits.Weight.Current":
                return CalculateDeviceWeight(device, solutionGraph);
            default:
                throw new CalculationServiceException($"Calculation for '{valueName}' on '{device.ProductType}' not possible!");
        }
    }

    public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
    {
        // Converts the per-article results to normal values from max values, the opposite
        // direction from the TIM service.
        var currentConsumptionPerModuleCalculationResults = CalculationHelperDc24V.CalculateCurrentConsumptionForSingleArticle(ProductService, article);
        return CalculationHelperDc24V.CalculateNormalFromMax(currentConsumptionPerModuleCalculationResults);
    }

    public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
    {
        return new DataTable(); // Current consumption details not necessary for Switch.
    }

    protected virtual CalculationResult CalculateDeviceDimensionDepth(Device device, ISolutionGraph solutionGraph)
    {
        // Keeps only articles whose Mlfb belongs to the "Switch" group, so other articles on the
        // device add nothing to depth.
        var switches = device.GetArticlesAllWithOrderOnly<Article>(solutionGraph, false).Where(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Switch")).ToList();

        if (!switches.Any())
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));
        }

        // Depth combines the "Depth" property of every matched switch.
        return CalculationHelper.CalculateDimensionInDouble(switches.Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, "Depth")));
    }

    protected virtual CalculationResult CalculateDeviceDimensionHeight(Device currentDevice, ISolutionGraph solutionGraph)
    {
        var racks = currentDevice.GetArticlesUnplugged<Rack>(solutionGraph).ToList();

        // Racks take precedence: if any rack exists, height comes from the largest rack "Height",
        // and switch heights are ignored.
        if (racks.Any())
        {
            return CalculationHelper.CalculateMaxFromPropertiesInDouble(racks.Select(rack => ProductService.GetArticlePropertyValue(rack.Mlfb, "Height")), Unit.Meter);
        }

        // Reached only without racks, so switch heights decide the value.
        var switches = currentDevice.GetArticlesAllWithOrderOnly<Article>(solutionGraph, false).Where(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Switch")).ToList();

        if (!switches.Any())
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));
        }

        return CalculationHelper.CalculateDimensionInDouble(switches.Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, "Height")));
    }

    protected virtual CalculationResult CalculateDeviceDimensionWidth(Device currentDevice, ISolutionGraph solutionGraph)
    {
        var racks = currentDevice.GetArticlesUnplugged<Rack>(solutionGraph).ToList();
        // The first rack in the "RacksOrientationVertical" group sets the width alone. For
        // example, one vertical rack plus two other racks gives just the vertical rack's width.
        var verticalRack = racks.FirstOrDefault(rack => ProductService.IsMemberOfArticleGroup(rack.Mlfb, "RacksOrientationVertical"));
        if (verticalRack is not null)
        {
            var width = ProductService.GetArticlePropertyValue(verticalRack.Mlfb, "Width");
            return CalculationHelper.CalculateTotalSumFromPropertiesInDouble(new List<ValueWithUnit> { width }, Unit.Meter);
        }

        // With no vertical rack, the widths of all racks go to the summing helper.
        if (racks.Any())
        {
            return CalculationHelper.CalculateTotalSumFromPropertiesInDouble(racks.Select(rack => ProductService.GetArticlePropertyValue(rack.Mlfb, "Width")), Unit.Meter);
        }

        // Switch widths count only when the device has no racks at all.
        var switches = currentDevice.GetArticlesAllWithOrderOnly<Article>(solutionGraph, false).Where(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Switch")).ToList();

        if (!switches.Any())
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));
        }

        return CalculationHelper.CalculateTotalSumFromPropertiesInDouble(switches.Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, "Width")), Unit.Meter);
    }

    protected virtual CalculationResult CalculateDeviceWeight(Device device, ISolutionGraph solutionGraph)
    {
        var switches = device.GetArticlesAllWithOrderOnly<Article>(solutionGraph, false).Where(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Switch")).ToList();

        // An empty selection gives a null weight in grams, not zero.
        if (!switches.Any())
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Gram));
        }

        return CalculationHelper.CalculateTotalSumFromPropertiesInDouble(switches.Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, "Weight")), Unit.Gram);
    }
}
