/*
 * Builds the linear motor configuration screen from one controller: the constructor gets four
 * sub-controllers from it and wraps each in a child view model for the sum and state grid, product
 * articles, options and details. The sum and state grid receives Reset and Repair commands that
 * forward to the options view model's commands. Initialize and Deinitialize first call the
 * controller and then the four children in a fixed order. Each child can be replaced through its
 * setter, which raises PropertyChanged when the value changes.
 */
namespace Desktop.Motor.UI.Frontend.LinearMotor.ViewModels
{
    using System;
    using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
    using Desktop.Common.UI.Backend.Controller;
    using Desktop.Common.UI.Controls.SizerPluginPopUpService;
    using Desktop.Common.UI.Frontend;
    using Desktop.Common.UI.Frontend.ViewModels;
    using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
    using Desktop.Motor.UI.Frontend.ViewModels;
    using Microsoft.Practices.Prism.Commands;
    using Shared.Axis.Infrastructure.Adapter.Interfaces;
    using Shared.Common.Infrastructure.Commons.Help;
    using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
    using Shared.Common.Infrastructure.Globalization;
    using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
    using Siemens.Sizer.Logging.Interfaces;

    /// <summary>
    /// ViewModel for <see cref="ILinearMotorConfigurationController"/>.
    /// </summary>
    public class LinearMotorConfigurationViewModel :
        NavigatableViewModelBase
    {
        /// <summary>
        /// Backing fields for the four child view models; the constructor fills them, and later
        /// changes go through the property setters.
        /// </summary>
        private SumStateConfigViewModel _sumStateConfigViewModel;
        private ProductArticlesViewModel _productArticlesViewModel;
        private LinearMotorOptionsViewModel _linearMotorOptionsViewModel;
        private LinearMotorDetailsViewModel _detailsViewModel;

        /// <summary>
        /// Controller.
        /// </summary>
        public ILinearMotorConfigurationController Controller { get; }

        /// <summary>
        /// Global globalization.
        /// </summary>
        public ISizerGlobalization Globalization { get; }

        /// <summary>
        /// The DownloadableDatasheet instance.
        /// </summary>
        public IDownloadableDatasheet DownloadableDatasheet { get; }

        private ISizerLogger Logger { get; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public LinearMotorConfigurationViewModel(
            ILinearMotorConfigurationController controller,
            ISizerGlobalization globalization,
            IDownloadableDatasheet downloadableDatasheet,
            ISizerPluginPopUpService popUpService,
            IConfigHelpDataFactory configHelpDataFactory,
            ISizerNavigator sizerNavigator,
            IAxis axis,
            IRepairConfigController repairConfigController,
            ISizerLogger logger)
            : base(axis, sizerNavigator, Shared.Common.PlugIn.Factories.ProgramModuleFactories.SizerModule.MotorConfigure)
        {
            // Only the controller is checked, because the constructor calls it right away; the
            // other arguments are passed on unchecked.
            ArgumentNullException.ThrowIfNull(controller, nameof(controller));

            Controller = controller;
            Globalization = globalization;
            DownloadableDatasheet = downloadableDatasheet;
            Logger = logger;

            // Each child view model gets its own sub-controller from the one controller, so all
            // four work on the state that this controller exposes.
            _productArticlesViewModel = new ProductArticlesViewModel(globalization,
                controller.GetProductArticlesController(), DownloadableDatasheet);
            _linearMotorOptionsViewModel = new LinearMotorOptionsViewModel(
                controller.GetLinearMotorOptionsController(), popUpService, configHelpDataFactory, 
                axis,  globalization, repairConfigController);
            // Passes the Globalization property, which is the same instance as the globalization
            // argument assigned just above.
            _detailsViewModel = new LinearMotorDetailsViewModel(
                controller.GetLinearMotorDetailsController(), true, Globalization);
            // The Reset and Repair lambdas read the LinearMotorOptionsViewModel property each time
            // they run, so if the options view model is replaced through its setter, both buttons
            // follow the new instance. The options view model is built before this, so the
            // property is not null when the commands first run.
            _sumStateConfigViewModel = new SumStateConfigViewModel(globalization,
                controller.GetSumStateController(),
                new DelegateCommand(() => { LinearMotorOptionsViewModel.ResetCommand.Execute(this); },
                    () => LinearMotorOptionsViewModel.ResetCommand.CanExecute(this)),
                new DelegateCommand(() => { LinearMotorOptionsViewModel.RepairCommand.Execute(this); },
                    () => LinearMotorOptionsViewModel.RepairCommand.CanExecute(this)));
        }

        /// <summary>
        /// Initializer.
        /// </summary>
        public override void Initialize()
        {
            // The controller is initialized before the child view models that wrap its
            // sub-controllers; keep this order when adding children.
            Controller.Initialize();

            SumStateConfigViewModel.Initialize();
            ProductArticlesViewModel.Initialize();
            LinearMotorOptionsViewModel.Initialize();
            DetailsViewModel.Initialize();
        }

        /// <summary>
        /// Deinitializer.
        /// </summary>
        public override void Deinitialize()
        {
            // Teardown also starts with the controller and then goes through the children in the
            // same order as Initialize, not in reverse.
            Controller.Deinitialize();

            SumStateConfigViewModel.Deinitialize();
            ProductArticlesViewModel.Deinitialize();
            LinearMotorOptionsViewModel.Deinitialize();
            DetailsViewModel.Deinitialize();
        }

        /// <summary>
        /// View model of sum and state grid
        /// </summary>
        public SumStateConfigViewModel SumStateConfigViewModel
        {
            get { return _sumStateConfigViewModel; }
            // SetProperty assigns the field and raises PropertyChanged only when the new value
            // differs. A replacement child is not initialized here, only at the next Initialize
            // call.
            set { SetProperty(ref _sumStateConfigViewModel, value); }
        }

        /// <summary>
        /// View model of product articles.
        /// </summary>
        public ProductArticlesViewModel ProductArticlesViewModel
        {
            get { return _productArticlesViewModel; }
            set { SetProperty(ref _productArticlesViewModel, value); }
        }

        /// <summary>
        /// Property to get MotorConfigOptionsViewModel.
        /// </summary>
        public LinearMotorOptionsViewModel LinearMotorOptionsViewModel
        {
            get { return _linearMotorOptionsViewModel; }
            set { SetProperty(ref _linearMotorOptionsViewModel, value); }
        }

        /// <summary>
        /// Property to get MotorDetailsViewModel.
        /// </summary>
        public LinearMotorDetailsViewModel DetailsViewModel
        {
            get { return _detailsViewModel; }
            set { SetProperty(ref _detailsViewModel, value); }
        }
    }
}
