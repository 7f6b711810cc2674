using System;
using System.Data;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation;

namespace Cyravex.SelectionTool.Business.Calculation.IndustrialControls
{
    class CalculationServiceSimocodePro : CalculationServiceBase
    {
        public CalculationServiceSimocodePro(IProductService productService) : base(productService)
        {
        }

        public override CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph)
        {
            // Only sketch width and height are supported. Width uses the same module-width helper
            // as the MCP service, unlike Dalrilin, which reads one module's width. Any other name
            // throws, and the message names the product type.
            switch (valueName)
            {
                case "Limits.Sketch.Width":
                    return CalculationHelper.CalculateDimensionModulesWidth(device, solutionGraph, ProductService);
                case "Limits.Sketch.Height":
                    return CalculationHelper.CalculateDimensionHeight(device, solutionGraph, ProductService);
                default:
                    throw new CalculationServiceException($"Calculation for '{valueName}' on '{device.ProductType}' not possible!");
            }
        }

        public override CurrentConsumptionInfo CalculateCurrentConsumption(Article article, ISolutionGraph solutionGraph)
        {
            throw new NotImplementedException();
        }

        public override DataTable CalculateDetails(string valueName, Device device, ISolutionGraph solutionGraph)
        {
            throw new NotImplementedException();
        }
    }
}
