/*
 * Builds the tree shown in the export properties viewer popup. The top level holds the solution's
 * outgoing-edge nodes, except configuration-option and article containers, and each node
 * recursively adds children chosen by its type. Each node lists the export properties the
 * collector reports per plugin, labelled with the plugin's assembly name and sorted. Property
 * lists are fetched lazily and cached, but the display name counts the properties of the whole
 * subtree, so reading it pulls in the lists of every descendant. The full child tree is built
 * eagerly when the top-level view model is constructed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Graph;

using Cyravex.Business.SelectionTool.Services;

using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.QuadatoExportPropertiesViewer.ViewModel
{
    internal class QuadatoExportPropertyViewerViewModel : BasePopupViewModel
    {
        private readonly QuadatoExportPropertyCollector _propertyCollector;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IProductService _productService;
        public List<IdentifiableWithQuadatoPropertiesViewModel> Identifiables { get; } = new();

        public QuadatoExportPropertyViewerViewModel(QuadatoExportPropertyCollector propertyCollector, ISolutionGraph solutionGraph, IProductService productService)
        {
            _propertyCollector = propertyCollector;
            _solutionGraph = solutionGraph;
            _productService = productService;
            Init();
        }

        private void Init()
        {
            Solution solution = _solutionGraph.GetSolution();
            // Only nodes reached by outgoing edges of the solution are taken here, with containers
            // excluded; deeper levels are added by each child view model.
            IEnumerable<Identifiable> descendants = _solutionGraph
                .GetNodesFromOutgoingEdges<Identifiable>(solution).Where(i => i is not ConfigurationOptionContainer && i is not ArticleContainer);
            Identifiables.AddRange(descendants.Select(ToViewModel));
        }

        private IdentifiableWithQuadatoPropertiesViewModel ToViewModel(Identifiable identifiable)
        {
            return new IdentifiableWithQuadatoPropertiesViewModel(identifiable, _propertyCollector, _solutionGraph, _productService);
        }
    }

    /// <summary>
    /// One row per property, holding the formatted value, the source assembly name and the property
    /// key.
    /// </summary>
    internal class QuadatoPropertyViewModel
    {
        public string Source { get; }
        public string Value { get; }
        public Cyravex.Shared.TstEcad.EcadExportProperty Property { get; }

        public QuadatoPropertyViewModel(Cyravex.Shared.Units.ValueWithUnit value, string source, Cyravex.Shared.TstEcad.EcadExportProperty property)
        {
            // The value is shown as the display value followed by the unit in parentheses.
            Value = $"{value.AsDisplayValue(null)} ({value.Unit})";
            Source = source;
            Property = property;
        }
    }

    internal class IdentifiableWithQuadatoPropertiesViewModel
    {
        private readonly QuadatoExportPropertyCollector _propertyCollector;
        private readonly Identifiable _entity;
        private readonly string _identifiableName;

        private List<QuadatoPropertyViewModel> _properties;

        public string DisplayName
        {
            get
            {
                // Falls back to the entity's Type when the name is empty or whitespace, for
                // example when the product service returns no text for an article.
                var name = string.IsNullOrWhiteSpace(_identifiableName) ? _entity.Type : _identifiableName;
                // hiddenProperties is the count held by descendants. With 3 own properties and
                // children totalling 2 and 4, PropertyCountIncludingChildren is 9 and the name
                // reads "Name (3 + 6)"; with no descendant properties it is just "Name (3)".
                var hiddenProperties = PropertyCountIncludingChildren - Properties.Count;
                return hiddenProperties == 0
                    ? $"{name} ({Properties.Count})"
                    : $"{name} ({Properties.Count} + {hiddenProperties})";
            }
        }

        public int PropertyCountIncludingChildren => Properties.Count +
                                                     Identifiables.Sum(i => i.PropertyCountIncludingChildren);

        /// <summary>
        /// Extracted on first access and then cached, so later changes in what the collector
        /// returns are not reflected.
        /// </summary>
        public List<QuadatoPropertyViewModel> Properties => _properties ??= ExtractProperties(_entity, _propertyCollector);

        public List<IdentifiableWithQuadatoPropertiesViewModel> Identifiables { get; } = new();

        public IdentifiableWithQuadatoPropertiesViewModel(Identifiable identifiable, QuadatoExportPropertyCollector propertyCollector, ISolutionGraph solutionGraph, IProductService productService)
        {
            _propertyCollector = propertyCollector;
            _entity = identifiable;
            _identifiableName = NameFor(identifiable, productService);
            // Recursion builds the entire subtree inside the constructor and stops at nodes for
            // which ChildIdentifiables yields nothing.
            Identifiables.AddRange(
                ChildIdentifiables(identifiable, solutionGraph).Select(i =>
                    new IdentifiableWithQuadatoPropertiesViewModel(i, propertyCollector, solutionGraph, productService)
                )
            );
        }

        private static string NameFor(IGraphElement identifiable, IProductService productService)
        {
            // Articles are named by the product text for their Mlfb in the current culture; every
            // other element uses its graph Name.
            if (identifiable is Article article)
                return productService.GetArticleText(article.Mlfb, CultureInfo.CurrentCulture);

            return identifiable.Name;
        }

        private IEnumerable<Identifiable> ChildIdentifiables(Identifiable identifiable, ISolutionGraph solutionGraph)
        {
            // Only Device, ExtensibleGroup and Project nodes have children; every other type is a
            // leaf.
            return identifiable switch
            {
                // Device is special, because config options articles aren't ordered and would be exported otherwise
                Device device => device.GetArticlesNonNetworkWithOrderOnly<Article>(solutionGraph),
                ExtensibleGroup or Project => solutionGraph.GetNodesFromOutgoingEdges<Identifiable>(identifiable),
                _ => Enumerable.Empty<Identifiable>()
            };
        }

        private List<QuadatoPropertyViewModel> ExtractProperties(Identifiable identifiable, QuadatoExportPropertyCollector propertyCollector)
        {
            // Sorted by the property's string form and then by source assembly, so a property
            // reported by several plugins appears as adjacent rows.
            return IterateProperties(identifiable, propertyCollector)
                .OrderBy(p => p.Property.ToString())
                .ThenBy(p => p.Source)
                .ToList();
        }

        private IEnumerable<QuadatoPropertyViewModel> IterateProperties(Identifiable identifiable, QuadatoExportPropertyCollector propertyCollector)
        {
            foreach (var (plugin, properties) in propertyCollector.GetPropertiesByPlugin(identifiable))
            {
                // The source label is the simple name from plugin.GetName() and is the same for
                // all properties of that plugin.
                var assemblyName = plugin.GetName().Name;

                foreach (var (property, valueWithUnit) in properties)
                {
                    var viewModel = new QuadatoPropertyViewModel(valueWithUnit, assemblyName, property);
                    yield return viewModel;
                }
            }
        }
    }
}
