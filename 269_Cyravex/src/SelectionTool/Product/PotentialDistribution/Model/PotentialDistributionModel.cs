using System;
using System.ComponentModel;
using Cyravex.Base.Locale;
using Cyravex.Base.Services.Resources;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Clipboard;
using Cyravex.Base;

namespace Cyravex.SelectionTool.Product.PotentialDistribution.Model
{
    /// <summary>
    /// This class provides a model for the potential distribution table
    /// </summary>
    public class PotentialDistributionModel : INotifyPropertyChanged
    {
        private IArticleImageService _articleImageService;
        private IClipboard _clipboard;
        private IImageResourceService _imageResourceService;
        private ILocaleAppComponent _localeAppComponent;
        private IProductApplicationService _productApplicationService;
        private IProductService _productService;
        private double _sliderZoomValue;
        private ISolutionGraph _solutionGraph;
        private IStateMachineClientBusiness _stateMachineClientBusiness;

        /// <summary>
        /// Reading LocalAppComponent resolves the locale service right here, so
        /// ServiceLocator.Current must be set up before any model is created.
        /// </summary>
        public PotentialDistributionModel()
        {
            // Each culture change is re-raised as PropertyChanged named LocaleTextTextChanged,
            // which is not a property, so listeners must filter on that constant.
            LocalAppComponent.CultureChanged += OnLocalAppComponent;
        }

        /// <summary>
        /// Gets the needed article image service
        /// </summary>
        /// <remarks>
        /// This property lazy loads the property _articleImageService
        /// </remarks>
        /// <value>The article image service.</value>
        public IArticleImageService ArticleImageService => _articleImageService ??= ServiceLocator.Current.GetInstance<IArticleImageService>();

        /// <summary>
        /// Gets the clipboard object
        /// </summary>
        /// <remarks>
        /// This property lazy loads the _clipboard property.
        /// </remarks>
        /// <value>The clipboard object.</value>
        public IClipboard Clipboard => _clipboard ??= ServiceLocator.Current.GetInstance<IClipboard>();

        /// <summary>
        /// Gets the image resource service
        /// </summary>
        /// <remarks>
        /// This property lazy loads the property _imageResourceService
        /// </remarks>
        /// <value>The needed image resource service.</value>
        public IImageResourceService ImageResourceService => _imageResourceService ??= ServiceLocator.Current.GetInstance<IImageResourceService>();

        /// <summary>
        /// Gets the local application component.
        /// </summary>
        /// <remarks>
        /// This property lazy loads the _localeAppComponent property
        /// </remarks>
        /// <value>The locale application component.</value>
        public ILocaleAppComponent LocalAppComponent => _localeAppComponent ??= ServiceLocator.Current.GetInstance<ILocaleAppComponent>();

        /// <summary>
        /// Gets or sets the main device object.
        /// </summary>
        /// <value>The main device object.</value>
        public Device MainDevice { get; set; }

        /// <summary>
        /// Gets the product application service.
        /// </summary>
        /// <value>The product application service.</value>
        public IProductApplicationService ProductApplicationService => _productApplicationService ??= ServiceLocator.Current.GetInstance<IProductApplicationService>();

        /// <summary>
        /// Gets the needed product service
        /// </summary>
        /// <remarks>
        /// This property lazy loads the property _productService
        /// </remarks>
        /// <value>The product service.</value>
        public IProductService ProductService => _productService ??= ServiceLocator.Current.GetInstance<IProductService>();

        /// <summary>
        /// Gets or sets the zoom slider value.
        /// The default value is <c>1</c>. It will be automatically changed by the logic for a certain kind of device.
        /// </summary>
        /// <value>The zoom slider value.</value>
        public double SliderZoomValue
        {
            get => _sliderZoomValue;
            set
            {
                // double.Equals is used, so assigning NaN twice also counts as unchanged; an equal
                // value raises no notification.
                if (_sliderZoomValue.Equals(value))
                    return;

                _sliderZoomValue = value;

                // This string must match the property name exactly, or bindings on SliderZoomValue
                // stop updating.
                OnPropertyChanged("SliderZoomValue");
            }
        }

        /// <summary>
        /// Gets the main (current) solution
        /// </summary>
        /// <value>The main solution.</value>
        public ISolutionGraph SolutionGraph => _solutionGraph ??= ServiceLocator.Current.GetInstance<ISolutionGraph>();

        /// <summary>
        /// Gets the needed state machine client business object
        /// </summary>
        /// <remarks>
        /// This property lazy loads the property _stateMachineClientBusiness
        /// </remarks>
        /// <value>The state machine client business object.</value>
        public IStateMachineClientBusiness StateMachineClientBusiness => _stateMachineClientBusiness ??= ServiceLocator.Current.GetInstance<IStateMachineClientBusiness>();

        /// <summary>
        /// Called when the local application component culture changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="cultureEventArgs">The <see cref="T:Cyravex.Base.Locale.CultureEventArgs" /> instance containing the event data.</param>
        private void OnLocalAppComponent(object sender, CultureEventArgs cultureEventArgs)
        {
            // Propagate that fact to our "controls"
            OnPropertyChanged(LocaleTextTextChanged);
        }

        /// <summary>
        /// Called when a property on this model changes
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void OnPropertyChanged(string propertyName)
        {
            // The ?. reads the handler once, so with no subscribers nothing is raised and nothing
            // throws.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The locale text textchanged event name
        /// </summary>
        public const string LocaleTextTextChanged = "LocaleTextTextChanged";

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public const string AllClipboard = "AllClipboard";

        public const string SingleClipboard = "SingleClipboard";

        /// <summary>
        /// Fallback zoom when there is no device or its device type stores no scale factor.
        /// </summary>
        private const double DefaultSliderZoomValue = 1;

        /// <summary>
        /// Reset the selected main device
        /// </summary>
        public void Reset()
        {
            // Only the device is cleared; the zoom value keeps whatever was last set.
            MainDevice = null;
        }

        /// <summary>
        /// Sets the zoom slider value to a value that is related to the given device.
        /// If this device has no value, the default value is set.
        /// </summary>
        /// <param name="device">The device.</param>
        public void SetDefaultSliderZoom(Device device)
        {
            if (null == device)
            {
                // The property is written, here and below, so PropertyChanged is raised when the
                // value changes and bound views update.
                SliderZoomValue = DefaultSliderZoomValue;

                return;
            }

            // The key must match the article property name exactly; a device type without it falls
            // back to 1 through IsNull.
            var sliderValue = ProductService.GetArticlePropertyValue(device.DeviceTypeId, "PotentialDistributionScaleFactor");

            // Example: a stored factor of 0.5 gives 0.5; no stored factor gives 1.
            SliderZoomValue = sliderValue.IsNull ? DefaultSliderZoomValue : sliderValue.AsDouble();
        }
    }
}
