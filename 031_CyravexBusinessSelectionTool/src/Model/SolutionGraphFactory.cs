/*
 * Turns property dictionaries into the typed nodes and edges of a solution graph, and supplies the
 * SolutionGraph container itself. CreateNode reads the "Type" entry and hands off to a private
 * creator, which checks the entries it needs and builds the node. It then copies every entry onto
 * the node and flags Articles that lack an IsOrder value. CreateEdge chooses an edge class in the
 * same way, falling back to a plain IdentifiableAssociation. The nested structs hold the constant
 * key and value strings this marking uses.
 */
namespace Cyravex.Business.SelectionTool.Model
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Cyravex.Collections;
    using Cyravex.Collections.Generic;
    using Cyravex.Graph;
    using Cyravex.Business.SelectionTool.Model.Network;

    /// <summary>
    /// Overrides the GraphFactory hooks so a generic graph loader or cloner produces
    /// solution-specific types; the private Create methods are reached only through the
    /// CreateNode(IDictionary) switch.
    /// </summary>
    public class SolutionGraphFactory : GraphFactory
    {
        #region Node creation methods

        /// <summary>
        /// Gets a node created by a network attribute.
        /// </summary>
        private INode CreateAccessory(string mlfb)
        {
            // An empty string is rejected like null, so a node whose "Mlfb" entry is "" fails the
            // same way as one with no entry; the other mlfb-based creators below follow this rule.
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentNullException("mlfb");
            }

            return new Accessory(mlfb);
        }

        /// <summary>
        /// Gets a node created by a network attribute.
        /// </summary>
        private INode CreateAntenna(string mlfb)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentNullException("mlfb");
            }

            return new Antenna(mlfb);
        }

        /// <summary>
        /// Gets a node created by a network attribute.
        /// </summary>
        private INode CreateArticle(string mlfb)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentNullException("mlfb");
            }

            return new Article(mlfb);
        }

        /// <summary>
        /// Gets a node created by a network attribute.
        /// </summary>
        private INode CreateArticleContainer(string containerType)
        {
            if (string.IsNullOrEmpty(containerType))
            {
                throw new ArgumentNullException("containerType");
            }

            return new ArticleContainer(containerType);
        }

        /// <summary>
        /// Gets a node created by a network attribute.
        /// </summary>
        private INode CreateCable(IDictionary<string, object> properties)
        {
            if (properties == null)
            {
                throw new ArgumentNullException("properties");
            }

            // Unlike the other article-like creators, the Mlfb value is passed on unchecked; only
            // the length is mandatory here.
            string mlfb = properties.GetKeyValue("Mlfb") as string;
            // The cable length comes from the ProposedOrderQuantity entry; a null result aborts
            // creation with FactoryException rather than ArgumentNullException.
            int? length = properties.GetKeyValueAsInt32("ProposedOrderQuantity");

            if (length == null)
            {
                throw new FactoryException("missing length property");
            }

            return new Cable(mlfb, length.Value);
        }

        /// <summary>
        /// Gets a node created by a network attribute.
        /// </summary>
        private INode CreateConfigurationOption(string name, string note)
        {
            // A missing or empty name does not throw: the option is built with the placeholder
            // "dummy" and its Name is then overwritten with the object's own Id.
            if (string.IsNullOrEmpty(name))
            {
                var emptyConfigurationOption = new ConfigurationOption("dummy", note);
                emptyConfigurationOption.Name = emptyConfigurationOption.Id;
                return emptyConfigurationOption;
            }

            return new ConfigurationOption(name, note);
        }

        /// <summary>
        /// Gets a node created by a network attribute.
        /// </summary>
        private INode CreateConfigurationOptionContainer()
        {
            return new ConfigurationOptionContainer();
        }

        /// <summary>
        /// Gets a node created by a network attribute.
        /// </summary>
        private INode CreateConnector(string connectorType)
        {
            if (string.IsNullOrEmpty(connectorType))
            {
                throw new ArgumentNullException("connectorType");
            }

            return new Connector(connectorType);
        }

        /// <summary>
        /// Gets a node created by a network attribute.
        /// </summary>
        private INode CreateDevice(string name, string deviceTypeId)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            if (string.IsNullOrEmpty(deviceTypeId))
            {
                throw new ArgumentNullException("deviceTypeId");
            }

            return new Device(name, deviceTypeId);
        }

        /// <summary>
        /// Builds an edge from a deserialized property set; the "Type" entry selects the class,
        /// e.g. "Slot" yields a Slot.
        /// </summary>
        public override IEdge CreateEdge(IDictionary<string, object> properties)
        {
            IEdge edge;
            // A missing or non-string Type becomes the empty string, which matches no case and so
            // produces an IdentifiableAssociation instead of throwing.
            switch (properties.GetKeyValue("Type") as string ?? string.Empty)
            {
                case "LogicalConnection":
                    edge = new LogicalConnection();
                    break;

                case "Port":
                    edge = new Port();
                    break;

                case "PhysicalConnection":
                    edge = new PhysicalConnection();
                    break;

                case "Slot":
                    edge = new Slot();
                    break;

                case "Connection":
                    edge = new Connection();
                    break;

                default:
                    edge = new IdentifiableAssociation();
                    break;
            }

            // Every entry, "Type" included, is first offered to SetProperty with false as the
            // third argument; entries it declines are stored through the indexer, so no entry is
            // dropped. CreateNode passes true at the same point.
            properties.ForEach(p =>
            {
                if (!edge.SetProperty(p.Key, p.Value, false))
                {
                    edge[p.Key] = p.Value;
                }
            });

            return edge;
        }

        /// <summary>
        /// Builds an edge directly between two existing nodes, choosing the class from the source
        /// node alone.
        /// </summary>
        public override IEdge CreateEdge(INode source, INode target)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (target == null)
            {
                throw new ArgumentNullException("target");
            }

            // A Rack source always gets a Slot edge, whatever the target; every other source gets
            // an IdentifiableAssociation.
            if (source is Rack)
            {
                return new Slot
                {
                    Source = source,
                    Target = target
                };
            }

            return new IdentifiableAssociation
            {
                Source = source,
                Target = target
            };
        }

        /// <summary>
        /// SolutionGraphHelper.CloneGraph casts the result of this method to ISolutionGraph, so
        /// this method must keep returning a type that implements it.
        /// </summary>
        public override IGraph CreateGraph()
        {
            return new SolutionGraph();
        }

        /// <summary>
        /// Gets a node created by a network attribute.
        /// </summary>
        private INode CreateModule(string mlfb)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentNullException("mlfb");
            }

            return new Module(mlfb);
        }

        /// <summary>
        /// Gets a node created by a network attribute.
        /// </summary>
        private INode CreateNetwork(IDictionary<string, object> properties)
        {
            // Dictionary keys are unique, so SingleOrDefault finds at most one match; when there
            // is none, it returns the default pair, whose Key is null.
            KeyValuePair<string, object> networkTypeProperty = properties.SingleOrDefault(p => p.Key == "NetworkType");
            string networkType = networkTypeProperty.Value as string;

            // The test is on the key, not the value: an absent entry gives "dummy", but an entry
            // that is present with a null or non-string value leaves networkType null.
            if (string.IsNullOrEmpty(networkTypeProperty.Key))
            {
                networkType = "dummy";
            }

            return new Network.Network(networkType);
        }

        /// <summary>
        /// Gets a node created by a network attribute.
        /// </summary>
        private INode CreateNetworkInterface(IDictionary<string, object> properties)
        {
            var name = properties.GetKeyValue("Name") as string;
            var networkType = properties.GetKeyValue("NetworkType") as string;
            // PositionInArticle must be a string; Convert.ToInt32 parses it, so "3" becomes 3 and
            // a non-numeric text throws FormatException.
            var positionInArticle = properties.GetKeyValue("PositionInArticle") as string;

            if (positionInArticle == null)
            {
                throw new FactoryException("missing PositionInArticle property");
            }

            // A missing IsVirtual entry makes the interface virtual.
            var isVirtual = properties.GetKeyValueAsBoolean("IsVirtual") ?? true;
            return new NetworkInterface(name, networkType, Convert.ToInt32(positionInArticle), isVirtual);
        }

        public override INode CreateNode()
        {
            // Nodes can only be built from a property dictionary; both parameterless and params
            // overloads throw.
            throw new NotImplementedException("node type not defined");
        }

        public override INode CreateNode(params KeyValuePair<string, object>[] args)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets a node created by a network attribute.
        /// </summary>
        public override INode CreateNode(IDictionary<string, object> properties)
        {
            if (properties == null)
            {
                throw new ArgumentNullException("properties");
            }

            // The lookup yields the default pair when no "Type" entry exists, which is detected by
            // its null Key.
            var type = properties.SingleOrDefault(kvp => kvp.Key == "Type");
            if (type.Key == null)
            {
                // The message lists every entry, e.g. "[Key: Mlfb; Value: 6ES7] ", so the
                // offending input can be identified from the exception alone.
                var sb = new System.Text.StringBuilder();
                properties.ForEach(item => sb.Append(string.Format("[Key: {0}; Value: {1}] ", item.Key, item.Value)));
                throw new FactoryException(string.Format("Type for node not defined. (Properties: {0})", sb));
            }

            INode node;

            // A Type value that is not a string or names no known kind reaches the default case;
            // the message uses the pair's text, e.g. "type [Type, Foo]".
            switch (type.Value as string)
            {
                case "Accessory":
                    node = CreateAccessory(properties.GetKeyValue("Mlfb") as string);
                    break;

                case "Antenna":
                    node = CreateAntenna(properties.GetKeyValue("Mlfb") as string);
                    break;

                case "Article":
                    node = CreateArticle(properties.GetKeyValue("Mlfb") as string);
                    break;

                case "ArticleContainer":
                    node = CreateArticleContainer(properties.GetKeyValue("ContainerType") as string);
                    break;

                case "Cable":
                    node = CreateCable(properties);
                    break;

                case "Connector":
                    node = CreateConnector(properties.GetKeyValue("ConnectorType") as string);
                    break;

                case "Device":
                    node = CreateDevice(properties.GetKeyValue("Name") as string, properties.GetKeyValue("DeviceTypeId") as string);
                    break;

                case "Module":
                    node = CreateModule(properties.GetKeyValue("Mlfb") as string);
                    break;

                case "Network":
                    node = CreateNetwork(properties);
                    break;

                case "NetworkInterface":
                    node = CreateNetworkInterface(properties);
                    break;

                case "OrderDelta":
                    node = CreateOrderDelta(properties.GetKeyValue("Mlfb") as string);
                    break;

                case "Plug":
                    node = CreatePlug(properties.GetKeyValue("Mlfb") as string);
                    break;

                case "Project":
                    node = CreateProject(properties.GetKeyValue("Name") as string);
                    break;

                case "ExtensibleGroup":
                    node = CreateExtensibleGroup(properties.GetKeyValue("Name") as string, properties.GetKeyValue("GroupTypeId") as string);
                    break;
                case "Rack":
                    node = CreateRack(properties.GetKeyValue("Mlfb") as string);
                    break;

                case "Solution":
                    node = CreateSolution(properties.GetKeyValue("Name") as string);
                    break;

                case "WirelessLan":
                    node = CreateWireless();
                    break;
                case "ConfigurationOptionContainer":
                    node = CreateConfigurationOptionContainer();
                    break;
                case "ConfigurationOption":
                    node = CreateConfigurationOption(properties.GetKeyValue("Name") as string, properties.GetKeyValue("Note") as string);
                    break;
                case "SketchContainer":
                    node = CreateSketchContainer();
                    break;
                case "Sketch":
                    // PositionInContainer is the value passed to CreateSketch as its
                    // positionInRack argument.
                    node = CreateSketch(properties.GetKeyValue("Name") as string, properties.GetKeyValueAsInt32("PositionInContainer"));
                    break;
                case "SketchBox":
                    node = CreateSketchBox(properties.GetKeyValue("Name") as string, properties);
                    break;
                case "SketchRack":
                    node = CreateSketchRack(properties.GetKeyValue("Name") as string, properties);
                    break;
                case "SketchDevice":
                    node = CreateSketchDevice(properties.GetKeyValue("Name") as string, properties);
                    break;
                case "SketchPlaceholder":
                    node = CreateSketchPlaceholder(properties.GetKeyValue("Name") as string, properties);
                    break;
                default:
                    throw new NotImplementedException(string.Format("type {0}", type));
            }

            // Runs after construction, so each creator's required values are set first; every
            // entry is then offered to SetProperty with true, and the ones it declines go into the
            // indexer.
            properties.ForEach(p =>
            {
                if (!node.SetProperty(p.Key, p.Value, true))
                {
                    node[p.Key] = p.Value;
                }
            });

            // The check uses the indexer after the copy loop. An Article, or a type derived from
            // it, whose IsOrder reads back as null is not rejected; it is marked with
            // MissingIsOrder = Error for later handling.
            if (node is Article)
            {
                var orderProperty = node["IsOrder"];
                if (orderProperty == null)
                {
                    node[ErrorCodes.Keys.MissingIsOrder] = ErrorCodes.Values.Error;
                }
            }
            return node;
        }

        /// <summary>
        /// Gets a node created by a network attribute.
        /// </summary>
        private INode CreateOrderDelta(string mlfb)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentNullException("mlfb");
            }

            return new OrderDelta(mlfb);
        }

        /// <summary>
        /// Gets a node created by a network attribute.
        /// </summary>
        private INode CreatePlug(string mlfb)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentNullException("mlfb");
            }

            return new Plug(mlfb);
        }

        private INode CreateExtensibleGroup(string name, string groupTypeId)
        {
            // Only groupTypeId is mandatory; a missing name falls back to "dummy", as in
            // CreateProject and CreateSolution.
            if (string.IsNullOrEmpty(groupTypeId))
            {
                throw new ArgumentNullException("groupTypeId");
            }
            var pname = name;
            if (string.IsNullOrEmpty(name))
            {
                pname = "dummy";
            }
            return new ExtensibleGroup(pname, groupTypeId);
        }

        /// <summary>
        /// Gets a node created by a network attribute.
        /// </summary>
        private INode CreateProject(string name)
        {
            string pname = name;
            if (string.IsNullOrEmpty(name))
            {
                pname = "dummy";
            }
            return new Project(pname);
        }

        /// <summary>
        /// Gets a node created by a network attribute.
        /// </summary>
        private INode CreateRack(string mlfb)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentNullException("mlfb");
            }

            return new Rack(mlfb);
        }

        /// <summary>
        /// Both arguments are required; a missing PositionInContainer surfaces as
        /// ArgumentNullException for positionInRack.
        /// </summary>
        private INode CreateSketch(string name, int? positionInRack)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            if (positionInRack == null)
            {
                throw new ArgumentNullException("positionInRack");
            }
            return new Sketches.Sketch(name, positionInRack.Value);
        }

        private INode CreateSketchBox(string name, IDictionary<string, object> properties)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            // Builds the transform only after the name check, so a missing name is reported before
            // any missing coordinate.
            var transform = CreateTransform(properties);

            return new Sketches.SketchBox(name, transform);
        }

        private INode CreateSketchContainer()
        {
            return new Sketches.SketchContainer();
        }

        private INode CreateSketchDevice(string name, IDictionary<string, object> properties)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            var transform = CreateTransform(properties);

            return new Sketches.SketchDevice(name, transform);
        }

        private INode CreateSketchPlaceholder(string name, IDictionary<string, object> properties)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            var transform = CreateTransform(properties);

            return new Sketches.SketchPlaceholder(name, transform);
        }

        private INode CreateSketchRack(string name, IDictionary<string, object> properties)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            var transform = CreateTransform(properties);

            // Every SketchRack gets the fixed rack kind "Rack_35mm"; nothing in the dictionary can
            // change it here.
            return new Sketches.SketchRack(name, transform, "Rack_35mm");
        }
        /// <summary>
        /// Gets a node created by a network attribute.
        /// </summary>
        private INode CreateSolution(string name)
        {
            // A missing or empty name gives a Solution named "dummy" instead of an error.
            var sname = name;

            if (string.IsNullOrEmpty(name))
            {
                sname = "dummy";
            }

            return new Solution(sname);
        }

        /// <summary>
        /// Gets a Transform object with the specified parameters.
        /// </summary>
        /// <param name="properties">The properties</param>
        /// <returns>Transform</returns>
        /// <exception cref="ArgumentNullException">ArgumentNullException - null passed</exception>
        private ValueObjects.Transform CreateTransform(IDictionary<string, object> properties)
        {
            if (properties == null)
            {
                throw new ArgumentNullException("properties");
            }
            // x, y, width and height are mandatory
            var x = properties.GetKeyValueAsDouble("X");
            // X, Y, Width and Height are checked in that order, so only the first missing one is
            // reported, and with SolutionGraphException rather than FactoryException.
            if (x == null)
            {
                throw new SolutionGraphException("tranform object need value for 'x'");
            }
            var y = properties.GetKeyValueAsDouble("Y");
            if (y == null)
            {
                throw new SolutionGraphException("tranform object need value for 'y'");
            }
            var width = properties.GetKeyValueAsDouble("Width");
            if (width == null)
            {
                throw new SolutionGraphException("tranform object need value for 'width'");
            }
            var height = properties.GetKeyValueAsDouble("Height");
            if (height == null)
            {
                throw new SolutionGraphException("tranform object need value for 'height'");
            }
            // Rotation is optional
            var rotation = properties.GetKeyValueAsDouble("Rotation") ?? 0.0;

            // For example, X=10, Y=20, Width=100 and Height=50 with no Rotation entry yield a
            // Transform with Rotation 0.0.
            return new ValueObjects.Transform { X = x.Value, Y = y.Value, Width = width.Value, Height = height.Value, Rotation = rotation };
        }

        /// <summary>
        /// Gets a node created by a network attribute.
        /// </summary>
        private INode CreateWireless()
        {
            return new WirelessLan();
        }

        #endregion

        #region Nested types

        /// <summary>
        /// ErrorCodes.Keys.MissingIsOrder paired with ErrorCodes.Values.Error is the marker that
        /// CreateNode writes on Articles without IsOrder; consumers can test for this key and
        /// value.
        /// </summary>
        public struct ErrorCodes
        {
            public struct Keys
            {
                public const string MissingIsOrder = "MissingIsOrder";
            }

            public struct Values
            {
                public const string Error = "Error";
            }
        }

        /// <summary>
        /// Holds the same key text that CreateNetworkInterface reads as a literal, so both must
        /// stay identical.
        /// </summary>
        public struct PropertyNames
        {
            public const string PositionInArticle = "PositionInArticle";
        }

        #endregion
    }
}
