/*
 * Builds new V130 model objects and returns them through V130 or common interfaces. Creators
 * without an id parameter take one from GetNewId in the base class; those with one use the
 * caller's value as given. The I/O system, node, subnet and port creators first build a fresh
 * InternalLinkTypes to get a name. They then create an endpoint or port interface with that name
 * and attach it as the element's only external interface. CreateInstanceHierarchy places a project
 * where ModelInitializer.GetAutomationProject reads it back.
 */
using System;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Common.Schema;
using Implementation = Cyravex.Aml.Apc.V130.Implementation;
using ICommunicationInterface = Cyravex.Aml.Apc.V130.Interface.ICommunicationInterface;
using ICommunicationPort = Cyravex.Aml.Apc.V130.Interface.ICommunicationPort;
using IDevice = Cyravex.Aml.Apc.V130.Interface.IDevice;
using IDeviceItem = Cyravex.Aml.Apc.V130.Interface.IDeviceItem;
using ICommon = Cyravex.Aml.Apc.Common.Interface;

namespace Cyravex.Aml.Apc.V130.Implementation;

public class ModelFactory : ModelFactoryBase
{
    /// <summary>
    /// Input selects "Input" and otherwise "Output"; digital selects "Digital" and otherwise
    /// "Analog". Length is 1 for digital and 16 for analog. For example, CreateChannel("ch", 3,
    /// true, false) gives IoType Input, Type Analog, Length 16 and Number 3.
    /// </summary>
    public ICommon.IChannel CreateChannel(string name, int number, bool input, bool digital)
    {
        var ioType = input ? "Input" : "Output";
        var typeString = digital ? "Digital" : "Analog";

        return new Implementation.Channel
        {
            ID = GetNewId(),
            IoType = ioType,
            Type = typeString,
            Length = digital ? 1 : 16,
            Number = number,
            Name = name
        };
    }

    /// <summary>
    /// Uses the caller's id unchanged, so the caller must keep IDs unique. The attribute array
    /// starts empty.
    /// </summary>
    public ICommunicationInterface CreateCommunicationInterface(string id, string name)
    {
        var communicationInterface = new Implementation.CommunicationInterface
        {
            ID = id,
            Name = name,
            Attribute = Array.Empty<AttributeType>()
        };

        return communicationInterface;
    }

    /// <summary>
    /// Same as the overload above, except the ID comes from GetNewId.
    /// </summary>
    public ICommunicationInterface CreateCommunicationInterface(string name)
    {
        var communicationInterface = new Implementation.CommunicationInterface
        {
            ID = GetNewId(),
            Name = name,
            Attribute = Array.Empty<AttributeType>()
        };

        return communicationInterface;
    }

    /// <summary>
    /// CreatePort calls this with the Port link-type name as the interface name.
    /// </summary>
    public ICommon.ICommunicationPortInterface CreateCommunicationPortInterface(string name)
    {
        var communicationInterface = new Implementation.CommunicationPortInterface
        {
            ID = GetNewId(),
            Name = name
        };

        return communicationInterface;
    }

    /// <summary>
    /// Takes the caller's id, and no attribute array is assigned here.
    /// </summary>
    public IDevice CreateDevice(string id, string name)
    {
        return new Implementation.Device
        {
            ID = id,
            Name = name
        };
    }

    public IDeviceItem CreateDeviceItem(string name)
    {
        return new Implementation.DeviceItem
        {
            ID = GetNewId(),
            Name = name,
            Attribute = Array.Empty<AttributeType>()
        };
    }

    /// <summary>
    /// Object initializers run in the order written, so Attribute is emptied before BuiltIn and
    /// PositionNumber are set. Reordering could let the empty array discard values those properties
    /// store as attributes.
    /// </summary>
    public IDeviceItem CreateDeviceItem(string name, bool builtIn, int positionNumber)
    {
        return new Implementation.DeviceItem
        {
            ID = GetNewId(),
            Name = name,
            Attribute = Array.Empty<AttributeType>(),
            BuiltIn = builtIn,
            PositionNumber = positionNumber
        };
    }

    public ICommon.IDeviceUserFolder CreateDeviceUserFolder(string id, string name)
    {
        return new Implementation.DeviceUserFolder
        {
            ID = id,
            Name = name
        };
    }

