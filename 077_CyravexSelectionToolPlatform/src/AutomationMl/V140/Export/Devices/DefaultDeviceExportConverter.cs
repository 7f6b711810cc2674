using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common;
using Cyravex.Aml.Common.Schema;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using NetworkInterface = Cyravex.Business.SelectionTool.Model.Network.NetworkInterface;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices;

/// <summary>
///     Default device export converter
/// </summary>
internal class DefaultDeviceExportConverter : ExportConverterBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DefaultDeviceExportConverter"/> class.
    /// </summary>
    /// <param name="solutionGraph">The solution graph.</param>
    /// <param name="productService">The product service.</param>
    /// <param name="equipmentIdentifierService">The equipment identifier service.</param>
    /// <param name="state">The state.</param>
    public DefaultDeviceExportConverter(ISolutionGraph solutionGraph, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService, ExportState state) 
        : base(solutionGraph, productService, equipmentIdentifierService, state)
    {
    }
}
