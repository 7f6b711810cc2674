/*
 * Creates one instance of each visibility inspector from a single service wrapper and maps
 * accessory pages onto them. Each page connection pairs two identifiers with a list of connectors.
 * Each connector names an accessory option and the inspector that decides its visibility.
 * Inspectors are shared between pages, so the same front plug and memory card inspectors serve
 * several device families.
 */
using System.Collections.Generic;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core.TriggeredActions.AccessoryDisplayInspectors;

internal class ConnectionFactory
{
    /// <summary>
    /// Each inspector is built once in the constructor and reused by every connection that lists
    /// it.
    /// </summary>
    private readonly BusAdapterVisibilityInspector _busAdapterVisibilityInspector;
    private readonly FrontPlugVisibilityInspector _frontPlugVisibilityInspector;
    private readonly MemoryCardVisibilityInspector _memoryCardVisibilityInspector;
    private readonly PowerSupplyVisibilityInspector _powerSupplyVisibilityInspector;
    private readonly TerminalModuleVisibilityInspector _terminalModuleVisibilityInspector;
    private readonly BaseUnitVisibilityInspector _baseUnitVisibilityInspector;
    /// <summary>
    /// The five base-unit option inspectors are nested types of BaseUnitOptions. Each backs one
    /// connection-type option or the temperature compensation option on the ET200SP page.
    /// </summary>
    private readonly BaseUnitOptions.BaseUnitAiOptionDisplayInspector _baseUnitAiVisibilityInspector;
    private readonly BaseUnitOptions.BaseUnitAqOptionDisplayInspector _baseUnitAqVisibilityInspector;
    private readonly BaseUnitOptions.BaseUnitDiOptionDisplayInspector _baseUnitDiVisibilityInspector;
    private readonly BaseUnitOptions.BaseUnitDqOptionDisplayInspector _baseUnitDqVisibilityInspector;
    private readonly BaseUnitOptions.BaseUnitTemperaturCompensationOptionDisplayInspector _baseUnitTemperaturVisibilityInspector;
    private readonly ConnectionModuleVisibilityInspector _connectionModuleVisibilityInspector;

    /// <summary>
    /// Every inspector receives the same service wrapper, so all of them read the same local
    /// solution graph and services.
    /// </summary>
    public ConnectionFactory(ServiceWrapper serviceWrapper)
    {
        _memoryCardVisibilityInspector = new MemoryCardVisibilityInspector(serviceWrapper);
        _frontPlugVisibilityInspector = new FrontPlugVisibilityInspector(serviceWrapper);
        _busAdapterVisibilityInspector = new BusAdapterVisibilityInspector(serviceWrapper);
        _terminalModuleVisibilityInspector = new TerminalModuleVisibilityInspector(serviceWrapper);
        _powerSupplyVisibilityInspector = new PowerSupplyVisibilityInspector(serviceWrapper);
        _baseUnitVisibilityInspector = new BaseUnitVisibilityInspector(serviceWrapper);
        _baseUnitAiVisibilityInspector = new BaseUnitOptions.BaseUnitAiOptionDisplayInspector(serviceWrapper);
        _baseUnitAqVisibilityInspector = new BaseUnitOptions.BaseUnitAqOptionDisplayInspector(serviceWrapper);
        _baseUnitDiVisibilityInspector = new BaseUnitOptions.BaseUnitDiOptionDisplayInspector(serviceWrapper);
        _baseUnitDqVisibilityInspector = new BaseUnitOptions.BaseUnitDqOptionDisplayInspector(serviceWrapper);
        _baseUnitTemperaturVisibilityInspector =
            new BaseUnitOptions.BaseUnitTemperaturCompensationOptionDisplayInspector(serviceWrapper);
        _connectionModuleVisibilityInspector = new ConnectionModuleVisibilityInspector(serviceWrapper);
    }

