/*
 * Exports a device as one pseudo rack item whose children form a flat list: first every rack item,
 * then the device items for the modules plugged into each rack's slots. Each rack's first
 * communication interface gets ports only for slots whose names match the SFP pattern. The other
 * occupied slots become plain module items, or media module items that carry their own built-in
 * interface and ports. SFP port positions pass through AddSfpModule, which returns the next free
 * position. The AddPorts override exports Ethernet and Profinet ports and stores each new port ID
 * on the matching connector.
 */
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices;

internal partial class ScalanceModularRackExportConverter(
    ISolutionGraph solutionGraph,
    IProductService productService,
    IEquipmentIdentifierService equipmentIdentifierService,
    ExportState state)
    : ScalanceMultiRackExportConverter(solutionGraph, productService, equipmentIdentifierService, state)
{
    #region overrides of ScalanceMultiRackExportConverter

    /// <summary>
    /// Walks the rack's slots in order and builds one item per occupied non-SFP slot, so an empty
    /// rack yields an empty list.
    /// </summary>
    private List<IModelBase> GetModuleDeviceItems(Device device, Rack rack)
    {
        var slots = rack.GetSlots(SolutionGraph).ToList();

        var moduleDeviceItems = new List<IModelBase>();
        foreach (var slot in slots)
        {
            // SFP slots are skipped here because GetRackDeviceItems has already turned them into
            // ports on the rack's interface through CreateSwitchDeviceItem.
            if (IsSfpSlot(slot))
                continue;

            var fromPort = slot.PluggedArticle(SolutionGraph);

            if (null == fromPort)
                continue;

            if (!IsMediaModule(fromPort))
            {
                CreateModuleDeviceItem(device, fromPort, slot, moduleDeviceItems);
                continue;
            }

            // A slot name that is not a plain integer leaves slotNumber at 0, so the media module
            // and its ports are numbered 0 (ports named Port_0_...).
            int.TryParse(slot.Name, out var slotNumber);
            var mediaModule = CreateMediaModuleDeviceItem(fromPort, slotNumber);

            // Each media module gets a new interface of its own, and its ports are added before it
            // is attached.
            var addedCommunicationInterface = CreateBuiltInCommunicationInterface();
            AddMediaModuleSfpModulePorts(addedCommunicationInterface, fromPort, slotNumber);

            mediaModule.AddElement(addedCommunicationInterface);
            moduleDeviceItems.Add(mediaModule);
        }

        return moduleDeviceItems;
    }

    private void CreateModuleDeviceItem(Device device,
        Article module,
        Slot slot,
        ICollection<IModelBase> elements)
    {
        var moduleItem = CreateModuleItem(device, module, ParsePositionNumber(slot.Name));
        AddAccessories(device, module, moduleItem);
        elements.Add(moduleItem);
    }

    private void AddMediaModuleSfpModulePorts(
        ICommunicationInterface communicationInterface,
        Article article,
        int rackNumber)
    {
        // Works on a copy of the current elements and writes it back with ReplaceElements, so
        // anything already on the interface stays ahead of the new ports.
        var elements = communicationInterface.Elements.ToList();

        var outgoingSlotEdge = SolutionGraph.GetOutgoingEdges(article).OfType<Slot>().ToList();
        // A media module with no slots of its own gets the two fixed built-in ports instead of SFP
        // ports.
        if (!outgoingSlotEdge.Any())
        {
            elements.AddRange(CreateBuiltInCommunicationInterfacePorts(rackNumber));
            communicationInterface.ReplaceElements(elements);
            return;
        }

        var sfpModulePosition = 1;
        foreach (var slot in outgoingSlotEdge)
        {
            sfpModulePosition = AddSfpModule(elements, slot, rackNumber, sfpModulePosition);
        }

        communicationInterface.ReplaceElements(elements);
    }

    private IList<IModelBase> CreateBuiltInCommunicationInterfacePorts(int rackNumber)
    {
        var elements = new List<IModelBase>();
        const int maxPortCount = 2;
        for (var i = 1; i <= maxPortCount; i++)
        {
            var port = AutomationMlFactory.CreatePort($"{i}", i);
            // For rackNumber 3 the name becomes Port_3_ followed by the factory-assigned name, and
            // the label is wrapped as P…R.
            port.Name = $"Port_{rackNumber}_{port.Name}";
            port.Label = $"P{port.Label}R";
            elements.Add(port);
        }

        return elements;
    }

    /// <summary>
    /// Returns the position for the next slot. Slots [SFP module, empty, SFP module] give ports at
    /// 1 and 3 and return 4. Slots [SFP module, other module, SFP module] give ports at 1 and 2,
    /// because a non-SFP module does not use up a position.
    /// </summary>
    private int AddSfpModule(
        ICollection<IModelBase> elements,
        Slot slot,
        int rackNumber,
        int sfpModulePosition)
    {
        var sfpModule = slot.PluggedModule(SolutionGraph);

        if (null == sfpModule)
        {
            // An empty slot still uses up a number, which leaves a gap in the port positions.
            sfpModulePosition++;
            return sfpModulePosition;
        }

        if (!IsSftpModule(sfpModule))
        {
            return sfpModulePosition;
        }

        var sfpModulePort = CreateSfpModulePort(sfpModule, rackNumber, sfpModulePosition);
        elements.Add(sfpModulePort);
        sfpModulePosition++;

        return sfpModulePosition;
    }

    private void AddSwitchSfpModulePorts(
        ICommunicationInterface communicationInterface,
        Article article,
        int rackNumber)
    {
        // Unlike the media module path, no fallback ports are added when the rack has no SFP slot.
        var elements = new List<IModelBase>();
        var outgoingSlotEdge = SolutionGraph.GetOutgoingEdges(article).OfType<Slot>().ToList();

        var sfpModulePosition = 1;
        foreach (var slot in outgoingSlotEdge)
        {
            // Non-SFP slots are left to GetModuleDeviceItems, which exports them as modules.
            if (!IsSfpSlot(slot))
            {
                continue;
            }

            sfpModulePosition = AddSfpModule(elements, slot, rackNumber, sfpModulePosition);
        }

        communicationInterface.AddElements(elements);
    }

    private IDeviceItem CreateMediaModuleDeviceItem(Article mediaModule, int positionNumber)
    {
        var mediaModuleDeviceItem = AutomationMlFactory.CreateDeviceItem(mediaModule.Name);

        AutomationMlAttributesHelper.AddModulePropertyValues(
            SolutionGraph,
            ProductService,
            mediaModuleDeviceItem,
            EquipmentIdentifierService,
            mediaModule);

        mediaModuleDeviceItem.PositionNumber = positionNumber;

        return mediaModuleDeviceItem;
    }

    private void CreateSwitchDeviceItem(
        IDeviceItem rackItem,
        Rack rack,
        int positionNumber)
    {
        // Depends on CreateModuleItem having given the rack item a communication interface;
        // without one, the rack gets no SFP ports.
        var switchInterface = rackItem
            .Elements
            .OfType<ICommunicationInterface>()
            .FirstOrDefault();

        if (null == switchInterface)
            return;

        AddSwitchSfpModulePorts(switchInterface, rack, positionNumber);
    }

    protected override IEnumerable<IDeviceItem> GetRackDeviceItems(Device device)
    {
        var deviceItem = CreatePseudoRackDeviceItem(device);
        var elements = new List<IModelBase>();
        var racks = device.GetArticlesAllWithOrderOnly<Rack>(SolutionGraph).ToList();
        var count = racks.Count;

        // Positions start at 0 here, and the same value serves as the rack number in port names,
        // so the first rack's SFP ports are named Port_0_1, Port_0_2 and so on.
        var modulePosition = 0;
        for (var i = 0; i < count; i++)
        {
            var rack = racks[i];
            var rackItem = CreateModuleItem(device, rack);
            rackItem.PositionNumber = modulePosition;
            CreateSwitchDeviceItem(rackItem, rack, modulePosition);
            deviceItem.AddElement(rackItem);
            elements.AddRange(GetModuleDeviceItems(device, rack));
            modulePosition++;
        }

        // Puts the rack items already on deviceItem in front of the collected module items, then
        // replaces the children: all racks first, then all modules.
        elements.InsertRange(0, deviceItem.Elements);
        deviceItem.ReplaceElements(elements);

        return deviceItem.Yield();
    }

    protected override void AddPorts(ICollection<IModelBase> communicationInterfaceElements, NetworkInterface networkInterface)
    {
        // Without an article behind the network interface, no ports are added.
        var networkInterfaceArticle = NetworkHelper.GetArticleForNetworkInterface(SolutionGraph, networkInterface);
        if (null == networkInterfaceArticle)
        {
            return;
        }

        var children = SolutionGraph.GetChildren(networkInterface).OfType<IConnector>().ToList();
        var availablePorts = NetworkHelper.GetPorts(SolutionGraph, networkInterface);

        // Only ports whose interface type is Ethernet or Profinet are exported, each prefixed
        // Port_ and labelled P…R.
        foreach (var filteredPort in availablePorts.Where(p => p.NetworkInterface.NetworkType is "Ethernet" or "Profinet"))
        {
            var communicationPort = AutomationMlFactory.CreatePort(filteredPort);
            communicationPort.Name = "Port_" + communicationPort.Name;
            communicationPort.Label = $"P{communicationPort.Label}R";
            communicationInterfaceElements.Add(communicationPort);

            // Looks for the connector child whose port has the same Id; the port has already been
            // exported whether or not one matches.
            var assignedPort =
                children
                    .Select(GetPort)
                    .FirstOrDefault(port => port != null && filteredPort.Id == port.Id);

            if (assignedPort == null)
            {
                continue;
            }

            // Stores the exported port's ID on the matched model port.
            assignedPort.SetAutomationMlPortIdProperty(communicationPort.ID);
        }
    }

    #endregion

    private bool IsMediaModule(Article article)
        => ProductService.IsMemberOfArticleGroup(article.Mlfb, "MediaModule");

    /// <summary>
    /// Matches when the name contains a word character, any one character, a P and one or more word
    /// characters, so a purely numeric name such as "3" never matches.
    /// </summary>
    private static bool IsSfpSlot(Slot slot)
        => SfpSlotPatternRegex().Match(slot.Name).Success;

    private bool IsSftpModule(Article article)
        => ProductService.IsMemberOfArticleGroup(article.Mlfb, "SfpModule");

    [GeneratedRegex(@"(\w.P\w+)")]
    private static partial Regex SfpSlotPatternRegex();
}
