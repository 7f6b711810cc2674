/*
 * Static factory methods that build the model's elements: articles, cables, connectors, devices,
 * networks, slots, sketches, solutions and projects, with no state shared between calls. Several
 * factories reject a null or empty name with ArgumentNullException before constructing anything.
 * Devices, extensible groups, projects and solutions get CreationTime and LastWriteTime from one
 * clock read. The graph helpers chain CreateGraph, CreateSolution and CreateProject so that a
 * caller gets a graph that already holds a solution with a project under it. The slot overloads
 * all start from the parameterless CreateSlot, and sketch items are picked by a type string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.Sketches;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model
{
    public class SolutionFactory
    {
        public static Accessory CreateAccessory(string mlfb)
        {
            return new Accessory(mlfb)
            {
            };
        }
        public static Accessory CreateAccessory(string mlfb, string articleGroup)
        {
            return new Accessory(mlfb)
            {
            };
        }
        /// <summary>
        /// IsOrder comes from the argument here, while the overloads without the flag leave it at
        /// whatever the Accessory constructor sets.
        /// </summary>
        public static Accessory CreateAccessory(string mlfb, bool isOrder)
        {
            return new Accessory(mlfb)
            {
                IsOrder = isOrder
            };
        }
        public static Accessory CreateAccessory(string mlfb, string articleGroup, bool isOrder)
        {
            return new Accessory(mlfb)
            {
                IsOrder = isOrder
            };
        }
        public static Antenna CreateAntenna(string mlfb)
        {
            return new Antenna(mlfb);
        }
        public static Article CreateArticle(string mlfb)
        {
            return new Article(mlfb)
            {
            };
        }

        public static ArticleConnection CreateArticleConnection(Article article, string port, ConnectorArticle connector)
        {
            return new ArticleConnection(article, port, connector);
        }

        public static ArticleContainer CreateArticleContainer(string containerType)
        {
            return new ArticleContainer(containerType);
        }
        /// <summary>
        /// A base option is marked as both a base option and selected when it is created, whereas
        /// CreateConfigurationOption passes only name and note and sets neither flag.
        /// </summary>
        public static ConfigurationOption CreateBaseConfigurationOption(string name, string note)
        {
            return new ConfigurationOption(name, note)
            {
                IsBaseOption = true,
                Selected = true
            };
        }
        public static Cable CreateCable(string mlfb, int length)
        {
            return new Cable(mlfb, length);
        }

        public static ConfigurationOption CreateConfigurationOption(string name, string note)
        {
            return new ConfigurationOption(name, note);
        }
        public static ConfigurationOptionContainer CreateConfigurationOptionContainer()
        {
            return new ConfigurationOptionContainer();
        }
        public static Connection CreateConnection()
        {
            return new Connection();
        }
        public static Connector CreateConnector(string connectorType)
        {
            return new Connector(connectorType);
        }

        public static ConnectorArticle CreateConnectorArticle(string mlfb)
        {
            return new ConnectorArticle(mlfb);
        }
        public static Device CreateDevice(string name, string deviceType)
        {
            // IsNullOrEmpty also turns an empty string into an ArgumentNullException, so callers
            // catching ArgumentException still see it because of the inheritance.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            if (string.IsNullOrEmpty(deviceType))
            {
                throw new ArgumentNullException("deviceType");
            }

            // DateTime.Now is read once so that CreationTime and LastWriteTime start out equal;
            // both are local time, not UTC.
            var now = DateTime.Now;
            // Unlike the other factories that set IsOrder, devices are always created with IsOrder
            // true.
            return new Device(name, deviceType)
            {
                CreationTime = now,
                LastWriteTime = now,
                IsOrder = true
            };
        }

        public static DeviceFamily CreateDeviceFamily(string familyName)
        {
            return new DeviceFamily(familyName);
        }

        public static DeviceType CreateDeviceType(string id, DeviceFamily family)
        {
            return new DeviceType(id, family);
        }
        /// <summary>
        /// A new DeviceFamily is built from the string on every call, so two device types created
        /// with the same family name get two separate family objects.
        /// </summary>
        public static DeviceType CreateDeviceType(string id, string family)
        {
            return new DeviceType(id, CreateDeviceFamily(family));
        }
        /// <summary>
        /// The ET200AL type is set in the initializer, and the two sub ids are stored as string
        /// properties under the keys "SubSourceId" and "SubTargetId"; code that reads them back has
        /// to use the same keys.
        /// </summary>
        public static Connection CreateEt200AlConnection(string subSourceId, string subTargetId)
        {
            var connection = new Connection
            {
                ConnectionType = "ET200AL"
            };
            connection.SetStringProperty("SubSourceId", subSourceId);
            connection.SetStringProperty("SubTargetId", subTargetId);
            return connection;
        }
        public static ExtensibleGroup CreateExtensibleGroup(string name, string groupTypeId)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            if (string.IsNullOrEmpty(groupTypeId))
            {
                throw new ArgumentNullException("name");
            }

            // One clock read is shared by both time stamps, as in CreateDevice.
            var now = DateTime.Now;
            return new ExtensibleGroup(name, groupTypeId)
            {
                CreationTime = now,
                LastWriteTime = now
            };
        }

        public static ISolutionGraph CreateGraph()
        {
            return new SolutionGraph();
        }

        public static ISolutionGraph CreateGraphWithSolutionAndProject(string solutionName, string projectName)
        {
            // Order matters: the solution is added to the graph on its own first, and then the
            // project is added with the solution as the first argument of Add.
            var graph = CreateGraph();
            var solution = CreateSolution(solutionName);
            graph.Add(solution);

            var project = CreateProject(projectName);
            graph.Add(solution, project);

            return graph;
        }

        /// <summary>
        /// The given project is attached as is, so its time stamps and name are not checked or
        /// changed; only the solution name is checked, through CreateSolution.
        /// </summary>
        public static ISolutionGraph CreateGraphWithSolutionAndProject(string solutionName, Project project)
        {
            var graph = CreateGraph();
            var solution = CreateSolution(solutionName);
            graph.Add(solution);

            graph.Add(solution, project);

            return graph;
        }

        public static IdentifiableAssociation CreateIdentifiableAssociation(INode source, INode target)
        {
            return new IdentifiableAssociation(source, target);
        }
        public static LogicalConnection CreateLogicalConnection(NetworkInterface networkInterface, Network.Network network)
        {
            return new LogicalConnection(networkInterface, network);
        }
        public static Module CreateModule(string mlfb)
        {
            return new Module(mlfb)
            {
            };
        }
        public static Module CreateModule(string mlfb, string articleGroup)
        {
            return new Module(mlfb)
            {
            };
        }
        public static Network.Network CreateNetwork(string networkType)
        {
            return new Network.Network(networkType);
        }
        public static NetworkLevel CreateNetworkLevel(string name, int index, int position)
        {
            return new NetworkLevel(name, index, position);
        }
        /// <summary>
        /// positionInArticle may be null, and isVirtual defaults to false when a caller leaves it
        /// out.
        /// </summary>
        public static NetworkInterface CreateNetworkInterface(string name, string networkType, int? positionInArticle, bool isVirtual = false)
        {
            return new NetworkInterface(name, networkType, positionInArticle, isVirtual);
        }
        public static OrderDelta CreateOrderDelta(string mlfb)
        {
            return new OrderDelta(mlfb);
        }
        /// <summary>
        /// The two CreatePhysicalConnection overloads differ only in the type of the source (a
        /// connector or a network interface); both pass it to the matching PhysicalConnection
        /// constructor.
        /// </summary>
        public static PhysicalConnection CreatePhysicalConnection(IConnector source, Identifiable target)
        {
            return new PhysicalConnection(source, target);
        }
        public static PhysicalConnection CreatePhysicalConnection(INetworkInterface source, Identifiable target)
        {
            return new PhysicalConnection(source, target);
        }
        public static Plug CreatePlug(string mlfb)
        {
            return new Plug(mlfb)
            {
            };
        }
        /// <summary>
        /// The connector is optional and reaches the Port constructor as null when it is left out.
        /// </summary>
        public static Port CreatePort(string name, NetworkInterface networkInterface, string plugTypeGroup, int? sort, IConnector connector = null)
        {
            return new Port(name, networkInterface, plugTypeGroup, sort, connector);
        }
        public static Project CreateProject(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            var now = DateTime.Now;
            return new Project(name)
            {
                CreationTime = now,
                LastWriteTime = now
            };
        }

        public static Rack CreateRack(string mlfb)
        {
            return new Rack(mlfb)
            {
            };
        }

        /// <summary>
        /// Only the name is checked; positionInContainer is passed through without a range check.
        /// </summary>
        public static Sketch CreateSketch(string name, int positionInContainer)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            return new Sketch(name, positionInContainer);
        }

        public static SketchContainer CreateSketchContainer()
        {
            return new SketchContainer();
        }

        public static SketchItem CreateSketchItem(string name, string type, Transform transform, string parameter = null)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            if (string.IsNullOrEmpty(type))
            {
                throw new ArgumentNullException("type");
            }

            // The transform is checked for null before its Width and Height are read, so a missing
            // transform throws ArgumentNullException and not NullReferenceException.
            if (transform == null)
            {
                throw new ArgumentNullException("transform");
            }

            // Only Width and Height must be real numbers; any other transform values are not
            // checked here.
            if (double.IsNaN(transform.Width) || double.IsNaN(transform.Height))
            {
                throw new ArgumentException("Not all required transform values for SketchItem creation set.");
            }

            // The match is exact and case-sensitive: "SketchRack" selects a rack, but "sketchrack"
            // falls through to the exception below.
            switch (type)
            {
                case "SketchBox":
                    return new SketchBox(name, transform);
                case "SketchRack":
                    // The parameter is used only for racks; when it is null the rack gets
                    // "Rack_35mm", and the other item types ignore the parameter entirely.
                    return new SketchRack(name, transform, parameter ?? "Rack_35mm");
                case "SketchDevice":
                    return new SketchDevice(name, transform);
                case "SketchPlaceholder":
                    return new SketchPlaceholder(name, transform);
            }

            // Any type string outside the four cases ends here, and the rejected value is put in
            // the message.
            throw new ArgumentOutOfRangeException("type", type, "Unspecified sketch item type (VALUE: '" + type + "')");
        }
        public static Slot CreateSlot()
        {
            return new Slot();
        }
        public static Slot CreateSlot(string name)
        {
            // The name is assigned through the GraphElement view of the slot; the slot's position
            // is left at whatever the Slot constructor sets.
            var slot = CreateSlot();
            ((GraphElement)slot).Name = name;
            return slot;
        }

        public static Slot CreateSlot(string name, int slotPositionInRack)
        {
            var slot = CreateSlot();
            ((GraphElement)slot).Name = name;
            slot.SlotPositionInRack = slotPositionInRack;

            return slot;
        }

        /// <summary>
        /// Name and position both come from the slot type, so a null slotType fails with
        /// NullReferenceException when SlotName is read.
        /// </summary>
        public static Slot CreateSlot(SlotType slotType)
        {
            var slot = CreateSlot();
            ((GraphElement)slot).Name = slotType.SlotName;
            slot.SlotPositionInRack = slotType.SlotPositionInRack;

            return slot;
        }

        public static IEnumerable<Slot> CreateSlots(IEnumerable<string> slotNames)
        {
            // Select is lazy: each enumeration of the result calls CreateSlot again, so
            // enumerating it twice gives two different sets of Slot objects, and slotNames is not
            // read until then.
            return slotNames.Select(x => CreateSlot(x));
        }

        /// <summary>
        /// Like CreateProject, the name is checked and both time stamps are set from the same clock
        /// read.
        /// </summary>
        public static Solution CreateSolution(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            var now = DateTime.Now;
            return new Solution(name)
            {
                CreationTime = now,
                LastWriteTime = now
            };
        }
        public static WirelessLan CreateWirelessLan()
        {
            return new WirelessLan();
        }
    }
}
