/*
 * Uses every CalculationServiceIpc calculation unchanged, adding no overrides of its own.
 */
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Calculation.Ipc
{
    internal class CalculationServiceRackIpc(IProductService productService) : CalculationServiceIpc(productService)
    {
    }
}
