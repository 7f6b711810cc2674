/*
 * View model for the single selected motor-module base type of an axis. InitializeVM subscribes to
 * the strategy's StateChanged event and to axis-name changes, creates the migrate command, and
 * starts the state machine, which pairs the motor-module details service with the strategy;
 * DeinitializeVM undoes these steps. UpdateContent rebuilds BaseTypes from the strategy's Result.
 * It adds at most one entry: built from the details result when the product is in the database,
 * otherwise from the axis's motor module. Axis-name events update the tooltip of the matching
 * entry. Commands navigate to the axis properties, open the product-migration popup, or remove the
 * base type through the strategy.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Desktop.Converter.UI.Backend.MotorModule.ControllerStrategies;
using Desktop.Converter.UI.Backend.MotorModule.Controllers;
using Desktop.Converter.UI.Frontend.Common.ViewModels;
using Desktop.Converter.UI.Frontend.MotorModule.Models;
using Microsoft.Practices.Prism.Commands;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleDetails;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Converter.DomainModel.Common.Enums;
using Siemens.Sizer.Significance;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Desktop.Common.UI.Frontend;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Desktop.Common.UI.Backend.Interfaces;

namespace Desktop.Converter.UI.Frontend.MotorModule.ViewModels
{
    /// <summary>
    /// Dies ist die ViewModel-Klasse für den selektierten Basetype eines Achs-Konverters. (Line)
    /// </summary>
    public class MotorModuleSelectedBaseTypeViewModel : BaseSelectedBaseTypeViewModel, IDisposable
    {
        #region Privates Datenfeld

        /// <summary>
        /// Shared with the state machine. Its Result is read by UpdateContent and
        /// UpdateSelectedBaseType, and its DeleteSelectedBaseType removes the base type.
        /// </summary>
        private readonly SelectedBasetypeControllerStrategy _controllerStrategy;
        /// <summary>
        /// Created in the constructor, started in InitializeVM, stopped in DeinitializeVM and
        /// disposed in Dispose.
        /// </summary>
        private readonly ControllerStateMachine<IServiceBase<GetMotorModuleDetailsInput, GetMotorModuleDetailsResult>, GetMotorModuleDetailsInput, GetMotorModuleDetailsResult> _controllerStateMachine;

        private readonly AxisNameController _axisNameController;
        private bool _isSuccessorAvailable;

        private readonly ISizerNavigationService _navigationService;
        private readonly ISizerModuleNameResolver _moduleNameResolver;

        private readonly IProductMigrator _productMigrator;
        private readonly IRepairConfigController _repairConfigController;
        private readonly ISizerPluginPopUpService _popUpService;

        /// <summary>
        /// After UpdateContent this holds zero or one entry, because UpdateContent clears the list
        /// and UpdateSelectedBaseType adds at most once.
        /// </summary>
        private ObservableCollection<MotorModuleBaseType4UI> _momoBaseTypes;
        private SelectedConverterSettingsViewModel _selectedConverterSettingsViewModel;

        #endregion

        #region Öffentliche Eigenschaften

        public DelegateCommand MigrateProductDialogCommand { get; private set; }
        public ICommand GotoMotorModuleOfAxis { get; private set; }
        /// <summary>
        /// Stellt die Liste der Basetypes des Motormoduls dar
        /// </summary>
        public ObservableCollection<MotorModuleBaseType4UI> BaseTypes
        {
            get { return _momoBaseTypes; }
            set { SetProperty(ref _momoBaseTypes, value); }
        }

        public SelectedConverterSettingsViewModel SelectedConverterSettingsViewModel
        {
            get { return _selectedConverterSettingsViewModel; }
            set { SetProperty(ref _selectedConverterSettingsViewModel, value); }
        }

        public bool IsSuccessorAvailable
        {
            get { return _isSuccessorAvailable; }
            set { SetProperty(ref _isSuccessorAvailable, value); }
        }

        #endregion

        #region Konstruktor

        public MotorModuleSelectedBaseTypeViewModel(
            IChangeObserver changeObserver,
            IAxis axis,
            IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory,
            ICuNewUpdateArticleControllerFactory cuNewUpdateArticleControllerFactory,
            ISizerGlobalization globalization,
            ISizerNavigationService navigationService,
            ISizerModuleNameResolver moduleNameResolver,
            IServiceBase<GetMotorModuleDetailsInput, GetMotorModuleDetailsResult> getMotorModuleDetails,
            IReadOnlyProject project,
            AxisNameController axisNameController,
            IMotorModuleInputFactory inputFactory,
            IProductMigrator productMigrator,
            ISizerPluginPopUpService popUpService,
            IRepairConfigController repairConfigController,
            ISizerLogger logger)
            : base(axis, motorData4ConverterDimensioningFactory, globalization)
        {
            _navigationService = navigationService;
            _moduleNameResolver = moduleNameResolver;
            _productMigrator = productMigrator;
            _repairConfigController = repairConfigController;
            // Created here but only initialized and deinitialized together with this view model in
            // InitializeVM and DeinitializeVM.
            SelectedConverterSettingsViewModel =
                new SelectedConverterSettingsViewModel(
                    new SelectedConverterSettingsController(changeObserver, axis, cuNewUpdateArticleControllerFactory,
                        popUpService));

            _controllerStrategy = new SelectedBasetypeControllerStrategy(changeObserver, Axis, project, inputFactory);
            _controllerStateMachine = new ControllerStateMachine<IServiceBase<GetMotorModuleDetailsInput, GetMotorModuleDetailsResult>, GetMotorModuleDetailsInput, GetMotorModuleDetailsResult>(getMotorModuleDetails, _controllerStrategy, logger);

            _axisNameController = axisNameController;

            // This command exists from construction on. MigrateProductDialogCommand stays null
            // until InitializeVM runs.
            GotoMotorModuleOfAxis = new DelegateCommand<object>(OnGotoMotorModuleOfAxisCommandExecute);

            // Assigned to the field directly, so no change notification is raised. Later updates
            // change this same collection instead of replacing it.
            _momoBaseTypes = new ObservableCollection<MotorModuleBaseType4UI>();

            _popUpService = popUpService;
        }

        #endregion

        #region Interfaceimplementierung

        protected override void InitializeVM()
        {
            SelectedConverterSettingsViewModel.Initialize();

            //Subscribe to MMSelectedBasetypeController Events
            _controllerStrategy.StateChanged += OnStateChanged;
            // Both handlers are attached before _controllerStateMachine.Initialize, so a
            // StateChanged raised during that call reaches OnStateChanged.
            _axisNameController.AssignedAxisNameChanged += _assignedAxisNameController_AssignedAxisNameChanged;

            MigrateProductDialogCommand = new DelegateCommand(
                OnMigrateProductDialog,
                OnMigrateProductDialogCanExecute);

            _controllerStateMachine.Initialize();

            DeviceType = ProductType.MotorModule;
        }

        /// <summary>
        /// Detaches the same handlers that InitializeVM attached. Calls must be paired: a second
        /// InitializeVM without a DeinitializeVM in between would attach each handler twice.
        /// </summary>
        protected override void DeinitializeVM()
        {
            SelectedConverterSettingsViewModel.Deinitialize();

            _controllerStrategy.StateChanged -= OnStateChanged;
            _axisNameController.AssignedAxisNameChanged -= _assignedAxisNameController_AssignedAxisNameChanged;

            _controllerStateMachine.Deinitialize();
        }

        public void OnMigrateProductDialog()
        {
            // The flag is set before the controller is created. When no controller is returned, no
            // dialog is shown.
            _repairConfigController.UseSuccessorProductInfo = true;
            INewUpdateArticleController controller = _repairConfigController.CreateUpdateArticleController();
            if (controller == null)
            {
                return;
            }
            MigrateProductsPopUpViewModel.ShowModal(_productMigrator, controller, Globalization, _popUpService);
        }

        public bool OnMigrateProductDialogCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Aktualisiert das zugewiesene AxisNameToolTip der passenden MotorModule
        /// </summary>
        private void _assignedAxisNameController_AssignedAxisNameChanged(object sender, EventArgs e)
        {
            // Only DmmEventArgs are handled; other event args are ignored. A null or empty
            // MotorModuleId, or no entry with a matching AssignedDeviceId, changes nothing.
            // Otherwise only the first matching entry gets the new AxisName, which also rebuilds
            // its tooltip.
            if (e is DmmEventArgs eventArgs)
            {
                if (String.IsNullOrEmpty(eventArgs.MotorModuleId))
                {
                    return;
                }

                var mm = BaseTypes.FirstOrDefault(x => x.AssignedDeviceId == eventArgs.MotorModuleId);
                if (mm == null)
                {
                    return;
                }

                mm.AxisName = eventArgs.AxisName;
            }
        }

        protected override void UpdateContent()
        {
            // Clears the list and the selection and marks it empty first; UpdateSelectedBaseType
            // sets them again only when a product could be read.
            _momoBaseTypes.Clear();
            SelectedBaseType = null;
            ConverterListIsEmpty = true;
            //get selected basetype type from axis
            UpdateSelectedBaseType();

            IsConverterSelected = SelectedBaseType != null;
            // IsServoMotor is true when the axis's motor data reports that no overload current is
            // needed.
            IsServoMotor = !((IMotorData4Converter)MotorData4ConverterDimensioningFactory.GetMotorData4ConverterDimensioning(Axis.Id)).IsOverloadCurrentNeeded();

            // False when there is no Result yet.
            IsSuccessorAvailable = _controllerStrategy.Result?.HasSuccessorProduct ?? false;
        }

        private void UpdateSelectedBaseType()
        {
            // Fix problem with fetching a SGs that contains a broken MotorModule
            if (_controllerStrategy.Result == null || !_controllerStrategy.Result.ProductAvailableInDatabase.HasValue) return;

            // Takes the order number of the converter's first article of type PrimaryProduct.
            var orderNumber = Axis.GetConverter().GetArticles()
                .FirstOrDefault(x => x.Type == ArticleType.PrimaryProduct)
                .OrderNumber;

            MotorModuleBaseType4UI mmSelectedBaseTypem;
            // When the product is in the database, the entry is built from the full details
            // result. Otherwise it is a reduced record built from the axis motor module's product
            // family and order number.
            if (_controllerStrategy.Result.ProductAvailableInDatabase.Value)
            {
                mmSelectedBaseTypem = MotorModuleBaseType4UI.GetSelectedBasetype4UI(_controllerStrategy.Result,
                    orderNumber, Globalization, Globalization.GetCurrentCulture());
            }
            else
            {
                mmSelectedBaseTypem = MotorModuleBaseType4UI.GetSelectedBasetype4UI(
                    new MotorModuleBaseTypeData(Axis.GetMotorModule().GetSelectedBaseTypeProductFamily(),
                        Axis.GetMotorModule().GetSelectedBaseTypeOrderNumber(),
                        false),
                    orderNumber,
                    Globalization,
                    Globalization.GetCurrentCulture());
            }

            // Added to the list first and then selected, so SelectedBaseType always refers to an
            // item in BaseTypes.
            _momoBaseTypes.Add(mmSelectedBaseTypem);

            SelectedBaseType = mmSelectedBaseTypem;

            ConverterListIsEmpty = false;
        }

        protected override void OnRemoveSelectedBaseTypeCommandExecute()
        {
            _controllerStrategy.DeleteSelectedBaseType();
        }

        protected void OnGotoMotorModuleOfAxisCommandExecute(object parameter)
        {
            // Navigates only for a non-empty string. Any other parameter type becomes null through
            // the as cast, and nothing happens.
            var axisName = parameter as string;
            if (axisName != null && !String.IsNullOrEmpty(axisName))
            {
                _navigationService.Navigate(axisName, _moduleNameResolver.ResolveFullName(SizerModule.AxisProperties));
            }
        }

        #endregion
        
        #region IDisposable Implementierung

        /// <summary>
        /// Event handlers are detached by DeinitializeVM, not here.
        /// </summary>
        public void Dispose()
        {
            _controllerStateMachine?.Dispose();
        }

        #endregion  
    }
}
