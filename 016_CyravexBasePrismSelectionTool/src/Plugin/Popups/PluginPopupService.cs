/*
 * Routes a plugin's popup requests to the host popup service: content popups (modal and
 * non-modal), disclaimers, catalog selection, message boxes and article details, plus blocking and
 * releasing user input through a busy popup. Show, ShowModal, ShowCatalog and ShowMessageBox each
 * run inside BusyPopupController.HideWhile, so a running waiting popup is paused while they open
 * and resumed afterwards. Content popups are wrapped in WrapperPopupViewModel and registered in a
 * static dictionary keyed by their content; Close looks the wrapper up there, and OnPopupClosed
 * removes the entry. For disclaimers, an acknowledged handler chosen by the acceptance lifetime
 * decides whether the popup appears at all.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.Plugin.Catalog;
using Cyravex.Base.Prism.SelectionTool.Plugin.Popups.AcknowledgedHandlers;
using Cyravex.Base.Prism.SelectionTool.Plugin.Popups.ViewModels;
using Cyravex.Base.Prism.SelectionTool.Plugin.Popups.Views;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Base.Windows.Settings;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Plugin;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Windows.Prism.Popup;
using CatalogPopupResult = Cyravex.Plugin.CatalogPopupResult;
using CatalogResult = Cyravex.Plugin.CatalogResult;
using MessageBoxSelection = Cyravex.Plugin.MessageBoxSelection;
using PopupCloseStates = Cyravex.Windows.Prism.Popup.PopupCloseStates;
using PopupResult = Cyravex.Windows.Prism.Popup.PopupResult;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Popups;

/// <summary>
/// Implementation of the popup service of a plugin.
/// </summary>
internal class PluginPopupService : IPluginPopupService
{
    /// <summary>
    /// Controller for adding behavior around popups.
    /// </summary>
    private sealed class BusyPopupController
    {
        /// <summary>
        /// InfoWaitingPopUpService to pause the busy popup blur effect.
        /// </summary>
        private readonly IInfoWaitingPopUpService _infoWaitingPopUpService;

        public BusyPopupController(IInfoWaitingPopUpService infoWaitingPopUpService)
        {
            _infoWaitingPopUpService = infoWaitingPopUpService;
        }


        /// <summary>
        /// Performs an action while hiding the busy popup.
        /// After the action is done, the busy popup gets shown again.
        /// </summary>
        /// <param name="action">An action to do while the busy popup gets hidden.</param>
        public void HideWhile(Action action)
        {
            // The running state is captured before pausing, so Resume is called only when this
            // call did the pausing; a waiting popup that was not running is left untouched.
            var wasRunning = _infoWaitingPopUpService.IsRunning;
            if (wasRunning)
            {
                _infoWaitingPopUpService.Pause();
            }
            // Resume runs even if the action throws, so a paused busy popup never stays paused.
            try
            {
                action();
            }
            finally
            {
                if (wasRunning)
                {
                    _infoWaitingPopUpService.Resume();
                }
            }
        }
        
        /// <summary>
        /// Performs an action while hiding the busy popup.
        /// After the action is done, the busy popup gets shown again.
        /// </summary>
        /// <param name="func">An function to do while the busy popup gets hidden.</param>
        public TResult? HideWhile<TResult>(Func<TResult> func)
        {
            // The value is captured by the closure and then returned, so the pause and resume
            // logic lives only in the void overload; if func throws, the exception propagates
            // after Resume and nothing is returned.
            var result = default(TResult);
            HideWhile(() =>
            {
                result = func();
            });
            return result;
        }
    }

    /// <summary>
    /// Hilfsklasse für Plugin-Popups
    /// </summary>
    private static readonly IDictionary<object, WrapperPopupViewModel> PluginPopups =
        new Dictionary<object, WrapperPopupViewModel>();

    /// <summary>
    /// Shown by the BlockUserInput overloads and hidden by ReleaseUserInput.
    /// </summary>
    private readonly BusyPopupWrapper _busyPopup;
    private readonly BusyPopupController _busyPopupController;
    private readonly IControlServices _controlServices;
    private readonly IAppDataPathHelper _appDataPathHelper;
    private readonly IStructuredContextService _structuredContextService;
    private readonly IDialogService _dialogService;
    private readonly IPluginRepository _pluginRepository;
    private readonly IPopupService _popupService;
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly Guid _pluginId;
    /// <summary>
    /// Per-instance cache used only for the Session lifetime, so an acknowledgement of that kind
    /// lasts as long as this service object does.
    /// </summary>
    private readonly IDictionary<string, IAcknowledgedHandler> _acknowledgedHandlers = new Dictionary<string, IAcknowledgedHandler>();
    private readonly ITextAppComponent _textAppComponent;
    private readonly IAppSettings _settings;
    private readonly ITextProvider<string> _textProvider;
    private readonly ICommercialService _commercialService;
    private readonly ITechnicalCompareService _technicalCompareService;
    private readonly IMessenger _messenger;
    private readonly ISolutionGraph _solutionGraph;
    private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
    private readonly IGroupService _groupService;
    private readonly ICatalogInfosService _catalogInfosService;
    private readonly IAccessoryTypeService _accessoryTypeService;
    private readonly IStatisticsService _statisticsService;
    private readonly IUserSelectionService _userSelectionService;
    private readonly IChangeTrackingService _changeTrackingService;
    private readonly IInfoWaitingPopUpService _waitingPopUpService;
    private readonly IDeviceFactoryService _deviceFactoryService;
    private readonly IProductService _productService;

    /// <summary>
    /// Initializes a new instance of the <see cref="PluginPopupService"/> class.
    /// </summary>
    /// <param name="pluginId">The plugin id.</param>
    /// <param name="popupService">The service to open new popups.</param>
    /// <param name="pluginRepository">Plugin repository for getting resources.</param>
    /// <param name="localeAppComponent">Locale component.</param>
    /// <param name="structuredContextService">The structured context service.</param>
    /// <param name="dialogService">The service to open new dialogs.</param>
    public PluginPopupService(
        Guid pluginId,
        IPopupService popupService,
        IPluginRepository pluginRepository,
        ILocaleAppComponent localeAppComponent,
        IInfoWaitingPopUpService infoWaitingPopUpService,
        IStructuredContextService structuredContextService,
        IDialogService dialogService,
        IProductService productService,
        ITextAppComponent textAppComponent,
        IAppSettings appSettings,
        ITextProvider<string> textProvider,
        ICommercialService commercialService,
        ITechnicalCompareService technicalCompareService,
        IMessenger messenger,
        ISolutionGraph solutionGraph,
        IStateMachineClientBusiness stateMachineClientBusiness,
        IGroupService groupService,
        ICatalogInfosService catalogInfosService,
        IAccessoryTypeService accessoryTypeService,
        IStatisticsService statisticsService,
        IControlServices controlServices,
        IAppDataPathHelper appDataPathHelper,
        IUserSelectionService userSelectionService,
        IChangeTrackingService changeTrackingService,
        IInfoWaitingPopUpService waitingPopUpService,
        IDeviceFactoryService deviceFactoryService)
    {
        _pluginId = pluginId;
        _popupService = popupService;
        _pluginRepository = pluginRepository;
        _localeAppComponent = localeAppComponent;
        _structuredContextService = structuredContextService;
        _dialogService = dialogService;
        _productService = productService;

        _textAppComponent = textAppComponent;
        _settings = appSettings;
        _textProvider = textProvider;
        _commercialService = commercialService;
        _technicalCompareService = technicalCompareService;
        _messenger = messenger;
        _solutionGraph = solutionGraph;
        _stateMachineClientBusiness = stateMachineClientBusiness;
        _groupService = groupService;
        _catalogInfosService = catalogInfosService;
        _accessoryTypeService = accessoryTypeService;
        _statisticsService = statisticsService;
        _controlServices = controlServices;
        _appDataPathHelper = appDataPathHelper;
        _userSelectionService = userSelectionService;
        _changeTrackingService = changeTrackingService;
        _waitingPopUpService = waitingPopUpService;
        _deviceFactoryService = deviceFactoryService;

        // The controller pauses the infoWaitingPopUpService argument, while _waitingPopUpService
        // comes from a separate argument of the same type and is only handed on to the catalog
        // view model.
        _busyPopup = new BusyPopupWrapper(_popupService);
        _busyPopupController = new BusyPopupController(infoWaitingPopUpService);
    }
    
    private WrapperPopupViewModel Create(PopupDefinition definition)
    {
        // Content is required because it is the key of the static PluginPopups dictionary, which
        // is shared by every instance of this service.
        Validate.NotNull(definition.Content, nameof(definition.Content));

        var content = definition.Content;
        var popup = new WrapperPopupViewModel(definition);
        popup.Closed += OnPopupClosed;

        // Showing the same content object twice before the first popup closes throws, whichever
        // plugin service instance opens it.
        if (PluginPopups.ContainsKey(content))
        {
            throw new InvalidOperationException("A popup with the same content is already being shown.");
        }

        // The entry stays until OnPopupClosed removes it through the wrapper's WrappedContent.
        PluginPopups.Add(content, popup);

        return popup;
    }

    /// <summary>
    /// Always persists the acknowledgement under the app data path, Structured stores it through
    /// the structured context service, and Session keeps it in memory in this instance; any other
    /// value falls back to a handler that shows the popup every time.
    /// </summary>
    private IAcknowledgedHandler CreateAcknowledgedHandler(string id, AcceptanceLifetime acceptanceLifetime,
        string businessContext)
    {
        switch (acceptanceLifetime)
        {
            case AcceptanceLifetime.Always:
                return new UserAcknowledgedHandler(_appDataPathHelper.AppDataPath, businessContext,
                    id);
            case AcceptanceLifetime.Structured:
                return new StructuredContextAcknowledgedHandler(_structuredContextService,
                    businessContext, id);
            case AcceptanceLifetime.Session:
                // The key joins the business context and the id, for example context "abc" and id
                // "terms" give "abc_terms", so the same id used by different plugins gets separate
                // handlers.
                var key = businessContext + "_" + id;
                if (!_acknowledgedHandlers.TryGetValue(key, out var handler))
                {
                    handler = new SessionAcknowledgedHandler();
                    _acknowledgedHandlers.Add(key, handler);
                }
                return handler;
            default:
                return new ShowEveryTimeAcknowledgedHandler();
        }
    }

    /// <summary>
    /// Static because PluginPopups is static; only Create subscribes this handler, so the cast to
    /// WrapperPopupViewModel holds. Unsubscribing first keeps the handler from being attached to a
    /// popup that has already closed.
    /// </summary>
    private static void OnPopupClosed(BasePopupViewModel sender, PopupCloseStates state, object args)
    {
        sender.Closed -= OnPopupClosed;

        var popup = (WrapperPopupViewModel)sender;
        PluginPopups.Remove(popup.WrappedContent);
    }

    private void ShowBusyPopupInternal(object? content)
    {
        _busyPopup.Show(content);
    }

    private PopupResult ShowDisclaimerPopup(string title, string text, IAcknowledgedHandler acknowledgedHandler,
        bool hideNeverShowAgain)
    {
        // hideNeverShowAgain is passed through to the message box data; the acknowledged handler
        // lets the box record the user's acceptance.
        var messageBoxViewModel = new AcknowledgeableMessageBoxViewModel(
            new MessageBoxData(title, text, acknowledgedHandler)
            {
                HideNeverShowAgain = hideNeverShowAgain
            });

        return _popupService?.ShowModal<AcknowledgeableMessagePopup>(messageBoxViewModel);
    }

    /// <inheritdoc />
    public void BlockUserInput()
    {
        ShowBusyPopupInternal(null);
    }

    /// <inheritdoc />
    public void BlockUserInput(string message)
    {
        ShowBusyPopupInternal(message);
    }

    /// <inheritdoc />
    public void BlockUserInput(INotifyPropertyChanged content)
    {
        ShowBusyPopupInternal(content);
    }

    /// <inheritdoc />
    public void Close(object content)
    {
        // Content that was never shown here, or whose popup has already closed, is ignored without
        // an error.
        Validate.NotNull(content, nameof(content));

        if (!PluginPopups.TryGetValue(content, out var wrapper))
        {
            return;
        }

        // Closing goes through the wrapper's own command, so the normal Closed path removes the
        // dictionary entry.
        wrapper.CloseCommand.Execute();
    }

    /// <inheritdoc />
    public void Show(PopupDefinition popup)
    {
        // The wrapper is created inside the paused section, so if Create throws because the
        // content is already shown, nothing is displayed and the busy popup is still resumed.
        void Show()
        {
            var wrapper = Create(popup);
            _popupService.Show<WrapperPopupView>(wrapper, popup.Region);
        }

        _busyPopupController.HideWhile(Show);
    }

    /// <inheritdoc />
    public bool AskUserForDisclaimerAcceptance(string title, string text, string id,
        AcceptanceLifetime acceptanceLifetime)
    {
        // Using the plugin id as the business context keeps each plugin's acknowledgements apart.
        var businessContext = _pluginId.ToString();
        var acknowledgedHandler = CreateAcknowledgedHandler(id, acceptanceLifetime, businessContext);
        // An earlier acknowledgement returns true at once, without showing any popup.
        if (acknowledgedHandler.IsAcknowledged())
        {
            return true;
        }

        // The "never show again" option is offered only for the Always lifetime; for every other
        // lifetime it is hidden.
        var hideNeverShowAgain = acceptanceLifetime != AcceptanceLifetime.Always;
        var basePopup = ShowDisclaimerPopup(title, text, acknowledgedHandler, hideNeverShowAgain);

        // Only an Accepted close counts as acceptance; any other close state returns false.
        return basePopup.ResultState == PopupCloseStates.Accepted;
    }

    /// <inheritdoc />
    public CatalogPopupResult ShowCatalog(CatalogPopupDefinition definition)
    {
        return _busyPopupController.HideWhile(
            () =>
            {
               var popupElement = new CatalogPopupViewModel(
                    definition,
                    _dialogService,
                    _popupService,
                    _productService,
                    _textAppComponent,
                    _localeAppComponent,
                    _settings,
                    _textProvider,
                    _commercialService,
                    _technicalCompareService,
                    _messenger,
                    _solutionGraph,
                    _stateMachineClientBusiness,
                    _groupService,
                    _catalogInfosService,
                    _accessoryTypeService,
                    _statisticsService,
                    _userSelectionService,
                    _changeTrackingService,
                    _waitingPopUpService,
                    _deviceFactoryService);

                PopupResult popupElementResult = _popupService?.ShowModal<CatalogPopupView>(popupElement);
                // A missing result or missing result infos produce an empty catalog result instead
                // of null.
                if (popupElementResult?.ResultInfos == null)
                {
                    return new CatalogPopupResult(Enumerable.Empty<CatalogResult>());
                }

                // Only the catalog value-object result type carries a selection; any other kind of
                // info also yields an empty result.
                var wasSelectionMade = popupElementResult.ResultInfos as BaseModules.Catalog
                    .Modern.ValueObjects.CatalogResult;

                if (wasSelectionMade == null)
                {
                    return new CatalogPopupResult(Enumerable.Empty<CatalogResult>());
                }
                var item = wasSelectionMade.FinalCatalogItem;
                var pluginCatalogInfo = new List<CatalogResult>();
                // A configurator item contributes itself and then each child that is also a
                // configurator item, with a null Value mapped to 0; for example, a root with Value
                // 2 and one child with null Value gives the pairs (root, 2) and (child, 0).
                if (item is PluginCatalogConfiguratorItem pluginCatalogConfiguratorItem)
                {
                    pluginCatalogInfo.Add(new CatalogResult(pluginCatalogConfiguratorItem._item, pluginCatalogConfiguratorItem.Value ?? 0));
                    var children = pluginCatalogConfiguratorItem.Item.Children.OfType<PluginCatalogConfiguratorItem>();
                    pluginCatalogInfo.AddRange(children.Select(c => new CatalogResult(c._item, c.Value ?? 0)));
                }
                // An article is always reported with a quantity of 1; an item of neither type
                // leaves the list empty.
                if (item is global::Cyravex.Base.Prism.SelectionTool.Plugin.Catalog.PluginCatalogArticle pluginCatalogArticle)
                {
                    pluginCatalogInfo.Add(new CatalogResult(pluginCatalogArticle._item, 1));
                }
              return new CatalogPopupResult(pluginCatalogInfo);
            });
    }

    /// <inheritdoc />
    public MessageBoxSelection ShowMessageBox(MessageBoxDefinition messageBox)
    {
        return _busyPopupController.HideWhile(
            () =>
            {
                // The wrapper gets the current culture and the plugin repository, and the
                // selection returned by its Show becomes the result.
                var popup = new PluginMessageBoxWrapper(_pluginRepository, _localeAppComponent.CurrentCulture,
                    messageBox, _popupService);
                return popup.Show();
            });
    }

    /// <inheritdoc />
    public void ShowModal(PopupDefinition popup)
    {
        // Like Show, but the popup is opened modally; the same duplicate-content rule from Create
        // applies.
        void ShowModal()
        {
            var wrapper = Create(popup);
            _popupService?.ShowModal<WrapperPopupView>(wrapper, popup.Region);
        }

        _busyPopupController.HideWhile(ShowModal);
    }
    
    
    /// <summary>
    /// Not wrapped in HideWhile, so a running busy popup is not paused while the article popup
    /// opens.
    /// </summary>
    public void ShowArticleDetails(string mlfb, ArticleDetailsFooterButton footerButton) =>
        _controlServices.OpenArticlePopup(mlfb, footerButton);
    /// <summary>
    /// Hides the busy popup opened by any of the BlockUserInput overloads.
    /// </summary>
    public void ReleaseUserInput()
    {
        _busyPopup.Hide();
    }
}
