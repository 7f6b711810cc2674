/*
 * Builds objects for the export model from business-model objects by passing the work to one
 * ModelFactory instance that lives as long as this object. Devices, network interfaces, projects,
 * internal links and subnets first look for an ID already stored on the graph element through
 * AutomationMlStructureHelper. If none is found they get a fresh GUID string, so an element that
 * carries a stored ID gets that same ID on every export. The network type strings given to subnets
 * and nodes both pass through GetNodeNetworkTypeMapping, so the two always use the same
 * vocabulary. The other Create methods forward their arguments unchanged.
 */
using System.Collections.Generic;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Implementation;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Graph;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;
using INode = Cyravex.Aml.Apc.Common.Interface.INode;
using Device = Cyravex.Business.SelectionTool.Model.Device;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140
{
    /// <summary>
    /// Thin adapter over ModelFactory; it adds ID lookup, type mapping and a few fixed property
    /// values where the business model needs them.
    /// </summary>
    class AutomationMlFactory
    {
        /// <summary>
        /// Created once in the constructor and shared by every Create method.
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

        public ICommunicationInterface CreateCommunicationInterface(NetworkInterface networkInterface,
            Identifiable overwriteIdentifiableForId = null)
        {
            // When overwriteIdentifiableForId is given, the ID comes from that element while the
            // name still comes from networkInterface, so the interface can reuse another element's
            // ID.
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
            // A null interface name becomes an empty string here, while the other interface
            // methods pass Name as it is.
            var communicationInterfaceDeviceItem = _modelFactory.CreateDeviceItem(networkInterface.Name ?? "");
            // The ID is set after creation because this CreateDeviceItem overload takes only a
            // name; it is the stored or new ID of the network interface.
            communicationInterfaceDeviceItem.ID = id;
            communicationInterfaceDeviceItem.PositionNumber = positionStart;
            communicationInterfaceDeviceItem.BuiltIn = true;
            return communicationInterfaceDeviceItem;
        }

        /// <summary>
        /// IMPORTANT: the ID of the element is not the one of networkInterface, it's the DeviceItem that will contain it
        /// needs also to check the interface within as we wrap them here
        /// </summary>
        public ICommunicationInterface CreateCommunicationInterfaceForIpcWithNewId(NetworkInterface networkInterface)
        {
            // No stored-ID lookup is done here, unlike
            // CreateCommunicationInterface(NetworkInterface); the position is fixed at 1 and the
            // interface is marked built-in.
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
            string id = GetExistingOrNewId(device);
            return _modelFactory.CreateDevice(id, device.Name);
        }

        public IDeviceItem CreateDeviceItem(string name)
        {
            return _modelFactory.CreateDeviceItem(name);
        }

        public IDeviceItem CreateDeviceItem(string name, bool isExternalDeviceItem)
        {
            return _modelFactory.CreateDeviceItem(name, isExternalDeviceItem);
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
            var id = GetExistingOrNewId(element);
            return _modelFactory.CreateInternalLink(id, name);
        }

        /// <summary>
        /// Creates an internal link between two elements which exist already.
        /// The suffix is added to the ids of the elements to ensure there are no duplicate ids.
        /// </summary>
        /// <param name="sourceId">The id of the source element.</param>
        /// <param name="targetId">The id of the target element.</param>
        /// <param name="suffix">Suffix that will be appended to the ids of the elements.</param>
        public IInternalLink CreateInternalLink(string sourceId, string targetId, string suffix = "", string name = null)
        {
            // The link always gets a fresh GUID, and when no name is given that GUID doubles as
            // its name.
            var id = GetNewId();
            var link = _modelFactory.CreateInternalLink(id, name ?? id);

            // With sourceId "a", targetId "b" and suffix "2", the partner sides become "a:2" and
            // "b:2"; an empty or null suffix leaves both IDs unchanged.
            if (!string.IsNullOrEmpty(suffix))
            {
                sourceId += ":" + suffix;
                targetId += ":" + suffix;
            }

            link.RefPartnerSideA = sourceId;
            link.RefPartnerSideB = targetId;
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
            // A port with no Sort value gets position 0.
            return CreatePort(port.Name, port.Sort.GetValueOrDefault());
        }

        public ILogicalEndpoint CreateLogicalEndpoint(string name)
        {
            return _modelFactory.CreateLogicalEndpoint(name);
        }

        public INode CreateNode(string name, string type, string networkAddress, string subnetMask)
        {
            var node = _modelFactory.CreateNode(name, type, networkAddress, subnetMask);
            // The raw type is replaced by its mapped form, so an unrecognised type leaves the node
            // with a null Type.
            node.Type = GetNodeNetworkTypeMapping(type);

            // the IP protocol for Ethernet Subnetworks defaults to Project instead of Automatic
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

        public ICommunicationPort CreatePortProxy(string name, string label, int positionNumber,
            bool isExternalInterface)
        {
            return _modelFactory.CreatePortProxy(name, label, positionNumber, isExternalInterface);
        }

        public ICommunicationPort CreatePort(Port port)
        {
            // As in CreateIpcPort, a null Sort gives position 0.
            int positionNumber = port.Sort.GetValueOrDefault();

            return CreatePort(port.Name, positionNumber);
        }


        public IAutomationProject CreateProject(Project project)
        {
            return _modelFactory.CreateProject(project.Name);
        }

        /// <summary>
        /// Uses deferred execution: nothing is built until the result is enumerated. Enumerating it
        /// twice builds new subnet objects, and networks without a stored ID get different GUIDs
        /// each time.
        /// </summary>
        public IEnumerable<ISubnet> CreateSubnets(IEnumerable<Network> networks)
        {
            foreach (var network in networks)
            {
                var id = GetExistingOrNewId(network);
                var subNetwork = _modelFactory.CreateSubnet(id, network.Name);
                subNetwork.Type = GetNodeNetworkTypeMapping(network.NetworkType);
                yield return subNetwork;
            }
        }

        /// <summary>
        /// A null or empty stored property counts as missing and leads to a new GUID.
        /// </summary>
        private static string GetExistingOrNewId(IGraphElement element)
        {
            string id = AutomationMlStructureHelper.GetAutomationMlIdProperty(element);
            if (!string.IsNullOrEmpty(id))
            {
                return id;
            }

            return GetNewId();
        }

        /// <summary>
        /// Produces the default 36-character hyphenated GUID format; it is public so that callers
        /// outside this class can mint IDs in the same form.
        /// </summary>
        public static string GetNewId()
        {
            return System.Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Maps "Ethernet" and "Profinet" to "Ethernet", "Profibus" to itself and "AsInterface" to
        /// "Asi"; any other value, including null, maps to null. The match is exact and
        /// case-sensitive.
        /// </summary>
        private static string GetNodeNetworkTypeMapping(string networkType)
        {
            switch (networkType)
            {
                case "Ethernet" or "Profinet":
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
}
