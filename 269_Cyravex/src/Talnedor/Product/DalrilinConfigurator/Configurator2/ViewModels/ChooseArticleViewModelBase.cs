/*
 * Provides a searchable popup for picking an article for one slot and reconciles the article and
 * filter lists with the search result. Changes to SearchText restart a 500 ms timer, and on its
 * tick Update searches the articles the subclass supplies and rebuilds Mlfbs and Options in place.
 * Refresh subscribes to manager changes and culture changes, and Reset removes those
 * subscriptions, so the two calls are meant to be paired. Picking an article can first open a
 * nested accessory popup for an auxiliary switch; it then runs AcceptCommand. The compare popup
 * can also pick an article.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Popups;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Views.Popups;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Product.Dalrilin.Configurator;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.DalrilinConfigurator.Core;
using Cyravex.Talnedor.Product.DalrilinConfigurator.Configurator2.Views;
using Cyravex.Text;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Configurator2.ViewModels;

/// <summary>
/// Subclasses decide which articles and filters are offered by implementing GetSelectableArticles
/// and GetFilters.
/// </summary>
internal abstract class ChooseArticleViewModelBase : BasePopupViewModel
{
    #region Fields

    /// <summary>
    /// Caches search data; _locale_CultureChanged clears it.
    /// </summary>
    private readonly ArticleSearch _articleSearch;
    private readonly ILocaleAppComponent _locale;
    private readonly IUserSelectionService _userSelectionService;
    private readonly IPopupService _popupService;
    private readonly IProductService _productService;
    /// <summary>
    /// Passed to GetSelectableArticles on every Update.
    /// </summary>
    private readonly string _slotName;
    /// <summary>
    /// Debounces search input: each SearchText change restarts it, and its tick stops it and runs
    /// Update once.
    /// </summary>
    private readonly DispatcherTimer _updateTimer;
    private string _searchText;
    private string _additionalInfoText;
    private readonly ITextProvider<string> _textProvider;
    private readonly IDialogService _dialogService;
    private readonly ICommercialService _commercialService;
    private readonly ITechnicalCompareService _technicalCompareService;

    #endregion


    #region Properties

    /// <summary>
    /// Shared with every MlfbViewModel that FillMlfbList creates; OpenCompare reads its Items.
    /// </summary>
    public CompareSelector<MlfbViewModel> CompareSelector { get; } = new CompareSelector<MlfbViewModel>();

    /// <summary>
    /// List of MLFBs to show.
    /// </summary>
    public ObservableCollection<MlfbViewModel> Mlfbs { get; } = new ObservableCollection<MlfbViewModel>();

    public ObservableCollection<FilterViewModelBase> Options { get; } = new ObservableCollection<FilterViewModelBase>();
    public bool ShowOptions { get; } = true;
    public string AdditionalInfoText
    {
        get => _additionalInfoText;
        set
        {
            // Skips the notification when the text is unchanged.
            if (value == _additionalInfoText)
            {
                return;
            }

            _additionalInfoText = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Mlfbs changes do not notify this computed property, so FillMlfbList and OnChanged raise the
    /// notification for it explicitly.
    /// </summary>
    public bool HasNoMatches => Mlfbs.Count == 0;

    public abstract string TitleTextId { get; }

    protected IManager Manager { get; }
    public SynchronousDelegateCommand<object> OpenCompareCommand { get; }
    /// <summary>
    /// A text of which all words must be contained in an MLFB to mark this MLFB as matching.
    /// </summary>
    public string SearchText
    {
        get => _searchText;
        set
        {
            // Typing three characters less than 500 ms apart triggers one search, 500 ms after the
            // last keystroke.
            if (_searchText == value)
            {
                return;
            }

            _searchText = value;
            DelayedUpdate();
            OnPropertyChanged();
        }
    }

    public ICommand SelectArticleCommand { get; }

    /// <summary>
    /// Null when no entry is selected; if several are selected, the first in list order wins.
    /// </summary>
    public string? SelectedMlfb => Mlfbs.FirstOrDefault(m => m.IsSelected)?.Mlfb;
    public SynchronousDelegateCommand<MlfbViewModel> ShowInfoCommand { get; }

    #endregion


    #region Constructor

    protected ChooseArticleViewModelBase(string slotName, IPopupService popupService, IProductService productService, ILocaleAppComponent locale,
            IManager manager, IUserSelectionService userSelectionService, ITextProvider<string> textProvider, IDialogService dialogService, ICommercialService commercialService, ITechnicalCompareService technicalCompareService)
    {
        _slotName     = slotName;
        _popupService = popupService;
        _productService = productService;
        _locale = locale;
        _userSelectionService = userSelectionService;
        _textProvider = textProvider;
        _dialogService = dialogService;
        _commercialService = commercialService;
        _technicalCompareService = technicalCompareService;
        Manager       = manager;
        _articleSearch = new ArticleSearch(_productService, _locale);

        SelectArticleCommand = new SynchronousDelegateCommand<MlfbViewModel>(SelectArticle);
        ShowInfoCommand = new SynchronousDelegateCommand<MlfbViewModel>(ShowInfo);
        OpenCompareCommand = new SynchronousDelegateCommand<object>(OpenCompare);
        _updateTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500) };
        _updateTimer.Tick += UpdateTimer_Tick;

        // AdditionalInfoText is set only when the current business object is a Device whose type
        // id is in the soft starter set; otherwise it stays null.
        if (userSelectionService.GetSelectedBusinessObject() is Device device
            && DeviceTypes.Dalrilin.SoftStarters.Contains(device.DeviceTypeId))
        {
            var text = textProvider.GetText("Dalrilin.SoftStarters.StsRecommended");
            AdditionalInfoText = text;
        }

        // Fills both lists right away with the initial null SearchText, before any timer tick.
        Update();
    }

    #endregion


    #region Methods

    private void _locale_CultureChanged(object? sender, CultureEventArgs e)
    {
        // Only clears the cache; the list is re-searched at the next Update.
        _articleSearch.ClearCache();
    }

    private FilterViewModelBase? ConstructFilterViewModel(FilterDefinition filter)
    {
        // Kinds other than these three yield null, and FillOptionsList still places that null into
        // Options.
        return filter.Kind switch
            {
                FilterKind.Selection => new SelectionFilterViewModel(Manager, filter),
                FilterKind.Slider => new RangeFilterViewModel(Manager, filter),
                FilterKind.Information => new InformationFilterViewModel(filter),
                _ => null
            };
    }

    private void DelayedUpdate()
    {
        // Stopping before starting restarts the full interval instead of keeping the remaining
        // time.
        _updateTimer.Stop();
        _updateTimer.Start();
    }

    internal void FillMlfbList(IReadOnlyList<string> newMlfbs)
    {
        // Existing view models are reset before reconciliation and refreshed after it. The update
        // callback reuses an item by reassigning its Mlfb, and the factory builds new items that
        // share CompareSelector and Manager.
        foreach (MlfbViewModel mlfbViewModel in Mlfbs)
        {
            mlfbViewModel.Reset();
        }

        CollectionUpdater.UpdateCollection(Mlfbs, newMlfbs,
                                           (mlfbViewModel, mlfb) => mlfbViewModel.Mlfb = mlfb,
                                           (mlfb) => new MlfbViewModel(this.CompareSelector, mlfb, Manager));
        foreach (MlfbViewModel mlfbViewModel in Mlfbs)
        {
            mlfbViewModel.Refresh();
        }

        OnPropertyChanged(nameof(HasNoMatches));
    }

    internal void FillOptionsList(IReadOnlyList<FilterDefinition> filters)
    {
        // Options are matched to filters by position. On an Id mismatch a new view model is
        // inserted at that index, which shifts the old one right. Surplus entries are then removed
        // from the end. Example: Options [A,B] with filters [B] inserts B at 0, giving [B,A,B],
        // then removes two from the end, leaving [B].
        for (int i = 0; i < filters.Count; i++)
        {
            FilterDefinition definition = filters[i];

            if (i >= Options.Count)
            {
                FilterViewModelBase? wpfFilterViewModel = ConstructFilterViewModel(definition);
                Options.Add(wpfFilterViewModel);
                continue;
            }

            // A null entry has no Id, so it never matches and always gets a new view model
            // inserted before it.
            if (Options[i]?.Definition.Id != definition.Id)
            {
                FilterViewModelBase? wpfFilterViewModel = ConstructFilterViewModel(definition);
                Options.Insert(i, wpfFilterViewModel);
                continue;
            }

            // Same Id: the existing view model is kept and given the new definition.
            Options[i].UpdateDefinition(definition);
        }
        int optionsToRemove = Options.Count - filters.Count;
        for (int i = 0; i < optionsToRemove; i++)
        {
            Options.RemoveAt(Options.Count - 1);
        }
    }

    private void OnChanged(object? sender, EventArgs e)
    {
        // Manager changes re-search at once, with no debounce.
        Update();
        OnPropertyChanged(nameof(HasNoMatches));
    }

    private void OpenCompare(object? unused)
    {
        // Snapshots the compare items so the lookup after the popup uses the same set that was
        // shown.
        IList<MlfbViewModel> items = CompareSelector.Items.ToList();

        using CompareWrapperViewModel vm = new(items.Select(c => new CatalogItem(c.Mlfb,
                                                                                 _productService
                                                                                     .GetArticleText(c.Mlfb, _locale.CurrentCulture), null, "Article", null)),
                                               _dialogService, _popupService, _textProvider, _commercialService, _technicalCompareService);
        // With no popup service the result is null and is treated like a cancel.
        PopupResult? popup = _popupService?.ShowModal<CompareView>(vm);

        if (popup is not { ResultState: PopupCloseStates.Accepted })
        {
            return;
        }

        if (popup.ResultInfos is not CatalogItem catalogItem)
        {
            return;
        }

        // An accepted compare result outside the snapshot is ignored.
        MlfbViewModel? mlfb = items.FirstOrDefault(c => c.Mlfb == catalogItem.Mlfb);

        if (mlfb is null)
        {
            return;
        }

        SelectArticle(mlfb);
    }

    public override void Refresh()
    {
        base.Refresh();
        // Removing before adding keeps repeated Refresh calls from subscribing the same handler
        // twice.
        Manager.Changed -= OnChanged;
        Manager.Changed += OnChanged;
        _locale.CultureChanged -= _locale_CultureChanged;
        _locale.CultureChanged += _locale_CultureChanged;

    }

    public override void Reset()
    {
        // Unsubscribes before base.Reset so no handler fires on a reset view model.
        _locale.CultureChanged -= _locale_CultureChanged;
        Manager.Changed -= OnChanged;
        base.Reset();
    }

    private void SelectArticle(MlfbViewModel mlfb)
    {
        // Set first so that SelectedMlfb returns this article when the accessory slot is looked up
        // below.
        mlfb.IsSelected = true;

        if (mlfb.NeedsAuxiliarySwitch)
        {
            // workaround to select the main module afterwards or revert if the user
            // cancels switch selection
            string? previouslySelectedMainModuleMlfb = Manager.GetSelectedMainModules().FirstOrDefault();

            // The main module and the auxiliary switch filter values are set before the accessory
            // popup is built, so that popup searches against them.
            Manager.SelectMainModule(mlfb.Mlfb);

            Manager.SetAuxiliarySwitchFilterValues();

            // The nested popup is refreshed to subscribe, and the finally block resets it even
            // when showing the popup throws.
            ChooseAccessoryViewModel viewModel = new("", _popupService, _productService, _locale, Manager, _userSelectionService, _textProvider, _dialogService, _commercialService, _technicalCompareService);
            viewModel.Refresh();

            try
            {
                PopupResult? popupResult = _popupService?.ShowModal<ChooseArticleView>(viewModel);

                // Cancel or no accessory rolls back: the article is deselected, the main module is
                // removed when none was selected before, or the previous one is restored when it
                // differs. The method then returns without accepting.
                if (popupResult is not { ResultState: PopupCloseStates.Accepted } || viewModel.SelectedMlfb == null)
                {
                    mlfb.IsSelected = false;
                    if (previouslySelectedMainModuleMlfb == null)
                    {
                        Manager.RemoveMainModule();
                    }
                    else if (previouslySelectedMainModuleMlfb != mlfb.Mlfb)
                    {
                        Manager.SelectMainModule(previouslySelectedMainModuleMlfb);
                    }
                    return;
                }

                // Uses the first slot the manager reports as possible for the chosen accessory
                // against this popup's selected article; with no slot, null is passed as the slot
                // name.
                SlotInformation? auxiliarySwitchSlotInformation = Manager.GetPossibleSlots(new [] { viewModel.SelectedMlfb }, SelectedMlfb).FirstOrDefault();
                Manager.SelectAccessory(viewModel.SelectedMlfb, auxiliarySwitchSlotInformation?.Name);
            }
            finally
            {
                viewModel.Reset();
            }
        }

        // Running AcceptCommand accepts this popup; when it is null, the selection stays but
        // nothing else happens.
        DelegateCommand<object>? delegateCommand = AcceptCommand;
        if (delegateCommand == null)
        {
            return;
        }

        delegateCommand.Execute(null);
    }

    /// <summary>
    /// Shows the information if the corresponding article wizard button was clicked
    /// </summary>
    /// <param name="mlfb"> The MLFB which will be shown</param>
    private void ShowInfo(MlfbViewModel mlfb)
    {
        // Selects the article only when the information popup reports that a selection was made.
        if (!InformationHelper.ShowArticlePopupWithSelection(mlfb.Mlfb, _dialogService, _popupService))
        {
            return;
        }

        SelectArticle(mlfb);
    }

    /// <summary>
    /// Updates the list of matching articles.
    /// </summary>
    private void Update()
    {
        // Results are sorted with DalrilinMlfbComparer so the list order stays stable between
        // searches.
        IOrderedEnumerable<string>? result = _articleSearch.Search(SearchText, GetSelectableArticles(_slotName))
                                                      .OrderBy(x => x, new DalrilinMlfbComparer());
        // The article list is filled first, then the filters are fetched and reconciled on every
        // Update.
        FillMlfbList(result.ToList());
        IEnumerable<FilterDefinition>? filters = GetFilters();
        FillOptionsList(filters.ToList());
    }

    private void UpdateTimer_Tick(object? sender, EventArgs e)
    {
        // Stopping makes each tick a one-shot until the next SearchText change.
        _updateTimer.Stop();
        Update();
    }

    /// <summary>
    /// Read on every Update to rebuild Options.
    /// </summary>
    protected abstract  IEnumerable<FilterDefinition> GetFilters();

    /// <summary>
    /// Supplies the candidate articles for the slot; Update filters them by SearchText.
    /// </summary>
    protected abstract  IEnumerable<string>           GetSelectableArticles(string slotName);

    #endregion
}
