/*
 * Shows the line module or combi base type currently selected in the project, plus a command to
 * migrate it to a successor product. A controller state machine drives the get-line-module-details
 * service through a strategy built from the injected factories, and the strategy's StateChanged
 * event is handled while the view model is initialized. UpdateContent rebuilds a one-item list
 * from the strategy's result, choosing the combi or the plain line module presentation. Removal
 * goes back through the strategy, and Dispose releases the state machine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Converter.UI.Backend.Common.ControllerStrategies;
using Desktop.Converter.UI.Backend.LineModule.ControllerStrategies;
using Desktop.Converter.UI.Backend.LineModule.Controllers;
using Desktop.Converter.UI.Frontend.Common.Models;
using Desktop.Converter.UI.Frontend.Common.ViewModels;
using Desktop.Converter.UI.Frontend.LineModule.Models;
using Microsoft.Practices.Prism.Commands;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleDetails;
using Shared.Converter.DomainModel.LineModule.Combi;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Converter.UI.Frontend.LineModule.ViewModels
{
    public class LineModuleSelectedBaseTypeViewModel : BaseSelectedBaseTypeViewModel, IDisposable
    {
        /// <summary>
        /// Read again at each UpdateContent and migrate call, so both always use the project's
        /// current first line module.
        /// </summary>
        private readonly IDCLink _dcLink;
        private bool _isCombiSelected;
        private bool _isSuccessorAvailable;
        private List<BaseBasetype4UI> _baseTypes;
        private readonly SelectedBaseTypeControllerStrategy _controllerStrategy;
        /// <summary>
        /// Created once in the constructor around the details service and _controllerStrategy; it
        /// is initialized and deinitialized with the view model and disposed in Dispose.
        /// </summary>
        private readonly ControllerStateMachine<ISS_GetLineModuleDetails, GetLineModuleDetailsInput, GetLineModuleDetailsResult> _controllerStateMachine;
        private readonly IProductMigrator _productMigrator;
        private readonly IRepairLineModuleConfigControllerFactory _repairLineModuleConfigControllerFactory;
        private readonly ISizerPluginPopUpService _popUpService;

        public DelegateCommand MigrateProductDialogCommand { get; private set; }

        public List<BaseBasetype4UI> BaseTypes
        {
            get => _baseTypes;
            set => SetProperty(ref _baseTypes, value);
        }

        public bool IsCombiSelected
        {
            get => _isCombiSelected;
            set => SetProperty(ref _isCombiSelected, value);
        }

        public bool IsSuccessorAvailable
        {
            get { return _isSuccessorAvailable; }
            set { SetProperty(ref _isSuccessorAvailable, value); }
        }

        public LineModuleSelectedBaseTypeViewModel(IChangeObserver changeObserver,
            IProject project,
            IDCLink dcLink,
            ILineModuleDataFactory lineModuleDataFactory,
            IDCLinkForLineModuleFactory dcLinkForLineModuleFactory,
            ISizerGlobalization globalization,
            ISS_GetLineModuleDetails getLineModuleDetails,
            IConfigInputBuilderFactory configInputBuilderFactory,
            ILineModuleConfigInputBuilderFactory lineModuleConfigInputBuilderFactory,
            IDimensioningSpecificationsFactory dimensioningSpecificationsFactory,
            IMotorModuleDataForLineModuleCombiFactory motorModuleDataForLineModuleCombiFactory,
            IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory,
            IMotorModuleDataForCombiFactory motorModuleDataForCombiFactory,
            ICpuPulseFrequencyLimitForConverterFactory cpuPulseFrequencyLimitForConverterFactory,
            IProductMigrator productMigrator,
            IRepairLineModuleConfigControllerFactory repairLineModuleConfigControllerFactory,
            ISizerPluginPopUpService popUpService,
            ISizerLogger logger)
            : base(null, null, globalization)
        {
            IsCombiSelected = false;
            _productMigrator = productMigrator;
            _repairLineModuleConfigControllerFactory = repairLineModuleConfigControllerFactory;
            _dcLink = dcLink;
            // Both the strategy and the state machine are built here, before InitializeVM, because
            // InitializeVM subscribes to the strategy and initializes the machine.
            _controllerStrategy = new SelectedBaseTypeControllerStrategy(
                changeObserver,
                dcLink,
                lineModuleDataFactory,
                dcLinkForLineModuleFactory,
                configInputBuilderFactory,
                lineModuleConfigInputBuilderFactory,
                dimensioningSpecificationsFactory,
                motorModuleDataForLineModuleCombiFactory,
                motorData4ConverterDimensioningFactory,
                motorModuleDataForCombiFactory,
                cpuPulseFrequencyLimitForConverterFactory,
                project,
                globalization);
            _controllerStateMachine = new ControllerStateMachine<ISS_GetLineModuleDetails, GetLineModuleDetailsInput, GetLineModuleDetailsResult>(
                getLineModuleDetails,
                _controllerStrategy,
                logger);
            _popUpService = popUpService;
        }

        protected override void InitializeVM()
        {
            DeviceType = ProductType.LineModule;
            // The handler is attached before the state machine is initialized, so any state change
            // raised during Initialize already reaches OnStateChanged.
            _controllerStrategy.StateChanged += OnStateChanged;
            // The command exists only after InitializeVM; before that MigrateProductDialogCommand
            // is null.
            MigrateProductDialogCommand = new DelegateCommand(OnMigrateProductDialog, OnMigrateProductDialogCanExecute);
            _controllerStateMachine.Initialize();
        }

        public void OnMigrateProductDialog()
        {
            // With no line modules this is null, and null is passed on to the factory unchanged.
            var lineModule = _dcLink.GetLineModules().FirstOrDefault();
            var repairLineModuleConfigController =
                _repairLineModuleConfigControllerFactory.Create(lineModule, new ConfigInput4NoInput());
            // The flag is set before CreateUpdateArticleController is called, so the controller it
            // creates is built with successor product info enabled.
            repairLineModuleConfigController.UseSuccessorProductInfo = true;
            var newUpdateArticleController = repairLineModuleConfigController.CreateUpdateArticleController();
            // A null controller means there is nothing to migrate, so no dialog is shown.
            if (newUpdateArticleController == null)
                return;

            MigrateProductsPopUpViewModel.ShowModal(_productMigrator, newUpdateArticleController, Globalization,
                _popUpService);
        }

        public bool OnMigrateProductDialogCanExecute()
        {
            // The can-execute check never varies, so the migrate command is enabled whenever it
            // exists.
            return true;
        }

        protected override void DeinitializeVM()
        {
            _controllerStrategy.StateChanged -= OnStateChanged;
            _controllerStateMachine.Deinitialize();
        }

        protected override void UpdateContent()
        {
            // Everything is reset first, so with no result or no order number the view ends with
            // an empty list, no selection and ConverterListIsEmpty true.
            BaseTypes = new List<BaseBasetype4UI>();
            SelectedBaseType = null;
            ConverterListIsEmpty = true;
            if (_controllerStrategy.Result?.OrderNumber != null)
            {
                // Order number of the first MLFB article of the first line module; null when there
                // is no line module or no MLFB article, and the result's order number is used then.
                var orderNumber = _dcLink.GetLineModules()
                    .FirstOrDefault()
                    ?.GetArticles()
                    .FirstOrDefault(x => x.Type == ArticleType.PrimaryProduct)
                    ?.OrderNumber;
                // A combi on either side selects the combi view. For example, a plain line module
                // base type with a combi successor still takes this branch and sets
                // IsCombiSelected.
                if (_controllerStrategy.Result.BaseTypeData is CombiBaseTypeData ||
                    _controllerStrategy.Result.SuccessorBaseTypeData is CombiBaseTypeData)
                {
                    var combiBaseType4UI = CombiBaseType4UI.GetSelectedBasetype4UI(_controllerStrategy.Result, orderNumber, Globalization);

                    IsCombiSelected = true;
                    BaseTypes = new List<BaseBasetype4UI>{ combiBaseType4UI };
                    SelectedBaseType = combiBaseType4UI;
                    ConverterListIsEmpty = false;
                }
                else
                {
                    var lineModuleBaseType4UI = LineModuleBaseType4UI.GetSelectedBasetype4UI(_controllerStrategy.Result, orderNumber, Globalization);

                    IsCombiSelected = false;
                    BaseTypes = new List<BaseBasetype4UI> { lineModuleBaseType4UI };
                    SelectedBaseType = lineModuleBaseType4UI;
                    ConverterListIsEmpty = false;
                }
            }
            // Computed after the branches, so it is false when no result is present.
            IsConverterSelected = SelectedBaseType !=null;
            // A missing result counts as no successor.
            IsSuccessorAvailable = _controllerStrategy.Result?.HasSuccessorProduct ?? false;
        }

        protected override void OnRemoveSelectedBaseTypeCommandExecute()
        {
            // IsCombiSelected is cleared here directly, without waiting for the strategy to report
            // new content.
            _controllerStrategy.DeleteSelectedBaseType();
            IsCombiSelected = false;
        }

        public void Dispose()
        {
            // Only the state machine is released; the StateChanged handler is removed in
            // DeinitializeVM instead.
            _controllerStateMachine?.Dispose();
        }
    }
}
