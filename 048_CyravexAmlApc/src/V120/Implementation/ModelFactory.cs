/*
 * Builds V120 model objects. IDs come from the inherited GetNewId unless a creator takes an id
 * argument. I/O systems, nodes, subnets and ports each get a newly built child endpoint or port
 * interface as their only external interface. That child is named from a property of the
 * CreateInternalLinkTypes result. Besides the creators found in the V110 factory, this one offers
 * an IPC device item and a device item with a built-in flag and position.
 */
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Implementation;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V120.Interface;
using Cyravex.Aml.Common.Schema;
using System;

namespace Cyravex.Aml.Apc.V120.Implementation
{
    public class ModelFactory : ModelFactoryBase
    {
        public IChannel CreateChannel(string name, int number, bool input, bool digital)
        {
            // Example: input true and digital false give IoType "Input", Type "Analog" and Length
            // 16, while a digital channel gets Length 1.
            return new Channel
            {
                ID = GetNewId(),
                IoType = input ? "Input" : "Output",
                Type = digital ? "Digital" : "Analog",
                Length = digital ? 1 : 16,
                Number = number,
                Name = name
            };
        }

        public ICommunicationInterface CreateCommunicationInterface(string id, string name)
        {
            // Uses the given id as it stands and replaces whatever attribute list the constructor
            // set with an empty array.
            return new CommunicationInterface
            {
                ID = id,
                Name = name,
                Attribute = Array.Empty<AttributeType>()
            };
        }

        public ICommunicationInterface CreateCommunicationInterface(string name)
        {
            // Differs from the id overload only in drawing its ID from GetNewId.
            return new CommunicationInterface
            {
                ID = GetNewId(),
                Name = name,
                Attribute = Array.Empty<AttributeType>()
            };
        }

        public ICommunicationPortInterface CreateCommunicationPortInterface(string name)
        {
            return new CommunicationPortInterface
            {
                ID = GetNewId(),
                Name = name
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
            // Starts with no attributes; BuiltIn and PositionNumber are not set here.
            return new DeviceItem
            {
                ID = GetNewId(),
                Name = name,
                Attribute = Array.Empty<AttributeType>()
            };
        }

        public IDeviceItem CreateIpcDeviceItem(string name)
        {
            // Same shape as a plain device item but instantiated as IpcDeviceItem, and still
            // returned through IDeviceItem.
            return new IpcDeviceItem
            {
                ID = GetNewId(),
                Name = name,
                Attribute = Array.Empty<AttributeType>()
            };
        }

        public IDeviceItem CreateDeviceItem(string name, bool builtIn, int positionNumber)
        {
            // Also fixes whether the item is built in and its position; ("CPU", true, 1) gives
            // BuiltIn true and PositionNumber 1.
            return new DeviceItem
            {
                ID = GetNewId(),
                Name = name,
                Attribute = Array.Empty<AttributeType>(),
                BuiltIn = builtIn,
                PositionNumber = positionNumber
            };
        }

        public IDeviceUserFolder CreateDeviceUserFolder(string id, string name)
        {
            return new DeviceUserFolder
            {
                ID = id,
                Name = name
            };
        }

        public CAEXFileInstanceHierarchy CreateInstanceHierarchy(string projectName, IAutomationProject project)
        {
            // The hierarchy holds exactly one element; the cast throws InvalidCastException if the
            // project is not an InternalElementType.
            return new CAEXFileInstanceHierarchy
            {
                Name = projectName,
                InternalElement = new[] { (InternalElementType)project }
            };
        }

        public IInternalLink CreateInternalLink(string id, string name)
        {
            return new InternalLink
            {
                ID = id,
                Name = name
            };
        }

        public IInternalLinkTypes CreateInternalLinkTypes()
        {
            // Supplies the link-type names used below as the default value of the type, not a
            // configured instance.
            return default(InternalLinkTypes);
        }

        public IIoSystem CreateIoSystem(string name)
        {
            var linkTypes = CreateInternalLinkTypes();
            // The endpoint is created, and takes its generated ID, before the I/O system draws its
            // own.
            var endpoint = CreateLogicalEndpoint(linkTypes.IoSystem);
            return new IoSystem
            {
                ID = GetNewId(),
                Name = name,
                Attribute = Array.Empty<AttributeType>(),
                ExternalInterface = new[] { (InterfaceClassType)endpoint }
            };
        }

        public ILogicalEndpoint CreateLogicalEndpoint(string name)
        {
            return new LogicalEndpoint()
            {
                ID = GetNewId(),
                Name = name
            };
        }

        public INode CreateNode(string name, string type, string networkAddress, string subnetMask)
        {
            var linkTypes = CreateInternalLinkTypes();
            // The node's endpoint is named from the Node property of the link types; the address
            // and mask are stored as passed.
            var endpoint = CreateLogicalEndpoint(linkTypes.Node);
            return new Node
            {
                ID = GetNewId(),
                Name = name,
                NetworkAddress = networkAddress,
                SubnetMask = subnetMask,
                ExternalInterface = new[] { (InterfaceClassType)endpoint }
            };
        }

        public ICommunicationPort CreatePort(string name, int positionNumber)
        {
            var linkTypes = CreateInternalLinkTypes();
            var portInterface = CreateCommunicationPortInterface(linkTypes.Port);
            // Ports from both overloads are built in, labelled with their name and given one port
            // interface.
            return new CommunicationPort
            {
                ID = GetNewId(),
                Name = name,
                Label = name,
                PositionNumber = positionNumber,
                BuiltIn = true,
                ExternalInterface = new[] { (InterfaceClassType)portInterface }
            };
        }

        public ICommunicationPort CreatePort(string name, int? sort)
        {
            var linkTypes = CreateInternalLinkTypes();
            var portInterface = CreateCommunicationPortInterface(linkTypes.Port);
            // A null sort becomes PositionNumber 0, and a sort of 5 becomes 5.
            return new CommunicationPort
            {
                ID = GetNewId(),
                Name = name,
                Label = name,
                PositionNumber = sort.GetValueOrDefault(),
                BuiltIn = true,
                ExternalInterface = new[] { (InterfaceClassType)portInterface }
            };
        }

        public IAutomationProject CreateProject(string name)
        {
            return new AutomationProject
            {
                ID = GetNewId(),
                Name = name
            };
        }

        public ISubnet CreateSubnet(string id, string name)
        {
            var linkTypes = CreateInternalLinkTypes();
            var endpoint = CreateLogicalEndpoint(linkTypes.Subnet);
            // The subnet keeps the caller's id while its endpoint gets a generated one.
            return new Subnet
            {
                ID = id,
                Name = name,
                ExternalInterface = new[] { (InterfaceClassType)endpoint }
            };
        }
    }
}
