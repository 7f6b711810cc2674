/*
 * Builds the view models of the motion control configurator from one set of injected services. The
 * constructor stores ten services, and each factory method creates a new view model on every call,
 * passing it only the services it needs. Nothing is cached, so the returned objects share only
 * those services. Master, Properties and Catalog also receive the factory itself, so those view
 * models can create further view models through the same factory and the same service instances.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Structure.Options;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.ViewModels;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl
{
    class ViewModelFactory : IViewModelFactory
    {
        private readonly ILocalizationService _localizationService;
        private readonly ISinumerikMcDataProvider _dataProvider;
        private readonly IMotionControlAccessorProvider _motionControlAccessorProvider;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _popupService;
        private readonly ITextProvider<string> _textProvider;
        private readonly ICommercialService _commercialService;
        private readonly ITechnicalCompareService _technicalCompareService;
        private readonly ISinumerikPopupService _sinumerikPopupService;
        private readonly IUpdateHandler _updateHandler;

        public ViewModelFactory(
            IUpdateHandler updateHandler,
            ISinumerikPopupService sinumerikPopupService,
            ILocalizationService localizationService,
            ISinumerikMcDataProvider dataProvider,
            IMotionControlAccessorProvider motionControlAccessorProvider,
            IDialogService dialogService,
            IPopupService popupService,
            ITextProvider<string> textProvider,
            ICommercialService commercialService,
            ITechnicalCompareService technicalCompareService
        )
        {
            _updateHandler = updateHandler;
            _sinumerikPopupService = sinumerikPopupService;
            _localizationService = localizationService;
            _dataProvider = dataProvider;
            _motionControlAccessorProvider = motionControlAccessorProvider;
            _dialogService = dialogService;
            _popupService = popupService;
            _textProvider = textProvider;
            _commercialService = commercialService;
            _technicalCompareService = technicalCompareService;
        }

        /// <summary>
        /// A plain axis option gets the update handler and the localization service but, unlike
        /// NcAxisOption, no software model, accessor provider or device.
        /// </summary>
        public IntegerOptionViewModelBase AxisOption(AxisOption option, AxesModelMc model)
        {
            return new AxisOptionViewModel(
                option,
                _updateHandler,
                model,
                _localizationService);
        }

        /// <summary>
        /// Builds the NC variant of an axis option. On top of what AxisOption passes, it needs the
        /// filtered software model, the motion control accessor provider and the device.
        /// </summary>
        public IntegerOptionViewModelBase NcAxisOption(AxisOption option, AxesModelMc model,
            FilterSoftwareModelMc softwareModel, Device device)
        {
            return new NcAxisOptionViewModel(
                option,
                _updateHandler,
                model,
                softwareModel,
                _localizationService,
                _motionControlAccessorProvider,
                device);
        }

        /// <summary>
        /// Passing this lets the master view model request its child view models from this factory.
        /// </summary>
        public MasterViewModelBase Master() => new ConfiguratorMasterViewModel(_updateHandler, this);

        public SinumerikViewModelBase Properties() => new PropertiesViewModel
        (
            _sinumerikPopupService,
            _localizationService,
            this,
            _dataProvider,
            _motionControlAccessorProvider
        );

        /// <summary>
        /// The target-typed new creates a ProductViewModel for the given mlfb string, which is
        /// passed through unchanged.
        /// </summary>
        public ProductViewModel Product(string mlfb) => new(
            mlfb,
            _localizationService,
            _dialogService,
            _popupService);

        /// <summary>
        /// The catalog view model is the only one that receives all ten services, including the
        /// commercial and technical compare services, plus this factory.
        /// </summary>
        public SinumerikViewModelBase Catalog() => new CatalogViewModel(
            _localizationService,
            _sinumerikPopupService,
            _updateHandler,
            _dataProvider,
            this,
            _motionControlAccessorProvider,
            _dialogService,
            _popupService,
            _textProvider,
            _commercialService,
            _technicalCompareService
        );
    }
}
