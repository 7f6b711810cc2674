/*
 * Hosts an AS-Interface system configurator as a catalog filter panel and turns its configuration
 * into devices and networks in the user's project. The constructor builds a configurator host, a
 * configurator core with no persistence, and an AsiSystemViewModel around the first composition
 * root node of the core's model; any failure there is rethrown as a CatalogPresenterException.
 * When the core asks for a popup, the popup is exposed through AsiSlavesCatalog, and on close the
 * caller's callback runs before the popup is disposed. CreateAsiCommand computes the result into a
 * temporary graph and copies it into the real solution as connected sub graphs.
 */
using Cyravex.Graph;
using Microsoft.Practices.Prism.Commands;

using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.Core;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.ComponentModel;
using Cyravex.Messaging;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using DelegateCommand = Microsoft.Practices.Prism.Commands.DelegateCommand;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details.Filters;

internal partial class AsiSystemAssistantViewModel : FilterPresenterViewModel
{
    #region Fields

    private BasePopupViewModel _asiSlavesCatalog;
    private readonly AsiConfiguratorHost _asiHost;
    private readonly UserSelectionConfiguratorCore _core;
    private Action<BasePopupViewModel, PopupCloseStates> _slavesCatalogClosedAction;
    private readonly ISolutionGraph _solutionGraph;
    private readonly IProductService _productService;
    private readonly IDeviceFactoryService _deviceFactoryService;
    private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
    #endregion

    #region Constructors

    public AsiSystemAssistantViewModel(ICatalogItem catalogItem,
        IDialogService dialogService,
        IPopupService popupService,
        IProductService productService,
        ITextAppComponent textAppComponent,
        ILocaleAppComponent localeAppComponent,
        IAppSettings appSettings,
        ITextProvider<string> textProvider,
        ITechnicalCompareService technicalCompareService,
        IMessenger messenger,
        ISolutionGraph solutionGraph,
        IStateMachineClientBusiness stateMachineClientBusiness,
        IGroupService groupService,
        ICatalogInfosService catalogInfosService,
        IAccessoryTypeService accessoryTypeService,
        IStatisticsService statisticsService,
        IUserSelectionService userSelectionService,
        IChangeTrackingService changeTrackingService,
        IInfoWaitingPopUpService waitingPopUpService,
        ICommercialService commercialService,
        IDeviceFactoryService deviceFactoryService) : base(catalogItem)
    {
        _productService = productService;
        _solutionGraph = solutionGraph;
        _stateMachineClientBusiness = stateMachineClientBusiness;
        _deviceFactoryService = deviceFactoryService;
        // The can-execute delegate returns true, so the command is enabled whenever it exists.
        CreateAsiCommand = new DelegateCommand(OnCreateAsiCommandExecute, () => true);
        try
        {
            _asiHost = new AsiConfiguratorHost();
            IUserSelectionPersistenceManager userSelectionPersistenceManager =
                UserSelectionPersistenceManager.CreateManagerWithoutPersistence(userSelectionService);
            // The same factory instance fills both factory parameters of the core, and it shares
            // _asiHost with CreateDevices later.
            var factory = new AsiSystemConfiguratorFactory(productService, _asiHost);
            _core = new UserSelectionConfiguratorCore(userSelectionPersistenceManager, changeTrackingService, factory, factory, textAppComponent, commercialService, waitingPopUpService,LocaleAppComponent, dialogService, userSelectionService, false);
           
            // This subscription must be removed in Dispose, or the core keeps this view model
            // alive.
            _core.OpenPopupRequested += OnShowSlavesCatalog;
            // First() throws when the model has no composition root, and that lands in the catch
            // below as a load failure.
            var composition =
                _core.Model.GetRootNodesOfType<UserSelectionConfiguratorComposition>().First();
            AsiSystemAssistant = new AsiSystemViewModel(_core, composition,
                productService, dialogService, popupService, textAppComponent, localeAppComponent, appSettings,
                textProvider, commercialService, technicalCompareService, messenger, solutionGraph,
                _stateMachineClientBusiness, groupService, catalogInfosService, accessoryTypeService, statisticsService,
                userSelectionService, changeTrackingService, waitingPopUpService, deviceFactoryService);
            // Refresh runs once here so the assistant shows its initial state before the panel is
            // displayed.
            AsiSystemAssistant.Refresh();
        }
        catch (Exception ex)
        {
            // The message embeds the full exception text, and the exception is also kept as the
            // inner exception.
            throw new CatalogPresenterException(
                $"AS-Interface assistant could not load. Look at inner exception: {ex}", ex);
        }
    }

    #endregion

    #region Properties

    public BasePopupViewModel AsiSlavesCatalog
    {
        get => _asiSlavesCatalog;
        set
        {
            // Setting the same popup again does nothing, so no duplicate PropertyChanged reaches
            // the view.
            if (Equals(value, _asiSlavesCatalog))
            {
                return;
            }
            
            _asiSlavesCatalog = value;
            RaisePropertyChanged(nameof(AsiSlavesCatalog));
        }
    }

