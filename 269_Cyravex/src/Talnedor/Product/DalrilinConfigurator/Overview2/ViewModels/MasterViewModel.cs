/*
 * Drives the DALRILIN overview page. On each Refresh it attaches itself to the change tracking
 * manager and rebuilds an OverviewViewModel for the selected device. A rebuild creates a new
 * Manager from a DalrilinPersistence, a DataLoader for the device type's XML data and a
 * DalrilinProductData, so each rebuild loads its data again. Change notifications arrive in
 * ObserverSubjectUpdated and run the same rebuild until Reset detaches the observer and drops the
 * overview.
 */
using Cyravex.Base.Services;
using Cyravex.Base.Services.Resources;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Product.Dalrilin.Configurator;
using Cyravex.Product.Dalrilin.Configurator.Data;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Overview2.ViewModels;

internal class MasterViewModel : ModuleViewModelBase, IObserver
{
    private readonly IDevicePersistence _devicePersistence;
    private readonly IFilterValueSerializer _filterValueSerializer;
    private readonly IProductService _productService;
    private readonly IUserSelectionService _userSelectionService;
    private readonly IXmlResourceService _xmlResourceService;
    private readonly IChangeTrackingService _changeTracking;
    private readonly IFeatureService _featureService;
    /// <summary>
    /// Backing field for OverView. It is null until Update finds a Device and again after Reset.
    /// </summary>
    private OverviewViewModel? _overView;
    private readonly IDialogService _dialogService;
    private readonly IPopupService _popupService;

    public MasterViewModel(IUserSelectionService userSelectionService,
        IDevicePersistence persistence,
        IFilterValueSerializer serializer,
        IProductService productService,
        IXmlResourceService xmlResourceService,
        IChangeTrackingService changeTracking,
        IFeatureService featureService,
        string? moduleNameId,
        IDialogService dialogService,
        IPopupService popupService) : base(moduleNameId)
    {
        _userSelectionService = userSelectionService;
        _devicePersistence = persistence;
        _filterValueSerializer = serializer;
        _productService = productService;
        _xmlResourceService = xmlResourceService;
        _changeTracking = changeTracking;
        _featureService = featureService;
        _dialogService = dialogService;
        _popupService = popupService;
    }

    /// <summary>
    /// The setter raises PropertyChanged on every assignment, including the null assignment in
    /// Reset.
    /// </summary>
    public OverviewViewModel? OverView
    {
        get => _overView;
        private set
        {
            _overView = value;
            OnPropertyChanged(nameof(OverView));
        }
    }

    /// <summary>
    /// Returns null when the selected business object is not a Device, for example when nothing is
    /// selected; Update then keeps the current overview.
    /// </summary>
    private IManager? GetManager()
    {
        if (_userSelectionService.GetSelectedBusinessObject() is not Device device)
        {
            return null;
        }

        var deviceTypeId = device.DeviceTypeId;
        // The data file is named after the device type id, e.g. type "X" loads "X.xml" from the
        // "Dalrilin" location.
        var cpdPath = _xmlResourceService.GetLocation(deviceTypeId + ".xml", "Dalrilin");

        // The persistence, loader and product data are created fresh for this device, and the same
        // loader is passed to both the product data and the Manager.
        var persistence = new DalrilinPersistence(_devicePersistence, _filterValueSerializer, device);
        var dataLoader = new DataLoader(cpdPath, deviceTypeId, _featureService);
        var data = new DalrilinProductData(dataLoader, _productService, TextProvider);

        return new Manager(persistence, dataLoader, data);
    }

    public override void Refresh()
    {
        base.Refresh();

        // Each Refresh attaches the observer; Reset is where it is detached.
        _changeTracking.Manager.Attach(this);

        Update();
    }

    public override void Reset()
    {
        // Detaching comes first, so a change notification can no longer run Update and set a new
        // overview once OverView has been cleared.
        _changeTracking.Manager.Detach(this);

        base.Reset();

        OverView?.Reset();
        OverView = null;
    }

    private void Update()
    {
        var manager = GetManager();
        if (manager == null)
        {
            return;
        }

        // Each update creates a new overview bound to the newly built manager and fills it through
        // Refresh.
        var overView = new OverviewViewModel(manager, _dialogService, _popupService);
        OverView = overView;
        OverView?.Refresh();
    }

    /// <summary>
    /// Both arguments are ignored; any notification rebuilds the overview from the current
    /// selection.
    /// </summary>
    public void ObserverSubjectUpdated(object sender, object arg)
    {
        Update();
    }
}
