/*
 * Hosts the motion control configurator page for Sinumerik devices and registers the rule sets
 * that run for them. Initialize registers one always-visible container with the navigation
 * manager, registers the app states and adds two rule loaders to the rules manager. On selection,
 * the module attaches the undo/redo listener and picks a device-specific view model factory by
 * DeviceTypeId. It then puts that factory's master view model in the container and activates the
 * update handler with it, a persistence factory and the device. Unselection detaches the listener
 * and resets the container. SinumerikMotionControlRulesLoader ties two rule groups to device types
 * through predicates on Device.
 */
using System;
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Rules;
using Cyravex.Base.SelectionTool;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Rule;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.Software.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Rules;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Rules;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Prism.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.MotionControl;


public class SinumerikMotionControlModule : SinumerikModuleBase
{
    private readonly IStateMachineClientApplication _applicationStateMachineClient;
    private readonly IStateMachineClientBusiness _businessStateMachineClient;
    private readonly IMessenger _messenger;
    private readonly IMotionControlAccessorProvider _motionControlAccessorProvider;
    private readonly IDialogService _dialogService;
    private readonly Text.ITextProvider<string> _textProvider;
    private readonly ICommercialService _commercialService;
    private readonly Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service.ITechnicalCompareService _technicalCompareService;
    private readonly INavigationManager _navigationManager;
    private readonly IPopupService _popupService;
    private readonly IProductService _productService;
    private readonly IRulesManager _rulesManager;
    private readonly ISolutionGraph _solutionGraph;
    private readonly ISolutionGraphAppComponent _solutionGraphAppComponent;
    private readonly IStructuredContextService _structuredContextService;
    private readonly UndoRedoListener _undoRedoListener;
    /// <summary>
    /// Typed as IUpdateHandler but built as an UpdateHandler in the constructor, and the undo/redo
    /// listener is constructed around this same instance.
    /// </summary>
    private readonly IUpdateHandler _updateHandler;
    private readonly ISinumerikDataProviderFactory _dataProviderFactory;
    private readonly ILocalizationService _localizationService;
    /// <summary>
    /// Created once in InitConfigurator and reused, with its Content replaced on each selection and
    /// reset on unselection.
    /// </summary>
    private MasterContainerViewModel _masterViewModel;

    public SinumerikMotionControlModule(
        IMessenger messenger,
        IStateMachineClientApplication applicationStateMachineClient,
        IStateMachineClientBusiness businessStateMachineClient,
        INavigationManager navigationManager,
        IRulesManager rulesManager,
        ISolutionGraph solutionGraph,
        IProductService productService,
        IPopupService popupService,
        IStructuredContextService structuredContextService,
        IChangeTrackingService changeTrackingService,
        ISolutionGraphAppComponent solutionGraphAppComponent,
        IMotionControlAccessorProvider motionControlAccessorProvider,
        IDialogService dialogService,
        Text.ITextProvider<string> textProvider,
        ICommercialService commercialService,
        Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service.ITechnicalCompareService technicalCompareService)
    {
        _messenger = messenger;
        _applicationStateMachineClient = applicationStateMachineClient;
        _businessStateMachineClient = businessStateMachineClient;
        _navigationManager = navigationManager;
        _rulesManager = rulesManager;
        _solutionGraph = solutionGraph;
        _productService = productService;
        _popupService = popupService;
        _structuredContextService = structuredContextService;
        _solutionGraphAppComponent = solutionGraphAppComponent;
        _motionControlAccessorProvider = motionControlAccessorProvider;
        _dialogService = dialogService;
        _textProvider = textProvider;
        _commercialService = commercialService;
        _technicalCompareService = technicalCompareService;
        // Localization, the data provider factory, the update handler and the undo/redo listener
        // are created here rather than injected. The data provider factory reads
        // _localizationService, so that field must be assigned first, and the listener reads
        // _updateHandler, so the handler must exist before it.
        _localizationService = new LocalizationService();
        _dataProviderFactory = new SinumerikDataProviderFactory(_productService, _motionControlAccessorProvider, _localizationService);
        _updateHandler = new UpdateHandler();
        _undoRedoListener = new UndoRedoListener(_updateHandler, changeTrackingService);
    }

    /// <summary>
    /// Used as both the navigation registration key and the IsThisModule match, so both change
    /// together.
    /// </summary>
    private static string ApplicationModuleName => "SinumerikMotionControlConfigurator";

    private void InitConfigurator(INavigationManager navigationManager)
    {
        if (_masterViewModel == null)
        {
            // This visibility predicate ignores the device, so the page is offered for every
            // device, which agrees with IsVisible below.
            _masterViewModel = new MasterContainerViewModel(ApplicationModuleName, _ => true);
        }

        navigationManager.RegisterModule(ApplicationModuleName, _masterViewModel);
    }

    public override void Initialize()
    {
        InitConfigurator(_navigationManager);
        RegisterAppStates(_applicationStateMachineClient, _messenger);

        // Adds the rule groups from SinumerikMotionControlRulesLoader and the CNC software rules
        // loader to the shared rules manager, with a new loader instance on each call.
        _rulesManager.Add(new SinumerikMotionControlRulesLoader());
        _rulesManager.Add(new SinumerikCncSoftwareRulesLoader());
    }


