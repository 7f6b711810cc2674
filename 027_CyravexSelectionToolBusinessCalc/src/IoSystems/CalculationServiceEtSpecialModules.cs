/*
 * Computes a device's sketch width and height by handing off to shared CalculationHelper routines
 * with the injected product service. Any other value name throws a CalculationServiceException
 * naming the value and the device's product type.
 */
namespace Cyravex.SelectionTool.Business.Calculation.IoSystems;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;

internal class CalculationServiceEtSpecialModules : CalculationServiceBase
{
    /// <summary>
    /// Passes the product service to the base, which exposes it as ProductService for the helper
    /// calls.
    /// </summary>
    public CalculationServiceEtSpecialModules(IProductService productService)
        : base(productService)
    {
    }

    public override CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph)
    {
        return valueName switch
        {
            "Limits.Sketch.Width" => CalculationHelper.CalculateDeviceDimensionWidth(device, solutionGraph, ProductService),
            "Limits.Sketch.Height" => CalculationHelper.CalculateDimensionHeight(device, solutionGraph, ProductService),
            _ => throw new CalculationServiceException($"Calculation for '{valueName}' on '{device.ProductType}' not possible!")
        };
    }
}
