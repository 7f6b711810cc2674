/*
 * Shows details for the article picked in the selection dialog: the family name of a fixed device
 * type, plus the article text and description looked up through the product service in the current
 * culture. The dialog pushes its Mlfb into this view model. Every dependent property is computed
 * on read, so the Mlfb setter raises change notifications for all of them to make bindings
 * re-read.
 */
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ViewModels.Dialog
{
    public class SelectWlanDistanceConfiguratorDetailsViewModel : ViewModelBase
    {
        #region Member Variables

        const string DeviceTypeId = "IWLAN_DistanceCalculator";

        private ILocaleAppComponent _localeAppComponent;

        private string _mlfb;

        private readonly IProductService _productService;

        #endregion


        #region Constructor

        public SelectWlanDistanceConfiguratorDetailsViewModel(string articleDescriptionText, IProductService productService)
        {
            ArticleDescriptionText = articleDescriptionText;
            _productService = productService;
        }

        #endregion


        #region Properties

        public string ArticleDescriptionText
        {
            get;
            set;
        }

        /// <summary>
        /// Does not depend on Mlfb and resolves the same family on every read, even though the Mlfb
        /// setter also announces it.
        /// </summary>
        public string DeviceFamilyName => _productService.GetDeviceFamily(DeviceTypeId).Name;

        /// <summary>
        /// Null when Mlfb is null or empty, so no lookup runs without a selection.
        /// </summary>
        public string DeviceName => string.IsNullOrEmpty(Mlfb) ? null : _productService.GetArticleText(Mlfb, LocaleAppComponent.CurrentCulture);

        /// <summary>
        /// With a non-empty Mlfb the description is looked up by Mlfb. With an empty Mlfb,
        /// DeviceName is null, so the inner check fails and the result is null.
        /// </summary>
        public string IdentifiableDescription => string.IsNullOrEmpty(Mlfb) ? !string.IsNullOrEmpty(DeviceName) ? _productService.GetDescription(DeviceName, LocaleAppComponent.CurrentCulture) : null : _productService.GetDescription(Mlfb, LocaleAppComponent.CurrentCulture);

        /// <summary>
        /// Resolved from the service locator on first read and cached in the field afterwards.
        /// </summary>
        private ILocaleAppComponent LocaleAppComponent => _localeAppComponent ?? (_localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>());

        public string Mlfb
        {
            get
            {
                return _mlfb;
            }

            set
            {
                // Equal values are skipped, so the product service lookups behind the dependent
                // properties aren't triggered again for no change.
                if (_mlfb == value)
                { return; }

                _mlfb = value;
                // The dependent getters cache nothing, so each one must be announced here for
                // bindings to refresh it.
                RaisePropertyChanged("Mlfb");
                RaisePropertyChanged("DeviceFamilyName");
                RaisePropertyChanged("DeviceName");
                RaisePropertyChanged("IdentifiableDescription");
                RaisePropertyChanged("SelectedIdentifiable");
            }
        }

        public string SelectedIdentifiable => !string.IsNullOrEmpty(Mlfb) ? Mlfb : null;
        #endregion
        #region Methods

        public override void Dispose()
        {
            // Disposal only clears the selection, which also raises the change notifications
            // through the Mlfb setter.
            Reset();
        }

        public override void Reset()
        {
            Mlfb = null;
        }

        #endregion
    }
}
