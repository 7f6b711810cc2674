/*
 * Export converter that adds no behaviour of its own: it only passes the solution graph, product
 * service, equipment identifier service and export state on to ExportConverterBase.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Devices;

internal class DefaultDeviceExportConverter : ExportConverterBase
{
    public DefaultDeviceExportConverter(ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService, ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
    {
    }
}
