/*
 * Computes a device's width, height, depth and weight from the articles in its solution graph,
 * reading one catalogue property per article through the product service. CalculateAsResult maps
 * each value name to one of these calculations, and any other name throws
 * CalculationServiceException. An article is used only when it belongs both to the "SimaticRtls"
 * group and to the group the derived class supplies through DeviceTypeArticleGroup. If no article
 * qualifies, the result is a null value in meters, or in grams for weight. Detail tables are empty
 * and current consumption is zero.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Exceptions;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Calculation.IdentificationSystems;

internal abstract class CalculationServiceIdentificationSystemsBase(IProductService productService) : CalculationServiceBase(productService, null)
{
    public override CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph)
    {
        // Width has three names and height has two, so "Limits.Sketch.Width" and
        // "Limits.DeviceDimension.Width" run the same calculation.
        return valueName switch
        {
            "Limits.DeviceDimension.Width" or "Limits.DeviceDimensionModules.Width" or "Limits.Sketch.Width" => CalculateDeviceDimensionWidth(device, solutionGraph),
            "Limits.DeviceDimension.Height" or "Limits.Sketch.Height" => CalculateDeviceDimensionHeight(device, solutionGraph),
            "Limits.DeviceDimension.Depth" => CalculateDeviceDimensionDepth(device, solutionGraph),
            "Limits.Weight.Current" => CalculateDeviceWeight(device, solutionGraph),
            _ => throw new CalculationServiceException($"Calculation for '{valueName}' on '{device.ProductType}' not possible!")
        };
    }

    public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
    {
        return new DataTable();
    }

    private CalculationResult CalculateDeviceDimensionDepth(Device device, ISolutionGraph solutionGraph)
    {
        // Each qualifying article adds one depth value, and CalculationHelper combines them.
        List<ValueWithUnit> depths = ArticlesForDimensionCalculation(device, solutionGraph).Select(article => ProductService.GetArticlePropertyValue(article.Mlfb, "Depth")).ToList();
        // The empty-list guard keeps the helper from receiving no values and still returns a value
        // with a unit.
        if (!depths.Any())
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));
        }

        return CalculationHelper.CalculateDimensionInDouble(depths);
    }

    protected IEnumerable<Article> ArticlesForDimensionCalculation(Device device, ISolutionGraph solutionGraph)
    {
        // Passes withOrderDelta: false and then keeps only primary articles, so all four
        // calculations read the same filtered set.
        return device.GetArticlesAllWithOrderOnly<Article>(solutionGraph, withOrderDelta: false).Where(IsPrimaryArticle);
    }

    private bool IsPrimaryArticle(Article article)
    {
        // Both group checks must pass, so an article in only one of the two groups is ignored.
        return ProductService.IsMemberOfArticleGroup(article.Mlfb, "SimaticRtls") && ProductService.IsMemberOfArticleGroup(article.Mlfb, DeviceTypeArticleGroup);
    }

    private CalculationResult CalculateDeviceDimensionHeight(Device currentDevice, ISolutionGraph solutionGraph)
    {
        List<ValueWithUnit> heights = ArticlesForDimensionCalculation(currentDevice, solutionGraph).Select(article => ProductService.GetArticlePropertyValue(article.Mlfb, "Height")).ToList();

        if (!heights.Any())
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));
        }

        return CalculationHelper.CalculateDimensionInDouble(heights);
    }

    private CalculationResult CalculateDeviceDimensionWidth(Device currentDevice, ISolutionGraph solutionGraph)
    {
        // The extra ToList materializes the filtered articles before the widths are read, and the
        // result does not differ from the height and depth paths.
        List<ValueWithUnit> widths = ArticlesForDimensionCalculation(currentDevice, solutionGraph).ToList().Select(article => ProductService.GetArticlePropertyValue(article.Mlfb, "Width")).ToList();

        if (!widths.Any())
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));
        }

        return CalculationHelper.CalculateDimensionInDouble(widths);
    }

    private CalculationResult CalculateDeviceWeight(Device device, ISolutionGraph solutionGraph)
    {
        List<ValueWithUnit> weights = ArticlesForDimensionCalculation(device, solutionGraph).Select(article => ProductService.GetArticlePropertyValue(article.Mlfb, "Weight")).ToList();

        if (!weights.Any())
        {
            // An empty weight is in grams, matching the unit passed to the weight helper below.
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Gram));
        }

        // Weights use a different helper from the dimensions and name grams as the target unit.
        return CalculationHelper.CalculateTotalSumFromPropertiesInDouble(weights, Unit.Gram);
    }

    public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
    {
        // Returns the same zero result with both flags false for every article.
        return new CurrentConsumptionInfo(0, false, 0, false);
    }

    /// <summary>
    /// Each derived class names its second required article group here.
    /// </summary>
    protected abstract string DeviceTypeArticleGroup { get; }
}
