/*
 * Creates the view models for the motion-control part of the configurator, using one set of
 * services passed in through the constructor. Every created view model shares those same service
 * instances. Each call builds a new view model, so callers that need the same instance must keep
 * it themselves. Catalog, Master and Properties receive the factory itself as an
 * IViewModelFactory, so those views can request child view models through it: the catalog, for
 * example, calls Product for each controller article number. IntegerOption and DoubleOption also
 * take the axes model, so their value setters can commit changes through the shared update
 * handler.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Structure.Options;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.ViewModels;
using Cyravex.Windows.Prism.Popup;


namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl;

internal class ViewModelFactory : IViewModelFactory
{
    /// <summary>
    /// Update handler given to the catalog, master and option view models; the option view models
    /// commit edits through it.
    /// </summary>
    private readonly IUpdateHandler _updateHandler;
    private readonly ILocalizationService _localizationService;
    /// <summary>
    /// Popup service used by the catalog and properties views; it is kept apart from
    /// _basePopupService, which goes to the catalog and product views.
    /// </summary>
    private readonly ISinumerikPopupService _popupService;
    private readonly ISinumerikOneDataProvider _dataProvider;
    /// <summary>
    /// Gives the catalog and properties views access to motion-control data; the catalog uses it to
    /// count the axes in use.
    /// </summary>
    private readonly IMotionControlAccessorProvider _motionControlAccessorProvider;
    private readonly IDialogService _dialogService;
    private readonly IPopupService _basePopupService;
    private readonly ITextProvider<string> _textProvider;
    private readonly ICommercialService _commercialService;
    private readonly ITechnicalCompareService _technicalCompareService;
    private readonly IPersistenceOne _persistence;

    public ViewModelFactory(
        IUpdateHandler updateHandler,
        ILocalizationService localizationService,
        ISinumerikPopupService popupService,
        ISinumerikOneDataProvider dataProvider,
        IMotionControlAccessorProvider motionControlAccessorProvider,
        IDialogService dialogService,
        IPopupService basePopupService,
        ITextProvider<string> textProvider,
        ICommercialService commercialService,
        ITechnicalCompareService technicalCompareService,
        IPersistenceOne persistence)
    {
        _updateHandler = updateHandler;
        _localizationService = localizationService;
        _popupService = popupService;
        _dataProvider = dataProvider;
        _motionControlAccessorProvider = motionControlAccessorProvider;
        _dialogService = dialogService;
        _basePopupService = basePopupService;
        _textProvider = textProvider;
        _commercialService = commercialService;
        _technicalCompareService = technicalCompareService;
        _persistence = persistence;
    }

    public SinumerikViewModelBase Catalog()
    {
        // Passes this factory in, so the catalog can rebuild its controller list through Product
        // when the model changes.
        return new CatalogViewModel(
            _localizationService,
            _popupService,
            _updateHandler,
            _dataProvider,
            this,
            _dialogService,
            _basePopupService,
            _motionControlAccessorProvider,
            _textProvider,
            _commercialService,
            _technicalCompareService);
    }

    public MasterViewModelBase Master()
    {
        return new ConfiguratorMasterViewModel(_updateHandler, this);
    }

    public IntegerOptionViewModelBase IntegerOption(Core.Structure.IntegerOption option, AxesModelOne model)
    {
        // Only the integer option receives the localization service, which it needs to build the
        // text about assigned axes.
        return new IntegerOptionViewModel(option, _updateHandler, model, _localizationService);
    }

    public DoubleOptionViewModelBase DoubleOption(Core.Structure.DoubleOption option, AxesModelOne model)
    {
        return new DoubleOptionViewModel(option, _updateHandler, model);
    }

    public ProductViewModel Product(string mlfb)
    {
        // Each call creates a fresh product view model for one article number, and nothing is
        // cached.
        return new ProductViewModel(mlfb, _localizationService, _dialogService, _basePopupService);
    }

    public SinumerikViewModelBase Properties()
    {
        // The properties view is the only one given the persistence service.
        return new MotionControlPropertiesViewModel(this, _localizationService, _popupService, _motionControlAccessorProvider, _dataProvider, _persistence);
    }
}
