/*
 * Builds AutomationML objects from the selection tool's business model by passing each request to
 * one ModelFactory that lives as long as this factory. When a business element is passed in, its
 * stored AutomationML id is reused if present; otherwise a fresh GUID string is generated, so an
 * element that already carries an id keeps it. Network type names are translated into AML node and
 * subnet types, and internal links are wired by id references between their two partner sides.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V120.Implementation;
using Cyravex.Aml.Apc.V120.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;
using Cyravex.SelectionTool.Platform.AutomationMl.V120.Helpers;
using INode = Cyravex.Aml.Apc.Common.Interface.INode;
using Device = Cyravex.Business.SelectionTool.Model.Device;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120;

internal class AutomationMlFactory
{
    private readonly ModelFactory _modelFactory;

    public AutomationMlFactory()
    {
        _modelFactory = new();
    }

    public IChannel CreateChannel(string name, int number, bool input, bool digital)
    {
        return _modelFactory.CreateChannel(name, number, input, digital);
    }

    public ICommunicationInterface CreateCommunicationInterface
    (
        NetworkInterface networkInterface,
        Identifiable? overwriteIdentifiableForId = null
    )
    {
        // The id comes from the override element when one is given, but the name always comes from
        // the network interface itself.
        var id = GetExistingOrNewId(overwriteIdentifiableForId ?? networkInterface);

        return _modelFactory.CreateCommunicationInterface(id, networkInterface.Name);
    }

    public ICommunicationInterface CreateCommunicationInterface(string name)
    {
        return _modelFactory.CreateCommunicationInterface(name);
    }

    public IDeviceItem CreateCommunicationInterfaceForIpc(NetworkInterface networkInterface, int positionStart)
    {
        var id = GetExistingOrNewId(networkInterface);
        // A null interface name becomes an empty string; the item then takes the resolved id, the
        // given slot position and the built-in flag.
        var commInterface = _modelFactory.CreateIpcDeviceItem(networkInterface.Name ?? "");

        commInterface.ID = id;
        commInterface.PositionNumber = positionStart;
        commInterface.BuiltIn = true;

        return commInterface;
    }

    public ICommunicationInterface CreateCommunicationInterfaceForIpcWithNewId(NetworkInterface networkInterface)
    {
        // No stored id is looked up here; the label mirrors the name and the position is always 1.
        var commInterface = _modelFactory.CreateCommunicationInterface(networkInterface.Name);

        commInterface.Label = networkInterface.Name;
        commInterface.PositionNumber = 1;
        commInterface.BuiltIn = true;

        return commInterface;
    }

    public ICommunicationPortInterface CreateCommunicationPortInterface(string name)
    {
        return _modelFactory.CreateCommunicationPortInterface(name);
    }

    public IDevice CreateDevice(Device device)
    {
        // A device that already carries an AutomationML id keeps it, so its links and references
        // stay consistent.
        var id = GetExistingOrNewId(device);

        var aml = _modelFactory.CreateDevice(id, device.Name);

        return aml;
    }

    public IDeviceItem CreateDeviceItem(string name)
    {
        return _modelFactory.CreateDeviceItem(name);
    }

    public IDeviceItem CreateDeviceItem(string name, bool builtIn, int positionNumber)
    {
        return _modelFactory.CreateDeviceItem(name, builtIn, positionNumber);
    }

    public IDeviceUserFolder CreateDeviceUserFolder(Project project)
    {
        var id = GetExistingOrNewId(project);

        return _modelFactory.CreateDeviceUserFolder(id, project.Name);
    }

    public IInternalLink CreateInternalLink(IGraphElement element, string name)
    {
        // The link's id is the element's stored id when present, while the caller supplies the
        // link name.
        var id = GetExistingOrNewId(element);

        return _modelFactory.CreateInternalLink(id, name);
    }

    public IInternalLink CreateInternalLink(string sourceId, string targetId, string suffix = "")
    {
        // One fresh GUID serves as both the link's id and its name.
        var id = GetNewId();
        var link = _modelFactory.CreateInternalLink(id, id);

        var sourceRef = sourceId;
        var targetRef = targetId;

        // With suffix "P1", ids "A" and "B" become "A:P1" and "B:P1"; an empty or null suffix
        // leaves the bare ids.
        if (!string.IsNullOrEmpty(suffix))
        {
            sourceRef += ":" + suffix;
            targetRef += ":" + suffix;
        }

        link.RefPartnerSideA = sourceRef;
        link.RefPartnerSideB = targetRef;

        return link;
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
        // A null Sort yields position 0, the same result as CreatePort(Port).
        return CreatePort(port.Name, port.Sort!.GetValueOrDefault());
    }

    public ILogicalEndpoint CreateLogicalEndpoint(string name)
    {
        return _modelFactory.CreateLogicalEndpoint(name);
    }

    public INode CreateNode(string name, string type, string networkAddress, string subnetMask)
    {
        var node = _modelFactory.CreateNode(name, type, networkAddress, subnetMask);

        // The mapped type overwrites whatever the factory set. An unrecognised type such as
        // "Other" leaves Type null, and both "Ethernet" and "Profinet" end up as Ethernet with
        // project-level IP protocol selection.
        node.Type = GetNodeNetworkTypeMapping(type);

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
        var positionNumber = port.Sort.GetValueOrDefault();

        return CreatePort(port.Name, positionNumber);
    }

    public IAutomationProject CreateProject(Project project)
    {
        return _modelFactory.CreateProject(project.Name);
    }

    public IEnumerable<ISubnet> CreateSubnets(IEnumerable<Network> networks)
    {
        // The loop runs lazily, so ids are drawn only as the sequence is enumerated; enumerating
        // it twice generates new GUIDs for networks with no stored id.
        foreach (var network in networks)
        {
            var id = GetExistingOrNewId(network);
            var subnet = _modelFactory.CreateSubnet(id, network.Name);

            subnet.Type = GetNodeNetworkTypeMapping(network.NetworkType);

            yield return subnet;
        }
    }

    private static string GetExistingOrNewId(IGraphElement element)
    {
        var id = AutomationMlStructureHelper.GetAutomationMlIdProperty(element);

        // A null or empty stored id counts as missing and falls through to a new GUID.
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

    private static string? GetNodeNetworkTypeMapping(string networkType)
    {
        // Profinet shares the Ethernet type, AsInterface is shortened to Asi, and any other name,
        // including null, maps to null.
        return networkType switch
        {
            "Ethernet" or "Profinet" => "Ethernet",
            "Profibus" => "Profibus",
            "AsInterface" => "Asi",
            _ => null
        };
    }
}
