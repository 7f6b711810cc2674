/*
 * Works out size, weight and 24 V current values for industrial communication devices from the
 * product data of the articles ordered on a device. A value name picks the calculation, and each
 * calculation reads article properties through the product service and passes them to the shared
 * calculation helpers. A device with no ordered articles gets a null value in meters or grams
 * instead of a calculated one.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using System.Data;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Calculation.IndustrialCommunication;

internal class CalculationServiceIndustrialCommunication(IProductService productService) : CalculationServiceBase(productService)
{
    /// <summary>
    /// Maps a value name to its calculation, and several names share one calculation; an unknown
    /// name throws an exception naming both the value and the device's product type.
    /// </summary>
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

    /// <summary>
    /// Works out the consumption of this one article, then derives the maximum from that normal
    /// figure; the gateway service does the reverse.
    /// </summary>
    public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
    {
        return CalculationHelperDc24V.CalculateMaxFromNormal(CalculationHelperDc24V.CalculateCurrentConsumptionForSingleArticle(ProductService, article));
    }

    /// <summary>
    /// No detail breakdown exists for these devices, so every value name gets an empty table with
    /// no columns or rows.
    /// </summary>
    public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
    {
        return new DataTable();
    }

    private CalculationResult CalculateDeviceDimensionDepth(Device device, ISolutionGraph solutionGraph)
    {
        // Only ordered articles count, and the list is materialised so the emptiness check does
        // not run the graph query again.
        var articles = device.GetArticlesAllWithOrderOnly<Article>(solutionGraph).ToList();
        if (!articles.Any())
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));
        // Each article's depth is looked up by its Mlfb and the whole sequence goes to the
        // dimension helper.
        return CalculationHelper.CalculateDimensionInDouble(articles.Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, "Depth")));
    }

    private CalculationResult CalculateDeviceDimensionHeight(Device currentDevice, ISolutionGraph solutionGraph)
    {
        var articles = currentDevice.GetArticlesAllWithOrderOnly<Article>(solutionGraph).ToList();
        if (!articles.Any())
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));
        return CalculationHelper.CalculateDimensionInDouble(articles.Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, "Height")));
    }

    /// <summary>
    /// The article list here only guards against an empty device; the helper gathers the width data
    /// itself from the device and graph.
    /// </summary>
    private CalculationResult CalculateDeviceDimensionWidth(Device currentDevice, ISolutionGraph solutionGraph)
    {
        var modulesAll = currentDevice.GetArticlesAllWithOrderOnly<Article>(solutionGraph).ToList();
        if (!modulesAll.Any())
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));

        return CalculationHelper.CalculateDeviceDimensionWidth(currentDevice, solutionGraph, ProductService);
    }

    private CalculationResult CalculateDeviceWeight(Device device, ISolutionGraph solutionGraph)
    {
        var articles = device.GetArticlesAllWithOrderOnly<Article>(solutionGraph).ToList();
        if (!articles.Any())
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Gram));

        // This query is lazy, so on the network transition branch no weight is read here.
        var weights = articles.Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, "Weight"));
        // For network transition devices the whole device goes to a dedicated weight helper rather
        // than a plain sum of article weights.
        if (device.DeviceTypeId == "NetworkTransitions")
            return CalculationHelper.CalculateDimensionWeight(device, solutionGraph, ProductService);
        else
            return CalculationHelper.CalculateTotalSumFromPropertiesInDouble(weights, Unit.Gram);
    }

    public override ValueWithUnit CalculateModulesHeight(Rack rack, ISolutionGraph solutionGraph)
    {
        // Rack module height is delegated to a helper that leaves accessories out.
        return CalculationHelper.CalculateModulesHeightWithoutAccessories(rack, solutionGraph, ProductService);
    }

    public override ValueWithUnit CalculateModulesWidth(Rack rack, ISolutionGraph solutionGraph)
    {
        return CalculationHelper.CalculateModulesWidth(rack, solutionGraph, ProductService);
    }
}
