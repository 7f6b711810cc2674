/*
 * Builds and runs the line module dimensioning screen. The constructor creates each child view
 * model from the injected services, and most of them share the change observer from the strategy
 * parameters. The children are the requirements, the list of base types, the selected base types,
 * the product articles, the details and the dimensioning specifications. Initialize subscribes to
 * two selection events and then initializes the children. Deinitialize removes those subscriptions
 * and deinitializes the children in the same order. The two event handlers keep a selection in
 * either the list or the selected area, never both, and show the chosen base type in the details
 * view with a flag for where it came from.
 */
using Desktop.Axis.Infrastructure.Adapter.Interfaces;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Backend.LineModule.Controllers;
using Desktop.Converter.UI.Backend.LineModule.Controllers.Combi;
using Desktop.Converter.UI.Backend.LineModule.ControllerStrategies;
using Desktop.Converter.UI.Frontend.Common.Models;
using Desktop.Converter.UI.Frontend.Common.ViewModels;
using Desktop.Converter.UI.Frontend.LineModule.ViewModels.Combi;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Factories;
using Shared.Converter.ApplicationServices.LineModule.Combi.SS_GetAxisAssignmentOrder;
using Shared.Converter.ApplicationServices.LineModule.SS_FindSuitableLineModules;
using Shared.Converter.ApplicationServices.LineModule.SS_GetDimensioningSpecifications;
using Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleDetails;
using Shared.Converter.ApplicationServices.LineModule.SS_GetProductSeriesFilter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using System;

namespace Desktop.Converter.UI.Frontend.LineModule.ViewModels
{
	/// <summary>
	/// Passes the DC link, the navigator and the LineModuleDimension module identifier to the base
	/// class, which owns the shared child view model properties assigned in the constructor.
	/// </summary>
	public class LineModuleDimensioningViewModel : BaseDimensioningViewModel
	{
		/// <summary>
		/// Backing field for the dimensioning specifications child, which has no slot in the base
		/// class.
		/// </summary>
		private LineModuleDimSpecsViewModel _lineModuleDimSpecsViewModel;
		/// <summary>
		/// The setter goes through SetProperty, so a replaced instance is announced to bound views.
		/// </summary>
		public LineModuleDimSpecsViewModel LineModuleDimSpecsViewModel
		{
			get => _lineModuleDimSpecsViewModel;
			set => SetProperty(ref _lineModuleDimSpecsViewModel, value, nameof(LineModuleDimSpecsViewModel));
		}

