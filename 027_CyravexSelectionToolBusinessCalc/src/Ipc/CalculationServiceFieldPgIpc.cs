/*
 * Declares nothing of its own; construction only passes the product service on to the
 * CalculationServiceIpc base constructor.
 */
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.Ipc;

class CalculationServiceFieldPgIpc : CalculationServiceIpc
{
    public CalculationServiceFieldPgIpc(IProductService productService) : base(productService)
    {
    }
}
