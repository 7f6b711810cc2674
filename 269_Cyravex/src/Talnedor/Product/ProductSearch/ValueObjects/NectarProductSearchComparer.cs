using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.AI.Nectar;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.TstCloud.Business.ProjectionEntities;

namespace Cyravex.Talnedor.Product.ProductSearch.ValueObjects
{
    /// <summary>
    /// The implementation of a <see cref="ISmartComparer"/> for comparing <see cref="AdvancedSearchResultItem"/>.
    /// </summary>
    internal class NectarProductSearchComparer : SmartComparerNectar<AdvancedSearchResultItem>
    {
        /// <inheritdoc />
        public NectarProductSearchComparer(ISolutionGraph graph) : base(GetMlfbs(graph))
        {
        }

        /// <summary>
        /// Gets all mlfbs, so all <see cref="Article.Mlfb"/> that are already contained in the <paramref name="graph"/>.
        /// </summary>
        /// <param name="graph">The graph which contains the device article mlfbs in the case the graph is not null.</param>
        /// <returns>All mlfbs of the devices within the <paramref name="graph"/>. That can be an empty enumeration.</returns>
        private static IEnumerable<string> GetMlfbs(ISolutionGraph graph)
        {
            // Evaluated lazily by the base class. A null graph throws here, and articles with a
            // null Mlfb pass on unchanged.
            return graph.GetIdentifiables<Article>().Select(a => a.Mlfb);
        }

        /// <inheritdoc />
        protected override string GetEntity(AdvancedSearchResultItem item)
        {
            // A null item gives a null key instead of an exception.
            return item?.Id;
        }
    }
}