		public LineModuleDimensioningViewModel(
			DetailsControllerStrategyParameters detailsControllerStrategyParameters,
			IProject project,
			IDCLink dcLink,
			ILineModule lineModule,
			ISizerNavigator sizerNavigator,
			ISizerGlobalization globalization,
			Desktop.Common.Infrastructure.Statistics.IStatisticService statisticService,
			IFeatureToggleState featureToggleState,
			ISizerPluginPopUpService pluginPopupService,
			ISS_FindSuitableLineModules findSuitableLineModules,
			ISS_GetLineModuleDetails getLineModuleDetails,
			IDCLinkForLineModuleFactory dcLinkForLineModuleFactory,
			ILineModuleDataFactory lineModuleDataFactory,
			IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration,
			ISizerNavigationService navigationService,
			ISizerModuleNameResolver moduleNameResolver,
			IDownloadableDatasheet downloadableDatasheetLink,
			ISS_GetProductSeriesFilter seriesFilterService,
		IConfigInputBuilderFactory configInputBuilderFactory,
		ILineModuleConfigInputBuilderFactory lineModuleConfigInputBuilderFactory,
		IDcLinkVoltageCalculatorFactory dcLinkVoltageCalculatorFactory,
		IMotorModuleDataForLineModuleCombiFactory motorModuleDataForLineModuleCombiFactory,
		ISS_GetAxisAssignmentOrder getAxisAssignmentOrderService,
		IMotorModuleDataFactory motorModuleDataFactory,
		IConverterDimensioningCalculatorFactory converterDimensioningCalculatorFactory,
		IMotorDataForLineModuleFactory motorDataForLineModuleFactory,
		ICommonAxisTransformController axisTransformController,
		IMotorModulePortfolioSelectionSettingsProvider motorModulePortfolioSelectionSettingsProvider,
		ICpuPulseFrequencyLimitForConverterFactory cpuPulseFrequencyLimitForConverterFactory,
		IRepairLineModuleConfigControllerFactory repairLineModuleConfigControllerFactory,
		IProductMigrator productMigrator,
		IServiceBase<GetDimensioningSpecificationsInput, GetDimensioningSpecificationsResult> getDimensioningSpecifications,
		ISizerLogger logger)
			: base(dcLink, sizerNavigator, Shared.Common.PlugIn.Factories.ProgramModuleFactories.SizerModule.LineModuleDimension)
		{
			// The handlers and Initialize cast BaseTypeListViewModel and SelectedBaseTypeViewModel
			// back to their line module types. Assigning a different type to either property would
			// make those casts throw InvalidCastException.
			DetailsViewModel = new LineModuleDetailsViewModel(detailsControllerStrategyParameters, dcLink, dcLinkForLineModuleFactory, getLineModuleDetails, project, globalization, featureToggleState, logger);
			// The string is passed to the requirements view model as its identifier, and this code
			// sets nothing else about it.
			RequirementsViewModel = new LineModuleRequirementsViewModel(detailsControllerStrategyParameters.ChangeObserver, dcLink, dcLinkForLineModuleFactory, "ID_ApplicationRequirementsForLineModule");
			BaseTypeListViewModel = new LineModuleBaseTypeListViewModel(
				detailsControllerStrategyParameters.ChangeObserver,
				project, dcLink, lineModule, globalization, statisticService,
				pluginPopupService, findSuitableLineModules, lineModuleDataFactory, dcLinkForLineModuleFactory,
				startConfiguration, navigationService, moduleNameResolver, seriesFilterService,
				 configInputBuilderFactory, lineModuleConfigInputBuilderFactory, detailsControllerStrategyParameters.DimensioningSpecificationsFactory,
				 motorModuleDataForLineModuleCombiFactory, detailsControllerStrategyParameters.MotorData4ConverterDimensioningFactory,
				 detailsControllerStrategyParameters.MotorModuleDataForCombiFactory, cpuPulseFrequencyLimitForConverterFactory, logger);
			SelectedBaseTypeViewModel = new LineModuleSelectedBaseTypeViewModel(
				detailsControllerStrategyParameters.ChangeObserver,
				project, dcLink, lineModuleDataFactory, dcLinkForLineModuleFactory, globalization, getLineModuleDetails,
				configInputBuilderFactory, lineModuleConfigInputBuilderFactory, detailsControllerStrategyParameters.DimensioningSpecificationsFactory,
				motorModuleDataForLineModuleCombiFactory, detailsControllerStrategyParameters.MotorData4ConverterDimensioningFactory,
				detailsControllerStrategyParameters.MotorModuleDataForCombiFactory, cpuPulseFrequencyLimitForConverterFactory, productMigrator, repairLineModuleConfigControllerFactory, pluginPopupService, logger);

			// The product articles controller shares the change observer, the DC link and the line
			// module with the other children, then is handed to its view model together with the
			// datasheet link.
			LineModuleProductArticlesController controller =
				new LineModuleProductArticlesController(detailsControllerStrategyParameters.ChangeObserver, dcLink, lineModule);

			ProductArticlesViewModel =
				new LineModuleProductArticlesViewModel(controller, downloadableDatasheetLink);

			// Bundles the services used for combi work into one object, which only the
			// dimensioning specifications view model receives.
			var serviceContainer = new ServiceContainerForCombi(
				project,
				lineModule,
				detailsControllerStrategyParameters.ChangeObserver,
				sizerNavigator,
				globalization,
				navigationService,
				pluginPopupService,
				moduleNameResolver,
				statisticService,
				downloadableDatasheetLink,
				startConfiguration,
				seriesFilterService,
				findSuitableLineModules,
				getLineModuleDetails,
				getAxisAssignmentOrderService,
				configInputBuilderFactory,
				lineModuleConfigInputBuilderFactory,
				dcLinkForLineModuleFactory,
				lineModuleDataFactory,
				dcLinkVoltageCalculatorFactory,
				motorModuleDataForLineModuleCombiFactory,
				motorModuleDataFactory,
				converterDimensioningCalculatorFactory,
				motorDataForLineModuleFactory,
				motorModulePortfolioSelectionSettingsProvider,
				axisTransformController,
				cpuPulseFrequencyLimitForConverterFactory);

			// Takes its DC link factory from
			// detailsControllerStrategyParameters.DcLinkForLineModuleFactory, not from the
			// dcLinkForLineModuleFactory constructor argument that the other children receive.
			var lineModuleDimSpecsController = new LineModuleDimSpecsController(
				changeObserver: detailsControllerStrategyParameters.ChangeObserver,
				dcLink: dcLink,
				lineModule: lineModule,
				pluginPopUpService: pluginPopupService,
				repairLineModuleConfigControllerFactory: repairLineModuleConfigControllerFactory,
				getDimensioningSpecifications: getDimensioningSpecifications,
				dcLinkForLineModuleFactory: detailsControllerStrategyParameters.DcLinkForLineModuleFactory,
				logger: logger);

			// Assigned through the property, so the change notification fires for this child as
			// well.
			LineModuleDimSpecsViewModel = new LineModuleDimSpecsViewModel(
				controller: lineModuleDimSpecsController,
				detailsControllerStrategyParameters: detailsControllerStrategyParameters,
				dcLink: dcLink,
				services: serviceContainer,
				logger: logger
				);

		}

