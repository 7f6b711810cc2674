/*
 * Hosts a catalog browser inside a popup and passes the popup's close and cancel actions on to
 * commands supplied by the definition. The constructor copies the injected services and builds
 * meta infos from the definition. It hands those, with every service, to CatalogPresenterFactory
 * to get a presenter, then subscribes to the presenter's CatalogFinished event. When the presenter
 * reports a result, the popup closes with an Ok state and the presenter is reset, disposed and
 * dropped. When the user closes or cancels instead, the CatalogFinished subscription is removed
 * first, then the definition's command runs, then the base popup handling; CanExecute checks go to
 * the definition's commands when they exist.
 */
using Cyravex.Business.SelectionTool.Constants;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels;
using System;
using System.Windows;
using System.Windows.Input;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.Plugin.Popups;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Plugin;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism.Popup.Controls;
using CatalogResult = Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects.CatalogResult;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Catalog;

internal class CatalogPopupViewModel : BasePopupViewModel
{
    private readonly IDialogService _dialogService;
    private readonly IPopupService _popupService;
    /// <summary>
    /// Close and cancel commands come from the definition and may be null; every use goes through a
    /// null check or a null-conditional call.
    /// </summary>
    private readonly ICommand _cancelCommand;
    private readonly ICommand _closeCommand;
    private readonly IProductService _productService;
    private readonly ITextAppComponent _textAppComponent;
    private readonly ILocaleAppComponent _localeAppComponent;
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
    /// <summary>
    /// Backing field for Presenter; it is set to null once the catalog has finished, which is why
    /// CleanUp tests it for null.
    /// </summary>
    private ICatalogPresenter _presenter;

    public CatalogPopupViewModel(CatalogPopupDefinition definition, IDialogService dialogService, IPopupService popupService, IProductService productService, ITextAppComponent textAppComponent, ILocaleAppComponent localeAppComponent, IAppSettings settings, ITextProvider<string> textProvider, ICommercialService commercialService, ITechnicalCompareService technicalCompareService, IMessenger messenger, ISolutionGraph solutionGraph, IStateMachineClientBusiness stateMachineClientBusiness, IGroupService groupService, ICatalogInfosService catalogInfosService, IAccessoryTypeService accessoryTypeService, IStatisticsService statisticsService, IUserSelectionService userSelectionService, IChangeTrackingService changeTrackingService, IInfoWaitingPopUpService waitingPopUpService, IDeviceFactoryService deviceFactoryService)
    {
        _dialogService = dialogService;
        _popupService = popupService;
        _closeCommand = definition.CloseCommand;
        _cancelCommand = definition.CancelCommand;
        _productService = productService;
        _textAppComponent = textAppComponent;
        _localeAppComponent = localeAppComponent;
        _settings = settings;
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
        _userSelectionService = userSelectionService;
        _changeTrackingService = changeTrackingService;
        _waitingPopUpService = waitingPopUpService;
        _deviceFactoryService = deviceFactoryService;

        Header = new ProgramText(definition.HeaderId);
        // The presenter must exist before the next line subscribes to its CatalogFinished event.
        Presenter = CreatePresenter(definition);

        Presenter.CatalogFinished += OnCatalogFinished;

        Position = PopupPositionsHelper.GetPosition(definition);

        // Hooks both definition commands so that a change in their executable state re-evaluates
        // this popup's commands; a null command is skipped.
        AddHandler(_closeCommand);
        AddHandler(_cancelCommand);
    }

    public ProgramText Header { get; }
    public PopupPositions Position { get; }

    /// <summary>
    /// Raises a property change on every set, including the null assigned after the catalog
    /// finishes, so a bound view lets go of the old presenter.
    /// </summary>
    public ICatalogPresenter Presenter
    {
        get => _presenter;
        set
        {
            _presenter = value;
            OnPropertyChanged(nameof(Presenter));
        }
    }

    /// <summary>
    /// Subscribes through WeakEventManager, so the command holds only a weak reference to this view
    /// model and does not keep it alive; a null command is ignored.
    /// </summary>
    private void AddHandler(ICommand command)
    {
        if (command is not null)
        {
            WeakEventManager<ICommand, EventArgs>.AddHandler(command, nameof(ICommand.CanExecuteChanged),
                OnCanExecuteChanged);
        }
    }

