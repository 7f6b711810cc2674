/*
 * Builds the motion-control view models for the 808D Advanced product on demand, and each call
 * returns a new instance. The constructor stores the injected services, and each factory method
 * hands the relevant subset to the view model it creates. The enum-based options share one helper
 * that pairs an option object with a text-id prefix. Catalog, Master and Properties also receive
 * the factory itself, so they can create further view models through the same instance and the
 * same services.
 */
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Structure.Options;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.Software.Structure;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Text;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl;

internal class ViewModelFactory : IViewModelFactory
{
    /// <summary>
    /// The factory never calls these services itself; it only stores them and passes them on to the
    /// view models it constructs.
    /// </summary>
    private readonly ILocalizationService _localizationService;
    private readonly ISinumerikPopupService _popupService;
    private readonly ISinumerik808DataProvider _provider;
    private readonly ISoftwareFilterLoader _softwareFilterLoader;
    private readonly IDialogService _dialogService;
    private readonly IPopupService _basePopupService;
    private readonly ITextProvider<string> _textProvider;
    private readonly ICommercialService _commercialService;
    private readonly ITechnicalCompareService _technicalCompareService;
    private readonly IUpdateHandler _updateHandler;

    /// <summary>
    /// The parameters come in a different order from the fields, so a new dependency needs both a
    /// parameter and a matching assignment below.
    /// </summary>
    public ViewModelFactory(
        ILocalizationService localizationService,
        ISinumerik808DataProvider provider,
        IUpdateHandler updateHandler,
        ISinumerikPopupService popupService,
        ISoftwareFilterLoader softwareFilterLoader,
        IDialogService dialogService,
        IPopupService basePopupService,
        ITextProvider<string> textProvider,
        ICommercialService commercialService,
        ITechnicalCompareService technicalCompareService
    )
    {
        _localizationService = localizationService;
        _popupService = popupService;
        _softwareFilterLoader = softwareFilterLoader;
        _dialogService = dialogService;
        _provider = provider;
        _updateHandler = updateHandler;
        _basePopupService = basePopupService;
        _textProvider = textProvider;
        _commercialService = commercialService;
        _technicalCompareService = technicalCompareService;
    }

    /// <summary>
    /// Each call wraps a new ApplicationAreaOption bound to the shared update handler; the option
    /// is not cached between calls.
    /// </summary>
    public EnumOptionViewModel<ApplicationArea> ApplicationArea() =>
        EnumOption(
            new ApplicationAreaOption(_localizationService, _updateHandler),
            "Sinumerik.MotionControl.ApplicationArea"
        );
    
    /// <summary>
    /// Generic helper for enum options (T is a value type). It passes the option, the text-id
    /// prefix and the localization service straight to the EnumOptionViewModel constructor.
    /// </summary>
    private EnumOptionViewModel<T> EnumOption<T>(EnumOption<T> option, string textIdPrefix) where T : struct =>
        new(option, textIdPrefix, _localizationService);

    public EnumOptionViewModel<Layout> Layout() =>
        EnumOption(
            new LayoutOption(_localizationService, _updateHandler), 
            "Sinumerik.MotionControl.Layout"
        );

    public EnumOptionViewModel<MountingPosition> MountingPosition() =>
        EnumOption(
            new MountingPositionOption(_localizationService, _updateHandler), 
            "Sinumerik.MotionControl.MountingPosition"
        );

    /// <summary>
    /// Unlike the enum options, the axes view model also needs the popup service, the data provider
    /// and the software filter loader.
    /// </summary>
    public RequiredAxesOptionViewModel RequiredAxes() =>
        new(_updateHandler, _localizationService, _popupService, _provider, _softwareFilterLoader);

    /// <summary>
    /// Passing this lets the catalog request child view models from the same factory.
    /// </summary>
    public SinumerikViewModelBase Catalog() =>
        new CatalogViewModel(
            _updateHandler,
            _localizationService,
            _provider,
            _popupService,
            this,
            _dialogService,
            _basePopupService,
            _textProvider,
            _commercialService,
            _technicalCompareService
        );

    /// <summary>
    /// The master view model gets only the update handler and this factory.
    /// </summary>
    public MasterViewModelBase Master() =>
        new ConfiguratorMasterViewModel(_updateHandler, this);

    /// <summary>
    /// This is the only factory method that takes an argument: the caller supplies the article
    /// number, and no update handler is passed in.
    /// </summary>
    public ProductViewModel Product(string mlfb) =>
        new(
            mlfb,
            _localizationService,
            _dialogService,
            _basePopupService
        );

    /// <summary>
    /// Like Catalog, it receives the factory itself so it can create further view models.
    /// </summary>
    public SinumerikViewModelBase Properties() =>
        new PropertiesViewModel(_localizationService, _provider, _popupService, this, _updateHandler);
}
