/*
 * Builds the software article lists for the 828D from the data provider and the current filter
 * model. External updates (Update or UpdatedExternally) rebuild Groupings from the provider
 * entries that match the model's application area and software package, unless BlockUpdates is
 * set. Rebuilding Groupings reassigns SelectedGrouping, and that setter rebuilds SoftwareItems:
 * enabled items from the selected groupings, then disabled items from same-titled groupings of any
 * area or package whose MLFB is not already enabled. FilteredSoftwareItems is the search-text
 * subset of SoftwareItems and is recomputed whenever the items or SearchText change.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Collections;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.Software.Structure;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.Software.ViewModels
{
    /// <summary>
    /// Each SoftwareItemViewModel it creates receives this instance as a constructor argument.
    /// </summary>
    internal class MasterViewModel : MasterViewModelBase, IUpdatingRelatedSoftwareArticlesViewModel
    {
        /// <summary>
        /// Program-text key, resolved once in the constructor; every disabled item gets the
        /// resulting text as its tooltip.
        /// </summary>
        private const string DisabledSoftwareItemTooltip = "Sinumerik.Software.RequiresApplicationAndSWToolTip";
        private readonly ILocalizationService _localizationService;
        private readonly ISinumerik828DDataProvider _provider;
        private readonly IUpdateHandler _updateHandler;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        private string _disabledItemTooltip;
        private string _searchText;
        /// <summary>
        /// Null until a grouping is first selected; a wrapper whose Grouping is null stands for all
        /// groupings of the current application area and software package.
        /// </summary>
        private SoftwareGroupingViewModel _selectedGrouping;

        /// <summary>
        /// Cleared and refilled in place, enabled items first and disabled ones after.
        /// </summary>
        public FastObservableCollection<SoftwareItemViewModel> SoftwareItems { get; } = new FastObservableCollection<SoftwareItemViewModel>();
        
        /// <summary>
        /// Holds the items of SoftwareItems whose MLFB passes the search filter, in SoftwareItems
        /// order.
        /// </summary>
        public FastObservableCollection<SoftwareItemViewModel> FilteredSoftwareItems { get; private set; } = new FastObservableCollection<SoftwareItemViewModel>();

        /// <summary>
        /// After UpdateGroupings, the first entry is a wrapper around null, which serves as the
        /// all-groupings choice and the fallback selection.
        /// </summary>
        public FastObservableCollection<SoftwareGroupingViewModel> Groupings { get; } = new FastObservableCollection<SoftwareGroupingViewModel>();

        public MasterViewModel(ILocalizationService localizationService, IUpdateHandler updateHandler, IDialogService dialogService, IPopupService popupService, ISinumerik828DDataProvider provider)
        {
            _localizationService = localizationService;
            _updateHandler = updateHandler;
            _dialogService = dialogService;
            _popupService = popupService;
            _provider = provider;

            ShowSoftwareInfoCommand = new DelegateCommand<SoftwareItemViewModel>(ShowSoftwareInfo);

            _disabledItemTooltip = _localizationService.GetProgramText(DisabledSoftwareItemTooltip).Text;
        }

        public ICommand ShowSoftwareInfoCommand { get; }

        public string SearchText
        {
            // Null is reported as empty, so the article filter always receives a string.
            get => _searchText ?? string.Empty;
            set
            {
                if (_searchText == value)
                    return;

                // The filtered list is recomputed from the current SoftwareItems before notifying;
                // only FilteredSoftwareItems is announced.
                _searchText = value;
                UpdateFilteredSoftwareFilters();
                OnPropertyChanged(nameof(FilteredSoftwareItems));
            }
        }

        public SoftwareGroupingViewModel SelectedGrouping
        {
            get => _selectedGrouping;
            set
            {
                if (Equals(_selectedGrouping, value))
                    return;

                _selectedGrouping = value;
                OnPropertyChanged(nameof(SelectedGrouping));
                // Setting null clears the selection but leaves both article lists as they were.
                if (value != null)
                    UpdateArticles();
            }
        }

        /// <summary>
        /// While true, Update and UpdatedExternally return without touching groupings or articles.
        /// </summary>
        public bool BlockUpdates { get; set; }

        public string UpdatingRelatedArticles { get; set; }

        private void ShowSoftwareInfo(SoftwareItemViewModel softwareItemViewModel)
        {
            InformationHelper.ShowArticlePopup(softwareItemViewModel.Mlfb, false, _dialogService, _popupService);
        }

        private void UpdateArticles()
        {
            // The model is read fresh on every rebuild, so the items follow the current filter
            // state.
            var model = _updateHandler.GetFilterModel828D();
            SoftwareItems.Clear();
            // Materialised as a list because the disabled-item query checks each candidate's MLFB
            // against it.
            var enabledSoftwareItemViewModels = GetEnabledSoftwareItemViewModels(model);
            SoftwareItems.AddRange(enabledSoftwareItemViewModels);
            SoftwareItems.AddRange(GetDisabledSoftwareItems(enabledSoftwareItemViewModels, model));
            // Reapplies the search text so FilteredSoftwareItems matches the new items.
            UpdateFilteredSoftwareFilters();
        }

        private List<SoftwareItemViewModel> GetEnabledSoftwareItemViewModels(FilterSoftwareModel828D model)
        {
            // Duplicate filters across groupings are kept and passed on to SoftwareList as they
            // are.
            var softwareFilters = GetSelectedGroupings().ToList().SelectMany(x => x.Items).ToList();
            return CreateSoftwareItemViewModels(model, softwareFilters);
        }

        private IEnumerable<SoftwareItemViewModel> GetDisabledSoftwareItems(IEnumerable<SoftwareItemViewModel> enabledItems, FilterSoftwareModel828D model)
        {
            var softwareFilters = GetDisabledGroupings().SelectMany(x => x.Items).ToList();
            // The Where is deferred and runs when AddRange enumerates it; a disabled candidate
            // whose MLFB is already enabled is dropped, so an article listed in both the selected
            // and another grouping appears once, enabled.
            return CreateDisabledSoftwareItemViewModels(model, softwareFilters)
                .Where(x => !enabledItems.Select(y => y.Mlfb).Contains(x.Mlfb));
        }

        private List<SoftwareItemViewModel> CreateDisabledSoftwareItemViewModels(FilterSoftwareModel828D model, List<SoftwareFilter> softwareFilters)
        {
            var softwareItemViewModels = CreateSoftwareItemViewModels(model, softwareFilters);
            foreach (SoftwareItemViewModel item in softwareItemViewModels)
            {
                item.TooltipText = _disabledItemTooltip;
                item.IsEnabled = false;
            }

            return softwareItemViewModels;
        }

        private List<SoftwareItemViewModel> CreateSoftwareItemViewModels(FilterSoftwareModel828D model, List<SoftwareFilter> softwareFilters)
        {
            var softwareList = new SoftwareList(model, _provider, softwareFilters);
            // Counted values take their maximum from GetMaxSoftware, plain values a fixed 1; Union
            // yields the counted items first and skips later items that compare equal.
            return softwareList.ValuesWithCount
                .Select(m => new SoftwareItemViewModel(
                    _localizationService,
                    this,
                    _updateHandler,
                    m,
                    GetMaxSoftware(model, m, softwareFilters))
                ).Union(softwareList.Values.Select(m => new SoftwareItemViewModel(_localizationService, this, _updateHandler, m, 1)))
                .ToList();
        }

        private IEnumerable<SoftwareGrouping> GetSelectedGroupings()
        {
            // A null selection and a wrapper around null both fall back to all groupings of the
            // current application area and software package.
            if (_selectedGrouping?.Grouping == null)
            {
                foreach (SoftwareGrouping grouping in GetSelectedSoftwareGroupings())
                    yield return grouping;
            }
            else
            {
                yield return _selectedGrouping.Grouping;
            }
        }

        private List<SoftwareGrouping> GetDisabledGroupings()
        {
            if (_selectedGrouping == null)
                return new List<SoftwareGrouping>();

            var groupings = _provider.GetSoftwareGroupings();

            List<SoftwareGrouping> matchingGroupings;
            // These come from every provider entry regardless of application area and package; a
            // specific selection narrows them by equal Title only.
            if (_selectedGrouping.Grouping == null)
                matchingGroupings = groupings.SelectMany(x => x.Groupings).ToList();
            else
                matchingGroupings = groupings.SelectMany(x => x.Groupings).Where(x => x.Title == _selectedGrouping.Grouping.Title).ToList();

            return matchingGroupings;
        }

        private int GetMaxSoftware(FilterSoftwareModel828D model, ArticleListItem m, IEnumerable<SoftwareFilter> softwareFilter)
        {
            // Only the first filter with the same MLFB counts; a Max of 3 returns 3, while a Max
            // of 1 or 0 falls back to the provider's limit for the selected PPU and that MLFB.
            var software = softwareFilter.FirstOrDefault(x => x.Mlfb == m.Mlfb);
            if (software is { Max: > 1 })
                return software.Max;

            return _provider.MaxSoftware(model.SelectedPpu, m.Mlfb);
        }

        private void UpdateFilteredSoftwareFilters()
        {
            // A hash set of the kept MLFBs makes each lookup constant time while the order of
            // SoftwareItems is preserved.
            var filteredCatalogItems = FilterSoftwareItems().ToHashSet();
            var items = SoftwareItems.Where(v => filteredCatalogItems.Contains(v.Mlfb)).ToList();
            FilteredSoftwareItems.Clear();
            FilteredSoftwareItems.AddRange(items);
        }

        private IEnumerable<string> FilterSoftwareItems()
        {
            var filter = new SoftwareArticleFilter(_provider);
            // All current MLFBs and the search text go to the filter, which returns the MLFBs to
            // keep.
            return filter.FilterItems(SoftwareItems.Select(v => v.Mlfb), SearchText);
        }

        public override void Update() => UpdatedExternally();

        public override void UpdatedExternally()
        {
            if (BlockUpdates)
                return;
            // Rebuilding the groupings reassigns SelectedGrouping, which in turn rebuilds the
            // articles.
            UpdateGroupings();
        }

        private void UpdateGroupings()
        {
            var oldValue = _selectedGrouping;

            // Clearing Groupings can make the bound selection reset to null, so the old value is
            // captured first and used below to pick the matching entry.
            Groupings.Clear();
            Groupings.Add(new SoftwareGroupingViewModel(null));
            Groupings.AddRange(GetSelectedSoftwareGroupings().Select(g => new SoftwareGroupingViewModel(g)));

            // The entries are new objects, so the setter always runs and rebuilds the articles.
            SelectedGrouping = Groupings.FirstOrDefault(g => g.Grouping != null && g.Grouping.Title == oldValue?.Grouping?.Title) ?? Groupings.First();
        }

        private List<SoftwareGrouping> GetSelectedSoftwareGroupings()
        {
            var model = _updateHandler.GetFilterModel828D();
            // Only entries whose ApplicationArea and SoftwarePackage both equal the model's
            // contribute groupings.
            return _provider.GetSoftwareGroupings()
                .Where(x => x.ApplicationArea == model.ApplicationArea && x.SoftwarePackage == model.SoftwarePackage)
                .SelectMany(x => x.Groupings)
                .ToList();
        }

        public void SelectIfAllowedCombination(string mlfb, bool enabled)
        {
        }

        public void DisableIncludingSoftwareArticles(string mlfb, bool disabled)
        {
        }

        public void DisableExcludingSoftwareArticles(string mlfb, bool disabled)
        {
        }

        public void EnableAllDependentSoftwareArticles(string mlfb, bool enabled)
        {
        }
    }
}
