/*
 * Drives a product search screen. Refresh loads the device families and types that are not marked
 * hidden, attaches the culture, mall-connection and settings handlers, and builds the commands.
 * StartSearch or a device type change then queries ProductSearchCore on a worker thread. Each
 * returned SearchContext is turned into SearchResultViewModel items in the background and appended
 * to SearchResults on the UI thread, followed by statistics, the load-more state and
 * SearchFinished. A version counter and a cancellation source let a newer search win over older
 * work, and _loadedItemCount drives paging in blocks of 15; StartSearch does nothing until Refresh
 * has created the commands.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Tasks;
using Cyravex.Base.Tracking.Models;
using Cyravex.Base.Tracking.Models.PageReady;
using Cyravex.Base.Tracking.Services;
using Cyravex.Base.Web;
using Cyravex.Base.Windows.Prism;
using Cyravex.Business;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.Services;
using Cyravex.Graph;
using Cyravex.Logging;
using Cyravex.Messaging;
using Cyravex.ServiceLocation;
using Cyravex.SelectionTool.Product.ProductSearch;
using Cyravex.SelectionTool.Product.ProductSearch.ValueObjects;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Shared.Units;
using Cyravex.State;
using Cyravex.Talnedor.Product.ProductSearch.ValueObjects;
using Cyravex.TstCloud.Business.ProjectionEntities;
using Cyravex.TstCloud.Business.Web.Models;
using Cyravex.TstCloud.Business.Web.Models.Search;
using Cyravex.Windows.Clipboard;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;
using Cyravex.Base.Prism.SelectionTool.Services;
using DelegateCommand = Microsoft.Practices.Prism.Commands.DelegateCommand;

namespace Cyravex.SelectionTool.Product.ProductSearch.ViewModels;

internal class MainViewModel : ModuleViewModelBase
{
	/// <summary>
	/// Sentinel entry in the family list meaning no family filter; before a search this value is
	/// turned into an empty filter string.
	/// </summary>
	private const string AllFamiliesSelector = "DeviceFamiliesAll";

	/// <summary>
	/// Sentinel entry in the type list meaning no type filter; before a search it becomes an empty
	/// filter string.
	/// </summary>
	private const string AllTypesSelector = "DeviceTypesAll";

	public const string ApplikationModuleName = "ProductSearch";

	private const string ResultCountAndTime = "AdvancedSearch.ResultCountAndTime";

	private readonly ICommercialService _commercialService;

	private readonly IAppSettings _appSettings;

	private readonly ProductSearchCore _core;

	private readonly IStatisticsService _statisticsService;

	private Project _currentProject;

	private bool _deviceChooserActive;

	private List<string> _deviceTypes;

	private bool _hasMoreResults;

	private string _noResultText;

	private bool _offlineMode;

	private string _resultCountText;

	/// <summary>
	/// True while Refresh runs, so that selecting the default device type there does not start a
	/// search.
	/// </summary>
	private bool _searchLocked;

	private ObservableCollection<SearchResultViewModel> _searchResults;

	private string _searchTerm;

	private string _selectedDeviceFamily;

	private string _selectedDeviceType;

	/// <summary>
	/// Replaced for each batch of results in RefreshSearchResults; cancelling it stops the ongoing
	/// conversion of that batch.
	/// </summary>
	private CancellationTokenSource _tokenSource;

	private bool _searchIsRunning;

	/// <summary>
	/// Incremented by each new search; async work compares the value it captured against this one
	/// and drops its results once a newer search has started.
	/// </summary>
	private int _searchVersion;

	/// <summary>
	/// Counts every result item received, hidden ones included, and feeds both the next page number
	/// and the load-more state.
	/// </summary>
	private int _loadedItemCount;

	private readonly ITrackingService _trackingService;

	private readonly IPopupService _popupService;

	/// <summary>
	/// Raised after each batch of results has been converted and displayed, just before commercial
	/// data is requested.
	/// </summary>
	public event Action SearchFinished;

	public IEnumerable<string> AllDeviceFamilies { get; set; }

	public Project CurrentProject
	{
		get
		{
			return _currentProject;
		}
		set
		{
			if (!object.Equals(value, _currentProject))
			{
				_currentProject = value;
				// Forwards the project to the core, which was constructed while CurrentProject was
				// still null.
				_core.CurrentProject = _currentProject;
				RaisePropertyChanged("CurrentProject");
			}
		}
	}

	public bool DeviceChooserActive
	{
		get
		{
			return _deviceChooserActive;
		}
		set
		{
			_deviceChooserActive = value;
			RaisePropertyChanged("DeviceChooserActive");
		}
	}

	private Dictionary<string, DeviceFamily> DeviceFamilyMapping { get; set; }

	public List<string> DeviceTypes
	{
		get
		{
			return _deviceTypes;
		}
		set
		{
			_deviceTypes = value;
			RaisePropertyChanged("DeviceTypes");
		}
	}

	public bool EmptySearchResults => !SearchResults.Any();

	public string EmptySearchResultsText => LocaleTextService.GetText("ProductSearch.Search.EmptySearch", LocaleAppComponent.CurrentCulture);

	public DelegateCommand GoToSios { get; set; }

	/// <summary>
	/// RefreshDeviceTypes raises this after each change; with all families selected the list is
	/// empty, so this is false.
	/// </summary>
	public bool HasDeviceTypes => DeviceTypes.Any();

	public bool HasMoreResults
	{
		get
		{
			return _hasMoreResults;
		}
		set
		{
			_hasMoreResults = value;
			RaisePropertyChanged("HasMoreResults");
			// Raising CanExecuteChanged makes the load-more command re-read its HasMoreResults
			// predicate.
			LoadMoreResultsCommand?.RaiseCanExecuteChanged();
		}
	}

	public DelegateCommand LoadMoreResultsCommand { get; private set; }

	private ILocaleAppComponent LocaleAppComponent { get; }

	private ILocaleTextService LocaleTextService { get; }

	public IMlfbSearchService MlfbSearchService { get; }

	public bool NoLocalSearchResults
	{
		get
		{
			// True only when no search runs, nothing is shown and a term was entered, so the empty
			// screen before a first search does not count as no results.
			if (!SearchIsRunning && !_searchResults.Any())
			{
				return !string.IsNullOrEmpty(_searchTerm);
			}
			return false;
		}
	}

	public string NoResultText
	{
		get
		{
			return _noResultText;
		}
		set
		{
			_noResultText = value;
			RaisePropertyChanged("NoResultText");
		}
	}

	public bool OfflineMode
	{
		get
		{
			return _offlineMode;
		}
		set
		{
			_offlineMode = value;
			RaisePropertyChanged("OfflineMode");
		}
	}

	public DelegateCommand PerformSearchCommand { get; private set; }

	public IProductService ProductService { get; }

	public string ResultCountText
	{
		get
		{
			return _resultCountText;
		}
		set
		{
			_resultCountText = value;
			RaisePropertyChanged("ResultCountText");
		}
	}

	/// <summary>
	/// Page size assumed for the service; used to compute the next page number when loading more.
	/// </summary>
	private int ResultItemCountPerBlock => 15;

	public bool SearchIsRunning
	{
		get
		{
			return _searchIsRunning;
		}
		set
		{
			if (_searchIsRunning != value)
			{
				_searchIsRunning = value;
				RaisePropertyChanged("SearchIsRunning");
			}
		}
	}

	public ObservableCollection<SearchResultViewModel> SearchResults
	{
		get
		{
			return _searchResults;
		}
		// Replacing the collection raises both SearchResults and EmptySearchResults;
		// SearchResultsToViewModels relies on this by assigning a new collection instead of adding
		// items.
		set
		{
			_searchResults = value;
			RaisePropertyChanged("SearchResults");
			RaisePropertyChanged("EmptySearchResults");
		}
	}

	public string SelectedDeviceFamily
	{
		get
		{
			return _selectedDeviceFamily;
		}
		set
		{
			// The first assignment only seeds the field with the given value and raises
			// no change, so device types are not refreshed by that call; Refresh calls
			// RefreshDeviceTypes itself for this reason.
			if (SelectedDeviceFamily == null)
			{
				_selectedDeviceFamily = value;
				return;
			}
			if (value != null)
			{
				_selectedDeviceFamily = value;
				RaisePropertyChanged("SelectedDeviceFamily");
				RefreshDeviceTypes();
			}
		}
	}

	public string SelectedDeviceType
	{
		get
		{
			return _selectedDeviceType;
		}
		set
		{
			// Null is ignored. Any other value clears the shown results and, unless Refresh holds
			// _searchLocked, starts a new search with the new filter.
			if (value != null)
			{
				_selectedDeviceType = value;
				RaisePropertyChanged("SelectedDeviceType");
				SearchResults?.Clear();
				if (!_searchLocked)
				{
					OnPerformSearchExecute();
				}
			}
		}
	}

	public ISolutionGraph SolutionGraph { get; set; }

	public MainViewModel(ISolutionGraph solutionGraph, IProductService productService, IMessenger messenger, INavigationManager navigationManager, ILocaleAppComponent localeAppComponent, IMlfbSearchService mlfbSearchService, ILocaleTextService localeTextService, IClipboard clipboardService, IStatisticsService statisticsService, IEnvironmentService environmentService, IHttpService httpService, ICommercialService commercialService, IAppSettings appSettings, IFeatureService featureService, ITrackingService trackingService, IConnectionService connectionService, IUrlService urlService, IPopupService popupService)
		: base("ProductSearch")
	{
		_statisticsService = statisticsService;
		_commercialService = commercialService;
		_trackingService = trackingService;
		_popupService = popupService;
		_appSettings = appSettings;
		SolutionGraph = solutionGraph;
		ProductService = productService;
		LocaleAppComponent = localeAppComponent;
		MlfbSearchService = mlfbSearchService;
		LocaleTextService = localeTextService;
		// CurrentProject is still null here; the CurrentProject setter hands the project to the
		// core later.
		_core = new ProductSearchCore(CurrentProject, productService, localeAppComponent, localeTextService, messenger, navigationManager, mlfbSearchService, solutionGraph, clipboardService, base.TextProvider, statisticsService, environmentService, httpService, commercialService, appSettings, featureService, connectionService, urlService);
	}

	private void CreateCommands()
	{
		// Commands are created once and kept across later Refresh calls, so bindings stay on the
		// same instances.
		if (PerformSearchCommand == null)
		{
			PerformSearchCommand = new DelegateCommand(OnPerformSearchExecute);
		}
		if (LoadMoreResultsCommand == null)
		{
			LoadMoreResultsCommand = new DelegateCommand(OnLoadMoreResultsCommandExecute, () => HasMoreResults);
		}
	}

	public override void Dispose()
	{
		Reset();
	}

	private void ExecutePerformSearchCommand()
	{
		// Waits synchronously on the task returned by Execute; nothing happens while Refresh has
		// not yet created the command.
		PerformSearchCommand?.Execute().Wait();
	}

	private Task<SearchContext> GetAdvancedSearchResults(string familyFilter, string deviceTypeFilter, int page = 1)
	{
		// Runs the core query on the thread pool with the current _searchTerm; page defaults to 1
		// for a fresh search.
		return Task.Run(() => _core.GetSearchResult(_searchTerm, familyFilter, deviceTypeFilter, page));
	}

	private void OnCultureChanged(object sender, CultureEventArgs cultureEventArgs)
	{
		// Repeats the current search in the new culture; nothing happens before a term is entered.
		if (!string.IsNullOrEmpty(_searchTerm))
		{
			StartSearch(_searchTerm);
		}
	}

	private void OnGoToSiosExecute()
	{
		_commercialService.OpenSupportUrl(_searchTerm, LocaleAppComponent.CurrentCulture);
	}

	private async void OnLoadMoreResultsCommandExecute()
	{
		// The version is captured without incrementing it, so a new search started while this page
		// loads makes the page stale and it is dropped.
		int version = _searchVersion;
		try
		{
			// A request while any search is running is ignored.
			if (!SearchIsRunning)
			{
				string familyFilter = ((SelectedDeviceFamily != "DeviceFamiliesAll") ? SelectedDeviceFamily : string.Empty);
				string deviceTypeFilter = ((SelectedDeviceType != "DeviceTypesAll") ? SelectedDeviceType : string.Empty);
				// Page numbers are 1-based and assume every earlier page returned exactly 15 items,
				// e.g. 30 received results request page 3. Items dropped by the hide filter are
				// still counted.
				int page = _loadedItemCount / ResultItemCountPerBlock + 1;
				SearchIsRunning = true;
				SearchContext ctx = await GetAdvancedSearchResults(familyFilter, deviceTypeFilter, page);
				if (version == _searchVersion)
				{
					RefreshSearchResults(ctx.SearchResult, familyFilter, deviceTypeFilter);
				}
			}
		}
		catch (Exception ex)
		{
			GLog.Error(ex);
			// Only the latest search may clear the running flag; an outdated failure leaves it to
			// the newer search.
			if (version == _searchVersion)
			{
				SearchIsRunning = false;
			}
		}
	}

	private void OnMallConnectionChanged()
	{
		// Commercial data is requested for the id of each shown result, only while signed in; the
		// returned task is not awaited.
		if (_commercialService.IsSignedInToMall())
		{
			_commercialService.GetCommercialDataAsync(SearchResults.Select((SearchResultViewModel sr) => sr.Id));
		}
	}

	private async void OnPerformSearchExecute()
	{
		// Incrementing the version invalidates pending load-more requests and earlier searches.
		int version = ++_searchVersion;
		try
		{
			string familyFilter = ((SelectedDeviceFamily != "DeviceFamiliesAll") ? SelectedDeviceFamily : string.Empty);
			string deviceTypeFilter = ((SelectedDeviceType != "DeviceTypesAll") ? SelectedDeviceType : string.Empty);
			if (SearchIsRunning)
			{
				// A second search request while one is running cancels the conversion of the
				// current results and then starts the new search.
				_tokenSource?.Cancel();
			}
			SearchIsRunning = true;
			// A fresh search starts again at page 1; the shown results were already cleared by
			// StartSearch or the device type setter.
			_loadedItemCount = 0;
			NoResultText = string.Format(base.TextProvider.GetText("AdvancedSearch.NoSearchResult"), _searchTerm);
			// Continuing on the captured context keeps the following steps on the UI thread, which
			// TaskScheduler.FromCurrentSynchronizationContext in RefreshSearchResults needs.
			SearchContext ctx = await GetAdvancedSearchResults(familyFilter, deviceTypeFilter).ConfigureAwait(continueOnCapturedContext: true);
			if (version != _searchVersion)
			{
				return;
			}
			TrackPageReadyEvent(ctx);
			UpdateSearchCountText(ctx);
			RefreshSearchResults(ctx.SearchResult, familyFilter, deviceTypeFilter);
		}
		catch (Exception ex)
		{
			GLog.Error(ex);
			if (version == _searchVersion)
			{
				SearchIsRunning = false;
			}
		}
	}

	private void TrackPageReadyEvent(SearchContext ctx)
	{
		IStateMachineClientApplication stateMachineClientApplication = ServiceLocator.Current.GetInstance<IStateMachineClientApplication>();
		IStateMachineClientBusiness instance = ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>();
		ApplicationModuleSelectedState applicationModuleSelectedState = stateMachineClientApplication?.GetCurrentState() as ApplicationModuleSelectedState;
		Device selectedDevice = instance.GetSelectedDevice();
		ExtensibleGroup selectedGroup = instance.GetSelectedProject() as ExtensibleGroup;
		// The tracked type id is the selected device's type, or the selected group's type when no
		// device is selected.
		string text = ((selectedDevice != null) ? selectedDevice.DeviceTypeId : selectedGroup?.GroupTypeId);
		_trackingService.TrackEvent(new PageReadyTracking(new PageReadyTrackingData(applicationModuleSelectedState, applicationModuleSelectedState?.AppModule, ctx.SearchResult.SearchTerm, ctx.SearchResult.TotalCount, text)));
	}

	private void OnSearchFinished()
	{
		this.SearchFinished?.Invoke();
		OnMallConnectionChanged();
	}

	public override void Refresh()
	{
		_searchLocked = true;
		// Detaching first keeps the re-attachment below from adding the handler twice across
		// repeated Refresh calls.
		_commercialService.MallConnectionChanged -= OnMallConnectionChanged;
		ResultCountText = null;
		List<DeviceFamily> source = (from df in ProductService.GetDeviceFamilies(EditionsFilterMode.Use)
			where IsVisibleInProductSearch(df)
			select df).ToList();
		List<string> list = new List<string>();
		// The all-families entry is offered only with more than one visible family; with exactly
		// one, that family is preselected and used as filter, and with none First below throws
		// InvalidOperationException.
		if (source.Count() > 1)
		{
			list.Add("DeviceFamiliesAll");
		}
		AllDeviceFamilies = list.Concat(from fam in source
			select fam.Name);
		DeviceFamilyMapping = source.ToDictionary((DeviceFamily x) => x.Name, (DeviceFamily y) => y);
		GoToSios = null;
		GoToSios = new DelegateCommand(OnGoToSiosExecute, () => true);
		// On the first Refresh this only seeds the field; on later ones the setter refreshes
		// device types itself and the next line does so again.
		SelectedDeviceFamily = AllDeviceFamilies.First();
		RefreshDeviceTypes();
		HasMoreResults = false;
		DeviceChooserActive = false;
		// Assigned to the field, so no change notification is raised here.
		_searchResults = new ObservableCollection<SearchResultViewModel>();
		_searchTerm = null;
		if (LocaleAppComponent != null)
		{
			// Removing before adding keeps a single subscription.
			LocaleAppComponent.CultureChanged -= OnCultureChanged;
			LocaleAppComponent.CultureChanged += OnCultureChanged;
		}
		_commercialService.MallConnectionChanged += OnMallConnectionChanged;
		_appSettings.PropertyChanged += OnAppSettingsChanged;
		CreateCommands();
		_searchLocked = false;
	}

	private bool IsVisibleInProductSearch(DeviceFamily df)
	{
		// A family is hidden only when it has a HideInProductSearch value other than false; a
		// missing value means visible.
		ValueWithUnit articlePropertyValue = ProductService.GetArticlePropertyValue(df.Name, "HideInProductSearch");
		if (!articlePropertyValue.IsNull)
		{
			return articlePropertyValue == ValueWithUnit.Create(value: false);
		}
		return true;
	}

	private void RefreshDeviceTypes()
	{
		// With all families chosen no type list is offered and the type filter becomes all types,
		// which through the setter clears results and searches unless _searchLocked is set.
		if (SelectedDeviceFamily == "DeviceFamiliesAll")
		{
			DeviceTypes = new List<string>();
			SelectedDeviceType = "DeviceTypesAll";
		}
		else
		{
			// DeviceFamilyMapping holds only visible families keyed by name, so a selected name
			// missing from it throws KeyNotFoundException.
			IEnumerable<string> source = from dt in ProductService.GetDeviceTypeIds(DeviceFamilyMapping[SelectedDeviceFamily], EditionsFilterMode.Use)
				where !ProductService.GetPropertyValueById(dt, "HideInProductSearch").AsBool()
				select dt;
			List<string> list = new List<string> { "DeviceTypesAll" };
			DeviceTypes = list.Concat(from dt in source
				select dt).ToList();
			// Selecting the first entry, the all-types sentinel, also runs the setter's
			// clear-and-search.
			SelectedDeviceType = DeviceTypes.First();
		}
		RaisePropertyChanged("HasDeviceTypes");
	}

	private void OnAppSettingsChanged(object sender, PropertyChangedEventArgs e)
	{
		// Only the smart sorting switch re-runs the search; other setting changes are ignored.
		if (e.PropertyName == "UseSmartSorting")
		{
			StartSearch(_searchTerm);
		}
	}

	private void RefreshMoreResultsButtonVisibility(int totalSearchCount)
	{
		// Runs in a task continuation off the UI thread, so the property is set through the
		// dispatcher. Example: 40 total with 30 loaded keeps loading possible; with 45 loaded it
		// is turned off.
		Application.Current.Dispatcher.Invoke(() => HasMoreResults = totalSearchCount > _loadedItemCount);
	}

	private void RefreshSearchResults(AdvancedSearchResult searchResult, string familyFilter, string deviceTypeFilter)
	{
		if (searchResult == null)
		{
			return;
		}
		_tokenSource = new CancellationTokenSource();
		TaskScheduler scheduler = TaskScheduler.FromCurrentSynchronizationContext();
		try
		{
			// The conversion runs on a worker with the token and UpdateSearchResults runs on the
			// UI scheduler captured above. The remaining steps are skipped if the token is
			// cancelled before they start, and run on the scheduler current when the chain is
			// built, so they use the dispatcher themselves.
			Task.Factory.StartNew(() => SearchResultsToViewModels(searchResult, _tokenSource.Token), _tokenSource.Token).ContinueWith(delegate(Task<IEnumerable<SearchResultViewModel>> taskResult)
			{
				UpdateSearchResults(_searchTerm, taskResult, _tokenSource.Token);
			}, scheduler).ContinueWith(delegate
			{
				SetStatistics(_searchTerm, familyFilter, deviceTypeFilter, _tokenSource.Token);
			}, _tokenSource.Token)
				.ContinueWith(delegate
				{
					RefreshMoreResultsButtonVisibility(searchResult.TotalCount);
				}, _tokenSource.Token)
				.ContinueWith(delegate
				{
					OnSearchFinished();
				}, _tokenSource.Token)
				.ExceptionHandler(this);
		}
		catch (Exception ex)
		{
			// This catch sees only exceptions thrown while the chain is being built; failures
			// inside the tasks do not reach it.
			if (ex is AggregateException ex2)
			{
				ex2.Handle((Exception _) => true);
			}
			GLog.Info(this, ex);
		}
	}

	public override void Reset()
	{
		DeviceChooserActive = false;
		SelectedDeviceType = null;
		_offlineMode = false;
		if (LocaleAppComponent != null)
		{
			LocaleAppComponent.CultureChanged -= OnCultureChanged;
		}
		_commercialService.MallConnectionChanged -= OnMallConnectionChanged;
		_appSettings.PropertyChanged -= OnAppSettingsChanged;
	}

	private IEnumerable<SearchResultViewModel> SearchResultsToViewModels(AdvancedSearchResult advancedSearchResult, CancellationToken currentCancellationToken)
	{
		List<SearchResultViewModel> list = new List<SearchResultViewModel>();
		foreach (AdvancedSearchResultItem searchResultItem in advancedSearchResult.SearchResultItems)
		{
			if (!ProductService.GetPropertyValueById(searchResultItem.Id, "HideInProductSearch").AsBool())
			{
				// Cancellation is checked only before each visible item is wrapped; hidden items
				// are skipped before the check.
				if (currentCancellationToken.IsCancellationRequested)
				{
					break;
				}
				SearchResultViewModel item = new SearchResultViewModel(_core, _popupService, this, searchResultItem, advancedSearchResult.ApplicationUrl);
				list.Add(item);
			}
		}
		// A cancelled conversion returns the current list unchanged and does not advance
		// _loadedItemCount, leaving both to the newer search.
		if (currentCancellationToken.IsCancellationRequested)
		{
			return SearchResults;
		}
		// All received items are counted, hidden ones too, to keep page numbers aligned with
		// 15-item pages; for example 15 received with 2 hidden shows 13 but counts 15.
		_loadedItemCount += advancedSearchResult.SearchResultItems.Count();
		// Building a new collection through the setter raises SearchResults and EmptySearchResults
		// on the UI thread.
		Application.Current.Dispatcher.Invoke(() => SearchResults = new ObservableCollection<SearchResultViewModel>(SearchResults.Concat(list)));
		return SearchResults;
	}

	private void SetStatistics(string originalSearchString, string familyFilter, string deviceTypeFilter, CancellationToken token)
	{
		// Records nothing for an empty term, a term that no longer equals the current one, or a
		// cancelled batch.
		if (string.IsNullOrEmpty(originalSearchString) || !(originalSearchString == _searchTerm) || token.IsCancellationRequested)
		{
			return;
		}
		List<string> list = new List<string>();
		if (!string.IsNullOrEmpty(familyFilter))
		{
			list.Add(familyFilter);
		}
		if (!string.IsNullOrEmpty(deviceTypeFilter))
		{
			list.Add(deviceTypeFilter);
		}
		Dictionary<string, string> dictionary = new Dictionary<string, string> { {
			"SearchInput",
			originalSearchString
		} };
		if (list.Any())
		{
			// Example: family "F" and type "T" give a SearchFilter of "F;T"; when both filters are
			// empty the key is left out.
			dictionary.Add("SearchFilter", string.Join(";", list));
		}
		_statisticsService.RecordAsync(StatisticsEventIds.ProductSearch, dictionary);
	}

	public void StartSearch(string searchTerm)
	{
		_searchTerm = searchTerm;
		// A new empty collection clears the display before the search starts.
		SearchResults = new ObservableCollection<SearchResultViewModel>();
		ExecutePerformSearchCommand();
	}

	private void UpdateSearchCountText(SearchContext searchContext)
	{
		if (searchContext == null)
		{
			throw new ArgumentNullException("searchContext");
		}
		// Example: a duration of 1234 ms becomes 1.234 s and is rounded to 1.23.
		double durationInSeconds = Math.Round(searchContext.SearchResult.Duration.As(Unit.MilliSecond).AsUnit(Unit.Second)
			.AsDouble(), 2);
		ResultCountText = string.Format(base.TextProvider.GetText("AdvancedSearch.ResultCountAndTime"), searchContext.SearchResult.TotalCount, durationInSeconds);
		OfflineMode = searchContext.Source == SearchSources.Tst;
	}

	private void UpdateSearchResults(string resultSearchString, Task<IEnumerable<SearchResultViewModel>> newSearchResults, CancellationToken token)
	{
		// SearchIsRunning is reset only when the results still match the current term and the task
		// was not cancelled. Otherwise it stays true until some later search completes.
		if (!(resultSearchString != _searchTerm) && !token.IsCancellationRequested && !newSearchResults.IsCanceled)
		{
			Application.Current.Dispatcher.Invoke(delegate
			{
				SearchIsRunning = false;
				// NoLocalSearchResults has no setter, so its change is raised here once the
				// running flag drops.
				RaisePropertyChanged("NoLocalSearchResults");
			});
		}
	}
}
