/*
 * View model for the software article list of the selected PPU. UpdatedExternally, which Update
 * calls, rebuilds Groupings from the provider with a leading entry whose Grouping is null and
 * stands for all groupings. Re-selecting a grouping then rebuilds SoftwareItems from that
 * grouping's filters, lets SelectionLogic preselect default articles, and refreshes
 * FilteredSoftwareItems from SearchText. The IUpdatingRelatedSoftwareArticlesViewModel members
 * react to one article changing by enabling, disabling or deselecting the related articles that
 * the grouping filters list. BlockUpdates makes external update requests return without doing
 * anything.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;

using Cyravex.Collections;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Structure.Software;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Software.Structure;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Software.ViewModels;

internal class MasterViewModel : MasterViewModelBase, IUpdatingRelatedSoftwareArticlesViewModel, IUpdatingViewModel
{
    private readonly ILocalizationService _localizationService;
    private readonly IUpdateHandler _updateHandler;
    /// <summary>
    /// Null, or an entry whose Grouping is null, means all groupings of the current PPU are used.
    /// </summary>
    private SoftwareGroupingViewModel? _selectedGrouping;
    private readonly SelectionLogic _selectionLogic;
    private string? _searchText;
    private readonly IDialogService _dialogService;
    private readonly IPopupService _popupService;
    private readonly ISinumerikOneDataProvider _provider;

    /// <summary>
    /// SoftwareItems holds every article of the chosen groupings, and FilteredSoftwareItems holds
    /// the subset matching SearchText; both are refilled in place rather than replaced.
    /// </summary>
    public FastObservableCollection<SoftwareItemViewModel> SoftwareItems { get; private set; } = new();
    public FastObservableCollection<SoftwareItemViewModel> FilteredSoftwareItems { get; private set; } = new();
    /// <summary>
    /// After UpdateGroupings, index 0 is always the entry that stands for all groupings.
    /// </summary>
    public FastObservableCollection<SoftwareGroupingViewModel> Groupings { get; } = new();

    public MasterViewModel(ILocalizationService localizationService,
                           IUpdateHandler updateHandler,
                           IDialogService dialogService,
                           IPopupService popupService,
                           ISinumerikOneDataProvider dataProvider)
    {
        _localizationService = localizationService;
        _updateHandler = updateHandler;
        _dialogService = dialogService;
        _popupService = popupService;
        _provider = dataProvider;

        GenericJsonLoader.LoadItems<ModelSoftwareGroupings>("Cyravex.Tst.Product.Sinumerik.SinumerikOne.Software.Structure.SoftwareFilters.json");
        _selectionLogic = new SelectionLogic(_updateHandler);

        ShowSoftwareInfoCommand = new DelegateCommand<SoftwareItemViewModel>(ShowSoftwareInfo);
    }

    public ArticleListMode ArticleListMode => ArticleListMode.ArticleSelection;
    public ICommand ShowSoftwareInfoCommand { get; }
    #region Grouping

    public SoftwareGroupingViewModel? SelectedGrouping
    {
        get => _selectedGrouping;
        set
        {
            // Assigning the same value does nothing, and assigning null only stores and notifies,
            // so the current articles stay as they are.
            if (Equals(_selectedGrouping, value)) return;
            _selectedGrouping = value;
            OnPropertyChanged(nameof(SelectedGrouping));
            if (value != null)
            {
                UpdateArticles();
            }
        }
    }

    /// <summary>
    /// Asks the provider on every call, so the result follows whatever PPU the update handler
    /// reports at that moment.
    /// </summary>
    private List<SoftwareGrouping> GetSoftwareGroupings()
    {
        FilterSoftwareModelOne ppu = _updateHandler.GetFilterModelOne();

        return _provider.GetSoftwareGroupings(ppu.SelectedPpu);
    }

    /// <summary>
    /// Runs lazily; callers that need a stable list materialise it with ToList.
    /// </summary>
    private IEnumerable<SoftwareGrouping> GetSelectedGroupings()
    {
        if (_selectedGrouping?.Grouping == null)
        {
            foreach (SoftwareGrouping grouping in GetSoftwareGroupings())
            {
                yield return grouping;
            }
        }
        else
        {
            yield return _selectedGrouping.Grouping;
        }
    }
    #endregion

    #region Search text
    /// <summary>
    /// Gets or sets a search-term to filter catalog items.
    /// </summary>
    public string SearchText
    {
        // An unset search text reads as empty.
        get => _searchText ?? string.Empty;
        set
        {
            if (_searchText == value)
            {
                return;
            }

            _searchText = value;
            UpdateFilteredSoftwareFilters();
            OnPropertyChanged(nameof(FilteredSoftwareItems));
        }
    }

    protected virtual void UpdateFilteredSoftwareFilters()
    {
        // A set of the matching article numbers makes each lookup cheap, and filtering
        // SoftwareItems keeps the items in their original order.
        HashSet<string> filteredCatalogItems = FilterSoftwareItems().ToHashSet();
        List<SoftwareItemViewModel> filteredSoftwareFilters = SoftwareItems.Where(v => filteredCatalogItems.Contains(v.Mlfb)).ToList();

        FilteredSoftwareItems.Clear();
        FilteredSoftwareItems.AddRange(filteredSoftwareFilters);
    }

    #endregion

    public override void Reset()
    {
        // Only the full item list is cleared here.
        base.Reset();

        SoftwareItems.Clear();
    }
    private void ShowSoftwareInfo(SoftwareItemViewModel softwareItemViewModel)
    {
        InformationHelper.ShowArticlePopup(softwareItemViewModel.Mlfb, false, _dialogService, _popupService);
    }

    protected IEnumerable<string> FilterSoftwareItems()
    {
        // ArticleFilter gets every article number and the current search text, and it returns the
        // numbers that match.
        return new ArticleFilter(_provider).FilterItems(SoftwareItems.Select(v => v.Mlfb), SearchText);
    }

    /// <summary>
    /// Routing through UpdatedExternally means BlockUpdates also suppresses Update.
    /// </summary>
    public override void Update() => UpdatedExternally();

    private void UpdateArticles()
    {
        FilterSoftwareModelOne model = _updateHandler.GetFilterModelOne();
        // Without a PPU the method returns before clearing, so the previous items stay visible.
        if (model.SelectedPpu == null)
            return;

        SoftwareItems.Clear();

        List<SoftwareGrouping> groupings = GetSelectedGroupings().ToList();

        // Flattens the filters of all chosen groupings, so the maximum lookup below sees every
        // filter in one list.
        List<SoftwareFilter> articles = groupings.SelectMany(x => x.Items).ToList();

        SoftwareList softwareList = new(model, _provider, articles);

        // Articles that carry a count get their maximum from GetMaxSoftware, while plain articles
        // are capped at 1; counted items are listed first.
        IEnumerable<SoftwareItemViewModel> items = softwareList.ValuesWithCount.Select(m => new SoftwareItemViewModel(_localizationService, this, _updateHandler, m, GetMaxSoftware(model, m, articles)))
                                                .Union(softwareList.Values.Select(m => new SoftwareItemViewModel(_localizationService, this, _updateHandler, m, 1)));
        SoftwareItems.AddRange(items);

        // Default selection works on the underlying SoftwareItem models, not on the view models.
        IEnumerable<SoftwareItem> selectedSoftwareItems = softwareList.ValuesWithCount.Union(softwareList.Values);
        _selectionLogic.SelectDefaultSoftwareArticles(model, selectedSoftwareItems);
        // Applies the current search text to the freshly built items.
        UpdateFilteredSoftwareFilters();
    }

    /// <summary>
    /// A filter's Max wins only when it is above 1. For example, Max 4 gives 4, while Max 1, Max 0
    /// or no matching filter falls back to the provider's maximum for that PPU and article. The
    /// first filter with a matching article number is used.
    /// </summary>
    private int GetMaxSoftware(FilterSoftwareModel model, ArticleListItem m, IEnumerable<SoftwareFilter> softwareFilter)
    {
        SoftwareFilter? applicableFilter = softwareFilter.FirstOrDefault(x => x.Mlfb == m.Mlfb);
        if (applicableFilter == null || applicableFilter.Max <= 1)
        {
            return _provider.MaxSoftware(model.SelectedPpu, m.Mlfb);
        }
        return applicableFilter.Max;
    }

    public override void UpdatedExternally()
    {
        // A caller sets this while it changes related articles, so the rebuild below does not run
        // in the middle of that work.
        if (BlockUpdates)
        {
            return;
        }

        UpdateGroupings();
    }

    private void UpdateGroupings()
    {
        // The previous selection is captured before Clear, because its title is needed to pick the
        // matching entry again.
        SoftwareGroupingViewModel? previouslySelected = _selectedGrouping;

        Groupings.Clear();
        // A null grouping makes GetSelectedGroupings return every grouping.
        Groupings.Add(new SoftwareGroupingViewModel(null));
        Groupings.AddRange(GetSoftwareGroupings().Select(g => new SoftwareGroupingViewModel(g)));

        // The entries are new objects, so the setter always runs and rebuilds the articles. The
        // entry with the previous title is chosen again if there is one; otherwise the "all" entry
        // is chosen.
        SelectedGrouping = Groupings.FirstOrDefault(g => g.Grouping != null && g.Grouping.Title == previouslySelected?.Grouping?.Title) ?? Groupings.First();
    }
    #region IUpdatingRelatedSoftwareArticlesViewModel

    public bool BlockUpdates { get; set; }
    public string? UpdatingRelatedArticles { get; set; }
    public void SelectIfAllowedCombination(string mlfb, bool enabled)
    {
        // The filter model is fetched fresh because the PPU may have changed since the articles
        // were built.
        FilterSoftwareModelOne model = _updateHandler.GetFilterModelOne();
        // The returned value is not used here.
        _selectionLogic.SelectionIfAllowedCombination(model, mlfb, enabled);
    }

    public void DisableIncludingSoftwareArticles(string mlfb, bool disabled)
    {
        // The filter comes from all groupings of the current PPU, not only from the selected one.
        SoftwareFilter? softwareFilter = GetSelectedSoftwareFilter(mlfb);

        if (softwareFilter == null)
        {
            return;
        }

        foreach (string automaticallyIncludedSoftwareArticle in softwareFilter.AutomaticallyIncludedSoftwareArticles)
        {
            SoftwareItemViewModel? relatedSoftwareArticle = SoftwareItems.FirstOrDefault(si => si.Mlfb == automaticallyIncludedSoftwareArticle);
            if (relatedSoftwareArticle != null)
            {
                relatedSoftwareArticle.IsEnabled = !disabled;
                // Included articles are deselected both when they are disabled and when they are
                // enabled again.
                relatedSoftwareArticle.IsSelected = false;
            }
        }
    }

    private SoftwareFilter? GetSelectedSoftwareFilter(string mlfb)
    {
        // Returns the first filter with this article number across all groupings, or null when no
        // filter has it.
        return GetSoftwareGroupings().SelectMany(sg => sg.Items).ToList().Find(sf => sf.Mlfb == mlfb);
    }

    public void DisableExcludingSoftwareArticles(string mlfb, bool disabled)
    {
        SoftwareFilter? softwareFilter = GetSelectedSoftwareFilter(mlfb);

        if (softwareFilter == null)
        {
            return;
        }

        foreach (string automaticallyExcludedSoftwareArticle in softwareFilter.AutomaticallyExcludedSoftwareArticles)
        {
            SoftwareItemViewModel? relatedSoftwareArticle = SoftwareItems.FirstOrDefault(si => si.Mlfb == automaticallyExcludedSoftwareArticle);
            if (relatedSoftwareArticle != null)
            {
                relatedSoftwareArticle.IsEnabled = !disabled;
                // Unlike the including case, re-enabling leaves the current selection alone.
                if (disabled)
                    relatedSoftwareArticle.IsSelected = false;
            }
        }
    }

    public void EnableAllDependentSoftwareArticles(string mlfb, bool enabled)
    {
        // Each filter that lists mlfb as required gets its displayed article enabled; nothing is
        // disabled here, and articles that are not shown are skipped.
        List<SoftwareFilter> relevantSoftwareFilters = GetSoftwareGroupings().SelectMany(sg => sg.Items).ToList();
        foreach (SoftwareFilter softwareFilter in relevantSoftwareFilters)
        {
            if (softwareFilter.RequiredSoftwareArticles.Contains(mlfb))
            {
                SoftwareItemViewModel? softwareItemViewModel = SoftwareItems.FirstOrDefault(si => si.Mlfb == softwareFilter.Mlfb);
                if (softwareItemViewModel != null)
                {
                    softwareItemViewModel.IsEnabled = true;
                }
            }
        }
    }
    #endregion
}
