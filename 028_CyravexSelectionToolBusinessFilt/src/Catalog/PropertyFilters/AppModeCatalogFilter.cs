/*
 * Keeps catalog items whose "AppMode" article property is empty or names the current application
 * mode, and drops the rest.
 */
using System;
using System.Collections.Generic;
using Cyravex.Business.App;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Filters.Catalog.PropertyFilters;

internal class AppModeCatalogFilter : ICatalogFilter
{
  private readonly IApplicationMode _applicationMode;

  public AppModeCatalogFilter(IApplicationMode applicationMode)
  {
    _applicationMode = applicationMode;
  }

  /// <summary>
  /// Runs lazily through yield, so nothing is checked and no exception is raised until the result
  /// is enumerated, and GetMode is read again for each item that has a value. The property is
  /// looked up by the item's Id, not its Mlfb.
  /// </summary>
  private IEnumerable<CatalogItem> FilterByAppMode(IProductService productService,
    IEnumerable<CatalogItem> catalogItems)
  {
    foreach (var catalogItem in catalogItems)
    {
      string? productMode = productService.GetArticlePropertyValue(catalogItem.Id, "AppMode")?.ToString();

      if (!string.IsNullOrEmpty(productMode))
      {
        // check coherence
        if (!Enum.TryParse<AppMode>(productMode, out var mode))
        {
          // A value that does not parse as an AppMode, using TryParse's default case-sensitive
          // matching, stops the whole enumeration instead of skipping the item.
          throw new CatalogFilterException($"{productMode} is not a known application mode.");
        }

        if (_applicationMode.GetMode() == mode)
        {
          yield return catalogItem;
        }
      }
      else
      {
        yield return catalogItem;
      }
    }
  }

  public IEnumerable<CatalogItem> GetFilterItems(
    Slot slot,
    Device device,
    ISolutionGraph solutionGraph,
    CatalogItem parentCatalogItem,
    IEnumerable<CatalogItem> catalogList,
    IProductService productService)
  {
    return FilterByAppMode(productService, catalogList);
  }
}
