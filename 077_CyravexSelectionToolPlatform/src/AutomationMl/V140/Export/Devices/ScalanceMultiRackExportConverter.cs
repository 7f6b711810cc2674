/*
 * Exports a multi-rack device as one pseudo rack item with a module item per rack, numbered from 1
 * in rack order. Extender racks get a new built-in interface that holds their SFP ports. Other
 * racks get the same ports added to the first communication interface already on their module
 * item. The protected helpers for the pseudo rack, the built-in interface and SFP ports are shared
 * with the modular subclass.
 */
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.Model;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices;

internal class ScalanceMultiRackExportConverter(
    ISolutionGraph solutionGraph,
    IProductService productService,
    IEquipmentIdentifierService equipmentIdentifierService,
    ExportState state)
    : ScalanceExportConverterBase(solutionGraph, productService, equipmentIdentifierService, state)
{
    private const string DefaultRackName = "Rack";
    private const string DefaultNetworkInterfaceName = "SCALANCE interface_1";
    private const string DefaultNetworkInterfaceLabel = "Switch";

    #region Private Methods

    private void AddSfpModulePorts(
        ICommunicationInterface communicationInterface,
        Rack rack,
        int rackNumber)
    {
        // The port position is the slot index plus one, so an empty slot leaves a gap. With slots
        // [empty, module] on rack 2, one port is created at position 2, named Port_2_2.
        var slots = rack.GetSlots(SolutionGraph).ToList();

        for (var i = 0; i < slots.Count; i++)
        {
            // Every plugged module becomes a port; nothing here checks that it is an SFP module.
            var sfpModule = slots[i].PluggedModule(SolutionGraph);

            if (null == sfpModule)
                continue;

            var positionNumber = i + 1;

            var sfpModulePort = CreateSfpModulePort(sfpModule, rackNumber, positionNumber);
            communicationInterface.AddElement(sfpModulePort);
        }
    }

    #endregion Private Methods

    #region protected Methods

    /// <summary>
    /// Returns a new interface on each call, labelled Switch and marked built-in.
    /// </summary>
    protected ICommunicationInterface CreateBuiltInCommunicationInterface()
    {
        var communicationInterface = AutomationMlFactory.CreateCommunicationInterface(DefaultNetworkInterfaceName);
        communicationInterface.Label = DefaultNetworkInterfaceLabel;
        communicationInterface.BuiltIn = true;

        return communicationInterface;
    }

    private void CreateExtenderDeviceItem(
        IDeviceItem rackItem,
        Rack rack,
        int rackNumber)
    {
        var communicationInterface = CreateBuiltInCommunicationInterface();

        AddSfpModulePorts(communicationInterface, rack, rackNumber);

        rackItem.AddElement(communicationInterface);
    }

    protected IDeviceItem CreatePseudoRackDeviceItem(Device device)
    {
        var deviceItem = AutomationMlFactory.CreateDeviceItem(DefaultRackName);

        // The pseudo rack always gets rack property values for index 0.
        AutomationMlAttributesHelper.AddRackPropertyValues(0, deviceItem);

        // When no DeviceTypes key equals the device type, FirstOrDefault yields a default pair,
        // and its default Value is what gets interpolated.
        var placeholder = AutomationMlMappings.DeviceTypes.FirstOrDefault(tiaPortalDeviceType => tiaPortalDeviceType.Key == device.DeviceTypeId).Value;
        deviceItem.TypeIdentifier = $"System:Rack.{placeholder}";

        // Runs once for the device and again for its first unplugged rack if there is one, so the
        // rack-based change is applied last.
        ChangeRackTypeIdentifier(device, deviceItem);

        var unpluggedRack = device.GetArticlesUnplugged<Rack>(SolutionGraph).FirstOrDefault();
        if (null == unpluggedRack)
        {
            return deviceItem;
        }

        ChangeRackTypeIdentifier(unpluggedRack, deviceItem);
        return deviceItem;
    }

    protected ICommunicationPort CreateSfpModulePort(
        Article sfpArticle,
        int rackNumber,
        int positionNumber)
    {
        // The label is the name of the SFP article's first port, or null when it has none.
        var label = GetDefaultPortLabel(sfpArticle);
        var port = AutomationMlFactory.CreatePort(label, positionNumber);

        AutomationMlAttributesHelper.AddModulePropertyValues(
            SolutionGraph,
            ProductService,
            port,
            EquipmentIdentifierService,
            sfpArticle);

        // The name is set after the property values are added, in the form
        // Port_{rackNumber}_{positionNumber}.
        port.Name = GetDefaultPortName(rackNumber, positionNumber);
        port.PositionNumber = positionNumber;

        return port;
    }
    #endregion protected Methods
    #region overrides of ScalanceExportConverterBase

    private void CreateSwitchDeviceItem(
        IDeviceItem rackItem,
        Rack rack,
        int rackNumber)
    {
        var communicationInterface = rackItem
            .Elements
            .OfType<ICommunicationInterface>()
            .FirstOrDefault();

        // A rack item without a communication interface gets no SFP ports.
        if (null == communicationInterface)
            return;

        AddSfpModulePorts(communicationInterface, rack, rackNumber);
    }

    private string? GetDefaultPortLabel(Article article)
        => article.GetPorts(SolutionGraph).FirstOrDefault()?.Name;

    private static string GetDefaultPortName(int rackNumber, int positionNumber)
        => $"Port_{rackNumber}_{positionNumber}";

    protected override IEnumerable<IDeviceItem> GetRackDeviceItems(Device device)
    {
        var deviceItem = CreatePseudoRackDeviceItem(device);
        var racks = device.GetArticlesAllWithOrderOnly<Rack>(SolutionGraph).ToList();
        var count = racks.Count;

        var modulePosition = 1;
        for (var i = 0; i < count; i++)
        {
            var rack = racks[i];
            // Here the rack number and the module position both start at 1 and advance together.
            var rackNumber = i + 1;

            var rackItem = CreateModuleItem(device, rack);
            rackItem.PositionNumber = modulePosition;
            if (IsExtenderModule(rack))
            {
                CreateExtenderDeviceItem(rackItem, rack, rackNumber);
            }
            else
            {
                CreateSwitchDeviceItem(rackItem, rack, rackNumber);
            }

            deviceItem.AddElement(rackItem);
            modulePosition++;
        }

        return deviceItem.Yield();
    }

    private bool IsExtenderModule(Article article)
        => ProductService.IsMemberOfArticleGroup(article.Mlfb, "ExtenderModule");

    #endregion
}
