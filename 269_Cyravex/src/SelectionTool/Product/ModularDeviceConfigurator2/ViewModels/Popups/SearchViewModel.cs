/*
 * Searches the articles of one device type. Refresh expects a Device in its data and loads every
 * article id of that device's type, with its text in the current culture, into a candidate list;
 * without a device it logs and asks for an Error popup instead. StartSearchCommand filters that
 * list in a started task and writes the outcome back through the captured synchronization context,
 * where a null result marks an empty search. ShowInCatalogCommand hands the selected item to
 * ConfiguratorLayoutHelper for highlighting and turns the answer into a message id. Both commands
 * exist only between RegistCommands and UnregistCommands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cyravex.Business;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Logging;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Popups
{
    public class SearchViewModel : BasePopupViewModel
    {
        #region Fields

        /// <summary>
        /// These are text ids, not display text. OnShowInCatalogCommandExecute assigns them to
        /// HighlightInfoTextId when highlighting does not succeed.
        /// </summary>
        private const string EmptyHighlightText = "MDC.Search.EmptyHighlightText";
        private const string EmptyAllHighlightText = "MDC.Search.EmptyAllHighlightText";

        private Device _currentDevice;
        private bool _emptySearchProcess;
        private string _highlightInfoTextId;

        /// <summary>
        /// Candidate set built by PreloadSearchSetAsync. It stays null until a device with a type
        /// id has been refreshed, and every search filters this list.
        /// </summary>
        private List<SearchResultViewModel> _possibleSearchResults;

        private IEnumerable<SearchResultViewModel> _searchResult;

        private bool _searchRunning;

        private string _searchText;
        private SearchResultViewModel _selectedSearchItem;

        #endregion

        #region Constructors

        public SearchViewModel(ConfiguratorCore core) : base(core, PopupTypes.Search)
        {
        }

        #endregion

        #region Properties

        public bool EmptySearchProcess
        {
            get { return _emptySearchProcess; }
            private set
            {
                _emptySearchProcess = value;
                RaisePropertyChanged(nameof(EmptySearchProcess));
            }
        }

        public string HighlightInfoTextId
        {
            get { return _highlightInfoTextId; }
            set
            {
                _highlightInfoTextId = value;
                RaisePropertyChanged(nameof(HighlightInfoTextId));
            }
        }

        public IEnumerable<SearchResultViewModel> SearchResult
        {
            get { return _searchResult; }
            set
            {
                _searchResult = value;
                RaisePropertyChanged(nameof(SearchResult));
            }
        }

        public bool SearchRunning
        {
            get { return _searchRunning; }
            set
            {
                _searchRunning = value;
                RaisePropertyChanged(nameof(SearchRunning));
            }
        }

        public string SearchText
        {
            get { return _searchText; }
            set
            {
                _searchText = value;
                RaisePropertyChanged(nameof(SearchText));
                // Refreshing the commands here keeps StartSearchCommand disabled while the text is
                // null or empty.
                RefreshCommand();
            }
        }

        public SearchResultViewModel SelectedSearchItem
        {
            get { return _selectedSearchItem; }
            set
            {
                _selectedSearchItem = value;
                RaisePropertyChanged(nameof(SelectedSearchItem));
            }
        }

        public DelegateCommand ShowInCatalogCommand { get; private set; }

        public DelegateCommand StartSearchCommand { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Empty search text returns the candidate set unchanged, and a null set returns null.
        /// Otherwise an item matches when its normalized, lowercased Mlfb contains the normalized
        /// search text, or when its lowercased Text contains the lowercased search text; for
        /// example, "valve" matches an item whose Text is "Solenoid Valve". No match gives null
        /// rather than an empty list, which UpdateSearchResult reports as an empty search.
        /// </summary>
        private IEnumerable<SearchResultViewModel> CompareWithSearchString(IEnumerable<SearchResultViewModel> possibleSearchResults, string searchText)
        {
            if (string.IsNullOrEmpty(searchText))
                return possibleSearchResults;

            if (possibleSearchResults == null)
                return null;

            KeyValuePair<string, string> statistics = new KeyValuePair<string, string>("SearchInput", searchText);
            // The raw input is recorded as a statistic only for non-empty text and an existing
            // set, and this runs inside the search task.
            ServiceHelper.StatisticsService.RecordAsync(StatisticsEventIds.SmartComponentSearchUsed, statistics);

            string formattedSearchString = PrepareStringForSearch(searchText);

            List<SearchResultViewModel> res =
                possibleSearchResults.Where(item => PrepareStringForSearch(item.Mlfb).Contains(formattedSearchString)
                                                     || item.Text.ToLower().Contains(searchText.ToLower())).ToList();

            if (res.Any())
                return res;

            return null;
        }

        /// <summary>
        /// The search text and each Mlfb pass through the same normalization and lowercasing, so
        /// both sides are compared in one case-insensitive form.
        /// </summary>
        private static string PrepareStringForSearch(string searchText)
        {
            string res = ServiceHelper.MlfbSearchService.NormalizeMlfb(searchText);
            return res.ToLower();
        }

        /// <summary>
        /// The first three fields are cleared through their setters and raise change notifications;
        /// setting SearchText also calls RefreshCommand. The remaining fields are reset without
        /// notification.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            SearchText = null;
            SearchResult = null;
            SelectedSearchItem = null;

            _currentDevice = null;
            _possibleSearchResults = null;
            _emptySearchProcess = false;
            _searchRunning = false;
            _highlightInfoTextId = null;
        }

        /// <summary>
        /// Execution of 'ShowInCatalogCommand'.
        /// </summary>
        private void OnShowInCatalogCommandExecute()
        {
            // The helper answers three ways: true clears the message, false sets
            // EmptyHighlightText, and null sets EmptyAllHighlightText.
            bool? foundHighlightableSearchItem = ConfiguratorLayoutHelper.TryHighlightSearchItem(PopupTypes.Search, SelectedSearchItem);
            if (foundHighlightableSearchItem.HasValue)
                HighlightInfoTextId = foundHighlightableSearchItem.Value ? null : EmptyHighlightText;
            else
                HighlightInfoTextId = EmptyAllHighlightText;
        }

        /// <summary>
        /// CanExecute-Method of 'StartSearchCommand'.
        /// </summary>
        private bool OnStartSearchCommandCanExecute()
        {
            return !string.IsNullOrEmpty(SearchText);
        }

        /// <summary>
        /// Execution of 'StartSearchCommand'.
        /// </summary>
        private void OnStartSearchCommandExecute()
        {
            // Repeats the CanExecute check for callers that execute the command without consulting
            // it first.
            if (string.IsNullOrEmpty(SearchText))
                return;

            SearchRunning = true;

            // The scheduler is captured from the calling thread's context before the task starts,
            // so UpdateSearchResult and its property notifications run back on that context.
            TaskScheduler scheduler = TaskScheduler.FromCurrentSynchronizationContext();
            Task.Factory.StartNew(() => CompareWithSearchString(_possibleSearchResults, SearchText)).ContinueWith(taskResult =>
                                                                                                                  {
                                                                                                                      UpdateSearchResult(
                                                                                                                                         taskResult.Result);
                                                                                                                  },
                                                                                                                  scheduler);
        }

        /// <summary>
        /// Runs synchronously on the caller's thread. With no device type id it returns early and
        /// keeps the previous candidate set. Each article id is trimmed and its text is fetched for
        /// the current culture and device type. The finished list replaces _possibleSearchResults
        /// only once it is complete, and a null article list yields an empty set.
        /// </summary>
        private void PreloadSearchSetAsync()
        {
            if (string.IsNullOrEmpty(_currentDevice?.DeviceTypeId))
                return;

            List<SearchResultViewModel> possibleSearchResults = new List<SearchResultViewModel>();

            IEnumerable<string> allArticleOfProduct =
                ServiceHelper.ProductService.GetArticlesForDeviceType(_currentDevice.DeviceTypeId, false, EditionsFilterMode.Use);

            if (allArticleOfProduct != null)
            {
                foreach (string articleId in allArticleOfProduct)
                {
                    string preparedArticleId = articleId.Trim();

                    // A length change after trimming means the id had leading or trailing
                    // whitespace. This is only logged as a warning, and the trimmed id is used
                    // from here on.
                    if (articleId.Length != preparedArticleId.Length)
                        GLog.Warning(this, new Exception("MDC-SUCHE: Die Mlfb '" + articleId + "' beinhaltet Leerzeichen."));

                    SearchResultViewModel searchResultViewModel = new SearchResultViewModel { Mlfb = preparedArticleId };

                    string articleText = ServiceHelper.ProductService.GetArticleText(preparedArticleId, ServiceHelper.CultureService.CurrentCulture,
                                                                                     _currentDevice.DeviceTypeId);
                    searchResultViewModel.Text = articleText;
                    possibleSearchResults.Add(searchResultViewModel);
                }
            }

            _possibleSearchResults = possibleSearchResults;
        }

        /// <summary>
        /// Anything other than a Device in the data is logged, an Error popup is requested for the
        /// center area, and no candidates are loaded.
        /// </summary>
        public override void Refresh(object additionalInfos)
        {
            base.Refresh(additionalInfos);

            _currentDevice = additionalInfos as Device;
            if (_currentDevice == null)
            {
                GLog.Error(this, new Exception("no device set on mdc search view"));
                ConfiguratorLayoutHelper.RaiseOpenInfoPopup(PopupTypes.Error, PopupAreas.Center, null);
                return;
            }
            PreloadSearchSetAsync();
        }

        /// <summary>
        /// The null checks cover calls made before RegistCommands or after UnregistCommands, when
        /// the commands are null; the SearchText setter can run at those times.
        /// </summary>
        internal override void RefreshCommand()
        {
            base.RefreshCommand();
            StartSearchCommand?.RaiseCanExecuteChanged();
            ShowInCatalogCommand?.RaiseCanExecuteChanged();
        }

        internal override void RegistCommands()
        {
            base.RegistCommands();

            StartSearchCommand = new DelegateCommand(OnStartSearchCommandExecute, OnStartSearchCommandCanExecute);
            ShowInCatalogCommand = new DelegateCommand(OnShowInCatalogCommandExecute);
        }

        internal override void UnregistCommands()
        {
            base.UnregistCommands();

            StartSearchCommand = null;
            ShowInCatalogCommand = null;
        }

        /// <summary>
        /// Runs on the captured context. A null result, meaning no item matched, sets
        /// EmptySearchProcess so the view can show an empty search.
        /// </summary>
        private void UpdateSearchResult(IEnumerable<SearchResultViewModel> searchResult)
        {
            SearchResult = searchResult;
            SearchRunning = false;

            EmptySearchProcess = SearchResult == null;
        }

        #endregion
    }
}
