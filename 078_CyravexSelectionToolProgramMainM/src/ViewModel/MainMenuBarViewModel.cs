/*
 * Backs the main menu bar by creating the toolbar and menu bar child view models from the injected
 * services and resolving the state client, solution graph, locale and breaking-news services
 * through ServiceLocator. Three event sources drive its bound properties. A business state change
 * re-announces whether the solution has content, a culture change reloads the news title and text
 * in the new language, and a news status change shows or hides the banner. Typing search text
 * opens the global search. Dispose releases the child view models and detaches the state and
 * culture handlers.
 */
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.AppComponent;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.ValueObjects;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.ServiceLocation;
using Cyravex.State;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Program.MainMenuBar.ViewModel;

public class MainMenuBarViewModel : ViewModelBase
{
    private readonly IBreakingNewsService _breakingNewsService;
    private readonly IStateMachineClientBusiness _businessStateClient;
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly ISolutionGraph _solutionGraph;
    private string _newsContent;
    private string _newsTitle;
    private string _searchInput;
    private bool _showBreakingNews;
    private bool _showHideNewsButton;

    public MainMenuBarViewModel(
        IDialogService dialogService,
        IPopupService popupService,
        IKeyboardService keyboardService,
        IRuleEngineService rulesEngineService,
        IRulesEngine rulesEngine,
        IAppComponent appComponent,
        ICommercialService commercialService,
        ICustomerSupportService customerSupportService
    )
    {
        ToolBarArea = new ToolBarViewModel(
            dialogService,
            popupService,
            keyboardService,
            rulesEngineService,
            rulesEngine,
            appComponent,
            commercialService,
            customerSupportService
        );
        MenuBarArea = new MenuBarViewModel(dialogService, keyboardService, popupService, appComponent);

        // The state subscription made here is removed in Dispose; without that, the state client
        // would keep calling back into a disposed view model.
        _businessStateClient = ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>();
        _businessStateClient.Subscribe<IState>(OnBusinessStateChanged);

        _solutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();
        _localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
        _breakingNewsService = ServiceLocator.Current.GetInstance<IBreakingNewsService>();

        _localeAppComponent.CultureChanged += OnCultureChanged;
        _breakingNewsService.ShowNewsStatusChanged += OnShowNewsStatusChanged;

        // Runs after the handlers are attached and fills the news from the current culture's
        // two-letter code, for example "en".
        SetNewsProperties(_localeAppComponent.CurrentCulture.TwoLetterISOLanguageName);
    }

    /// <summary>
    /// This is computed on every read, so the view only refreshes it when OnBusinessStateChanged
    /// raises its notification.
    /// </summary>
    public bool IsSolutionNotEmpty => !_solutionGraph.IsEmpty();

    public MenuBarViewModel MenuBarArea { get; }

    public string NewsContent
    {
        get => _newsContent;
        set
        {
            // The static string.Equals accepts null on either side; setting an unchanged value
            // raises no notification.
            if (string.Equals(_newsContent, value))
            {
                return;
            }

            _newsContent = value;
            RaisePropertyChanged(nameof(NewsContent));
        }
    }

    public string NewsTitle
    {
        get => _newsTitle;
        set
        {
            if (string.Equals(_newsTitle, value))
            {
                return;
            }

            _newsTitle = value;
            RaisePropertyChanged(nameof(NewsTitle));
        }
    }

    public string SearchInput
    {
        get => _searchInput;

        set
        {
            // Non-empty text opens global search with that text prefilled. Null or empty text only
            // stores the value. The change notification is raised in both cases, after the command
            // has run.
            _searchInput = value;

            if (!string.IsNullOrEmpty(_searchInput))
            {
                new ShowGlobalSearchCommand
               {
                   PreSearchInput = SearchInput
               }
                   .Execute(null);
            }

            RaisePropertyChanged(nameof(SearchInput));
        }
    }

    public bool ShowBreakingNews
    {
        get => _showBreakingNews;
        set
        {
            // There is no equality guard, so every assignment raises a notification even when the
            // value is the same.
            _showBreakingNews = value;
            RaisePropertyChanged(nameof(ShowBreakingNews));
        }
    }

    public bool ShowHideNewsButton
    {
        get => _showHideNewsButton;
        set
        {
            _showHideNewsButton = value;
            RaisePropertyChanged(nameof(ShowHideNewsButton));
        }
    }

    public ToolBarViewModel ToolBarArea { get; }

    public override void Dispose()
    {
        // The child view models are disposed before the subscriptions are removed and before base
        // disposal.
        MenuBarArea?.Dispose();
        ToolBarArea?.Dispose();
        _businessStateClient?.Unsubscribe<IState>(OnBusinessStateChanged);
        _localeAppComponent.CultureChanged -= OnCultureChanged;

        base.Dispose();
    }

    private void OnBusinessStateChanged(IState state)
    {
        RaisePropertyChanged(nameof(IsSolutionNotEmpty));
    }

    private void OnCultureChanged(object sender, CultureEventArgs cultureEventArgs)
    {
        // The whole news list is fetched from the service again, so the title and text follow the
        // new language, for example "de".
        SetNewsProperties(cultureEventArgs.Culture.TwoLetterISOLanguageName);
    }

    private void OnShowNewsStatusChanged(bool status)
    {
        ShowBreakingNews = status;
    }

    private void SetNewsProperties(string twoLetterIsoLanguageName)
    {
        // The list is materialized once, so the Any and FirstOrDefault calls below don't enumerate
        // the service result again.
        var breakingNewsList = _breakingNewsService.GetBreakingNews().ToList();

        if (!breakingNewsList.Any())
        {
            // When there is no news, the banner is hidden but the old title, content and
            // hide-button flag are left unchanged.
            ShowBreakingNews = false;
            return;
        }

        // Visibility comes straight from the service's hide status rather than always being true.
        ShowBreakingNews = _breakingNewsService.GetHideStatus();

        // Only the first news item is shown. Its localized Title and Text are indexed by the
        // language code, and the list is known to be non-empty at this point.
        NewsTitle = breakingNewsList.FirstOrDefault()?.Title[twoLetterIsoLanguageName];
        NewsContent = breakingNewsList.FirstOrDefault()?.Text[twoLetterIsoLanguageName];
        ShowHideNewsButton = true;
    }
}
