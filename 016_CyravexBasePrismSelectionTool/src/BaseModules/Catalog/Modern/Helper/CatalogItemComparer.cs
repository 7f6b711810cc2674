// Smart-sort comparers of catalog entries (default and Nectar models), written like the product search's comparers.
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.AI;
using Cyravex.Base.Prism.SelectionTool.AI.Nectar;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Helper
{
    /// <summary>Orders catalog entries by the smart assistant's score for the articles already in the solution.</summary>
    internal class CatalogItemComparer : SmartComparer<CatalogItemViewModel>
    {
        public CatalogItemComparer(ISolutionGraph graph) : base(GetMlfbs(graph))
        {
        }

        internal static IEnumerable<string> GetMlfbs(ISolutionGraph graph)
        {
            return graph.GetIdentifiables<Article>().Select(article => article.Mlfb);
        }

        protected override string GetEntity(CatalogItemViewModel item)
        {
            return item?.CatalogItem?.Id;
        }
    }

    /// <summary>Orders catalog entries by the Nectar model's score for the articles already in the solution.</summary>
    internal class NectarCatalogItemComparer : SmartComparerNectar<CatalogItemViewModel>
    {
        public NectarCatalogItemComparer(ISolutionGraph graph) : base(CatalogItemComparer.GetMlfbs(graph))
        {
        }

        protected override string GetEntity(CatalogItemViewModel item)
        {
            return item?.CatalogItem?.Id;
        }
    }
}
