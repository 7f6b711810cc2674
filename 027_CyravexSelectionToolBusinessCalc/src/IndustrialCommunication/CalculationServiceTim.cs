/*
 * Computes dimension, weight and 24 V current consumption values for a TIM device by matching a
 * value name. Dimension and weight gather every Module from the device, look up one article
 * property per module, and pass those values to a helper. With no modules, each returns a null
 * value in meters or grams. The consumption summary works over the device's unplugged, ordered
 * modules. Only the consumption name produces a detail table.
 */
using System.Data;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.IndustrialCommunication;

/// <summary>
/// The feature service is optional and is handed to the base unchanged.
/// </summary>
internal class CalculationServiceTim(IProductService productService, IFeatureService featureService = null) : CalculationServiceBase(productService, featureService)
{
    public override CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph)
    {
        // Unlike the switch service, "Limits.DeviceDimensionModules.Width" has no entry here and
        // falls through to the exception.
        return valueName switch
        {
            "Limits.DeviceDimension.Width" => CalculateDeviceDimensionWidth(device, solutionGraph),
            "Limits.Sketch.Width" => CalculateDeviceDimensionWidth(device, solutionGraph),
            "Limits.DeviceDimension.Height" => CalculateDeviceDimensionHeight(device, solutionGraph),
            "Limits.Sketch.Height" => CalculateDeviceDimensionHeight(device, solutionGraph),
            "Limits.DeviceDimension.Depth" => CalculateDeviceDimensionDepth(device, solutionGraph),
            "Limits.Weight.Current" => CalculateDeviceWeight(device, solutionGraph),
            "Limits.CurrentConsumption" => CalculateCurrentConsumptionSummary(device, solutionGraph),
            _ => throw new CalculationServiceException($"Calculation for '{valueName}' on '{device.ProductType}' not possible!"),
        };
    }

    public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
    {
        // Any name other than "Limits.CurrentConsumption" yields an empty table instead of an
        // error.
        var dataTable = valueName == "Limits.CurrentConsumption"
            ? CalculationHelperDc24V.CalculateDetailedCurrentConsumptionForModuleInDevice(solutionGraph, device, ProductService)
            : new DataTable();

        return dataTable;
    }

    public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
    {
        var currentConsumptionPerModuleCalculationResults = CalculationHelperDc24V.CalculateCurrentConsumptionForSingleArticle(ProductService, article);
        // Derives max values from normal ones, which is the reverse of the switch service's
        // conversion.
        return CalculationHelperDc24V.CalculateMaxFromNormal(currentConsumptionPerModuleCalculationResults);
    }

    private CalculationResult CalculateDeviceDimensionDepth(Device device, ISolutionGraph solutionGraph)
    {
        var modules = GetModules(device, solutionGraph).ToList();

        if (!modules.Any())
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));
        }

        return CalculationHelper.CalculateDimensionInDouble(ArticlePropertiesByKey(modules, "Depth"));
    }

    /// <summary>
    /// Every caller calls ToList on the result, so the emptiness check and the property lookups run
    /// over one list.
    /// </summary>
    private static IEnumerable<Module> GetModules(Device device, ISolutionGraph solutionGraph)
    {
        var modules = device.GetArticlesAllWithOrderOnly<Module>(solutionGraph, false);
        return modules;
    }

    private CalculationResult CalculateDeviceDimensionHeight(Device currentDevice, ISolutionGraph solutionGraph)
    {
        var modules = GetModules(currentDevice, solutionGraph).ToList();
        if (!modules.Any())
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter));
        }

        return CalculationHelper.CalculateDimensionInDouble(ArticlePropertiesByKey(modules, "Height"));
    }

    private CalculationResult CalculateDeviceDimensionWidth(Device currentDevice, ISolutionGraph solutionGraph)
    {
        var modules = GetModules(currentDevice, solutionGraph).ToList();
        if (!modules.Any())
        {
            // Passes a default CalculationStatus explicitly, while the other null branches use the
            // one-argument constructor.
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Meter), default(CalculationStatus));
        }

        return CalculationHelper.CalculateTotalSumFromPropertiesInDouble(ArticlePropertiesByKey(modules, "Width"), Unit.Meter);
    }

    private CalculationResult CalculateDeviceWeight(Device device, ISolutionGraph solutionGraph)
    {
        var modules = GetModules(device, solutionGraph).ToList();

        if (!modules.Any())
        {
            return new CalculationResult(ValueWithUnit.CreateNull(Unit.Gram));
        }

        return CalculationHelper.CalculateTotalSumFromPropertiesInDouble(ArticlePropertiesByKey(modules, "Weight"), Unit.Gram);
    }

    /// <summary>
    /// Select is lazy, so each module's property lookup runs only when the helper enumerates the
    /// sequence, in module order.
    /// </summary>
    private IEnumerable<ValueWithUnit> ArticlePropertiesByKey(IEnumerable<Module> modules, string propertyKey)
    {
        return modules.Select(module => ProductService.GetArticlePropertyValue(module.Mlfb, propertyKey));
    }

    private CalculationResult CalculateCurrentConsumptionSummary(Device device, ISolutionGraph solutionGraph)
    {
        // Consumption uses the unplugged articles from this call rather than the set used for
        // dimensions.
        var visibleModulesOrdered = device.GetArticlesUnpluggedWithOrderOnly<Module>(solutionGraph, false);
        return CalculationHelperDc24V.CalculateCurrentConsumptionSummary(ProductService, visibleModulesOrdered, false);
    }
}
