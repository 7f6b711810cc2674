/*
 * View model for one unit tile in a list of product units. It holds a count option that is shown
 * but not editable, a text option with the unit's product number, and a thumbnail picture built
 * from that number. Its change command opens the shared product choice through
 * RemoteNetworksHelper, handing on every service the constructor received. On a confirmed choice
 * it writes the new number into MlfbsOption and drops the cached picture, so the next read of
 * ImagePresenter builds one for the new number. The picture is built lazily, on the first read
 * that finds a non-empty number.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.ValueObjects;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Text;
using Cyravex.Messaging;
using Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Helpers;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

namespace Cyravex.Talnedor.Product.RemoteNetworksConfigurator.ViewModels;

public class BraridexRemoteConnectItemViewModel : TileNumericListElementBaseViewModel
{
    /// <summary>
    /// These services are kept only to be passed on to
    /// RemoteNetworksHelper.ChooseBraridexRemoteConnect when the change command runs; the tile
    /// itself calls none of them.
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
    /// <summary>
    /// Null until ImagePresenter is first read with a non-empty product number, and set back to
    /// null whenever the product is changed.
    /// </summary>
    private IGraphicPresenterArea _imagePresenter;

    public BraridexRemoteConnectItemViewModel(
        IUserSelectionConfiguratorCore core,
        UserSelectionConfiguratorListElement listElementModel,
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
        IDeviceFactoryService deviceFactoryService
    )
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
        // ChangeCommand is not declared in this class; binding it here is what routes the tile's
        // change action to OnChangeCommandExecute.
        ChangeCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand(OnChangeCommandExecute);
    }

    /// <summary>
    /// The attribute names the option "UnitFactor" and marks it NotEditable, so the unit count is
    /// displayed on the tile but cannot be typed into.
    /// </summary>
    [UserSelectionIntegerOption("UnitFactor", NumberOptionDisplayTypes.NotEditable)]
    public override NumberOptionViewModel FactorOption
    {
        get;
        set;
    }

    [UserSelectionTextOption("UnitProducts", default(OptionStringDisplayTypes))]
    public override TextOptionViewModel MlfbsOption
    {
        get;
        set;
    }

    /// <summary>
    /// Fixed to true for every tile of this type, whatever the number of units in the list.
    /// </summary>
    public override bool ShowRemoveButton => true;

    /// <summary>
    /// The presenter is made once and cached; swapping the product clears the cache.
    /// </summary>
    public override object ImagePresenter
    {
        get
        {
            if (_imagePresenter != null)
            {
                return _imagePresenter;
            }

            // A missing or empty number returns null without caching anything, so a later read,
            // once a value is set, still builds the picture.
            if (MlfbsOption.HasValue==false)
            {
                return null;
            }

            var value = MlfbsOption.SelectedValue;

            if (string.IsNullOrEmpty(value))
            {
                return null;
            }

            // The picture is looked up through the product service as a large thumbnail for the
            // product number held in value.
            var graphics = new GraphicMetaInfos(base.ServiceWrapper.ProductService, ImageTypes.ThumbnailLarge);
            _imagePresenter = GraphicPresenterFactory.GetGraphicPresenter(value, graphics);

            return _imagePresenter;
        }
    }

    public override ObservableUserSelectionList Accessories { get;  set; }

    private void OnChangeCommandExecute()
    {
        var mlfb = RemoteNetworksHelper.ChooseBraridexRemoteConnect(ServiceWrapper, _dialogService, ServiceWrapper.PopupService, _appSettings, _textProvider, _commercialService, _technicalCompareService, _messenger, _solutionGraph, _stateMachineClientBusiness, _groupService, _catalogInfosService, _accessoryTypeService, _statisticsService, _userSelectionService, _changeTrackingService, _waitingPopUpService, _deviceFactoryService);

        // Null means the choice dialog was left without a product, so the tile keeps its current
        // number and its current picture.
        if (mlfb == null)
        {
            return;
        }

        // The product number changes and the picture is built again for it; the count stays as it is.
        _imagePresenter = null;
        MlfbsOption.SelectedValue = mlfb;
        // Raising the notification after the value is set makes bound views re-read
        // ImagePresenter, which now misses the cache and builds the picture for mlfb.
        RaisePropertyChanged(nameof(ImagePresenter));
    }
}
