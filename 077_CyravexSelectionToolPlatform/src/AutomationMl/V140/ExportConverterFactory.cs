/*
 * Chooses the export converter for a device, building a new converter on every call. Devices
 * recognised by ConverterFactoryHelper.IsGsdDevice are handled first and get one shared converter
 * type whatever their type ID is. All other devices are dispatched on the exact DeviceTypeId
 * string, and any unlisted ID falls back to DefaultDeviceExportConverter. Every converter receives
 * the same solution graph, product service and equipment identifier service, plus the ExportState
 * passed by the caller. Only one converter type also receives the locale component.
 */
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140;

/// <summary>
/// Holds the services that converters need, so that callers only supply the device and the current
/// export state.
/// </summary>
internal class ExportConverterFactory
{
    /// <summary>
    /// The constructor stores these four services and none is reassigned; each converter created
    /// gets references to the same instances.
    /// </summary>
    private readonly IEquipmentIdentifierService _equipmentIdentifierService;
    private readonly ISolutionGraph _localSolutionGraph;
    private readonly IProductService _productService;
    /// <summary>
    /// Used only for the single device type whose converter takes a locale argument.
    /// </summary>
    private readonly ILocaleAppComponent _localeAppComponent;

    public ExportConverterFactory(ISolutionGraph localSolutionGraph, IProductService productService, IEquipmentIdentifierService equipmentIdentifierService, ILocaleAppComponent localeAppComponent)
    {
        _localSolutionGraph = localSolutionGraph;
        _productService = productService;
        _equipmentIdentifierService = equipmentIdentifierService;
        _localeAppComponent = localeAppComponent;
    }

    /// <summary>
    /// Never returns null, because the switch has a default arm; the state is passed through
    /// unchanged to whichever converter is chosen.
    /// </summary>
    public IExportConverter Create(Device device, ExportState state)
    {
        var deviceTypeId = device.DeviceTypeId;
        
        // This check runs before the type ID is looked at, so a GSD device whose DeviceTypeId
        // appears in the switch below still gets OtherDeviceExportConverter.
        if (ConverterFactoryHelper.IsGsdDevice(device))
        {
            return new OtherDeviceExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state);
        }

        // Matching is on exact, case-sensitive string constants. Several IDs can share one
        // converter through "or" patterns, while closely related IDs can map to separate
        // converters. A null or unknown DeviceTypeId reaches the final discard arm, so a newly
        // added device type is exported by DefaultDeviceExportConverter until it is listed here.
        return deviceTypeId switch
        {
            // controller
            "S7_1200" =>
                new S71200ExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "S7_1200_G2" =>
                new S71200G2ExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "S7_400" =>
                new S7400ExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "S7_1500" =>
                new S71500ExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),

            // IO devices
            "ET200_S" =>
                new Et200SExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "ET200_SP" =>
                new Et200SpExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "ET200_AL" =>
                new Et200AlExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "ET200_ISP" =>
                new Et200IspExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "ET200_M" =>
                new Et200MExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "ET200_ECOPN" =>
                new Et200EcoPnExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService,
                    state),
            "ET200_PRO" =>
                new Et200ProExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "ET200_CLEAN" =>
                new Et200CleanExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService,
                    state),

            // Networking devices
            "NetworkSecurity" or
                "ScalanceXR300WG" or
                "ScalanceXB000" or
                "ScalanceXB200" or
                "ScalanceXC200" or
                "ScalanceXP200" or
                "ScalanceX200" or
                "ScalanceX300" =>
                new ScalanceExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "ScalanceXF200" =>
                new ScalanceXf200ExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService,
                    state),
            "ScalanceXM400" =>
                new ScalanceXm400ExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, _localeAppComponent,
                    state),
            "ScalanceXR300" or
                "ScalanceX500" =>
                new ScalanceModularRackExportConverter(_localSolutionGraph, _productService,
                    _equipmentIdentifierService, state),

            // Ident devices
            "RfidSystems" or
                "CodeReadingSystems" or
                "IdentCommunication" =>
                new IdentExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),

            // DALRILIN
            "3RW50" or
                "3RW52" or
                "3RW55" =>
                new Dalrilin3Rw5ExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService,
                    state),
            
            // IWLAN and power supply
            "IWLAN" =>
                new IwlanExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService,
                    state),
            "SitopPsu8600" =>
                new SitopPsu8600ExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService,
                    state),

            // IPC
            "BoxIpc127E" or
                "BoxIpc227E" or
                "BoxIpc227G" or
                "BoxIpc327G" or
                "BoxIpc527G" or
                "BoxIpc627E" or
                "RackIpc3000" or
                "RackIpc347G" or
                "RackIpc547J" or
                "RackIpc647E" or
                "RackIpc847E" or
                "PanelIpc477EPro" or
                "RackIpc1047-X" or
                "PanelIpc277E" or
                "PanelIpc277G" or
                "PanelIpc477E" or
                "PanelIpc677E" or
                "RackIpc1047E" or
                "IndustrialFlatPanel" or
                "IndustrialFlatPanelBasic" or
                "IndustrialFlatPanelPro" or
                "Ipc277EproINOX" =>
                new IpcDeviceExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "BoxIpc427E" =>
                new Ipc427EDeviceExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            
            // Thin Clients
            "IndustrialThinClients" =>
                new ThinClientDeviceExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            
            // Network transition
            "NetworkTransitions" =>
                new NetworkTransitionDeviceExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            
            // KeyPanel
            "KeyPanel" =>
                new KeyPanelExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            
            // SimoCode
            "SimocodeProV" or "SimocodeProS" =>
                new SimocodeExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            "SimocodeMCP" =>
                new SimocodeMCPExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService, state),
            
            _ =>
                new DefaultDeviceExportConverter(_localSolutionGraph, _productService, _equipmentIdentifierService,
                    state),
        };
    }
}
