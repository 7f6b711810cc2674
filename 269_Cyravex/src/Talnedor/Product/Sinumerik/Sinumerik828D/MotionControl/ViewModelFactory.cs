/*
 * Builds the view models of the 828D motion-control screens from one set of services that is
 * injected once and handed on to each view model. The catalog, master and properties view models
 * also get the factory itself, so they can ask it for further view models, such as product entries
 * or option editors, without holding every dependency. The three enum options share one private
 * helper that wraps an option in an EnumOptionViewModel with a text-id prefix. Each call returns a
 * new instance, and nothing is cached between calls.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Text;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Structure.Options;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.ViewModels;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl
{
    /// <summary>
    /// Every field is set once in the constructor and never changed, so all view models made by one
    /// factory share the same update handler, data provider and services.
    /// </summary>
    internal class ViewModelFactory : IViewModelFactory
    {
        private readonly IUpdateHandler _updateHandler;
        private readonly ILocalizationService _localizationService;
        private readonly ISinumerikPopupService _popupService;
        private readonly ISinumerik828DDataProvider _dataProvider;
        private readonly IMotionControlAccessorProvider _motionControlAccessorProvider;
        private readonly IDialogService _dialogService;
        private readonly IPopupService _basePopupService;
        private readonly IPersistence828D _persistence;
        private readonly ITextProvider<string> _textProvider;
        private readonly ICommercialService _commercialService;
        private readonly ITechnicalCompareService _technicalCompareService;

        public ViewModelFactory(IUpdateHandler updateHandler, ILocalizationService localizationService,
            ISinumerikPopupService popupService, ISinumerik828DDataProvider dataProvider,
            IMotionControlAccessorProvider motionControlAccessorProvider, IDialogService dialogService,
            IPopupService basePopupService, ITextProvider<string> textProvider, ICommercialService commercialService,
            ITechnicalCompareService technicalCompareService, IPersistence828D persistence)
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

        /// <summary>
        /// The catalog gets the data provider and the factory, which it later uses to turn each PPU
        /// article number into a ProductViewModel through Product.
        /// </summary>
        public SinumerikViewModelBase Catalog()
        {
            return new CatalogViewModel(_localizationService, _popupService, _updateHandler, _dialogService,
                _basePopupService, _dataProvider, this, _textProvider, _commercialService, _technicalCompareService);
        }

        /// <summary>
        /// The master view model gets only the update handler and this factory, so it builds its
        /// child views through the factory as well.
        /// </summary>
        public MasterViewModelBase Master()
        {
            return new ConfiguratorMasterViewModel(_updateHandler, this);
        }

        /// <summary>
        /// Builds one catalog entry for the given article number; the catalog calls this once per
        /// PPU each time it rebuilds its list.
        /// </summary>
        public ProductViewModel Product(string mlfb)
        {
            return new ProductViewModel(mlfb, _localizationService, _dialogService, _basePopupService);
        }

        /// <summary>
        /// The properties view model gets the accessor provider and the 828D persistence in
        /// addition to the data provider.
        /// </summary>
        public SinumerikViewModelBase Properties()
        {
            return new MotionControlPropertiesViewModel(this, _localizationService, _motionControlAccessorProvider,
                _persistence, _dataProvider);
        }

        /// <summary>
        /// The second argument is the prefix for this option's localized texts; the other enum
        /// options follow the same pattern with their own prefix.
        /// </summary>
        public EnumOptionViewModel<ApplicationArea> ApplicationArea()
        {
            return EnumOption(new ApplicationAreaOption(_localizationService, _updateHandler), "Sinumerik.MotionControl.ApplicationArea");
        }
        
        public EnumOptionViewModel<MountingPosition> MountingPosition()
        {
            return EnumOption(new MountingPositionOption(_localizationService, _updateHandler), "Sinumerik.MotionControl.MountingPosition");
        }

        public EnumOptionViewModel<SoftwarePackage> SoftwarePackage()
        {
            return EnumOption(new SoftwarePackageOption(_localizationService, _updateHandler), "Sinumerik.MotionControl.SoftwarePackage");
        }

        /// <summary>
        /// Unlike the enum options, the option object is passed in by the caller, together with the
        /// axes model that gets committed when the value changes.
        /// </summary>
        public IntegerOptionViewModelBase IntegerOption(IntegerOption option, AxesModel828D model)
        {
            return new IntegerOptionViewModel(option, _updateHandler, model, _localizationService);
        }

        /// <summary>
        /// The struct constraint matches EnumOption&lt;T&gt;, so only value types such as enums can
        /// be wrapped.
        /// </summary>
        private EnumOptionViewModel<T> EnumOption<T>(EnumOption<T> option, string textIdPrefix) where T : struct
        {
            return new EnumOptionViewModel<T>(option, textIdPrefix, _localizationService);
        }
    }
}
