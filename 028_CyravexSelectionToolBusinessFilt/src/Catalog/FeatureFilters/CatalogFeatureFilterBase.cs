/*
 * Abstract base for catalog filters that depend on feature flags; it stores the injected
 * IFeatureService for subclasses and leaves GetFilterItems to them.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Business.Filters.Catalog.FeatureFilters;

public abstract class
  CatalogFeatureFilterBase(IFeatureService featureService) : ICatalogFilter
{
  protected IFeatureService FeatureService = featureService;

  public abstract IEnumerable<CatalogItem> GetFilterItems(Slot slot, Device device, ISolutionGraph solutionGraph, CatalogItem parentCatalogItem, IEnumerable<CatalogItem> catalogList, IProductService productService);
}
