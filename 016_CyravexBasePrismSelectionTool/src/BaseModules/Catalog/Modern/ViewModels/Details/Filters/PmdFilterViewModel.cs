// PmdFilterViewModel: the catalog filter panel over the products' master data (PMD) columns, written from
// FilterViewModel (its "Pmd" filter type), PmdOptionHelper and FilterCalculator, like the decision-graph and plug-in panels.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details.Filters;

/// <summary>
/// Offers, per category of the catalog item's decision graph, the values that the shown products hold in the
/// category's master-data column; the chosen values narrow the products down.
/// </summary>
internal class PmdFilterViewModel : FilterPresenterViewModel
{
    /// <summary>
    /// The product service is used only later, to build a FilterCalculator each time the filtered
    /// items are recomputed.
    /// </summary>
    private readonly IProductService _productService;
    private readonly PmdOptionHelper _optionHelper;
    /// <summary>
    /// A full copy of the unfiltered items; every recalculation starts from this list, so removing
    /// a choice can bring items back.
    /// </summary>
    private readonly List<CatalogFilterItem> _initialFilterItems;

    /// <summary>
    /// The constructor builds every option from the decision graph first and fills FilterItems
    /// last. Options must already be subscribed before any user choice can reach OnOptionChanged.
    /// </summary>
    public PmdFilterViewModel(ITextAppComponent textAppComponent, ILocaleAppComponent localeAppComponent, IProductService productService,
        ICatalogItem catalogItem, IEnumerable<CatalogFilterItem> initialFilterItems) : base(catalogItem)
    {
        _productService = productService;
        _initialFilterItems = initialFilterItems.ToList();
        // The option helper sees only items whose target has a non-empty Mlfb, so items without
        // one never add values to the offered options.
        _optionHelper = new PmdOptionHelper(_initialFilterItems.Select(item => item.TargetCatalogItem.Mlfb).Where(mlfb => !string.IsNullOrEmpty(mlfb)),
            productService, textAppComponent, localeAppComponent);

        // A null decision graph is treated as having no categories, which leaves the panel with no
        // options while FilterItems still holds every initial item.
        var decisionGraph = productService.CreateDecisionGraph(catalogItem);
        foreach (var category in decisionGraph?.GetSelectionCategories() ?? Enumerable.Empty<SelectionCategory>())
        {
            foreach (var option in _optionHelper.GetSelectionOptions(category))
            {
                // The option gets GetPreviewResultCount as a callback, so its preview count is
                // always computed from the panel's current choices.
                var filterOption = new FilterOptionViewModel(option, category, GetPreviewResultCount, IdPrefix);
                filterOption.OptionChanged += OnOptionChanged;
                FilterOptions.Add(filterOption);
            }
        }

        // With no option chosen yet, this fills FilterItems with the unnarrowed result of the
        // calculator.
        UpdateItems();
    }

    public ObservableCollection<FilterOptionViewModel> FilterOptions { get; } = new();

    /// <summary>
    /// An option counts as active exactly when its Value is non-null, the same test
    /// GetActiveOptions uses.
    /// </summary>
    public override int ActiveFilterCount => FilterOptions.Count(option => option.Value != null);

    /// <summary>The chosen values: a boolean option stands for its column value, any other option for its own value.</summary>
    private IEnumerable<OptionWithValue> GetActiveOptions()
    {
        // ToList takes a snapshot, so later option changes do not alter a list already passed to
        // the calculator or the helper.
        return FilterOptions.Where(option => option.Value != null)
            .Select(option => option.Option is BooleanOption booleanOption
                ? new OptionWithValue(booleanOption, booleanOption.TableValue)
                : new OptionWithValue(option.Option, option.Value))
            .ToList();
    }

    private int GetPreviewResultCount(SelectionOption option)
    {
        // The preview pairs the current choices with the candidate option at its table value. This
        // shows how many products would remain if that option were also chosen.
        return _optionHelper.GetPreviewResultCount(GetActiveOptions(), option, option.TableValue);
    }

    private void UpdateItems()
    {
        // A new calculator is built on every update, so it always sees the current active options.
        var calculator = new FilterCalculator(_productService, GetActiveOptions());
        var items = calculator.CalculateFilterItems(_initialFilterItems).Select(item => new CatalogFilterItem(item)).ToList();
        // The collection is cleared and refilled rather than replaced, because FilterItems has no
        // setter and views stay bound to the same instance.
        FilterItems.Clear();
        foreach (var item in items)
        {
            FilterItems.Add(item);
        }
    }

    /// <summary>
    /// The argument is ignored, so the reset methods pass null. The changing event is raised before
    /// the items are recomputed and the changed event after. Options are refreshed last so their
    /// preview counts use the new choices.
    /// </summary>
    private void OnOptionChanged(FilterOptionViewModel filterOption)
    {
        RaiseOptionChanging();
        UpdateItems();
        RaiseOptionChanged();
        RefreshCommands();
        foreach (var option in FilterOptions)
        {
            option.Refresh();
        }
    }

    /// <summary>
    /// A null category does nothing and raises no events.
    /// </summary>
    protected override void OnResetCategoryCommandExecute(SelectionCategory category)
    {
        if (category == null)
        {
            return;
        }

        // Only options of the given category are reset. Recalculation runs once after the loop
        // rather than once per option.
        foreach (var option in FilterOptions.Where(option => option.Category == category))
        {
            option.ResetOption();
        }

        OnOptionChanged(null);
    }

    public override void ResetFilter()
    {
        foreach (var option in FilterOptions)
        {
            option.ResetOption();
        }

        OnOptionChanged(null);
    }

    /// <summary>
    /// Handlers are detached before each option is disposed, so a late OptionChanged cannot reach
    /// this disposed panel.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        foreach (var option in FilterOptions)
        {
            option.OptionChanged -= OnOptionChanged;
            option.Dispose();
        }

        FilterOptions.Clear();
    }
}
