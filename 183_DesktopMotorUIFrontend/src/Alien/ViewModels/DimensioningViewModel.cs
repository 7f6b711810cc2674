/*
 * Hosts the alien-motor dimensioning page as a navigatable module and builds three child view
 * models around one shared controller. Initialize initializes the controller and subscribes to its
 * FeatureDataChanged event. It then creates and initializes the input, details and product-article
 * children, passing each the controller or one of its providers or sub-controllers. Feature data
 * changes are forwarded only to the input child, while the details child follows the controller
 * through its own event subscription.
 */
using Desktop.Common.UI.Frontend;
using Desktop.Motor.UI.Backend.Interfaces.Alien;
using Desktop.Motor.UI.Frontend.ViewModels;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;

namespace Desktop.Motor.UI.Frontend.Alien.ViewModels
{
    public class DimensioningViewModel : NavigatableViewModelBase
    {
        private readonly ISizerGlobalization _globalization;

        private InputDataViewModel _inputData;
        private DetailsDataViewModel _detailsData;
        private ProductArticlesViewModel _productArticlesViewModel;

        public IAlienMotorController AlienMotorController { get; }


        /// <summary>
        /// Passes SizerModule.AlienMotorDimension to the base to identify the module for
        /// navigation.
        /// </summary>
        public DimensioningViewModel(IAlienMotorController alienMotorController, IAxis axis, ISizerGlobalization globalization, ISizerNavigator sizerNavigator)
            : base(axis, sizerNavigator, SizerModule.AlienMotorDimension)
        {
            _globalization = globalization;
            AlienMotorController = alienMotorController;
        }

        public InputDataViewModel InputData { get => _inputData; set => SetProperty(ref _inputData, value); }
        public DetailsDataViewModel DetailsData { get => _detailsData; set => SetProperty(ref _detailsData, value); }
        public ProductArticlesViewModel ProductArticlesViewModel { get => _productArticlesViewModel; set => SetProperty(ref _productArticlesViewModel, value); }

        public override void Initialize()
        {
            // The controller is initialized before the children are built, so the details child's
            // first Update reads the state of an initialized controller.
            AlienMotorController.Initialize();
            AlienMotorController.FeatureDataChanged += ControllerFeatureDataChanged;

            InputData = new InputDataViewModel(AlienMotorController, AlienMotorController.MotorDataProvider, AlienMotorController.ApplicationRequirementsProvider, _globalization);
            InputData.Initialize();

            DetailsData = new DetailsDataViewModel(AlienMotorController, _globalization);
            DetailsData.Initialize();

            ProductArticlesViewModel = new ProductArticlesViewModel(_globalization, AlienMotorController.ProductArticlesController, null);
            ProductArticlesViewModel.Initialize();
        }

        public override void Deinitialize()
        {
            // The handler is removed before the controller is deinitialized, so no feature change
            // reaches InputData during teardown.
            AlienMotorController.FeatureDataChanged -= ControllerFeatureDataChanged;
            AlienMotorController.Deinitialize();

            DetailsData.Deinitialize();
            ProductArticlesViewModel.Deinitialize();
        }

        private void ControllerFeatureDataChanged(object sender, System.EventArgs e)
        {
            InputData.Update();
        }

    }
}
