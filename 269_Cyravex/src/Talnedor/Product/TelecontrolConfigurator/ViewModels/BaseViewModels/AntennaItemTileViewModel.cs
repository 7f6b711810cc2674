/*
 * Tile view model for a single antenna in a list: it shows the antenna's order number, factor,
 * accessories and a thumbnail, and lets the user swap the antenna. The change command opens the
 * catalog popup through AntennaCatalog.ChooseAntenna with the services held in the fields. Inside
 * a core transaction it then writes the new order number into MlfbsOption, drops the cached image
 * presenter, and writes the chosen accessories through TelecontrolHelper. ImagePresenter builds
 * its graphic presenter on first read from the selected order number and keeps it until the next
 * change.
 */
using Microsoft.Practices.Prism.Commands;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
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
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Helpers;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.ViewModels.BaseViewModels;

public sealed class AntennaItemTileViewModel : TileNumericListElementBaseViewModel
{
    #region Fields + Properties + Events

    /// <summary>
    /// These services are stored only so they can be forwarded unchanged to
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

    /// <summary>
    /// Cache behind ImagePresenter; null means it is built again on the next read.
    /// </summary>
    private IGraphicPresenterArea _imagePresenter;

    #endregion Fields + Properties + Events

    #region Constructors + Destructor

    public AntennaItemTileViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel,
        ServiceWrapperBase serviceWrapper,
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
        : base(core, listElementModel, serviceWrapper)
    {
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

        // ChangeCommand comes from the base class; assigning it here routes the tile's change
        // action to the catalog popup below.
        ChangeCommand = new DelegateCommand(OnChangeCommandExecute);
    }

    #endregion Constructors + Destructor

    #region Methods + Commands

    private void OnChangeCommandExecute()
    {
        var catalogInfosService = _catalogInfosService;
        // The popup's result is read synchronously, so the code below runs only after the user has
        // closed it.
        var catalogResult = AntennaCatalog.ChooseAntenna(ServiceWrapper,
            _dialogService, _appSettings, Core.Model, _textProvider, _commercialService, _technicalCompareService,
            _messenger, _solutionGraph, _stateMachineClientBusiness, _groupService, catalogInfosService,
            _accessoryTypeService, _statisticsService, _userSelectionService, _changeTrackingService,
            _waitingPopUpService, _deviceFactoryService, _configurationWizardService);

        // A cancelled popup, a result without a final item, or an item without an order number
        // leaves the tile unchanged and opens no transaction.
        if (catalogResult?.FinalCatalogItem?.Mlfb == null)
        {
            return;
        }

        // The new order number and the accessories are written between OpenTransaction and
        // CloseTransaction.
        Core.OpenTransaction();

        MlfbsOption.SelectedValue = catalogResult.FinalCatalogItem.Mlfb;
        // Clearing the cache and then raising the change makes bound views read ImagePresenter
        // again, which builds a presenter for the new order number.
        _imagePresenter = null;
        RaisePropertyChanged(nameof(ImagePresenter));

        // If the result has no accessory list, null is passed on rather than an empty list.
        var accessories = catalogResult.Accessories?.Select(catalogItem => catalogItem.Mlfb).ToList();
        TelecontrolHelper.SetAntennaAccessories(Core, Core.Model, CompositionModel, accessories);

        Core.CloseTransaction();
    }
    #endregion Methods + Commands

    #region Properties

    /// <summary>
    /// Every antenna tile offers the remove button.
    /// </summary>
    public override bool ShowRemoveButton => true;

    [UserSelectionList("Accessories")]
    public override ObservableUserSelectionList Accessories { get; set; }

    [UserSelectionTextOption("AntennaMlfb", OptionStringDisplayTypes.Default, false)]
    public override TextOptionViewModel MlfbsOption { get; set; }

    [UserSelectionIntegerOption("AntennaFactor", NumberOptionDisplayTypes.Default)]
    public override NumberOptionViewModel FactorOption { get; set; }

    /// <summary>
    /// The presenter is built once, for the first order number seen, and then cached. A change
    /// of antenna clears the cache, so the presenter is built again for the new order number.
    /// </summary>
    public override object ImagePresenter
    {
        get
        {
            if (_imagePresenter != null)
            {
                return _imagePresenter;
            }

            // With no order number selected, nothing is cached, so a later read tries again once a
            // value is set.
            if (!MlfbsOption.HasValue)
            {
                return null;
            }

            var asset = MlfbsOption.SelectedValue;

            if (string.IsNullOrEmpty(asset))
            {
                return null;
            }

            // Large thumbnails are requested from the product service for the selected order
            // number.
            var graphicMetaInfos =
                new GraphicMetaInfos(ServiceWrapper.ProductService, Business.SelectionTool.Model.ImageTypes.ThumbnailLarge);

            _imagePresenter = GraphicPresenterFactory.GetGraphicPresenter(asset, graphicMetaInfos);

            return _imagePresenter;
        }
    }

    #endregion Properties
}
