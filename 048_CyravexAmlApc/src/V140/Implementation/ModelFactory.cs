/*
 * Builds V140 model objects with ids, names and wiring already set, ready to place into an
 * AutomationML instance hierarchy. Most methods draw a fresh id from the inherited GetNewId, while
 * a few take the id from the caller. IO systems, nodes, subnets and ports are each created with
 * one external interface whose name comes from the value returned by CreateInternalLinkTypes, so
 * each owner and its interface are built in one step.
 */
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Implementation;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Aml.Common.Schema;
using CommunicationInterface = Cyravex.Aml.Apc.V140.Implementation.CommunicationInterface;
using CommunicationPort = Cyravex.Aml.Apc.V140.Implementation.CommunicationPort;
using Device = Cyravex.Aml.Apc.V140.Implementation.Device;
using DeviceItem = Cyravex.Aml.Apc.V140.Implementation.DeviceItem;
using IoSystem = Cyravex.Aml.Apc.V140.Implementation.IoSystem;

namespace Cyravex.Aml.Apc.V140.Implementation;

public class ModelFactory : ModelFactoryBase
{
    /// <summary>
    /// Digital channels get length 1 and analog channels get 16. For example, CreateChannel("AI3",
    /// 3, true, false) gives an Input, Analog channel with Length 16 and Number 3.
    /// </summary>
    public IChannel CreateChannel(string name, int number, bool input, bool digital)
    {
        var res = new Channel
        {
            ID = GetNewId(),
            IoType = input ? "Input" : "Output",
            Type = digital ? "Digital" : "Analog",
            Length = digital ? 1 : 16,
            Number = number,
            Name = name
        };

        return res;
    }
    
    /// <summary>
    /// Uses the caller's id unchanged and replaces the attribute list with an empty one.
    /// </summary>
    public ICommunicationInterface CreateCommunicationInterface(string id, string name)
    {
        var reg = new CommunicationInterface();
        reg.ID = id;
        reg.Name = name;
        reg.Attribute = [];
        return reg;
    }

    public ICommunicationInterface CreateCommunicationInterface(string name)
    {
        var reg = new CommunicationInterface();
        reg.ID = GetNewId();
        reg.Name = name;
        reg.Attribute = [];
        return reg;
    }

    public ICommunicationPortInterface CreateCommunicationPortInterface(string name)
    {
        return new CommunicationPortInterface
        {
            ID = GetNewId(),
            Name = name
        };
    }

    /// <summary>
    /// Every proxy interface gets the same fixed name, so proxies differ only by their ids.
    /// </summary>
    public ICommunicationPortInterface CreateCommunicationPortProxyInterface()
    {
        return new CommunicationPortProxyInterface
        {
            ID = GetNewId(),
            Name = "CommunicationPortProxyInterface"
        };
    }

    public IDevice CreateDevice(string id, string name)
    {
        return new Device
        {
            ID = id,
            Name = name
        };
    }

    public IDeviceItem CreateDeviceItem(string name)
    {
        var deviceItem = new DeviceItem();
        deviceItem.ID = GetNewId();
        deviceItem.Name = name;
        deviceItem.Attribute = [];
        return deviceItem;
    }

    /// <summary>
    /// The proxy interface is built, and draws an id, before the flag is checked. When
    /// isExternalInterface is false it is not attached, and ExternalInterface is null.
    /// </summary>
    public IDeviceItem CreateDeviceItem(string name, bool isExternalInterface)
    {
        var typeInterface = CreateCommunicationPortProxyInterface();
        var deviceItem = new DeviceItem();
        deviceItem.ID = GetNewId();
        deviceItem.Name = name;
        deviceItem.Attribute = [];
        deviceItem.ExternalInterface = isExternalInterface ? [(InterfaceClassType)typeInterface] : null;
        return deviceItem;
    }
    
    /// <summary>
    /// Sets position and built-in state but attaches no external interface.
    /// </summary>
    public IDeviceItem CreateDeviceItem(string name, bool builtIn, int positionNumber)
    {
        var deviceItem = new DeviceItem();
        deviceItem.ID = GetNewId();
        deviceItem.Name = name;
        deviceItem.Attribute = [];
        deviceItem.BuiltIn = builtIn;
        deviceItem.PositionNumber = positionNumber;
        return deviceItem;
    }

    public IDeviceUserFolder CreateDeviceUserFolder(string id, string name)
    {
        return new DeviceUserFolder
        {
            ID = id,
            Name = name
        };
    }

