/*
 * Rebuilds business objects from an XML element tree and inserts them into a solution graph.
 * Deserialize resets the state and starts the base visitor, which calls the overridden hooks below
 * for each element. A stack holds the model object currently being filled. Each hook creates an
 * object, attaches it to the object on top of the stack, pushes it while the base visits the
 * element's children, and then pops it. Property elements are written onto whatever object is on
 * top of the stack at that moment.
 */
using Cyravex.Business.SelectionTool.Constants;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Xml;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Module = Cyravex.Business.SelectionTool.Model.Module;
using System.Xml.Linq;

namespace Cyravex.SelectionTool.Platform.File
{
    /// <summary>
    /// The deserializer for business data in XML format
    /// </summary>
    public class ImportFileXmlDeserializer : SiemensIndustryConfigurationVisitor, IDisposable
    {
        /// <summary>
        /// Used to look up an article's type from its order number, and to give non-rack articles
        /// their network interfaces and ports.
        /// </summary>
        private readonly IProductService _productService;
        /// <summary>
        /// The bottom entry is the solution, and the top entry is the object whose child elements
        /// are being read.
        /// </summary>
        private readonly Stack<Identifiable> _identifiables = new Stack<Identifiable>();

        /// <summary>
        /// graph which should be deserialized
        /// </summary>
        private ISolutionGraph _graph;

        /// <summary>
        /// Create a new instance of deserializer
        /// </summary>
        public ImportFileXmlDeserializer(IProductService productService)
        {
            _productService = productService;
        }

        /// <summary>
        /// A module parent takes the article directly. Any other parent hands it to that parent if
        /// it is a Device, or else to the most recently pushed Device. Stack enumeration runs from
        /// top to bottom, so First() picks the nearest device, and it throws when the stack holds
        /// none.
        /// </summary>
        private void AddArticle(Identifiable parent, Article article)
        {
            if (parent is Module moduleParent)
            {
                var accessoryArticle = article as Article;
                if (null == accessoryArticle)
                {
                    throw new ImportFileXmlDeserializerException("article is not an accessory");
                }
                moduleParent.Add(accessoryArticle, _graph);
            }
            else
            {
                (parent as Device ?? _identifiables.OfType<Device>().First()).Add(article, _graph);

                // Racks are the only articles that skip the network interface and port setup.
                if (!(article is Rack))
                    SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(article, _graph, _productService);
            }
        }

