/*
 * Limits the inherited IPC height and width calculations to the PanelIpc277E product type. A
 * matching type is passed on to CalculationServiceIpc; any other raises a
 * CalculationServiceException naming the actual type.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.Ipc
{
    /// <summary>
    ///     Calculation helper for panel IPC.
    /// </summary>
    internal class CalculationServicePanelIpc(IProductService productService) : CalculationServiceIpc(productService)
    {
        protected override CalculationResult CalculateIpcDimensionHeight(Device ipc, IProductService productService)
        {
            // The string comparison is ordinal and case-sensitive, so a product type differing
            // only in letter case is rejected.
            const string productType = "PanelIpc277E";

            if (productType != ipc.ProductType)
            {
                throw new CalculationServiceException($"The height of '{ipc.ProductType}' " +
                                                      "can not be calculated because the corresponding information is missing.");
            }

            return base.CalculateIpcDimensionHeight(ipc, productService);
        }

        protected override CalculationResult CalculateIpcDimensionWidth(Device ipc, IProductService productService)
        {
            // This constant is separate from the one in the height method, so both must be edited
            // together to change the supported type.
            const string productType = "PanelIpc277E";

            if (productType != ipc.ProductType)
            {
                throw new CalculationServiceException($"The width of '{ipc.ProductType}' " +
                                                      "can not be calculated because the corresponding information is missing.");
            }

            return base.CalculateIpcDimensionWidth(ipc, productService);
        }
    }
}