    /// <summary>
    /// The project must be an InternalElementType, or the cast throws InvalidCastException. The
    /// hierarchy holds it as its single internal element.
    /// </summary>
    public CAEXFileInstanceHierarchy CreateInstanceHierarchy(string projectName, IAutomationProject project)
    {
        var file = new CAEXFileInstanceHierarchy();
        file.Name = projectName;
        file.InternalElement = [(InternalElementType)project];
        return file; 
    }
  
    public IInternalLink CreateInternalLink(string id, string name)
    {
        return new InternalLink
        {
            ID = id,
            Name = name
        };
    }

    public IInternalLinkTypes CreateInternalLinkTypes() => default(InternalLinkTypes);

    public IIoSystem CreateIoSystem(string name)
    {
        // The endpoint is created first, so its id is drawn before the IO system's own id; its
        // name comes from the IoSystem member of the link types.
        var linkType = CreateInternalLinkTypes();
        var logicalEndpoint = CreateLogicalEndpoint(linkType.IoSystem);
        var ioSystem = new IoSystem();
        ioSystem.ID = GetNewId();
        ioSystem.Name = name;
        ioSystem.Attribute = [];
        ioSystem.ExternalInterface = [(InterfaceClassType)logicalEndpoint];
        return ioSystem;
    }
    
    public ILogicalEndpoint CreateLogicalEndpoint(string name)
    {
        return new LogicalEndpoint
        {
            ID = GetNewId(),
            Name = name
        };
    }

    /// <summary>
    /// Address and mask are stored as given. The node's only external interface is a logical
    /// endpoint named after the Node link type.
    /// </summary>
    public INode CreateNode(string name, string type, string networkAddress, string subnetMask)
    {
        var linkType = CreateInternalLinkTypes();
        var logicalEndpoint = CreateLogicalEndpoint(linkType.Node);
        var node = new Node();
        node.ID = GetNewId();
        node.Name = name;
        node.NetworkAddress = networkAddress;
        node.SubnetMask = subnetMask;
        node.ExternalInterface = [(InterfaceClassType)logicalEndpoint];
        return node;
    }

    /// <summary>
    /// Ports from this overload are always built in and labelled with their name. Each carries one
    /// port interface named after the Port link type.
    /// </summary>
    public ICommunicationPort CreatePort(string name, int positionNumber)
    {
        var linkType = CreateInternalLinkTypes();
        var iComPortnterface = CreateCommunicationPortInterface(linkType.Port);
        var port = new CommunicationPort();
        port.ID = GetNewId();
        port.Name = name;
        port.Label = name;
        port.PositionNumber = positionNumber;
        port.BuiltIn = true;
        port.ExternalInterface = [(InterfaceClassType)iComPortnterface];
        return port;
    }

    /// <summary>
    /// Unlike CreatePort, the label is set separately, and the proxy interface is attached only
    /// when isExternalInterface is true; otherwise ExternalInterface is null.
    /// </summary>
    public ICommunicationPort CreatePortProxy(string name, string label, int positionNumber, bool isExternalInterface)
    {
        var commInterface = CreateCommunicationPortProxyInterface();
        var port = new CommunicationPort();
        port.ID = GetNewId();
        port.Name = name;
        port.Label = label;
        port.PositionNumber = positionNumber;
        port.BuiltIn = true;
        port.ExternalInterface = isExternalInterface ? [(InterfaceClassType)commInterface] : null;
        return port;
    }
    
    /// <summary>
    /// A null sort gives position 0, as in CreatePort("P1", null). A plain int argument such as
    /// CreatePort("P1", 2) binds to the int overload above, because an exact int match beats the
    /// conversion to int?.
    /// </summary>
    public ICommunicationPort CreatePort(string name,  int? sort)
    {
        var linkType = CreateInternalLinkTypes();
        var iComPortnterface = CreateCommunicationPortInterface(linkType.Port);
        var port = new CommunicationPort();
        port.ID = GetNewId();
        port.Name = name;
        port.Label = name;
        port.PositionNumber = sort ?? 0;
        port.BuiltIn = true;
        port.ExternalInterface = [(InterfaceClassType)iComPortnterface];
        return port;
    }

    public IAutomationProject CreateProject(string name)
    {
        return new AutomationProject
        {
            ID = GetNewId(),
            Name = name
        };
    }

    /// <summary>
    /// The subnet takes the caller's id. Its only external interface is a logical endpoint named
    /// after the Subnet link type.
    /// </summary>
    public ISubnet CreateSubnet(string id, string name)
    {
        var linkType = CreateInternalLinkTypes();
        var logicalEndpoint = CreateLogicalEndpoint(linkType.Subnet);
        var subnet = new Subnet();
        subnet.ID = id;
        subnet.Name = name;
        subnet.ExternalInterface = [(InterfaceClassType)logicalEndpoint];
        return subnet;
    }
}
