/*
 * Assembles the motor-module dimensioning screen for one axis out of child view models for
 * requirements, suitable base types, the selected base type, details, product articles and
 * dimensioning specifications. The constructor builds all of them, and one AxisNameController is
 * shared by the list and the selected-type view. Initialize attaches the selection and servo
 * handlers and then starts each child; Deinitialize detaches the same handlers and stops the
 * children. A non-null choice in the list or in the selected-type view clears the selection in the
 * other one. Either choice is then sent to the details view.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Desktop.Common.UI.Backend.Controller.RampUp;
using Desktop.Common.UI.Backend.Interfaces;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Backend.MotorModule.Controllers;
using Desktop.Converter.UI.Frontend.Common.Models;
using Desktop.Converter.UI.Frontend.Common.ViewModels;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Converter.ApplicationServices.MotorModule.SS_FindSuitableMotorModules;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleDetails;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetProductSeriesFilter;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Converter.UI.Frontend.MotorModule.ViewModels
{
    public class MotorModuleDimensioningViewModel : BaseDimensioningViewModel
    {
        private readonly IAxis _axis;
        /// <summary>
        /// Shared by the base-type list and the selected-type view; it is initialized last in
        /// Initialize, and OnSelectionChanged asks it to refresh the assigned axis names.
        /// </summary>
        private readonly AxisNameController _axisNameController;

        public MotorModuleDimensioningViewModel(
            IChangeObserver changeObserver,
            IAxis axis,
            IProject project,
            ISizerNavigator sizerNavigator,
            ISizerGlobalization globalization,
            IStatisticService statisticService,
            IServiceBase<FindSuitableMotorModulesInput, FindSuitableMotorModulesResult> findSuitableMotorModules,
            IAxisDataForMMFactory axisDataForMotorModulesFactory,
            IMotorModuleDataFactory motorModuleDataFactory,
            IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory,
            ISizerPluginPopUpService pluginPopupService,
            IServiceBase<GetMotorModuleDetailsInput,
                Shared.Converter.ApplicationServices.Common.GetMotorModuleDetailsResult> getMotorModuleDetails,
            IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration,
            ISizerNavigationService navigationService, ISizerModuleNameResolver moduleNameResolver,
            IDownloadableDatasheet downloadableDatasheetLink,
            IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult> seriesFilterService,
            IConfigInputBuilderFactory configInputBuilderFactory,
            IDimensioningSpecificationsFactory dimensioningSpecificationsFactory,
            IMotorModuleInputFactory inputFactory,
            ICuNewUpdateArticleControllerFactory cuNewUpdateArticleControllerFactory,
            IRampUpController rampUpController,
            IFeatureToggleState featureToggleState,
            IProductMigrator productMigrator,
            IRepairConfigController repairConfigController,
            ISizerLogger logger)
            : base(axis, sizerNavigator, SizerModule.MotorModuleDimension)
        {
            _axis = axis;
            _statisticService = statisticService;

            _axisNameController = new AxisNameController(changeObserver, project, axis);

            // The details view is the target of both selection handlers below.
            DetailsViewModel = new
                MotorModuleDetailsViewModel(changeObserver, axis, inputFactory, getMotorModuleDetails,
                    globalization, rampUpController, pluginPopupService, featureToggleState, logger);

            // The simple load settings are read from the axis's converter once, at construction.
            RequirementsViewModel = new MotorModuleRequirementsViewModel(axis,
                axis.GetConverter().GetDefineSimpleLoadSettings(),motorModuleDataFactory, motorData4ConverterDimensioningFactory, changeObserver, globalization);

            BaseTypeListViewModel = new MotorModuleBaseTypeListViewModel(changeObserver, axis, globalization,
                statisticService, findSuitableMotorModules, startConfiguration, axisDataForMotorModulesFactory, motorModuleDataFactory, 
                motorData4ConverterDimensioningFactory, pluginPopupService, navigationService, moduleNameResolver,
                project, getMotorModuleDetails, seriesFilterService, _axisNameController, configInputBuilderFactory, dimensioningSpecificationsFactory, inputFactory, logger);
            
            SelectedBaseTypeViewModel = new MotorModuleSelectedBaseTypeViewModel(changeObserver, axis,
                motorData4ConverterDimensioningFactory, cuNewUpdateArticleControllerFactory, globalization, navigationService, moduleNameResolver,
                getMotorModuleDetails, project, _axisNameController, inputFactory, productMigrator, pluginPopupService, repairConfigController, logger);

            var productArticlesController = new MotorModuleProductArticlesController(changeObserver, axis);
            ProductArticlesViewModel = new MotorModuleProductArticlesViewModel(productArticlesController, downloadableDatasheetLink);

            // The initial servo flag is copied from the list; after that, OnServoSolutionChanged
            // keeps it current.
            IsServoMotor = BaseTypeListViewModel.IsServoMotor;
            // Created last; Initialize and Deinitialize reach it through a null-conditional call.
            DimSpecViewModel = new MotorModuleDimSpecsViewModel(changeObserver, _axis);
        }

        public override void Initialize()
        {
            // The casts depend on the concrete types assigned in the constructor; any other type
            // in these properties would make them throw InvalidCastException.
            BaseTypeListViewModel.ServoSolutionChanged += OnServoSolutionChanged;
            ((MotorModuleBaseTypeListViewModel)BaseTypeListViewModel).MotorModuleSelectionChanged +=
                OnListSelectionChanged;
            ((MotorModuleSelectedBaseTypeViewModel)SelectedBaseTypeViewModel).SelectionChanged +=
                OnSelectionChanged;

            // Children start after the handlers are attached, so selection or servo events raised
            // while they initialize still reach this view model.
            DetailsViewModel.Initialize();
            DimSpecViewModel?.Initialize();
            RequirementsViewModel.Initialize();
            BaseTypeListViewModel.Initialize();
            SelectedBaseTypeViewModel.Initialize();
            ProductArticlesViewModel.Initialize();
            _axisNameController.Initialize();
        }

        private void OnListSelectionChanged(object sender, EventArgs e)
        {
            // Only a non-null base type clears the selected-type view; a null one leaves that view
            // alone but is still passed on as null.
            if (e is BasetypeSelectionChangedEventArgs { BaseType: not null } )
            {
                SelectedBaseTypeViewModel.ClearSelection();
            }

            // A choice from the list is shown without options (considerOptions false).
            DetailsViewModel.SetConverterToShowDetails((e as BasetypeSelectionChangedEventArgs)?.BaseType, false);
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            if (e is BasetypeSelectionChangedEventArgs { BaseType: not null})
            {
                ((MotorModuleBaseTypeListViewModel) BaseTypeListViewModel).ClearSelection();
            }

            // A choice from the selected-type view is shown with options, and then the shared
            // controller refreshes the assigned axis names.
            DetailsViewModel.SetConverterToShowDetails((e as BasetypeSelectionChangedEventArgs)?.BaseType, true);
            _axisNameController.UpdateAssignedAxesNames();
        }

        public override void Deinitialize()
        {
            // Detaches exactly the three handlers attached in Initialize, so calling Initialize
            // again does not attach them twice.
            BaseTypeListViewModel.ServoSolutionChanged -= OnServoSolutionChanged;
            ((MotorModuleBaseTypeListViewModel) BaseTypeListViewModel).MotorModuleSelectionChanged -= OnListSelectionChanged;
            ((MotorModuleSelectedBaseTypeViewModel)SelectedBaseTypeViewModel).SelectionChanged -= OnSelectionChanged;
            
            DimSpecViewModel?.Deinitialize();
            DetailsViewModel.Deinitialize();
            RequirementsViewModel.Deinitialize();
            BaseTypeListViewModel.Deinitialize();
            SelectedBaseTypeViewModel.Deinitialize();
            ProductArticlesViewModel.Deinitialize();
            _axisNameController.Deinitialize();
        }

        private void OnServoSolutionChanged(object sender, EventArgs e)
        {
            // Ignored unless the sender is a MotorModuleBaseTypeListController whose result is a
            // ConverterBaseResult; the flag is written only when it differs, so a false flag stays
            // untouched when IsServoSolution is false.
            if (sender is MotorModuleBaseTypeListController controller)
            {
                if ((controller.FindSuitableSolutionsResult as
                    Shared.Converter.ApplicationServices.Common.SS_FindSuitableSolutions.ConverterBaseResult) is { } result
                && IsServoMotor != result.IsServoSolution)
                {
                    IsServoMotor = result.IsServoSolution;
                }
            }
        }
    }
}