    /// <summary>
    /// An iterator: nothing is built until a caller enumerates it, and each enumeration creates new
    /// connection and list objects over the same shared inspectors.
    /// </summary>
    public IEnumerable<AccessoryPageConnection> GetConnections()
    {
        // Option names follow AccessoryPage_<family>Accessory_<Option>. Inspectors such as
        // ConnectionModuleVisibilityInspector pass the name to StructureHelper to find the option
        // in the model, so a changed name here must match the model.
        yield return new AccessoryPageConnection(
               "S71500",
               "S7_1500",
               new List<AccessoryVisibilityInspectorConnector>
               {
                   new("AccessoryPage_S71500Accessory_FrontPlugOption", _frontPlugVisibilityInspector),
                   new("AccessoryPage_S71500Accessory_MemoryCardMlfbOption", _memoryCardVisibilityInspector),
               });
        yield return new AccessoryPageConnection(
               "S7300",
               "S7_300",
               new List<AccessoryVisibilityInspectorConnector>
               {
                   new("AccessoryPage_S7300Accessory_FrontPlugOption", _frontPlugVisibilityInspector),
                   new("AccessoryPage_S7300Accessory_MemoryCardMlfbOption", _memoryCardVisibilityInspector),
               });
         yield return new AccessoryPageConnection(
               "S7400",
               "S7_400",
               new List<AccessoryVisibilityInspectorConnector>
               {
                   new("AccessoryPage_S7400Accessory_FrontPlugOption", _frontPlugVisibilityInspector),
                   new("AccessoryPage_S7400Accessory_MemoryCardMlfbOption", _memoryCardVisibilityInspector),
               });
         // ET200SP is the only page with base-unit entries. It lists the base-unit option, four
         // connection-type options and temperature compensation, and BaseUnitValues fills the
         // selectable values of those options.
         yield return new AccessoryPageConnection(
               "ET200SP",
               "ET200_SP",
               new List<AccessoryVisibilityInspectorConnector>
               {
                   new("AccessoryPage_ET200SPAccessory_MemoryCardMlfbOption", _memoryCardVisibilityInspector),
                   new("AccessoryPage_ET200SPAccessory_BusAdapterOption", _busAdapterVisibilityInspector),
                   new("AccessoryPage_ET200SPAccessory_BaseUnitsOption", _baseUnitVisibilityInspector),
                   new("AccessoryPage_ET200SPAccessory_BaseUnitsOption_AIConnectionOption", _baseUnitAiVisibilityInspector),
                   new("AccessoryPage_ET200SPAccessory_BaseUnitsOption_AQConnectionOption", _baseUnitAqVisibilityInspector),
                   new("AccessoryPage_ET200SPAccessory_BaseUnitsOption_DIConnectionOption", _baseUnitDiVisibilityInspector),
                   new("AccessoryPage_ET200SPAccessory_BaseUnitsOption_DQConnectionOption", _baseUnitDqVisibilityInspector),
                   new("AccessoryPage_ET200SPAccessory_BaseUnitsOption_TemperatureCompensation", _baseUnitTemperaturVisibilityInspector),
               });
         // ET200S and ET200ISP share the terminal module inspector, and ET200ISP adds a power
         // supply option.
         yield return new AccessoryPageConnection(
               "ET200S",
               "ET200_S",
               new List<AccessoryVisibilityInspectorConnector>
               {
                   new("AccessoryPage_ET200SAccessory_TerminalModuleOption", _terminalModuleVisibilityInspector),
               });
         // ET200M and ET200MP list only a front plug option, served by the same inspector as the
         // S7 pages.
         yield return new AccessoryPageConnection(
               "ET200M",
               "ET200_M",
               new List<AccessoryVisibilityInspectorConnector>
               {
                   new("AccessoryPage_ET200MAccessory_FrontPlugOption", _frontPlugVisibilityInspector),
               });
         yield return new AccessoryPageConnection(
               "ET200MP",
               "ET200_MP",
               new List<AccessoryVisibilityInspectorConnector>
               {
                   new("AccessoryPage_ET200MPAccessory_FrontPlugOption", _frontPlugVisibilityInspector),
               });
         yield return new AccessoryPageConnection(
               "ET200ISP",
               "ET200_ISP",
               new List<AccessoryVisibilityInspectorConnector>
               {
                   new("AccessoryPage_ET200ISPAccessory_TerminalModuleOption", _terminalModuleVisibilityInspector),
                   new("AccessoryPage_ET200ISPAccessory_PowerSupplyOption", _powerSupplyVisibilityInspector),
               });
    }
}