    protected override bool IsVisible(Device device)
    {
        // Always true, unlike the IPC and overview modules, which require a selected PPU.
        return true;
    }

    protected override bool IsThisModule(string messageAppModule)
    {
        return messageAppModule == ApplicationModuleName;
    }

    protected override void OnAppModuleSelectedState(ApplicationModuleSelectedState state)
    {
        _undoRedoListener.Attach();

        var device = _businessStateMachineClient.GetSelectedDevice();
        // A Sinumerik popup service and a software filter loader are created per selection and
        // passed into the chosen view model factory alongside the injected popup service.
        var popupService = new SinumerikPopupService(_popupService, _localizationService, _structuredContextService);
        var softwareFilterLoader = new SoftwareFilterLoader();
        // The persistence factory is built before the switch because the SinumerikOne and
        // Sinumerik828D factories take persistence objects from it. The same factory instance is
        // later passed to the update handler.
        var factory = new PersistenceFactory(device, _solutionGraph, _motionControlAccessorProvider, _dataProviderFactory, _localizationService, _solutionGraphAppComponent, _productService, _messenger);

        // Four device types map to their own ViewModelFactory, each with its own data provider
        // from _dataProviderFactory. Any other DeviceTypeId throws a parameterless
        // ArgumentException after the listener is attached but before the container's content
        // changes.
        IViewModelFactory viewModelFactory = device.DeviceTypeId switch
        {
            "Sinumerik808DAdvanced" => new Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.ViewModelFactory(_localizationService, _dataProviderFactory.CreateSinumerik808DataProvider(), _updateHandler, popupService, softwareFilterLoader, _dialogService, _popupService, _textProvider, _commercialService, _technicalCompareService),
            "SinumerikMc" => new Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.ViewModelFactory(_updateHandler, popupService, _localizationService, _dataProviderFactory.CreateSinumerikMcDataProvider(), _motionControlAccessorProvider, _dialogService, _popupService, _textProvider, _commercialService, _technicalCompareService),
            "SinumerikOne" => new Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.ViewModelFactory(_updateHandler, _localizationService, popupService, _dataProviderFactory.CreateSinumerikOneDataProvider(), _motionControlAccessorProvider, _dialogService, _popupService, _textProvider, _commercialService, _technicalCompareService, factory.CreatePersistenceOne()),
            "Sinumerik828D" => new Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.ViewModelFactory(_updateHandler, _localizationService, popupService, _dataProviderFactory.CreateSinumerik828DDataProvider(), _motionControlAccessorProvider, _dialogService, _popupService, _textProvider, _commercialService, _technicalCompareService, factory.CreatePersistence828D()),
            _ => throw new ArgumentException()
        };

       

        // Master builds the top-level view model, which becomes the container's content and the
        // object the update handler is activated with.
        var innerMasterViewModel = viewModelFactory.Master();

        _masterViewModel.Content = innerMasterViewModel;
        _masterViewModel.Refresh();

        // Activated only after the container shows the new content, and UpdatedExternally then
        // runs on the activated handler.
        _updateHandler.Activate(innerMasterViewModel, factory, device);
        _updateHandler.UpdatedExternally();
    }

    protected override void OnAppModuleUnselectedTechMessage(AppModuleUnselectedTechMessage message)
    {
        // Undoes the Attach from selection and resets the container until the next selection.
        _undoRedoListener.Detach();
        _masterViewModel.Reset();
    }
}


/// <summary>
/// Supplies rule groups whose predicates select devices by DeviceTypeId, one group for
/// Sinumerik808DAdvanced and one for SinumerikMc; devices of any other type match neither group
/// here.
/// </summary>
public class SinumerikMotionControlRulesLoader : BaseRulesProvider
{
    public override IEnumerable<IRulesGroup> GetRulesGroups()
    {
        // GetRulesGroups is an iterator, so the groups and their rule sequences are created anew
        // each time the result is enumerated.
        yield return CreateRulesGroup<Device>(d => d.DeviceTypeId == "Sinumerik808DAdvanced", Rules(), null);
        yield return CreateRulesGroup<Device>(d => d.DeviceTypeId == "SinumerikMc", McRules(), null);
    }

    /// <summary>
    /// Rules for the SinumerikMc group. As an iterator it yields new rule instances on every
    /// enumeration; for example, enumerating twice gives six distinct objects.
    /// </summary>
    private static IEnumerable<IRule> McRules()
    {
        yield return new CreateSinumerikMcDc24VoltNetworkInterfaceAutoRule();
        yield return new AxisLimitExceededRule();
        yield return new NcAxisLimitExceededRule();
    }

    /// <summary>
    /// Rules for the Sinumerik808DAdvanced group, drawn from the 808D Advanced and 828D rule
    /// namespaces and created lazily when the sequence is enumerated.
    /// </summary>
    private static IEnumerable<IRule> Rules()
    {
        yield return new Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Rules.CreateSinumerik808DAdvancedDc24VoltNetworkInterfaceAutoRule();
        yield return new Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Rules.CreateSinumerik828DDc24VoltNetworkInterfaceAutoRule();
        yield return new Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Rules.ConnectedMainAxisCountExceededRule();
        yield return new Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Rules.SoftwareComponentCountExceededRule();
    }
}