    /// <summary>
    /// Detaches from the presenter's CatalogFinished event so that a closed or cancelled popup is
    /// not closed a second time with a result; does nothing once the presenter has been cleared.
    /// </summary>
    private void CleanUp()
    {
        if (Presenter is not null)
        {
            Presenter.CatalogFinished -= OnCatalogFinished;
        }
    }

    /// <summary>
    /// Sets up the presenter for plugin use: the catalog tree comes from definition.Transform(),
    /// there is no navigation bar, smart sorting is off, and selections go through a
    /// PluginCatalogItemSelection built from the definition's Selection, ValueSetter and
    /// ValuesSetter.
    /// </summary>
    private CatalogMetaInfos CreateMetaInfos(CatalogPopupDefinition definition)
    {
        return new CatalogMetaInfos
        {
            Catalog = definition.Transform(),
            NavigationBar = CatalogConstants.NavigationBars.Non,
            ShowSmartSorting = false,
            Selection = new PluginCatalogItemSelection(definition.Selection, definition.ValueSetter,
                definition.ValuesSetter)
        };
    }

    private ICatalogPresenter CreatePresenter(CatalogPopupDefinition definition)
    {
        var metaInfos = CreateMetaInfos(definition);
        // Hands every injected service to the factory; only the configuration wizard service is
        // resolved from the service locator, at the moment the presenter is created.
        return CatalogPresenterFactory.GetCatalogPresenter(metaInfos,
            _dialogService, _popupService, _productService, _textAppComponent, _localeAppComponent, _settings,
            _textProvider, _commercialService, _technicalCompareService, _messenger, _solutionGraph,
            _stateMachineClientBusiness, _groupService, _catalogInfosService, _accessoryTypeService,
            _statisticsService, _userSelectionService, _changeTrackingService, _waitingPopUpService,
            _deviceFactoryService, global::Cyravex.ServiceLocation.ServiceLocator.Current.GetInstance<IConfigurationWizardService>());
    }

    /// <summary>
    /// Asks the definition's cancel command when there is one; with a null command the ?? operator
    /// falls back to the base rule. For example, a command whose CanExecute returns false disables
    /// cancel even if the base would allow it.
    /// </summary>
    protected override bool OnCancelCommandCanExecute()
    {
        return _cancelCommand?.CanExecute(default) ?? base.OnCancelCommandCanExecute();
    }

    /// <summary>
    /// Order matters: unsubscribing first keeps a late CatalogFinished from closing the popup
    /// again, and the definition's command runs before the base handling.
    /// </summary>
    protected override void OnCancelCommandExecute()
    {
        CleanUp();
        _cancelCommand?.Execute(default);
        base.OnCancelCommandExecute();
    }

    /// <summary>
    /// Raised weakly by the definition's commands; it re-queries the CanExecute state of the
    /// popup's commands.
    /// </summary>
    private void OnCanExecuteChanged(object sender, EventArgs e)
    {
        RefreshCommands();
    }

    /// <summary>
    /// Closes the popup with an Ok state carrying the result, then resets and disposes the
    /// presenter and clears the property, which raises a change notification.
    /// </summary>
    private void OnCatalogFinished(CatalogResult result)
    {
        ClosePopup(PopupCloseStates.Ok, result);
        ((IResetable)Presenter)?.Reset();
        ((IDisposable)Presenter)?.Dispose();
        Presenter = null;
    }

    /// <summary>
    /// Same fallback as for cancel: the definition's close command decides when present, otherwise
    /// the base rule applies.
    /// </summary>
    protected override bool OnCloseCommandCanExecute()
    {
        return _closeCommand?.CanExecute(default) ?? base.OnCloseCommandCanExecute();
    }

    /// <summary>
    /// Follows the cancel path: unsubscribe, run the definition's close command, then run the base
    /// close handling.
    /// </summary>
    protected override void OnCloseCommandExecute()
    {
        CleanUp();
        _closeCommand?.Execute(default);
        base.OnCloseCommandExecute();
    }
}
