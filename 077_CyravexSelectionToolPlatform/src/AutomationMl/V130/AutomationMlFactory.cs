/*
 * Wraps a ModelFactory so that AutomationML objects (devices, interfaces, ports, nodes, subnets,
 * links) can be built from the selection tool's business model. Methods that take a graph element
 * reuse the AutomationML id already stored on that element, or else create a new GUID string,
 * before passing it to the ModelFactory. Network type names are mapped to AutomationML type names
 * for both nodes and subnets. Methods that take only a name pass it straight through to the
 * ModelFactory.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V130.Implementation;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using INode = Cyravex.Aml.Apc.Common.Interface.INode;
using Device = Cyravex.Business.SelectionTool.Model.Device;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130;

internal class AutomationMlFactory
{
    /// <summary>
    /// Created once in the constructor and used by every Create method, so all objects from one
    /// AutomationMlFactory come from the same ModelFactory instance.
    /// </summary>
    private readonly ModelFactory _modelFactory;

    public AutomationMlFactory()
    {
        _modelFactory = new ModelFactory();
    }

    public IChannel CreateChannel(string name, int number, bool input, bool digital)
        => _modelFactory.CreateChannel(name, number, input, digital);
    /// <summary>
    /// The id comes from overwriteIdentifiableForId when one is given, otherwise from the network
    /// interface itself; the name always comes from the network interface.
    /// </summary>
    public ICommunicationInterface CreateCommunicationInterface(NetworkInterface networkInterface, Identifiable? overwriteIdentifiableForId = null)
    {
        var id = GetExistingOrNewId(overwriteIdentifiableForId ?? networkInterface);
        return _modelFactory.CreateCommunicationInterface(id, networkInterface.Name);
    }
    public ICommunicationInterface CreateCommunicationInterface(string name)
        => _modelFactory.CreateCommunicationInterface(name);
    /// <summary>
    /// Builds a device item, not a communication interface: the id is set after creation, the item
    /// is placed at positionStart and marked built-in, and a null interface name becomes an empty
    /// name.
    /// </summary>
    public IDeviceItem CreateCommunicationInterfaceForIpc(NetworkInterface networkInterface, int positionStart)
    {
        var id = GetExistingOrNewId(networkInterface);
        var deviceItem = _modelFactory.CreateDeviceItem(networkInterface.Name ?? "");
        deviceItem.ID = id;
        deviceItem.PositionNumber = positionStart;
        deviceItem.BuiltIn = true;
        return deviceItem;
    }
    /// <summary>
    /// No stored id is looked up here, so each call produces an object without the graph id; the
    /// interface name also becomes the label, and the position is always 1.
    /// </summary>
    public ICommunicationInterface CreateCommunicationInterfaceForIpcWithNewId(NetworkInterface networkInterface)
    {
        var communicationInterface = _modelFactory.CreateCommunicationInterface(networkInterface.Name);
        communicationInterface.Label = networkInterface.Name;
        communicationInterface.PositionNumber = 1;
        communicationInterface.BuiltIn = true;
        return communicationInterface;
    }

    public ICommunicationPortInterface CreateCommunicationPortInterface(string name)
        => _modelFactory.CreateCommunicationPortInterface(name);
    public IDevice CreateDevice(Device device)
    {
        var id = GetExistingOrNewId(device);
        return _modelFactory.CreateDevice(id, device.Name);
    }
    public IDeviceItem CreateDeviceItem(string name)
        => _modelFactory.CreateDeviceItem(name);
    public IDeviceItem CreateDeviceItem(string name, bool builtIn, int positionNumber)
        => _modelFactory.CreateDeviceItem(name, builtIn, positionNumber);
    public IDeviceUserFolder CreateDeviceUserFolder(Project project)
    {
        var id = GetExistingOrNewId(project);
        return _modelFactory.CreateDeviceUserFolder(id, project.Name);
    }
    public IInternalLink CreateInternalLink(IGraphElement element, string name)
    {
        var id = GetExistingOrNewId(element);
        return _modelFactory.CreateInternalLink(id, name);
    }

    /// <summary>
    /// The link gets a fresh GUID as both id and name. With sourceId "A", targetId "B" and suffix
    /// "P1" the partner sides become "A:P1" and "B:P1"; a null or empty suffix leaves them as "A"
    /// and "B".
    /// </summary>
    public IInternalLink CreateInternalLink(string sourceId, string targetId, string suffix = "")
    {
        var id = GetNewId();
        var link = _modelFactory.CreateInternalLink(id, id);
        var partnerSideA = sourceId;
        var partnerSideB = targetId;
        if (!string.IsNullOrEmpty(suffix))
        {
            partnerSideA = $"{partnerSideA}:{suffix}";
            partnerSideB = $"{partnerSideB}:{suffix}";
        }
        link.RefPartnerSideA = partnerSideA;
        link.RefPartnerSideB = partnerSideB;
        return link;
    }

    public IInternalLinkTypes CreateInternalLinkTypes()
        => _modelFactory.CreateInternalLinkTypes();
    public IIoSystem CreateIoSystem(string name)
        => _modelFactory.CreateIoSystem(name);
    /// <summary>
    /// A port without a Sort value is placed at position 0, the same as in CreatePort(Port).
    /// </summary>
    public ICommunicationPort CreateIpcPort(Port port)
            => CreatePort(port.Name, (port.Sort ?? 0));
    public ILogicalEndpoint CreateLogicalEndpoint(string name)
        => _modelFactory.CreateLogicalEndpoint(name);
    public INode CreateNode(string name, string type, string networkAddress, string subnetMask)
    {
        var node = _modelFactory.CreateNode(name, type, networkAddress, subnetMask);
        // The type passed to the ModelFactory is replaced by its mapped value, so "Profinet"
        // becomes "Ethernet" and an unknown type leaves Type null.
        node.Type = GetNodeNetworkTypeMapping(type);
        // The check runs on the mapped type, so both "Ethernet" and "Profinet" input get the
        // "Project" IP protocol selection.
        if (node.Type == "Ethernet")
        {
            node.IpProtocolSelection = "Project";
        }
        return node;
    }
    public ICommunicationPort CreatePort(string name, int positionNumber)
        => _modelFactory.CreatePort(name, positionNumber);
    public ICommunicationPort CreatePort(Port port)
    {
        var portNumber = port.Sort ?? 0;
        return CreatePort(port.Name, portNumber);
    }
    public IAutomationProject CreateProject(Project project)
        => _modelFactory.CreateProject(project.Name);
    /// <summary>
    /// This is a lazy iterator: no subnet is created until the result is enumerated, and each
    /// enumeration creates new subnets, with new GUIDs for any network that has no stored id.
    /// </summary>
    public IEnumerable<ISubnet> CreateSubnets(IEnumerable<Network> networks)
    {
        foreach (var network in networks)
        {
            var subnet = _modelFactory.CreateSubnet(GetExistingOrNewId(network), network.Name);
            subnet.Type = GetNodeNetworkTypeMapping(network.NetworkType);
            yield return subnet;
        }
    }

    /// <summary>
    /// An element that carries a non-empty AutomationML id gets that same id on every call; a null
    /// or empty id leads to a new GUID each time.
    /// </summary>
    private static string GetExistingOrNewId(IGraphElement element)
    {
        var id = AutomationMlStructureHelper.GetAutomationMlIdProperty(element);
        if (!string.IsNullOrEmpty(id))
        {
            return id;
        }

        return GetNewId();
    }

    public static string GetNewId()
    {
        return Guid.NewGuid().ToString();
    }

    /// <summary>
    /// Matching is exact and case-sensitive; for example "AsInterface" maps to "Asi", while
    /// "ethernet" or null maps to null.
    /// </summary>
    private static string? GetNodeNetworkTypeMapping(string networkType) => networkType switch
    {
        "Ethernet" => "Ethernet",
        "Profinet" => "Ethernet",
        "Profibus" => "Profibus",
        "AsInterface" => "Asi",
        _ => null,
    };
}