    /// <summary>
    /// The project is cast to InternalElementType, so it must be a concrete model class. It becomes
    /// the hierarchy's only internal element.
    /// </summary>
    public CAEXFileInstanceHierarchy CreateInstanceHierarchy(string projectName,
        ICommon.IAutomationProject project)
    {
        return new CAEXFileInstanceHierarchy
        {
            Name = projectName,
            InternalElement = new[] { (InternalElementType)project }
        };
    }

    public ICommon.IInternalLink CreateInternalLink(string id, string name)
    {
        // Links are built from the Common implementation rather than a V130 type.
        return new Common.Implementation.InternalLink
        {
            ID = id,
            Name = name
        };
    }

    public ICommon.IInternalLinkTypes CreateInternalLinkTypes()
    {
        // Each call returns a new InternalLinkTypes. Its Port, Node, Subnet and IoSystem members
        // supply the names used for endpoints and port interfaces.
        return new Common.Implementation.InternalLinkTypes();
    }

    public ICommon.IIoSystem CreateIoSystem(string name)
    {
        // The endpoint is named after the IoSystem link type and becomes the system's only
        // external interface.
        var linkTypes = CreateInternalLinkTypes();
        var loEndpoint = CreateLogicalEndpoint(linkTypes.IoSystem);
        return new Implementation.IoSystem
        {
            ID = GetNewId(),
            Name = name,
            Attribute = Array.Empty<AttributeType>(),
            ExternalInterface = new[] { (InterfaceClassType)loEndpoint }
        };
    }

    public ICommon.ILogicalEndpoint CreateLogicalEndpoint(string name)
    {
        return new Implementation.LogicalEndpoint
        {
            ID = GetNewId(),
            Name = name
        };
    }

    public ICommon.INode CreateNode(string name, string type, string networkAddress, string subnetMask)
    {
        var linkTypes = CreateInternalLinkTypes();
        // The node's single logical endpoint is named after the Node link type.
        var loEndpoint = CreateLogicalEndpoint(linkTypes.Node);

        return new Implementation.Node
        {
            ID = GetNewId(),
            Name = name,
            NetworkAddress = networkAddress,
            SubnetMask = subnetMask,
            ExternalInterface = new[] { (InterfaceClassType)loEndpoint }
        };
    }

    /// <summary>
    /// Ports are always built in, and Label copies the name. Each port gets one port interface
    /// named after the Port link type.
    /// </summary>
    public ICommunicationPort CreatePort(string name, int positionNumber)
    {
        var linkTypes = CreateInternalLinkTypes();
        var communicationPortInterface = CreateCommunicationPortInterface(linkTypes.Port);

        return new Implementation.CommunicationPort
        {
            ID = GetNewId(),
            Name = name,
            Label = name,
            PositionNumber = positionNumber,
            BuiltIn = true,
            ExternalInterface = new[] { (InterfaceClassType)communicationPortInterface }
        };
    }

    /// <summary>
    /// A plain int argument binds to the overload above; this one takes int? values. For example,
    /// CreatePort("p", null) gives PositionNumber 0, while CreatePort("p", 2) gives 2.
    /// </summary>
    public ICommunicationPort CreatePort(string name, int? sort)
    {
        var linkTypes = CreateInternalLinkTypes();
        var communicationPortInterface = CreateCommunicationPortInterface(linkTypes.Port);

        return new Implementation.CommunicationPort
        {
            ID = GetNewId(),
            Name = name,
            Label = name,
            PositionNumber = sort ?? 0,
            BuiltIn = true,
            ExternalInterface = new[] { (InterfaceClassType)communicationPortInterface }
        };
    }

    /// <summary>
    /// The project gets a fresh ID and only the given name.
    /// </summary>
    public ICommon.IAutomationProject CreateProject(string name)
    {
        return new Implementation.AutomationProject
        {
            ID = GetNewId(),
            Name = name
        };
    }

    /// <summary>
    /// Uses the caller's id, and attaches one endpoint named after the Subnet link type.
    /// </summary>
    public ICommon.ISubnet CreateSubnet(string id, string name)
    {
        var linkTypes = CreateInternalLinkTypes();
        var loEndpoint = CreateLogicalEndpoint(linkTypes.Subnet);

        return new Implementation.Subnet
        {
            ID = id,
            Name = name,
            ExternalInterface = new[] { (InterfaceClassType)loEndpoint }
        };
    }
}
