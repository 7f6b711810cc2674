/*
 * Restricts the inherited IPC height and width calculations to the ThinClientPro product type. Any
 * other type throws a CalculationServiceException naming that type before the base calculation
 * runs.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.Ipc
{
    /// <summary>
    ///     Calculation helper for Thin Clients IPCs.
    /// </summary>
    internal class CalculationServiceIndustrialMonitorThinClients(IProductService productService)
        : CalculationServiceIpc(productService)
    {
        protected override CalculationResult CalculateIpcDimensionHeight(Device ipc, IProductService productService)
        {
            // The guard runs first, so an unsupported type fails with a message naming it instead
            // of reaching the base method. The width override repeats the same check.
            if ("ThinClientPro" != ipc.ProductType)
            {
                throw new CalculationServiceException($"The height of '{ipc.ProductType}' " +
                                                      "can not be calculated because the corresponding information is missing.");
            }

            return base.CalculateIpcDimensionHeight(ipc, productService);
        }

        protected override CalculationResult CalculateIpcDimensionWidth(Device ipc, IProductService productService)
        {
            if ("ThinClientPro" != ipc.ProductType)
            {
                throw new CalculationServiceException($"The width of '{ipc.ProductType}' " +
                                                      "can not be calculated because the corresponding information is missing.");
            }

            return base.CalculateIpcDimensionWidth(ipc, productService);
        }
    }
}
