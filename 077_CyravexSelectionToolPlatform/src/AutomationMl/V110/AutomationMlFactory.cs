/*
 * Builds AutomationML V110 objects from selection-tool model objects by wrapping one ModelFactory
 * and filling in ids, names, positions and network types. Model elements that already carry an
 * AutomationML id keep it through GetExistingOrNewId, and everything else gets a fresh GUID
 * string. Model network type names go through one shared mapping before they become node and
 * subnet types, so nodes and subnets built here use the same type names. Most methods pass
 * straight through to ModelFactory; those that take model objects add the id lookup, position or
 * built-in flag.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V110.Implementation;
using Cyravex.Aml.Apc.V110.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;
using Cyravex.SelectionTool.Platform.AutomationMl.V110.Helpers;
using Guid = System.Guid;
using INode = Cyravex.Aml.Apc.Common.Interface.INode;
using Device = Cyravex.Business.SelectionTool.Model.Device;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V110;

internal class AutomationMlFactory
{
    /// <summary>
    /// Created once per factory and used by every Create method; the class holds no other state.
    /// </summary>
    private readonly ModelFactory _modelFactory;

    public AutomationMlFactory()
    {
        _modelFactory = new ModelFactory();
    }

    public IChannel CreateChannel(string name, int number, bool input, bool digital)
    {
        return _modelFactory.CreateChannel(name, number, input, digital);
    }

    public ICommunicationInterface CreateCommunicationInterface(NetworkInterface networkInterface, Identifiable? overwriteIdentifiableForId = null)
    {
        // The override, when given, supplies the id, so this interface can carry another element's
        // stored id instead of the network interface's own.
        var id = GetExistingOrNewId(overwriteIdentifiableForId ?? networkInterface);

        return _modelFactory.CreateCommunicationInterface(id, networkInterface.Name!);
    }

    public ICommunicationInterface CreateCommunicationInterface(string name)
    {
        return _modelFactory.CreateCommunicationInterface(name);
    }

    public IDeviceItem CreateCommunicationInterfaceForIpc(NetworkInterface networkInterface, int positionStart)
    {
        var id = GetExistingOrNewId(networkInterface);

        IDeviceItem communicationInterface;
        // The IPC interface is built as a device item rather than an ICommunicationInterface, and
        // a null name becomes empty; its id, caller-given position and BuiltIn flag are set after
        // creation.
        communicationInterface = _modelFactory.CreateDeviceItem(networkInterface.Name ?? "");

        communicationInterface.ID = id;
        communicationInterface.PositionNumber = positionStart;
        communicationInterface.BuiltIn = true;

        return communicationInterface;
    }

    public ICommunicationInterface CreateCommunicationInterfaceForIpcWithNewId(NetworkInterface networkInterface)
    {
        // No stored id is looked up here, unlike CreateCommunicationInterfaceForIpc; the position
        // is fixed at 1 and the label repeats the name.
        var communicationInterface = _modelFactory.CreateCommunicationInterface(networkInterface.Name);
        communicationInterface.Label = networkInterface.Name;
        communicationInterface.PositionNumber = 1;
        communicationInterface.BuiltIn = true;

        return communicationInterface;
    }

    public ICommunicationPortInterface CreateCommunicationPortInterface(string name)
    {
        return _modelFactory.CreateCommunicationPortInterface(name);
    }

    public IDevice CreateDevice(Device device)
    {
        var id = GetExistingOrNewId(device);

        return _modelFactory.CreateDevice(id, device.Name);
    }

    public IDeviceItem CreateDeviceItem(string name)
    {
        return _modelFactory.CreateDeviceItem(name);
    }

    public IDeviceUserFolder CreateDeviceUserFolder(Cyravex.Business.SelectionTool.Model.Project project)
    {
        var id = GetExistingOrNewId(project);

        return _modelFactory.CreateDeviceUserFolder(id, project.Name);
    }

    public IInternalLink CreateInternalLink(IGraphElement element, string name)
    {
        var id = GetExistingOrNewId(element);

        return _modelFactory.CreateInternalLink(id, name);
    }

    public IInternalLink CreateInternalLink(string sourceId, string targetId, string suffix = "")
    {
        var id = GetNewId();
        // A fresh GUID serves as both the link's id and its name. With source "a", target "b" and
        // suffix "p1" the partner sides become "a:p1" and "b:p1"; a null or empty suffix leaves
        // the ids as given.
        var internalLink = _modelFactory.CreateInternalLink(id, id);

        var idSideA = sourceId;
        var idSideB = targetId;

        if (!string.IsNullOrEmpty(suffix))
        {
            idSideA = sourceId + ":" + suffix;
            idSideB = targetId + ":" + suffix;
        }

        internalLink.RefPartnerSideA = idSideA;
        internalLink.RefPartnerSideB = idSideB;

        return internalLink;
    }

    public IInternalLinkTypes CreateInternalLinkTypes()
    {
        return _modelFactory.CreateInternalLinkTypes();
    }

    public IIoSystem CreateIoSystem(string name)
    {
        return _modelFactory.CreateIoSystem(name);
    }

    public ICommunicationPort CreateIpcPort(Port port)
    {
        // A null Sort becomes position 0, the same result as CreatePort(Port).
        return CreatePort(port.Name!, port.Sort.GetValueOrDefault());
    }

    public ILogicalEndpoint CreateLogicalEndpoint(string name)
    {
        return _modelFactory.CreateLogicalEndpoint(name);
    }

    public INode CreateNode(string name, string type, string networkAddress, string subnetMask)
    {
        var node = _modelFactory.CreateNode(name, type, networkAddress, subnetMask);
        // The raw type is mapped before the Ethernet check, so a "Profinet" input also ends up as
        // "Ethernet" and gets the project IP setting; an unmapped type leaves Type null.
        node.Type = GetNodeNetworkTypeMapping(type);

        // Force the project IP-settings
        if (node.Type == "Ethernet")
        {
            node.IpProtocolSelection = "Project";
        }

        return node;
    }

    public ICommunicationPort CreatePort(string name, int positionNumber)
    {
        return _modelFactory.CreatePort(name, positionNumber);
    }

    public ICommunicationPort CreatePort(Port port)
    {
        var position = port.Sort ?? 0;
        return CreatePort(port.Name!, position);
    }

    public IAutomationProject CreateProject(Cyravex.Business.SelectionTool.Model.Project project)
    {
        return _modelFactory.CreateProject(project.Name);
    }

    public IEnumerable<ISubnet> CreateSubnets(IEnumerable<Network> networks)
    {
        // Lazy: each enumeration creates new subnet objects, and a network without a stored id
        // gets a new GUID every time.
        foreach (var network in networks)
        {
            var networkInterface = _modelFactory.CreateSubnet(GetExistingOrNewId(network), network.Name);
            networkInterface.Type = GetNodeNetworkTypeMapping(network.NetworkType);
            yield return networkInterface;
        }
    }

    private static string GetExistingOrNewId(IGraphElement element)
    {
        // A non-empty stored AutomationML id is reused, so converting the same element again gives
        // the same id; otherwise a new GUID is returned.
        var existingId = AutomationMlStructureHelper.GetAutomationMlIdProperty(element);
        if (!string.IsNullOrEmpty(existingId))
        {
            return existingId!;
        }

        return GetNewId();
    }

    public static string GetNewId()
    {
        // Default GUID text format: 36 characters of lowercase hex with hyphens.
        return Guid.NewGuid().ToString();
    }

    private static string? GetNodeNetworkTypeMapping(string? networkType)
    {
        // Profinet and Ethernet both map to the AutomationML type "Ethernet" and AsInterface to
        // "Asi"; any other value, null included, yields null.
        switch (networkType)
        {
            case "Ethernet":
                return "Ethernet";

            case "Profinet":
                return "Ethernet";

            case "Profibus":
                return "Profibus";

            case "AsInterface":
                return "Asi";

            default:
                return null;
        }
    }
}