        /// <summary>
        /// Maps a full type name to a factory call. An unknown name returns null, and VisitArticle
        /// turns that into an exception that names the type.
        /// </summary>
        private Article CreateArticle(string type, string orderNumber)
        {
            switch (type)
            {
                case "Accessory":
                    return SolutionFactory.CreateAccessory(orderNumber);

                case "Module":
                    return SolutionFactory.CreateModule(orderNumber);

                case "Rack":
                    return SolutionFactory.CreateRack(orderNumber);

                case "OrderDelta":
                    return SolutionFactory.CreateOrderDelta(orderNumber);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Deserialize business data from given xml element.
        /// </summary>
        /// <param name="graph">The <see cref="ISolutionGraph">graph</see> in which the read data will be inserted</param>
        /// <param name="rootElement">The xml element to be used for deserializaton</param>
        public void Deserialize(ISolutionGraph graph, XElement rootElement)
        {
            ArgumentNullException.ThrowIfNull(rootElement, nameof(rootElement));
            _graph = graph ?? throw new ArgumentNullException("graph");
            // Clearing the stack discards objects left over from an earlier call that stopped
            // partway.
            _identifiables.Clear();
            Visit(rootElement);
        }

        /// <inheritdoc />
        protected override void VisitArticle(XElement element)
        {
            var orderNumber = element.GetAttributeValue("OrderNumber");
            if (string.IsNullOrEmpty(orderNumber))
            {
                throw new ImportFileXmlDeserializerException("attribute OrderNumber of device not defined");
            }

            // A Type child property takes precedence. The product service lookup is used only when
            // that property is missing or empty.
            var articleType = XElementHelper.GetChildPropertyValue(element, "Type");
            if (string.IsNullOrEmpty(articleType))
            {
                articleType = _productService.GetArticleType(orderNumber);
                if (string.IsNullOrEmpty(articleType))
                    throw new ImportFileXmlDeserializerException("no article type available");

                // The service returns a short code, which is mapped to a factory name. For
                // example, "M" becomes "Module".
                articleType = GetTypeFromArticleType(articleType);
            }

            var article = CreateArticle(articleType, orderNumber);
            if (null == article)
            {
                throw new ImportFileXmlDeserializerException("invalid article type " + articleType);
            }

            // For example, an article element with no IsOrder property gets IsOrder set to true.
            // If the element has one, this step leaves IsOrder unchanged.
            var throughFamilySelection = XElementHelper.GetProperties(element).All(property => XElementHelper.GetPropertyKeyValue(property).Key != SystemPropertyNames.IsOrder);
            if (throughFamilySelection)
            {
                article.IsOrder = true;
            }

            // The parent is read before the new article is pushed, so it is the enclosing project,
            // device, module or article.
            var parent = _identifiables.Peek();
            AddArticle(parent, article);

            _identifiables.Push(article);
            base.VisitArticle(element);
            _identifiables.Pop();
        }

        /// <summary>
        /// An unknown code throws ArgumentOutOfRangeException here, not the deserializer's own
        /// exception type.
        /// </summary>
        private static string GetTypeFromArticleType(string articleType)
        {
            switch (articleType)
            {
                case "A":
                    return "Accessory";

                case "M":
                    return "Module";

                case "R":
                    return "Rack";

                case "OrderDelta":
                    return "OrderDelta";

                default:
                    throw new ArgumentOutOfRangeException($"invalid article type {articleType}");
            }
        }

        /// <inheritdoc />
        protected override void VisitDevice(XElement element)
        {
            // The cast assumes the top of the stack is a Project and throws InvalidCastException
            // for any other type.
            var project = (Project)_identifiables.Peek();
            var devices = ProjectHelper.GetDirectDevices(_graph, project, false).ToList();
            var type = element.GetAttributeValue("Type");
            if (string.IsNullOrEmpty(type))
            {
                throw new ImportFileXmlDeserializerException("attribute Type of device not defined");
            }

            // The name counts the project's existing direct devices. With two devices already
            // present, this one is named "Imported Device 3".
            var device = SolutionFactory.CreateDevice($"Imported Device {devices.Count + 1}", type);
            ProjectHelper.AddDevice(_graph, project, device);
            _identifiables.Push(device);
            base.VisitDevice(element);
            _identifiables.Pop();
        }

        /// <inheritdoc />
        protected override void VisitProject(XElement element)
        {
            var project = (Project)_identifiables.Peek();
            var projects = ProjectHelper.GetProjects(_graph, project).ToList();
            // Sub-projects are numbered the same way from the current project's existing projects.
            // For example, one existing project gives "Imported Project 2".
            var subProject = SolutionFactory.CreateProject($"Imported Project {projects.Count + 1}");
            ProjectHelper.AddProject(_graph, project, subProject);
            _identifiables.Push(subProject);
            base.VisitProject(element);
            _identifiables.Pop();
            // Set after the children are visited, so it records when the import of the whole
            // sub-project finished.
            subProject.LastWriteTime = DateTime.Now;
        }

        /// <inheritdoc />
        protected override void VisitProperty(XElement element)
        {
            // The key and value are written onto the object on top of the stack, which is the
            // nearest enclosing solution, project, device or article.
            base.VisitProperty(element);
            var identifiable = _identifiables.Peek();
            var property = XElementHelper.GetPropertyKeyValue(element);
            identifiable.SetProperty(property.Key, property.Value, true);
        }

        /// <inheritdoc />
        protected override void VisitSolution(XElement element)
        {
            // The solution is added straight to the graph and becomes the bottom of the stack for
            // every nested element.
            var solution = SolutionFactory.CreateSolution("importedSolution");
            _graph.Add(solution);
            _identifiables.Push(solution);
            base.VisitSolution(element);
            _identifiables.Pop();
            solution.LastWriteTime = DateTime.Now;
        }

        ///<inheritdoc />
        public void Dispose()
        {
        }
    }
}
