/*
 * Builds the V100 model objects. Each Create method constructs an implementation type, whose
 * constructor sets the role class and empty arrays, and its object initializer then assigns ID,
 * name and properties. Overloads that take an id use the caller's value; the others draw a fresh
 * one from GetNewId. IO systems, nodes and subnets each get a logical endpoint as their only
 * external interface, and ports get a port interface. Each of these is named after the matching
 * member of the link-type object returned by CreateInternalLinkTypes.
 */
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Implementation;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V100.Interface;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V100.Implementation
{
    public class ModelFactory : ModelFactoryBase
    {
        public ICommunicationInterface CreateCommunicationInterface(string id, string name)
        {
            return new CommunicationInterface
            {
                ID = id,
                Name = name,
                Attribute = Array.Empty<AttributeType>()
            };
        }

        /// <summary>
        /// Declared with new, so it hides the base version rather than overriding it. A call
        /// through a ModelFactoryBase reference reaches the base method, while calls inside this
        /// class reach this one.
        /// </summary>
        public new IInternalLinkTypes CreateInternalLinkTypes()
        {
            return default(InternalLinkTypes);
        }

        /// <summary>
        /// Same as the overload above, except that the ID comes from GetNewId instead of the
        /// caller.
        /// </summary>
        public ICommunicationInterface CreateCommunicationInterface(string name)
        {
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
            return new DeviceItem
            {
                ID = GetNewId(),
                Name = name,
                Attribute = Array.Empty<AttributeType>()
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

        public IInternalLink CreateInternalLink(string id, string name)
        {
            return new InternalLink
            {
                ID = id,
                Name = name
            };
        }

        public IIoSystem CreateIoSystem(string name)
        {
            var linkTypes = CreateInternalLinkTypes();
            // The cast holds because LogicalEndpoint derives from InterfaceClassType, the element
            // type of the ExternalInterface array.
            var endpoint = (InterfaceClassType)CreateLogicalEndpoint(linkTypes.IoSystem);
            return new IoSystem
            {
                ID = GetNewId(),
                Name = name,
                Attribute = Array.Empty<AttributeType>(),
                ExternalInterface = new[] { endpoint }
            };
        }

        public ILogicalEndpoint CreateLogicalEndpoint(string name)
        {
            return new LogicalEndpoint
            {
                ID = GetNewId(),
                Name = name
            };
        }

        public INode CreateNode(string name, string type, string networkAddress, string subnetMask)
        {
            var linkTypes = CreateInternalLinkTypes();
            var endpoint = (InterfaceClassType)CreateLogicalEndpoint(linkTypes.Node);

            return new Node
            {
                ID = GetNewId(),
                Name = name,
                NetworkAddress = networkAddress,
                SubnetMask = subnetMask,
                ExternalInterface = new[] { endpoint }
            };
        }

        public ICommunicationPort CreatePort(string name, int positionNumber)
        {
            var linkTypes = CreateInternalLinkTypes();
            var interfaceDef = (InterfaceClassType)CreateCommunicationPortInterface(linkTypes.Port);

            // Label, PositionNumber and BuiltIn are attribute-backed setters. They run after the
            // constructor has set up the attribute array, so their values land in it. The label
            // simply repeats the name.
            return new CommunicationPort
            {
                ID = GetNewId(),
                Name = name,
                Label = name,
                PositionNumber = positionNumber,
                BuiltIn = true,
                ExternalInterface = new[] { interfaceDef }
            };
        }

        /// <summary>
        /// A call with a plain int argument picks the int overload above, because an exact match
        /// beats the nullable conversion. This overload serves values that may be null.
        /// </summary>
        public ICommunicationPort CreatePort(string name, int? sort)
        {
            var linkTypes = CreateInternalLinkTypes();
            var interfaceDef = (InterfaceClassType)CreateCommunicationPortInterface(linkTypes.Port);

            // A null sort becomes position 0, the same value an unset PositionNumber reads back
            // as; a sort of 4 gives position 4.
            var positionNumber = sort.GetValueOrDefault();

            return new CommunicationPort
            {
                ID = GetNewId(),
                Name = name,
                Label = name,
                PositionNumber = positionNumber,
                BuiltIn = true,
                ExternalInterface = new[] { interfaceDef }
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
            // Unlike CreateIoSystem and CreateNode, the subnet takes its ID from the caller, while
            // its endpoint still gets a fresh one.
            var linkTypes = CreateInternalLinkTypes();
            var endpoint = (InterfaceClassType)CreateLogicalEndpoint(linkTypes.Subnet);

            return new Subnet
            {
                ID = id,
                Name = name,
                ExternalInterface = new[] { endpoint }
            };
        }
    }
}
