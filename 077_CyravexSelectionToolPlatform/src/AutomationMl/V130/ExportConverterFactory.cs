/*
 * Chooses the export converter for one device and builds it with the solution graph, product
 * service, equipment identifier service and export state held by this factory. A device that
 * ConverterFactoryHelper reports as a GSD device always gets OtherDeviceExportConverter. Any other
 * device is matched on its DeviceTypeId, and several type ids can share one converter. A type id
 * that is not listed gets DefaultDeviceExportConverter.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Devices;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130;

internal class ExportConverterFactory
{
    /// <summary>
    /// The three services are set once in the constructor and handed unchanged to every converter
    /// this factory creates.
    /// </summary>
    private readonly IEquipmentIdentifierService _equipmentIdentifierService;
    private readonly ISolutionGraph _localSolutionGraph;
    private readonly IProductService _productService;

    public ExportConverterFactory(ISolutionGraph localSolutionGraph, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService)
    {
        _localSolutionGraph = localSolutionGraph;
        _productService = productService;
        _equipmentIdentifierService = equipmentIdentifierService;
    }

    /// <summary>
    /// Each call returns a new converter. The ExportState passed in goes to that converter, so
    /// converters created with the same state object share it.
    /// </summary>
    public IExportConverter Create(Device device, ExportState state)
    {
        var deviceType = device.DeviceTypeId;
        // The GSD check runs before the type switch and takes precedence over it: a GSD device
        // with DeviceTypeId "S7_1200" still gets OtherDeviceExportConverter.
        if (ConverterFactoryHelper.IsGsdDevice(device))
            return new OtherDeviceExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state);
        // Type ids are compared exactly and case-sensitively, so "s7_1200", a null id or any
        // unlisted id falls through to DefaultDeviceExportConverter. Related types are not always
        // grouped together: most Scalance ids share ScalanceExportConverter, but "ScalanceXF200",
        // "ScalanceXM400", and "ScalanceX500" or "ScalanceXR300" each get their own converter. The
        // long IPC list shares IpcDeviceExportConverter, while "BoxIpc427E" has its own.
        return deviceType switch
        {
            "S7_1200" => new S71200ExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "S7_400" => new S7400ExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "S7_1500" => new S71500ExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "ET200_S" => new Et200SExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "ET200_SP" => new Et200SpExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "ET200_AL" => new Et200AlExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "ET200_ISP" => new Et200IspExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "ET200_M" => new Et200MExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "ET200_ECOPN" => new Et200EcoPnExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "ET200_PRO" => new Et200ProExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "NetworkSecurity" or "ScalanceXR300WG" or "ScalanceX200" or "ScalanceX300"
                or "ScalanceXB200" or "ScalanceXC200" or "ScalanceXP200" => new ScalanceExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "ScalanceXF200" => new ScalanceXf200ExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "ScalanceXM400" => new ScalanceMultiRackExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "ScalanceX500" or "ScalanceXR300" => new ScalanceModularRackExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "RfidSystems" or "CodeReadingSystems" or "IdentCommunication" => new IdentExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "3RW50" or "3RW52" or "3RW55" => new Dalrilin3Rw5ExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "IWLAN" => new IwlanExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "SitopPsu8600" => new SitopPsu8600ExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "RackIpc3000"
                or "RackIpc347G"
                or "RackIpc547J"
                or "RackIpc647E"
                or "RackIpc847E"
                or "PanelIpc477EPro"
                or "PanelIpc277E"
                or "PanelIpc277G"
                or "PanelIpc477E"
                or "PanelIpc677E"
                or "RackIpc1047E"
                or "RackIpc1047-X"
                or "BoxIpc127E"
                or "BoxIpc227E"
                or "BoxIpc227G"
                or "BoxIpc327G"
                or "BoxIpc527G"
                or "BoxIpc627E"
                or "IndustrialFlatPanel"
                or "IndustrialFlatPanelBasic"
                or "IndustrialFlatPanelPro"
                or "Ipc277EproINOX" => new IpcDeviceExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "BoxIpc427E" => new Ipc427EDeviceExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "IndustrialThinClients" => new ThinClientDeviceExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "NetworkTransitions" => new NetworkTransitionDeviceExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "KeyPanel" => new KeyPanelExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "SimocodeProV" or "SimocodeProS" => new SimocodeExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            _ => new DefaultDeviceExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state)
        };
    }
}
