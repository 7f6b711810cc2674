/*
 * Routes value names to calculations for network transition devices, computing the width of the
 * device's modules itself and passing every other value name on to the industrial communication
 * base calculation.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Calculation.IndustrialCommunication
{
    internal class CalculationServiceNetworkTransitions : CalculationServiceIndustrialCommunication
    {
        public CalculationServiceNetworkTransitions(IProductService productService) : base(productService)
        {
        }

        public override CalculationResult CalculateAsResult(string valueName, Device device
            , ISolutionGraph solutionGraph)
        {
            // Both width names get the same module-width result, so the module limit and the
            // sketch width cannot differ for one device.
            switch (valueName)
            {
                case "Limits.DeviceDimensionModules.Width":
                case "Limits.Sketch.Width":
                    return CalculationHelper.CalculateDimensionModulesWidth(device, solutionGraph, ProductService);

                default:
                    return base.CalculateAsResult(valueName, device, solutionGraph);
            }
        }
    }
}
