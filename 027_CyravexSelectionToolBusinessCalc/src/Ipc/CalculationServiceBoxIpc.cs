/*
 * Adds no members; its constructor only hands the product service to the CalculationServiceIpc
 * base.
 */
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Calculation.Ipc;

class CalculationServiceBoxIpc : CalculationServiceIpc
{
    public CalculationServiceBoxIpc(IProductService productService) : base(productService)
    {
    }
}