    public AsiSystemViewModel AsiSystemAssistant { get; private set; }
    public DelegateCommand CreateAsiCommand { get; private set; }

    #endregion

    #region Methods

    /// <summary>
    /// Results are built in a throwaway graph first, so the real solution graph is changed only by
    /// the single AddConnectedSubGraphsCommand at the end.
    /// </summary>
    public void CreateDevices(IUserSelectionConfiguratorCore core, Project targetProject)
    {
        ISolutionGraph tempGraph = SolutionFactory.CreateGraphWithSolutionAndProject("tempSolution", "tempProject");
        Solution tempSolution = tempGraph.GetSolution();
        Project tempProject = tempGraph.GetProjects(tempSolution).First();
        AsiResultCalculator calculator =
            new AsiResultCalculator(_productService, LocaleAppComponent, _deviceFactoryService);
        // This fills tempGraph with the devices and networks derived from the core's model and the
        // host.
        calculator.CreateDevicesAndNetworks(core.Model, _asiHost, tempGraph);
        Solution targetSolution = _solutionGraph.GetSolution();
        AddConnectedSubGraphsCommand command = new AddConnectedSubGraphsCommand();
        // Each device in the temporary project becomes a sub graph placed under targetProject.
        command.SubGraphMetaInfos.AddRange(CreateMetaInfos(
            ProjectHelper.GetDevices(tempGraph, tempProject, false), tempGraph, targetProject));
        // Networks are attached at solution level, with targetSolution as their target.
        command.SubGraphMetaInfos.AddRange(CreateMetaInfos(tempSolution.GetNetworks(tempGraph), tempGraph,
            targetSolution));
        // The logical connections from the temporary graph are carried over so that devices stay
        // linked to their networks after the copy.
        command.Connections.AddRange(tempGraph.GetIdentifiableAssociations<LogicalConnection>());
        // With nothing to add, the command is skipped even if connections were collected.
        if (command.SubGraphMetaInfos.Any())
        {
            command.Execute(null);
        }
    }

    /// <summary>One sub graph per root (with everything below it), to be added under the target.</summary>
    private static IEnumerable<SubGraphMetaInfo> CreateMetaInfos(IEnumerable<Identifiable> roots, ISolutionGraph graph, Project target)
    {
        // ToList creates every sub graph immediately, so the command receives fixed sub graphs
        // rather than a deferred query.
        return roots.Select(root => new SubGraphMetaInfo { SubGraph = graph.CreateSubGraph(root), Target = target }).ToList();
    }

    public override void Dispose()
    {
        base.Dispose();
        if (_core != null)
        {
            // _core can be null only if the constructor threw before creating it.
            _core.OpenPopupRequested -= OnShowSlavesCatalog;
        }
        AsiSystemAssistant?.Dispose();
        AsiSystemAssistant = null;
    }

    private void OnShowSlavesCatalog(BasePopupViewModel popupContent,
        Action<BasePopupViewModel, PopupCloseStates> popupClosed)
    {
        // Setting the property notifies the view, which shows the popup content.
        AsiSlavesCatalog = popupContent;
        AsiSlavesCatalog.PopupClosed += OnSlavesCatalogClosed;

        // The callback is stored so OnSlavesCatalogClosed can hand the closed popup and its close
        // state back to the core.
        _slavesCatalogClosedAction = popupClosed;
    }

    private void OnSlavesCatalogClosed(PopupCloseStates state, object args)
    {
        // The callback runs before disposal so it can still read the popup's content.
        _slavesCatalogClosedAction?.Invoke(AsiSlavesCatalog, state);
        if (AsiSlavesCatalog != null)
        {
            AsiSlavesCatalog.PopupClosed -= OnSlavesCatalogClosed;
            AsiSlavesCatalog.Dispose();
        }
        // Clearing the property notifies the view that no popup is open.
        AsiSlavesCatalog = null;
    }

    private void OnCreateAsiCommandExecute()
    {
        // The selected project wins; the solution's default project is used only when no project
        // is selected.
        var targetProject = _stateMachineClientBusiness.GetSelectedProject() ?? _solutionGraph.GetDefaultProject();
        // Device creation is handed to RaiseFilterSuccess as a delegate instead of running
        // directly here.
        RaiseFilterSuccess(() => { CreateDevices(_core, targetProject); });
    }

    /// <summary>
    /// Left empty; resetting a category changes nothing in this assistant.
    /// </summary>
    protected override void OnResetCategoryCommandExecute(SelectionCategory category)
    {
    }

    internal override void RefreshCommands()
    {
        base.RefreshCommands();

        CreateAsiCommand?.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Left empty; there are no filter options here to clear.
    /// </summary>
    public override void ResetFilter()
    {
    }

    internal override void UnregistCommands()
    {
        base.UnregistCommands();

        // After this, RefreshCommands skips the command through its null-conditional call.
        CreateAsiCommand = null;
    }

    #endregion
}
