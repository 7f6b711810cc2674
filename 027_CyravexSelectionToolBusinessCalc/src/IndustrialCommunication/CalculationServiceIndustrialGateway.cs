/*
 * Works out size, weight and 24 V current values for gateway devices, and counts only articles
 * that belong to the "IndustrialCommunication" article group. Height and width first look at racks
 * that are not plugged into anything and use their dimensions when there are any, so modules are
 * then left out. Weight and depth always use the filtered articles. A device with no matching
 * articles gets a null value instead of a calculated one. Current consumption derives the normal
 * value from the maximum, the reverse of the communication service.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using System.Data;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Calculation.IndustrialCommunication;

internal class CalculationServiceIndustrialGateway(IProductService productService) : CalculationServiceBase(productService)
{
    public override CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph)
    {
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

    private CalculationResult CalculateDeviceWeight(Device device, ISolutionGraph solutionGraph)
    {
        // Articles outside the "IndustrialCommunication" group are dropped, so a device holding
        // only other articles gets a null weight.
        var articles = device.GetArticlesAllWithOrderOnly<Article>(solutionGraph).Where(module =>
                ProductService.IsMemberOfArticleGroup(module.Mlfb, "IndustrialCommunication"))
            .ToList();

        if (!articles.Any())
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Gram));

        var weights = articles.Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, "Weight"));
        // Sums the weights of the filtered articles in grams.
        return CalculationHelper.CalculateTotalSumFromPropertiesInDouble(weights, Unit.Gram);
    }

    private CalculationResult CalculateDeviceDimensionDepth(Device device, ISolutionGraph solutionGraph)
    {
        // The same group filter as for weight, so depth ignores every article outside the group.
        var articles = device.GetArticlesAllWithOrderOnly<Article>(solutionGraph).Where(module =>
                ProductService.IsMemberOfArticleGroup(module.Mlfb, "IndustrialCommunication"))
            .ToList();

        if (!articles.Any())
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));

        var depths = articles.Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, "Depth"));
        return CalculationHelper.CalculateDimensionInDouble(depths);
    }

    private CalculationResult CalculateDeviceDimensionHeight(Device currentDevice, ISolutionGraph solutionGraph)
    {
        // When any unplugged rack exists, the height is the largest rack height and the device's
        // modules are not looked at.
        var racks = currentDevice.GetArticlesUnplugged<Rack>(solutionGraph).ToList();
        if (racks.Any())
            return CalculationHelper.CalculateMaxFromPropertiesInDouble(racks.Select(rack => ProductService.GetArticlePropertyValue(rack.Mlfb, "Height")), Unit.Meter);

        // Falls back to the filtered articles only when the device has no unplugged rack.
        var articles = currentDevice.GetArticlesAllWithOrderOnly<Article>(solutionGraph).Where(module =>
                ProductService.IsMemberOfArticleGroup(module.Mlfb, "IndustrialCommunication"))
            .ToList();

        if (!articles.Any())
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));

        var heights = articles.Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, "Height"));
        return CalculationHelper.CalculateDimensionInDouble(heights);
    }

    /// <summary>
    /// Three cases are checked in order: a rack in the "RacksOrientationVertical" group, then any
    /// racks, then the filtered articles. Subclasses may override this order.
    /// </summary>
    protected virtual CalculationResult CalculateDeviceDimensionWidth(Device currentDevice, ISolutionGraph solutionGraph)
    {
        var racks = currentDevice.GetArticlesUnplugged<Rack>(solutionGraph).ToList();
        // The first rack in that group wins, and its width alone is the result even when other
        // racks are present.
        var horizontalRack = racks.FirstOrDefault(rack => ProductService.IsMemberOfArticleGroup(rack.Mlfb, "RacksOrientationVertical"));

        if (horizontalRack is not null)
        {
            var propertyWithUnit = ProductService.GetArticlePropertyValue(horizontalRack.Mlfb, "Width");
            // A single width still goes through the sum helper so it is returned in meters like
            // the other cases.
            return CalculationHelper.CalculateTotalSumFromPropertiesInDouble([propertyWithUnit], Unit.Meter);
        }

        if (racks.Any())
            return CalculationHelper.CalculateTotalSumFromPropertiesInDouble(racks.Select(rack => ProductService.GetArticlePropertyValue(rack.Mlfb, "Width")), Unit.Meter);

        // Reached only when the device has no unplugged racks at all.
        var articles = currentDevice.GetArticlesAllWithOrderOnly<Article>(solutionGraph).Where(module =>
                ProductService.IsMemberOfArticleGroup(module.Mlfb, "IndustrialCommunication"))
            .ToList();

        if (!articles.Any())
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));

        var widths = articles.Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, "Width"));
        // Sums the widths of the group's articles in meters.
        return CalculationHelper.CalculateTotalSumFromPropertiesInDouble(widths, Unit.Meter);
    }

    public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
    {
        // Works out the single article's consumption, then derives the normal value from that
        // maximum figure.
        return CalculationHelperDc24V.CalculateNormalFromMax(CalculationHelperDc24V.CalculateCurrentConsumptionForSingleArticle(ProductService, article));
    }

    /// <summary>
    /// No detail breakdown exists for gateways, so every value name gets an empty table.
    /// </summary>
    public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
    {
        return new DataTable();
    }
}
