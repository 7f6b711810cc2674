/*
 * Compares advanced search results by their Id, seeding the SmartComparer base with the MLFBs of
 * the solution graph's Article identifiables; a null item yields a null key.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.AI;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.TstCloud.Business.ProjectionEntities;

namespace Cyravex.SelectionTool.Product.ProductSearch.ValueObjects
{
  class ProductSearchComparer : SmartComparer<AdvancedSearchResultItem>
  {
    #region Constructors

    public ProductSearchComparer(ISolutionGraph graph) : base(GetMlfbs(graph))
    {
    }

    static IEnumerable<string> GetMlfbs(ISolutionGraph graph)
    {
      return graph.GetIdentifiables<Article>().Select(a => a.Mlfb);
    }

    #endregion

    #region Functions

    protected override string GetEntity(AdvancedSearchResultItem item)
    {
      return item?.Id;
    }

    #endregion
  }
}
