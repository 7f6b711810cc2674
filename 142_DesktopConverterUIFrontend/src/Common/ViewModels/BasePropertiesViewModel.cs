namespace Desktop.Converter.UI.Frontend.Common.ViewModels
{
	using Desktop.Common.Infrastructure.Globalization;
	using Desktop.Common.UI.Frontend;
	using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
    using Shared.Common.PlugIn.Factories.ProgramModuleFactories;

    /// <summary>
    /// Base for the properties screen, which holds the sum state and product articles sub view
    /// models.
    /// </summary>
    public abstract class BasePropertiesViewModel : NavigatableViewModelBase
    {
        internal ISizerDesktopGlobalization Globalization;

        /// <summary>
        ///     The sum state view model.
        /// </summary>
        private BaseSumStateViewModel _sumStateViewModel;

        /// <summary>
        ///     The product articles view model
        /// </summary>
        private BaseProductArticlesViewModel _productArticlesViewModel;

        public abstract override void Initialize();

        protected BasePropertiesViewModel(
            IReadOnlyIdentifiable adapter,
            ISizerNavigator sizerNavigator,
            ISizerDesktopGlobalization globalization,
            SizerModule module)
            : base(adapter, sizerNavigator, module)
        {
            Globalization = globalization;
        }

        /// <summary>
        /// Both sub view models must be assigned before Deinitialize is called. A null in either
        /// one throws here.
        /// </summary>
        public override void Deinitialize()
        {
            _sumStateViewModel.Deinitialize();
            _productArticlesViewModel.Deinitialize();
        }

        /// <summary>
        ///     Gets the sum state view model. This object allows to bind to view.
        /// </summary>
        public BaseSumStateViewModel SumStateViewModel
        {
            get
            {
                return _sumStateViewModel;
            }

            set
            {
                SetProperty(ref _sumStateViewModel, value);
            }
        }
        
        /// <summary>
        ///     Gets or sets the product articles view model
        /// </summary>
        public BaseProductArticlesViewModel ProductArticlesViewModel
        {
            get
            {
                return _productArticlesViewModel;
            }

            set
            {
                SetProperty(ref _productArticlesViewModel, value);
            }
        }
    }
}
