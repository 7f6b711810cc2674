/*
 * Builds a filter panel from a plugin catalog item's single-selection filters, turning each filter
 * value into a boolean option under one category per filter. Two maps tie the pieces together:
 * each option view model maps to its filter, and the filter id plus "|" plus option id maps to the
 * filter value. When an option changes, options are reset or the item list is replaced,
 * OnOptionChanged raises changing, recomputes FilterItems, raises changed, refreshes commands and
 * then refreshes every option. An item stays only if the filter of every set option accepts it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.Catalog;
using Cyravex.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;
using Cyravex.ServiceLocation;
using PluginCatalogArticle = Cyravex.Plugin.PluginCatalogArticle;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details.Filters;

internal class PluginFilterViewModel : FilterPresenterViewModel
{
    public ObservableCollection<FilterOptionViewModel> FilterOptions { get; } = new();

    private IReadOnlyList<CatalogFilterItem> _allItems;
    private readonly Dictionary<string, IFilterValue> _optionIdToFilterValue = new Dictionary<string, IFilterValue>();
    private readonly Dictionary<FilterOptionViewModel, ICatalogFilter> _viewModelToFilter = new Dictionary<FilterOptionViewModel, ICatalogFilter>();


    public PluginFilterViewModel(PluginFilterCatalogItem catalogItem, IEnumerable<CatalogFilterItem> allItems) : base(catalogItem)
    {
        var cultureProvider = ServiceLocator.Current.GetInstance<ICultureProvider>();
        // Copied into a list so the items can be filtered again on every option change.
        _allItems = allItems.ToList();
        // Filters that are not single-selection filters get no options.
        foreach (var filter in catalogItem.Filters.OfType<ISingleSelectionFilter>())
        {
            AddFilterOptions(filter, cultureProvider);
        }

        UpdateItems();
    }

    /// <summary>
    /// Counts options whose Value is set, which for these boolean options means checked.
    /// </summary>
    public override int ActiveFilterCount => FilterOptions.Count(f => f.Value != null);

    private IEnumerable<CatalogFilterItem> CalculateFilterItems()
    {
        List<CatalogFilterItem> matchingItems = new List<CatalogFilterItem>();
        foreach (CatalogFilterItem item in _allItems)
        {
            PluginCatalogArticle pluginItem = null;
            // Plugin items use their plugin article, configurator items are wrapped by article
            // number, and any other item is skipped and never appears in the result.
            if (item.TargetCatalogItem is PluginCatalogItem targetCatalogItem)
            {
                pluginItem = targetCatalogItem.PluginItem as PluginCatalogArticle;
            }
            else if (item.TargetCatalogItem is PluginCatalogConfiguratorItem configuratorItem)
            {
                pluginItem = new PluginCatalogArticleWrapper(configuratorItem.Mlfb);
            }

            if (pluginItem is null)
            {
                continue;
            }

            bool allOptionsMatch = true;
            // With no option set, every item that has a plugin article passes.
            foreach (FilterOptionViewModel filterOptionViewModel in FilterOptions.Where(o => o.Value != null))
            {
                // Every option in FilterOptions was registered in AddFilterOptions, so this lookup
                // finds each one.
                ICatalogFilter filter = _viewModelToFilter[filterOptionViewModel];
                // Option ids are per-filter counters starting at "0". The shared dictionary is
                // keyed by the filter id together with the option id, so each filter keeps its
                // own values.
                IFilterValue filterValue = _optionIdToFilterValue[filter.Id + "|" + ((BooleanOption)filterOptionViewModel.Option).SelectionTypeId];
                // An item fails only when both IsMatch overloads, the article one and the entry
                // one, reject it.
                if (!filter.IsMatch(pluginItem, filterValue) && !filter.IsMatch((PluginCatalogEntry)pluginItem, filterValue))
                {
                    allOptionsMatch = false;
                }
            }

            if (allOptionsMatch)
            {
                matchingItems.Add(item);
            }
        }

        return matchingItems;
    }

    private void AddFilterOptions(ISingleSelectionFilter single, ICultureProvider cultureProvider)
    {
        int optionIndex = 0;
        string categoryName = single.GetText(cultureProvider.GetCurrentCulture());
        // The category name is read once in the current culture, but option labels call their text
        // delegate on every read.
        SelectionCategory selectionCategory = new SelectionCategory(((ICatalogFilter)single).Id, "Single", null)
        {
            Name = categoryName
        };
        foreach (IFilterValue filterValue in single.Values)
        {
            string optionId = optionIndex.ToString();
            ++optionIndex;
            // For example, the second value of a filter with id "A" is stored under "A|1".
            _optionIdToFilterValue[((ICatalogFilter)single).Id + "|" + optionId] = filterValue;
            var viewModel = new PluginFilterOptionViewModel(new BooleanOption(optionId), selectionCategory, () => filterValue.GetText(cultureProvider.GetCurrentCulture()));
            viewModel.OptionChanged += OnOptionChanged;
            FilterOptions.Add(viewModel);
            // Each option is linked to its owning filter so CalculateFilterItems can reach it from
            // the view model.
            _viewModelToFilter.Add(viewModel, single);
        }
    }

    private void OnOptionChanged(FilterOptionViewModel filterOptionViewModel)
    {
        // The argument is unused, so the reset paths pass null.
        RaiseOptionChanging();
        UpdateItems();
        RaiseOptionChanged();
        RefreshCommands();
        foreach (var item in FilterOptions)
        {
            // These options have no count function, so Refresh only clears and re-raises a null
            // PreviewCount.
            item.Refresh();
        }
    }

    protected override void OnResetCategoryCommandExecute(SelectionCategory category)
    {
        if (null == category)
        {
            return;
        }

        // Categories are compared by reference, and each filter has one category instance, so only
        // that filter's options are reset.
        IEnumerable<FilterOptionViewModel> view = FilterOptions.Where(option => option.Category == category);
        ResetFilterOption(view);
    }

    public override void ResetFilter()
    {
        foreach (var optionViewModel in FilterOptions)
        {
            optionViewModel.ResetOption();
        }
        // ResetOption raises no OptionChanged, so results are recomputed once here after all
        // resets.
        OnOptionChanged(null);
    }

    private void ResetFilterOption(IEnumerable<FilterOptionViewModel> options)
    {
        foreach (FilterOptionViewModel filterOptionViewModel in options)
        {
            filterOptionViewModel.ResetOption();
        }
        OnOptionChanged(null);
    }

    public void UpdateInitialFilterItems(IEnumerable<CatalogFilterItem> newInitialFilterItems)
    {
        _allItems = newInitialFilterItems.ToList();
        OnOptionChanged(null);
    }

    private void UpdateItems()
    {
        // Clearing before adding keeps no stale items when the new result is empty.
        FilterItems.Clear();
        var objToAdd = CalculateFilterItems();
        FilterItems.AddRange(objToAdd);
    }

    /// <summary>
    /// Adds a Text label that calls its delegate on every read.
    /// </summary>
    private sealed class PluginFilterOptionViewModel : FilterOptionViewModel
    {
        private readonly Func<string> _text;

        public PluginFilterOptionViewModel(SelectionOption option, SelectionCategory category, Func<string> text) :
            base(option, category)
        {
            _text = text;
        }

        public string Text => _text();
    }
}
