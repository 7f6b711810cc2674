/*
 * Base view model for list elements that hold a list of antennas, with a visibility option and a
 * command that adds an antenna. The command first lets the user pick from the antenna catalog
 * through AntennaCatalog.ChooseAntenna, using the services stored in the fields. Only after a
 * valid pick does it create a new element in Antennas, set that element's order number option
 * through TelecontrolConfiguratorStructureHelper, and write the chosen accessories through
 * TelecontrolHelper, all within a core transaction. Without a popup service it adds an empty
 * element instead.
 */
using Microsoft.Practices.Prism.Commands;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.Messaging;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Text;
using System.Linq;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Core;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Helpers;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.ViewModels.BaseViewModels;

public abstract class AntennaItemViewModelBase: TelecontrolListElementViewModelBase
{
    #region Fields + Properties + Events

    /// <summary>
    /// Passed to ChooseAntenna; its PopupService also decides whether a catalog choice is offered
    /// at all.
    /// </summary>
    private readonly ServiceWrapper _serviceWrapper;
    /// <summary>
    /// The remaining services are stored only so they can be forwarded unchanged to
    /// AntennaCatalog.ChooseAntenna.
    /// </summary>
    private readonly IDialogService _dialogService;
    private readonly IAppSettings _appSettings;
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
    private readonly IConfigurationWizardService _configurationWizardService;

    [UserSelectionList("Antennas")]
    public ObservableUserSelectionList Antennas { get; set; }

    [UserSelectionBoolOption("AntennasVisibility")]
    public YesNoOptionViewModel AntennasVisibilityOption { get; set; }

    public DelegateCommand CreateAntenna { get; }
    #endregion Fields + Properties + Events

    #region Constructors + Destructor

    protected AntennaItemViewModelBase(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel, 
        ServiceWrapper serviceWrapper,
        IDialogService dialogService,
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
        IUserSelectionService userSelectionService,
        IChangeTrackingService changeTrackingService,
        IInfoWaitingPopUpService waitingPopUpService,
        IDeviceFactoryService deviceFactoryService,
        IConfigurationWizardService configurationWizardService)
        : base(core, listElementModel)
    {
        CreateAntenna = new DelegateCommand(OnCreateAntennaCommandExecute);
        _serviceWrapper = serviceWrapper;
        _dialogService = dialogService;
        _appSettings = appSettings;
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
        _configurationWizardService = configurationWizardService;
    }
    #endregion Constructors + Destructor

    #region Methods + Commands

    private void OnCreateAntennaCommandExecute()
    {
        // No catalog can be shown without a popup service, so an element is added with no antenna
        // chosen, and outside any transaction.
        if (_serviceWrapper.PopupService == null)
        {
            Antennas.CreateNewElement();
            return;
        }
        var catalogInfosService = _catalogInfosService;
        var catalogResult = AntennaCatalog.ChooseAntenna(_serviceWrapper,
            _dialogService, _appSettings, Core.Model, _textProvider, _commercialService, _technicalCompareService,
            _messenger, _solutionGraph, _stateMachineClientBusiness, _groupService, catalogInfosService,
            _accessoryTypeService, _statisticsService, _userSelectionService, _changeTrackingService,
            _waitingPopUpService, _deviceFactoryService, _configurationWizardService);

        // Cancelling, or a result without an order number, adds nothing, so the list stays as it
        // was.
        if (catalogResult?.FinalCatalogItem?.Mlfb == null)
        {
            return;
        }

        // The element is created only after a valid pick, and its creation, its order number and
        // its accessories are all written between the same OpenTransaction and CloseTransaction
        // calls.
        Core.OpenTransaction();
        var element = Antennas.CreateNewElement();

        // The order number is set on the new element's option, which the helper finds in the graph
        // model, rather than through a view model property as in the tile.
        TelecontrolConfiguratorStructureHelper.GetAntennaItemAntennasMlfbOption(Core.Model, element).Value =
            catalogResult.FinalCatalogItem?.Mlfb;

        // A result without accessories passes null to SetAntennaAccessories.
        var accessories = catalogResult.Accessories?.Select(catalogItem => catalogItem.Mlfb).ToList();
        TelecontrolHelper.SetAntennaAccessories(Core, Core.Model, element, accessories);

        Core.CloseTransaction();
    }

    #endregion Methods + Commands
}
