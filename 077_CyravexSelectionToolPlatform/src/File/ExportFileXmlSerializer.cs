using Cyravex.Business.SelectionTool.Constants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Cyravex.SelectionTool.Platform.File
{
    ///<summary>
    /// Serialize business data to xml.
    ///</summary>
    public class ExportFileXmlSerializer : SolutionGraphVisitor, IDisposable
    {
        /// <summary>
        /// The xml node names
        /// </summary>
        public struct Xml
        {
            /// <summary>
            /// The xml attribute names
            /// </summary>
            public struct Attributes
            {
                /// <summary>
                /// The article order number
                /// </summary>
                public const string OrderNumber = "OrderNumber";
                /// <summary>
                /// The device and network key
                /// </summary>
                public const string Id = "Id";
                /// <summary>
                /// The article type
                /// </summary>
                public const string Type = "Type";
            }
            /// <summary>
            /// The node names
            /// </summary>
            public struct Elements
            {
                /// <summary>
                /// The network address
                /// </summary>
                public const string Adress = "adress";
                /// <summary>
                /// The article
                /// </summary>
                public const string Article = "article";
                /// <summary>
                /// The articles container
                /// </summary>
                public const string Articles = "articles";
                /// <summary>
                /// The identifiable root
                /// </summary>
                public const string Business = "business";
                /// <summary>
                /// The configurator
                /// </summary>
                public const string Configurator = "configurator";
                ///<summary>
                /// The configurator information
                ///</summary>
                public const string ConfiguratorInformation = "configuratorInformation";
                /// <summary>
                /// The configurator version
                /// </summary>
                public const string ConfiguratorVersion = "configuratorVersion";
                /// <summary>
                /// The device
                /// </summary>
                public const string Device = "device";
                /// <summary>
                /// The devices
                /// </summary>
                public const string Devices = "devices";
                /// <summary>
                /// The network interface
                /// </summary>
                public const string Interface = "interface";
                /// <summary>
                /// The property key
                /// </summary>
                public const string Key = "key";
                /// <summary>
                /// The network interface name
                /// </summary>
                public const string Name = "name";
                /// <summary>
                /// The root network node
                /// </summary>
                public const string Network = "network";
                /// <summary>
                /// The network element
                /// </summary>
                public const string NetworkConnection = "networkConnection";
                /// <summary>
                /// The network connections container
                /// </summary>
                public const string NetworkConnections = "networkConnections";
                /// <summary>
                /// The network container
                /// </summary>
                public const string Networks = "networks";
                /// <summary>
                /// The project
                /// </summary>
                public const string Project = "project";
                /// <summary>
                /// The projects
                /// </summary>
                public const string Projects = "projects";
                /// <summary>
                /// The properties
                /// </summary>
                public const string Properties = "properties";
                /// <summary>
                /// The property
                /// </summary>
                public const string Property = "property";
                /// <summary>
                /// The identifiable root
                /// </summary>
                public const string SiemensIndustryConfiguration = "siemensIndustryConfiguration";
                /// <summary>
                /// The solution element
                /// </summary>
                public const string Solution = "solution";
                /// <summary>
                /// The property value
                /// </summary>
                public const string Value = "value";
            }
        }

        ///<summary>
        /// Create a new xml serializer instance.
        ///</summary>
        public ExportFileXmlSerializer()
        {
            // Empty properties are left out by default, so a null property value writes no element
            // unless a caller turns this off before serializing.
            IgnoreEmptyProperties = true;
        }

        /// <summary>
        /// The filter is static and is replaced by each Serialize call, so every instance shares
        /// the most recent filter; two serializations running at once would use whichever filter
        /// was set last.
        /// </summary>
        private static Func<KeyValuePair<string, object>, bool> _propertyFilter;

        private ConfiguratorInformation _configInfo;
        /// <summary>
        /// contains information about configurator
        /// </summary>
        public ConfiguratorInformation ConfigInfo => _configInfo ?? (_configInfo = new ConfiguratorInformation());

        /// <summary>
        /// Occurs if output writer formatting is requested.
        /// </summary>
        public event Action<XmlTextWriter> WriterFormatting;

        /// <summary>
        /// The element stack for node composition
        /// </summary>
        private readonly Stack<XElement> _xElements = new Stack<XElement>();

        /// <summary>
        /// create the information element
        /// </summary>
        /// <returns>information element or nil</returns>
        protected XElement CreateConfiguratorInformationElement()
        {
            // With neither a configurator name nor a version the information element is left out
            // entirely, even if properties are set.
            if (ConfigInfo.Configurator == null && ConfigInfo.Version == null)
            {
                return null;
            }

            var element = new XElement(Xml.Elements.ConfiguratorInformation);
            if (ConfigInfo.Configurator != null)
            {
                element.Add(new XElement(Xml.Elements.Configurator, ConfigInfo.Configurator));
            }
            if (ConfigInfo.Version != null)
            {
                element.Add(new XElement(Xml.Elements.ConfiguratorVersion, ConfigInfo.Version));
            }
            // A null result from CreatePropertiesElement is ignored by XElement.Add, so no empty
            // properties element is written.
            element.Add(CreatePropertiesElement(ConfigInfo.Properties));
            return element;
        }

        /// <summary>
        /// create the properties element and filter  properties 
        /// </summary>
        /// <param name="properties">the properties</param>
        /// <returns>properties element or nil, if properties is nil or no property is exportable</returns>
        protected XElement CreatePropertiesElement(IEnumerable<KeyValuePair<string, object>> properties)
        {
            if (null == properties)
            {
                return null;
            }
            // The filter runs before the empty check, so a list whose entries are all filtered out
            // returns null rather than an empty properties element.
            var exportablePropertyDictionary = properties.Where(_propertyFilter).ToList();
            if (!exportablePropertyDictionary.Any())
            {
                return null;
            }
            var element = new XElement(Xml.Elements.Properties);
            foreach (var property in exportablePropertyDictionary)
            {
                // Entries with a null or empty key are skipped, which can leave an empty
                // properties element when every remaining key is empty.
                if (!string.IsNullOrEmpty(property.Key))
                    element.Add(CreatePropertyElement(property));
            }
            return element;
        }

        /// <summary>
        /// create property element
        /// </summary>
        /// <param name="property">the property</param>
        /// <returns>property element or nil</returns>
        protected XElement CreatePropertyElement(KeyValuePair<string, object> property)
        {
            if (null == property.Key)
            {
                return null;
            }
            // Only null counts as empty here; an empty string value is still written as an empty
            // value element.
            if (IgnoreEmptyProperties && null == property.Value)
            {
                return null;
            }
            return new XElement(Xml.Elements.Property,
                    new XElement(Xml.Elements.Key, property.Key),
                    new XElement(Xml.Elements.Value, property.Value));
        }

        /// <inheritdoc />
        public void Dispose()
        {
            // This removes only the default handler; any handlers added by callers stay
            // subscribed.
            if (null != WriterFormatting)
            {
                WriterFormatting -= OnWriterFormatting;
            }
            _xElements.Clear();
        }

        /// <summary>
        /// Get or set whether empty properties will be ignored.
        ///</summary>
        public bool IgnoreEmptyProperties { get; set; }

        /// <summary>
        /// Sets indented formatting on the given writer.
        /// </summary>
        protected void OnWriterFormatting(XmlTextWriter writer)
        {
            // The method only changes layout settings; four spaces per nesting level.
            ArgumentNullException.ThrowIfNull(writer, nameof(writer));
            writer.Formatting = Formatting.Indented;
            writer.Indentation = 4;
            writer.IndentChar = ' ';
        }

        /// <summary>
        /// Serialize business data to a file.
        /// </summary>
        /// <param name="graph">The business data to serialise</param>
        /// <param name="file">The file to serialize to</param>
        ///<param name="propertyFilter"> filter for properties</param>
        public void Serialize(ISolutionGraph graph, string file, Func<KeyValuePair<string, object>, bool> propertyFilter)
        {
            ArgumentNullException.ThrowIfNull(graph, nameof(graph));
            if (string.IsNullOrEmpty(file))
            {
                throw new ArgumentNullException("file");
            }

            Serialize(graph, file, false, propertyFilter);
        }

        /// <summary>
        /// Serialize business data to a file.
        /// </summary>
        /// <param name="graph">The business data to serialise</param>
        /// <param name="file">The file to serialize to</param>
        ///<param name="setFormatting"> whether to set output formatting or not</param>
        ///<param name="propertyFilter"> filter for properties</param>
        public void Serialize(ISolutionGraph graph, string file, bool setFormatting, Func<KeyValuePair<string, object>, bool> propertyFilter)
        {
            ArgumentNullException.ThrowIfNull(graph, nameof(graph));
            if (string.IsNullOrEmpty(file))
            {
                throw new ArgumentNullException("file");
            }

            // The file writer is created here and closed at the end of this method; if
            // serialization throws, it is not closed.
            var writer = new XmlTextWriter(file, Encoding.UTF8);

            // set required formatting
            if (setFormatting)
            {
                // if not set - initialize
                if (WriterFormatting == null)
                {
                    // The default indentation handler is added only when no caller has subscribed,
                    // so a caller's own handler takes the place of the default.
                    WriterFormatting += OnWriterFormatting;
                }

                // set requested formatting
                WriterFormatting.Invoke(writer);
            }

            Serialize(graph, writer, propertyFilter);
            writer.Flush();
            writer.Close();
        }

        /// <summary>
        /// Serialize business data to a stream.
        /// </summary>
        /// <param name="graph">The business data to serialise</param>
        /// <param name="stream">The stream to serialize to</param>
        ///<param name="propertyFilter"> filter for properties</param>
        public void Serialize(ISolutionGraph graph, Stream stream, Func<KeyValuePair<string, object>, bool> propertyFilter)
        {
            Serialize(graph, stream, false, propertyFilter);
        }

        /// <summary>
        /// Serialize business data to a stream.
        /// </summary>
        /// <param name="graph">The business data to serialise</param>
        /// <param name="stream">The stream to serialize to</param>
        ///<param name="setFormatting"> whether to set output formatting or not</param>
        ///<param name="propertyFilter"> filter for properties</param>
        public void Serialize(ISolutionGraph graph, Stream stream, bool setFormatting, Func<KeyValuePair<string, object>, bool> propertyFilter)
        {
            ArgumentNullException.ThrowIfNull(graph, nameof(graph));
            ArgumentNullException.ThrowIfNull(stream, nameof(stream));

            // The stream is flushed but not closed, so the caller keeps ownership of the stream
            // and must dispose it.
            var writer = new XmlTextWriter(stream, Encoding.UTF8);

            // set required formatting
            if (setFormatting)
            {
                // if not set - initialize
                if (WriterFormatting == null)
                {
                    WriterFormatting += OnWriterFormatting;
                }

                // set requested formatting
                WriterFormatting.Invoke(writer);
            }

            Serialize(graph, writer, propertyFilter);
            writer.Flush();
        }

        /// <summary>
        /// Serialize business data using a writer.
        /// </summary>
        /// <param name="graph">The business data to serialise</param>
        /// <param name="writer">The writer instance to be used to serialize to the desired location</param>
        ///<param name="propertyFilter"> filter for properties</param>
        public void Serialize(ISolutionGraph graph, XmlWriter writer, Func<KeyValuePair<string, object>, bool> propertyFilter)
        {
            ArgumentNullException.ThrowIfNull(graph, nameof(graph));
            ArgumentNullException.ThrowIfNull(writer, nameof(writer));

            // The filter is required here; CreatePropertiesElement passes it straight to Where,
            // which would fail on null.
            _propertyFilter = propertyFilter ?? throw new ArgumentNullException(nameof(propertyFilter));
            var business = new XElement(Xml.Elements.Business);
            var root = new XElement(Xml.Elements.SiemensIndustryConfiguration, business);
            // The business element is pushed as the base of the stack; VisitSolution checks for it
            // as its parent.
            _xElements.Push(business);

            var document = new XDocument(new XDeclaration("1.0", "utf-8", "yes"), root);
            // The whole graph is visited before the information element is added, so configurator
            // information comes after business inside the root.
            Visit(graph);
            // insert information at top level
            root.Add(CreateConfiguratorInformationElement());
            // The declaration marks the document as standalone UTF-8; the document is written only
            // after the full tree is built.
            document.Save(writer);
        }

        /// <inheritdoc />
        protected override void VisitArticle(Article article)
        {
            // Each visit checks that the element on top of the stack has the expected container
            // name, so a visitor that calls children in the wrong order fails at once instead of
            // writing a misplaced element.
            var parent = _xElements.Peek();
            if (Xml.Elements.Articles != parent.Name.LocalName)
            {
                throw new ImportFileXmlDeserializerException("missing element articles");
            }
            // The order number is the article's only identifying attribute, so an article without
            // one cannot be written.
            if (string.IsNullOrEmpty(article.Mlfb))
            {
                throw new ExportFileXmlSerializerException("article without mlfb");
            }

            var attribute = new XAttribute(Xml.Attributes.OrderNumber, article.Mlfb);
            // The list is built before the element is created, so the filter runs over a stable
            // snapshot of the properties.
            var properties = article.GetProperties(true).ToList();
            var element = new XElement(Xml.Elements.Article, attribute, CreatePropertiesElement(properties));
            parent.Add(element);
            // The article stays on the stack while its children are visited, so nested articles
            // and network connections are added under it.
            _xElements.Push(element);
            base.VisitArticle(article);
            _xElements.Pop();
        }

        /// <inheritdoc />
        protected override void VisitArticles(IEnumerable<Article> articles)
        {
            var parent = _xElements.Peek();
            if (Xml.Elements.Device != parent.Name.LocalName
                && Xml.Elements.Article != parent.Name.LocalName
                && Xml.Elements.Solution != parent.Name.LocalName)
            {
                throw new ImportFileXmlDeserializerException("missing element device, article, or solution");
            }

            // The container is attached only after the children are visited and only if something
            // was added, so an empty list writes no empty container element.
            var element = new XElement(Xml.Elements.Articles);
            _xElements.Push(element);
            base.VisitArticles(articles);
            if (!element.IsEmpty)
            {
                parent.Add(element);
            }
            _xElements.Pop();
        }

        /// <inheritdoc />
        protected override void VisitDevice(Device device)
        {
            var parent = _xElements.Peek();
            if (Xml.Elements.Devices != parent.Name.LocalName)
            {
                throw new ImportFileXmlDeserializerException("missing element devices");
            }
            // Type is checked, but DeviceTypeId is what gets written to the Type attribute.
            if (string.IsNullOrEmpty(device.Type))
            {
                throw new ExportFileXmlSerializerException("device has no type");
            }

            var attribute = new XAttribute(Xml.Attributes.Type, device.DeviceTypeId);
            var element = new XElement(Xml.Elements.Device, attribute, CreatePropertiesElement(device.GetProperties(true)));
            parent.Add(element);
            _xElements.Push(element);
            base.VisitDevice(device);
            _xElements.Pop();
        }

        /// <inheritdoc />
        protected override void VisitDevices(IEnumerable<Device> devices)
        {
            var parent = _xElements.Peek();
            if (Xml.Elements.Project != parent.Name.LocalName
                && Xml.Elements.Solution != parent.Name.LocalName)
            {
                throw new ImportFileXmlDeserializerException("missing parent element of device");
            }

            var element = new XElement(Xml.Elements.Devices);
            _xElements.Push(element);
            base.VisitDevices(devices);
            if (!element.IsEmpty)
            {
                parent.Add(element);
            }
            _xElements.Pop();
        }

        /// <inheritdoc />
        protected override void VisitNetwork(Network network)
        {
            ArgumentNullException.ThrowIfNull(network, nameof(network));
            if (string.IsNullOrEmpty(network.Name))
            {
                throw new ExportFileXmlSerializerException("network without name");
            }

            var parent = _xElements.Peek();
            if (Xml.Elements.Networks != parent.Name.LocalName)
            {
                throw new ImportFileXmlDeserializerException("missing element networks");
            }

            var attribute = new XAttribute(Xml.Attributes.Id, network.Name);
            var element = new XElement(Xml.Elements.Network, attribute, CreatePropertiesElement(network.GetPropertyDictionary()));
            parent.Add(element);
            _xElements.Push(element);
            base.VisitNetwork(network);
            _xElements.Pop();
        }

        /// <inheritdoc />
        protected override void VisitNetworkInterface(NetworkInterface networkInterface)
        {
            var parent = _xElements.Peek();
            if (Xml.Elements.NetworkConnections != parent.Name.LocalName)
            {
                throw new ImportFileXmlDeserializerException("missing element networkConnections");
            }

            // A connection is written only when the interface has a named network, an address and
            // a name; otherwise it is skipped silently and its children are not visited.
            var network = NetworkHelper.GetNetwork(Graph, networkInterface);
            if (string.IsNullOrEmpty(network?.Name))
            {
                return;
            }
            if (string.IsNullOrEmpty(networkInterface.Address))
            {
                return;
            }
            if (string.IsNullOrEmpty(networkInterface.Name))
            {
                return;
            }

            // The network is written by name, matching the Id attribute that VisitNetwork writes
            // on the network element.
            var element = new XElement(Xml.Elements.NetworkConnection,
                new XElement(Xml.Elements.Network, network.Name),
                new XElement(Xml.Elements.Adress, networkInterface.Address),
                new XElement(Xml.Elements.Name, networkInterface.Name)
                );
            parent.Add(element);
            _xElements.Push(element);
            base.VisitNetworkInterface(networkInterface);
            _xElements.Pop();
        }

        /// <inheritdoc />
        protected override void VisitNetworkInterfaces(IEnumerable<NetworkInterface> networkInterfaces)
        {
            var parent = _xElements.Peek();
            if (Xml.Elements.Article != parent.Name.LocalName)
            {
                throw new ImportFileXmlDeserializerException("missing element article");
            }

            var element = new XElement(Xml.Elements.NetworkConnections);
            _xElements.Push(element);
            base.VisitNetworkInterfaces(networkInterfaces);
            if (!element.IsEmpty)
            {
                parent.Add(element);
            }
            _xElements.Pop();
        }

        /// <inheritdoc />
        protected override void VisitNetworks(IEnumerable<Network> networks)
        {
            var parent = _xElements.Peek();
            if (Xml.Elements.Solution != parent.Name.LocalName)
            {
                throw new ImportFileXmlDeserializerException("missing element solution");
            }

            var element = new XElement(Xml.Elements.Networks);
            _xElements.Push(element);
            base.VisitNetworks(networks);
            if (!element.IsEmpty)
            {
                parent.Add(element);
            }
            _xElements.Pop();
        }

        /// <inheritdoc />
        protected override void VisitProject(Project project)
        {
            var parent = _xElements.Peek();
            if (Xml.Elements.Projects != parent.Name.LocalName)
            {
                throw new ImportFileXmlDeserializerException("missing element projects");
            }

            var element = new XElement(Xml.Elements.Project, CreatePropertiesElement(project.GetProperties(true)));
            parent.Add(element);
            _xElements.Push(element);
            base.VisitProject(project);
            _xElements.Pop();
        }

        /// <inheritdoc />
        protected override void VisitProjects(IEnumerable<Project> projects)
        {
            var parent = _xElements.Peek();
            if (Xml.Elements.Solution != parent.Name.LocalName
                && Xml.Elements.Project != parent.Name.LocalName)
            {
                throw new ImportFileXmlDeserializerException("missing parent element of project");
            }

            var element = new XElement(Xml.Elements.Projects);
            _xElements.Push(element);
            base.VisitProjects(projects);
            if (!element.IsEmpty)
            {
                parent.Add(element);
            }
            _xElements.Pop();
        }

        /// <inheritdoc />
        protected override void VisitSolution(Solution solution)
        {
            // A null solution writes nothing, and the business element stays empty.
            if (null == solution)
            {
                return;
            }
            var parent = _xElements.Peek();
            if (Xml.Elements.Business != parent.Name.LocalName)
            {
                throw new ImportFileXmlDeserializerException("missing element siemensIndustryConfiguration");
            }

            var element = new XElement(Xml.Elements.Solution, CreatePropertiesElement(solution.GetProperties(true)));
            parent.Add(element);
            _xElements.Push(element);
            base.VisitSolution(solution);
            _xElements.Pop();
        }
    }
}