		/// <summary>
		/// Handles a selection in the base type list. It acts only when the arguments are
		/// BasetypeSelectionChangedEventArgs with a non-null BaseType. Any other event arguments,
		/// or a null base type, leave everything unchanged.
		/// </summary>
		private void OnListSelectionChanged(object sender, EventArgs e)
		{
			if (e is BasetypeSelectionChangedEventArgs typedargs && typedargs.BaseType != null)
			{
				// Clears the selected area so that only the list holds a selection.
				SelectedBaseTypeViewModel.ClearSelection();
				// The false argument marks the list as the source, in contrast to the true passed
				// from OnSelectionChanged.
				DetailsViewModel.SetConverterToShowDetails(typedargs?.BaseType, false);
			}
		}

		/// <summary>
		/// Handles a selection in the selected base type area, mirroring OnListSelectionChanged.
		/// </summary>
		private void OnSelectionChanged(object sender, EventArgs e)
		{
			// With a base type, the list selection is cleared and the details show it with the
			// true flag. Without one, for example when the selection is cleared, IsCombiSelected
			// is reset to false.
			if (e is BasetypeSelectionChangedEventArgs typedargs && typedargs.BaseType != null)
			{
				((LineModuleBaseTypeListViewModel)BaseTypeListViewModel).ClearSelection();

				DetailsViewModel.SetConverterToShowDetails(typedargs?.BaseType, true);
			}
			else
			{
				((LineModuleSelectedBaseTypeViewModel)SelectedBaseTypeViewModel).IsCombiSelected = false;
			}
		}

		/// <summary>
		/// Subscribes before initializing the children, so a selection event raised while they
		/// initialize is already handled. Calling this twice without Deinitialize in between
		/// subscribes each handler twice, and each event then runs its handler twice.
		/// </summary>
		public override void Initialize()
		{
			((LineModuleBaseTypeListViewModel)BaseTypeListViewModel).LineModuleSelectionChanged += OnListSelectionChanged;
			((LineModuleSelectedBaseTypeViewModel)SelectedBaseTypeViewModel).SelectionChanged += OnSelectionChanged;

			// The children are initialized in a fixed order, which Deinitialize repeats.
			RequirementsViewModel.Initialize();
			BaseTypeListViewModel.Initialize();
			SelectedBaseTypeViewModel.Initialize();
			ProductArticlesViewModel.Initialize();
			DetailsViewModel.Initialize();
			// The null-conditional call allows for the public setter having set this child to
			// null.
			LineModuleDimSpecsViewModel?.Initialize();
		}

		/// <summary>
		/// Removes the same handler methods that Initialize added, so the children stop calling
		/// into this view model once the screen is left.
		/// </summary>
		public override void Deinitialize()
		{
			((LineModuleBaseTypeListViewModel)BaseTypeListViewModel).LineModuleSelectionChanged -= OnListSelectionChanged;
			((LineModuleSelectedBaseTypeViewModel)SelectedBaseTypeViewModel).SelectionChanged -= OnSelectionChanged;

			RequirementsViewModel.Deinitialize();
			BaseTypeListViewModel.Deinitialize();
			SelectedBaseTypeViewModel.Deinitialize();
			ProductArticlesViewModel.Deinitialize();
			DetailsViewModel.Deinitialize();
			// The null-conditional call matches the one in Initialize.
			LineModuleDimSpecsViewModel?.Deinitialize();
		}
	}
}
