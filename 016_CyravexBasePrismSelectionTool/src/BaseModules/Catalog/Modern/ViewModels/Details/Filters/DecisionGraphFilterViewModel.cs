/*
 * Filters a catalog item through a decision graph built from the item and the filter settings of
 * the decision graph service. The constructor fills FilterItems from a subgraph evaluation and
 * creates one subscribed FilterOptionViewModel per selection option of each graph category. If the
 * service is not a DecisionGraphService or no graph is created, the object stays without options
 * or items. Each option change rebuilds FilterItems from the subgraph, while preview counts are
 * measured against the initial filter items, which UpdateInitialFilterItems replaces.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.ServiceLocation;
using Cyravex.Shared;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details.Filters;

internal class DecisionGraphFilterViewModel: FilterPresenterViewModel
{
    #region Fields

    private readonly IDecisionGraph _decisionGraph;
    private readonly IDecisionGraphEvaluationService _decisionGraphEvaluationService;

    private ObservableCollection<FilterOptionViewModel> _filterOptions;
    private List<CatalogFilterItem> _initialFilterItems;

    #endregion Fields

    #region Constructors and Destructors

    public DecisionGraphFilterViewModel(ICatalogItem catalogItem, IEnumerable<CatalogFilterItem> initialFilterItems)
        : base(catalogItem)
    {
        _decisionGraphEvaluationService = ServiceLocator.Current.GetInstance<IDecisionGraphEvaluationService>();

        var decisionGraphService = ServiceLocator.Current.GetInstance<IDecisionGraphService>();
        // Copied before any early return, so GetPreviewResultCount always has a list; a null
        // argument throws from ToList.
        _initialFilterItems = initialFilterItems.ToList();

        // Only the concrete DecisionGraphService exposes FilterSettings. With any other
        // implementation the constructor returns with no graph, options or filter items.
        if (decisionGraphService is not DecisionGraphService select)
        {
            return;
        }

        _decisionGraph = decisionGraphService.CreateDecisionGraph(CatalogItem.Item, select.FilterSettings);

        if (null == _decisionGraph)
        {
            return;
        }

        FilterItems.Clear();
        FilterItems.AddRange(CalculateFilterItems(ProductService).Select(
            item => new CatalogFilterItem(item)));

        foreach (var category in _decisionGraph.GetSelectionCategories())
        {
            FilterOptions.AddRange(
                _decisionGraph.GetSelectionOptions(category).Select(option => {
                    var filterOption = new FilterOptionViewModel(option, category, GetPreviewResultCount);
                    filterOption.OptionChanged += OnOptionChanged;

                    return filterOption;
                }));
        }

        RefreshCommands();
        RaiseOptionChanged();
    }

    #endregion Constructors and Destructors

    #region Public Properties

    public override int ActiveFilterCount => FilterOptions.Count(option => null != option.Value);

    public ObservableCollection<FilterOptionViewModel> FilterOptions => _filterOptions ??= new ObservableCollection<FilterOptionViewModel>();

    #endregion Public Properties

    #region Methods

    /// <summary>
    /// Evaluates a subgraph for the current culture and lists every Device as a "DeviceType" item
    /// keyed by ProductType, then every Article as an "Article" item keyed by Mlfb. A null subgraph
    /// yields an empty list.
    /// </summary>
    private IEnumerable<ICatalogItem> CalculateFilterItems(IProductService productService)
    {
        var filterItems = new List<ICatalogItem>();

        var graph = _decisionGraphEvaluationService.CreateSubGraph(_decisionGraph, LocaleAppComponent.CurrentCulture, false, productService);

        if (null == graph)
        {
            return filterItems;
        }

        var devices = graph.GetIdentifiables<Device>();
        filterItems.AddRange(devices.Select(device =>
            new CatalogItem(device.ProductType, null, null, "DeviceType", null, true)));

        var articles = graph.GetIdentifiables<Article>();

        filterItems.AddRange(articles.Select(article => new CatalogItem(article.Mlfb, null, null, "Article", null, true)));

        return filterItems;
    }

    public override void Dispose()
    {
        base.Dispose();

        // Goes through the property, so an empty collection is used if FilterOptions was never
        // read, for example when the constructor returned early.
        FilterOptions.ForEach(option => {
            option.OptionChanged -= OnOptionChanged;
            option.Dispose();
        });

        FilterOptions.Clear();
    }

    /// <summary>
    /// Counts are taken relative to the target catalog items of the initial filter items, not to
    /// the current FilterItems.
    /// </summary>
    private int GetPreviewResultCount(SelectionOption option)
    {
        return _decisionGraphEvaluationService.GetPreviewCountForFilterOption(_initialFilterItems.Select(item => item.TargetCatalogItem), option,
            _decisionGraph, LocaleAppComponent.CurrentCulture, ProductService);
    }

    /// <summary>
    /// RaiseOptionChanging and RaiseOptionChanged bracket the rebuild of FilterItems; the argument
    /// is unused. Options refresh one after another on the calling thread.
    /// </summary>
    private void OnOptionChanged(FilterOptionViewModel filterOption)
    {
        RaiseOptionChanging();

        FilterItems.Clear();
        FilterItems.AddRange(CalculateFilterItems(ProductService).Select(item => new CatalogFilterItem(item)));

        RaiseOptionChanged();
        RefreshCommands();

        foreach (var option in FilterOptions) {
            option.Refresh();
        }
    }
#pragma warning disable MA0064

    protected override void OnResetCategoryCommandExecute(SelectionCategory category)
    {
        if (null == category) {
            return;
        }

        var optionsToReset = FilterOptions.Where(option => option.Category == category);
        ResetFilterOption(optionsToReset);
    }

    private void ResetFilterOption(IEnumerable<FilterOptionViewModel> options)
    {
        options.ForEach(option => option.ResetOption());

        OnOptionChanged(null);
    }
#pragma warning restore MA0064

    public override void ResetFilter()
    {
        FilterOptions.ForEach(option => option.ResetOption());
        OnOptionChanged(null);
    }

    public void UpdateInitialFilterItems(IEnumerable<CatalogFilterItem> newInitialFilterItems)
    {
        // Only preview counts depend on this set, because FilterItems always come from the
        // subgraph; the recompute refreshes the options so they pick up new counts.
        _initialFilterItems = newInitialFilterItems.ToList();
        OnOptionChanged(null);
    }

    #endregion Methods
}
