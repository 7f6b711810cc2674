/*
 * Builds configurator cores and their view model for the "AsInterface" device type, then turns a
 * finished configuration into devices, networks and connections in the solution graph. Every
 * method that takes a device type id throws UserSelectionAssistantException for any other id. One
 * AsiConfiguratorHost and one persistence manager are created per factory, and every core it
 * builds and every device creation run share them. Callers create a core first, then pass it to
 * CreateAssistantViewModel or CreateDevices.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.Core;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Collections.Generic;
using Cyravex.SelectionTool.Product.Modules.UserSelectionAssistant;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Text;
using Cyravex.Graph;

namespace Cyravex.Talnedor.Product.UserSelectionAssistant.Core;

internal partial class UserSelectionAssistantFactory
{
    /// <summary>
    /// Handed to every AsiSystemConfiguratorFactory and AsiResultCalculator built here, so cores
    /// and device creation from this factory work against the same host.
    /// </summary>
    private readonly AsiConfiguratorHost _asiHost;
    private readonly IChangeTrackingService _changeTrackingService;
    private readonly ICommercialService _commercialService;
    private readonly IDialogService _dialogService;
    private readonly IPopupService _popupService;
    private readonly ILocaleAppComponent _localeAppComponent;
    /// <summary>
    /// Set by the constructor, either bound to the given business object with persistence or
    /// without persistence. It is passed to every core and backs the Identifiable property.
    /// </summary>
    private readonly IUserSelectionPersistenceManager _persistenceManager;
    private readonly IProductService _productService;
    private readonly ISolutionGraph _solutionGraph;
    private readonly ITextAppComponent _textAppComponent;
    private readonly IInfoWaitingPopUpService _waitingPopUpService;
    private readonly IUserSelectionService _userSelectionService;
    private readonly IDeviceFactoryService _deviceFactoryService;
    private readonly IAppSettings _appSettings;
    private readonly ITextProvider<string> _textProvider;
    private readonly ITechnicalCompareService _technicalCompareService;
    private readonly IMessenger _messenger;
    private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
    private readonly IGroupService _groupService;
    private readonly ICatalogInfosService _catalogInfosService;
    private readonly IAccessoryTypeService _accessoryTypeService;
    private readonly IStatisticsService _statisticsService;

    /// <summary>
    /// Full constructor; the identifiable argument is used only to create the persisting manager
    /// and is not stored.
    /// </summary>
    public UserSelectionAssistantFactory(
        IChangeTrackingService changeTrackingService,
        ITextAppComponent textAppComponent,
        ISolutionGraph solutionGraph,
        ICommercialService commercialService,
        IInfoWaitingPopUpService waitingPopUpService,
        IProductService productService,
        ILocaleAppComponent localeAppComponent,
        IDialogService dialogService,
        IPopupService popupService,
        IUserSelectionService userSelectionService,
        IDeviceFactoryService deviceFactoryService,
        IBusinessObject identifiable,
        IAppSettings appSettings,
        ITextProvider<string> textProvider, 
        ITechnicalCompareService technicalCompareService,
        IMessenger messenger,
        IStateMachineClientBusiness stateMachineClientBusiness,
        IGroupService groupService,
        ICatalogInfosService catalogInfosService,
        IAccessoryTypeService accessoryTypeService,
        IStatisticsService statisticsService
        
        )
    {
        _changeTrackingService = changeTrackingService;
        _textAppComponent = textAppComponent;
        _solutionGraph = solutionGraph;
        _commercialService = commercialService;
        _waitingPopUpService = waitingPopUpService;
        _productService = productService;
        _localeAppComponent = localeAppComponent;
        _dialogService = dialogService;
        _popupService = popupService;
        _userSelectionService = userSelectionService;
        _deviceFactoryService = deviceFactoryService;
        _appSettings = appSettings;
        _textProvider = textProvider;
        _technicalCompareService = technicalCompareService;
        _messenger = messenger;
        _stateMachineClientBusiness = stateMachineClientBusiness;
        _groupService = groupService;
        _catalogInfosService = catalogInfosService;
        _accessoryTypeService = accessoryTypeService;
        _statisticsService = statisticsService;
        // Each factory instance gets its own host, so two factories do not share host state.
        _asiHost = new AsiConfiguratorHost();

        _persistenceManager = UserSelectionPersistenceManager.CreateManagerWithPersistence(identifiable, userSelectionService);
    }

    /// <summary>
    /// Reduced constructor. Fields it does not assign, such as the popup service, app settings and
    /// messenger, stay null, and CreateAssistantViewModel passes those fields on.
    /// </summary>
    public UserSelectionAssistantFactory(
        IChangeTrackingService changeTrackingService,
        ITextAppComponent textAppComponent,
        ISolutionGraph solutionGraph,
        ICommercialService commercialService,
        IInfoWaitingPopUpService waitingPopUpService,
        IProductService productService,
        ILocaleAppComponent localeAppComponent,
        IDialogService dialogService,
        IUserSelectionService userSelectionService,
        IDeviceFactoryService deviceFactoryService)
    {
        _changeTrackingService = changeTrackingService;
        _textAppComponent = textAppComponent;
        _solutionGraph = solutionGraph;
        _commercialService = commercialService;
        _waitingPopUpService = waitingPopUpService;
        _productService = productService;
        _localeAppComponent = localeAppComponent;
        _dialogService = dialogService;
        _userSelectionService = userSelectionService;
        _deviceFactoryService = deviceFactoryService;

        _asiHost = new AsiConfiguratorHost();

        _persistenceManager = UserSelectionPersistenceManager.CreateManagerWithoutPersistence(userSelectionService);
    }

    public AsiSystemViewModel CreateAssistantViewModel(UserSelectionConfiguratorCore core, string deviceTypeId)
    {
        if (deviceTypeId == "AsInterface")
        {
            // First throws InvalidOperationException when the core's model has no root node of
            // type UserSelectionConfiguratorComposition, so the core must already hold one. Only
            // the first such root is used.
            var systemNode = core.Model.GetRootNodesOfType<UserSelectionConfiguratorComposition>().First();
            var viewModel = new AsiSystemViewModel(core, systemNode, _productService,
                _dialogService, _popupService, _textAppComponent, _localeAppComponent, _appSettings, _textProvider, _commercialService, _technicalCompareService, _messenger, _solutionGraph, _stateMachineClientBusiness, _groupService, _catalogInfosService, _accessoryTypeService, _statisticsService, _userSelectionService, _changeTrackingService, _waitingPopUpService, _deviceFactoryService);
            viewModel.Refresh();
            return viewModel;
        }
        throw new UserSelectionAssistantException("Unknown DeviceType.");
    }

    public UserSelectionConfiguratorCore CreateCore(string deviceTypeId)
    {
        if (deviceTypeId == "AsInterface")
        {
            var factory = new AsiSystemConfiguratorFactory(_productService, _asiHost);
            // The same new AsiSystemConfiguratorFactory instance fills two constructor parameters;
            // a fresh one is built per call, but all of them share _asiHost.
            return new UserSelectionConfiguratorCore(_persistenceManager, _changeTrackingService, factory,
                factory, _textAppComponent, _commercialService, _waitingPopUpService, _localeAppComponent, _dialogService, _userSelectionService, false);
        }
        throw new UserSelectionAssistantException("Unknown DeviceType.");
    }

    public UserSelectionConfiguratorCore CreateCore(string deviceTypeId, IGraph model)
    {
        if (deviceTypeId == "AsInterface")
        {
            var factory = new AsiSystemConfiguratorFactory(_productService, _asiHost);
            return new UserSelectionConfiguratorCore(_persistenceManager, _changeTrackingService, factory,
                factory, _textAppComponent, _commercialService, _waitingPopUpService, _localeAppComponent, _dialogService, _userSelectionService, false);
        }
        throw new UserSelectionAssistantException("Unknown DeviceType.");
    }

    /// <summary>
    /// Builds devices in a throwaway graph and then copies them into the real solution with one
    /// command. Sub graphs of the devices go under targetProject, and sub graphs of the networks go
    /// under the solution of the injected solution graph. All LogicalConnection associations from
    /// the temporary graph are added as connections.
    /// </summary>
    public void CreateDevices(IUserSelectionConfiguratorCore core, Project targetProject, string deviceTypeId)
    {
        // Devices are first created in this separate graph, so nothing reaches the injected
        // solution graph until the command below runs. An unknown device type throws before any
        // command exists.
        var solutionGraph = SolutionFactory.CreateGraphWithSolutionAndProject(
            "tempSolution", "tempProject");

        var localSolution = solutionGraph.GetSolution();
        var dummyProject = solutionGraph.GetProjects(localSolution).First();
        CreateDevices(core, solutionGraph, deviceTypeId);

        var devices = solutionGraph.GetDevices(dummyProject);
        var networks = localSolution.GetNetworks(solutionGraph);

        // Every LogicalConnection in the temporary graph is taken, not only those of the collected
        // devices.
        var connections = solutionGraph.GetIdentifiableAssociations<LogicalConnection>();

        var solution = _solutionGraph.GetSolution();

        var devicesCommand = new AddConnectedSubGraphsCommand();
       
        devicesCommand.SubGraphMetaInfos.AddRange(CreateMetaInfos(devices, solutionGraph, targetProject));
        
        devicesCommand.SubGraphMetaInfos.AddRange(CreateMetaInfos(networks, solutionGraph, solution));

        devicesCommand.Connections.AddRange(connections);

        // The command runs only if at least one device or network was produced; connections alone
        // never trigger it. Execute gets a null parameter.
        if (devicesCommand.SubGraphMetaInfos.Any())
        {
            devicesCommand.Execute(null);
        }
    }

    /// <summary>One sub graph per root (with everything below it), to be added under the target.</summary>
    private static IEnumerable<SubGraphMetaInfo> CreateMetaInfos(IEnumerable<Identifiable> roots, ISolutionGraph graph, Identifiable target)
    {
        // ToList makes CreateSubGraph run once for each root right away, rather than lazily inside
        // AddRange.
        return roots.Select(root => new SubGraphMetaInfo { SubGraph = graph.CreateSubGraph(root), Target = target }).ToList();
    }

    private void CreateDevices(IUserSelectionConfiguratorCore core, ISolutionGraph localGraph, string deviceTypeId)
    {
        if (deviceTypeId == "AsInterface")
        {
            // The calculator reads the core's model and the shared host, and writes devices and
            // networks into localGraph, which is the temporary graph from the public overload.
            var asiru = new AsiResultCalculator(_productService, _localeAppComponent, _deviceFactoryService);
            asiru.CreateDevicesAndNetworks(core.Model, _asiHost, localGraph);
            return;
        }
        throw new UserSelectionAssistantException("Unknown DeviceType.");
    }

    public Identifiable Identifiable
    {
        // The as cast yields null when the persistence manager's object is not an Identifiable.
        get { return _persistenceManager.Identifiable as Identifiable; }
    }
}
