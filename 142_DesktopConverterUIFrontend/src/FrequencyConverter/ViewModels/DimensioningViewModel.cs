using Cyravex.Base.Ui.Controls;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Desktop.Common.UI.Backend.Controller.RampUp;
using Desktop.Common.UI.Backend.Interfaces;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Backend.FrequencyConverter.Controllers;
using Desktop.Converter.UI.Frontend.Common.Models;
using Desktop.Converter.UI.Frontend.Common.ViewModels;
using Microsoft.Practices.Prism.Commands;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_DEV_GetDetails4Developer;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_FindFreqConvByOrderNumber;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_FindSuitableFreqConvs;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvDetails;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetProductSeriesFilter;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using System;
using System.Globalization;
using IConfigInputBuilderFactory = Shared.Converter.Infrastructure.Factories.Interfaces.IConfigInputBuilderFactory;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Converter.UI.Frontend.FrequencyConverter.ViewModels
{
    /// <summary>
    /// Composes the sizing screen: suitable-device list, selected device, details, requirements,
    /// specifications, product articles and the order-number search dialog. Only one base type is
    /// kept selected across the list and the selected view.
    /// </summary>
    public class DimensioningViewModel : BaseDimensioningViewModel,IDisposable
    {
        /// <summary>
        /// search order number dialogviewmodel
        /// </summary>
        private readonly SearchOrderNumberDialogViewModel _searchOrderNumberDialogViewModel;
        private readonly IAxis _axis;
        private readonly ISizerPluginPopUpService _popupService;
        private readonly ISizerDesktopGlobalization _globalization;
        private readonly IMotorData4ConverterDimensioningFactory _motorData4ConverterDimensioningFactory;


        /// <summary>
        /// Constructor
        /// </summary>        
        /// <param name="changeObserver">Framework provided observer handling data changes.</param>        
        /// <param name="popupService">Service for pop up windows</param>
        /// <param name="axis">Current Axis.</param>
        /// <param name="globalization">Provides globalization functionality.</param>
        /// <param name="statisticService">The statistic service.</param>
        /// <param name="navigationService">The navigation service.</param>
        /// <param name="moduleNameResolver">resolver for module names</param>
        /// <param name="startConfiguration">The start configuration service</param>
        /// <param name="findFreqConvByOrderNumber">The find frequency converter by order number service.</param>
        /// <param name="getImageId">getImageId service</param>
        /// <param name="motorData4ConverterDimensioningFactory">Factory for motor date for drive converter sizing</param>
        /// <param name="sizerNavigator">Navigation information from input items to result pages</param>
        /// <param name="converterDataFactory">Factory for converter data.</param>
        /// <param name="updatedSelectedMotorBaseTypeFactory">Factory to retrieve the selected motor base type.</param>
        /// <param name="getDetails4Developer">Service getting all details for developer.</param>
        /// <param name="axisDataForFCFactory">factory for axis data for drive converters.</param>
        /// <param name="dbAdapterForFreqConv">Database adapter for freqconv.</param>
        /// <param name="dbAdapterForPortfolio">Databaseadapter for Portfolio</param>
        /// <param name="requirementFactory">Factory for converter requirements.</param>
        /// <param name="seriesFilterService">Service call for series filter calculation.</param>
        /// <param name="downloadableDatasheetLink">Downloadable Datasheet Link.</param>
        /// <param name="isArticleTextLogginEnabled">flag if article test logging is enabled.</param>
        /// <param name="sizerLogging">The logger for SiZer.</param>
        /// <param name="configInputBuilderFactory4Converter">Factory for config input builder (converter).</param>
        /// <param name="configInputBuilderFactory4Motor">Factory for config input builder (motor).</param>
        /// <param name="dimensioningSpecificationsFactory">Factory that gives dimensioning specification.</param>
        /// <param name="rampUpController">The controller for the ramp up popup</param>
        /// <param name="productMigrator">The product migrator</param>
        /// <param name="featureToggleState">Feature toggle state</param>
        /// <param name="cuNewUpdateArticleControllerFactory">Factory to create an instance of the cu new update article controller.</param>       
        /// <param name="repairConfigController">Controller to repair configs which are invalid in the complete config</param>              
        public DimensioningViewModel(IChangeObserver changeObserver, ISizerPluginPopUpService popupService,
                               IServiceBase<FindSuitableFreqConvsInput, FindSuitableFreqConvsResult> findSuitableFreqConvs,
                               IServiceBase<GetFreqConvDetailsInput, GetFreqConvDetailsResult> getFreqConvDetails,
                               ISS_DEV_GetDetails4Developer getDetails4Developer,
                               IAxis axis, ISizerDesktopGlobalization globalization, IStatisticService statisticService,
                               ISizerNavigationService navigationService, ISizerModuleNameResolver moduleNameResolver, IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration,
                               IServiceBase<FindFreqConvByOrderNumberInput, FindFreqConvByOrderNumberResult> findFreqConvByOrderNumber,
                               ISS_GetImageId getImageId, IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory, ISizerNavigator sizerNavigator,
                               IFreqConvDataFactory converterDataFactory, IAxisDataForFCFactory axisDataForFCFactory,
                               IUpdatedMotorBaseTypeProviderFactory updatedSelectedMotorBaseTypeFactory, IDBAdapterForFreqConv dbAdapterForFreqConv,
                               IDBAdapterForPortfolioSelection dbAdapterForPortfolio, IConverterAppRequirementFactory requirementFactory,
                               IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult> seriesFilterService, IDownloadableDatasheet downloadableDatasheetLink,
                               bool isArticleTextLogginEnabled, ISizerLogging sizerLogging, IConfigInputBuilderFactory configInputBuilderFactory4Converter, Shared.Motor.Infrastructure.Interfaces.Factories.IConfigInputBuilderFactory configInputBuilderFactory4Motor, IDimensioningSpecificationsFactory dimensioningSpecificationsFactory,
                               IRampUpController rampUpController, IFeatureToggleState featureToggleState, ICuNewUpdateArticleControllerFactory cuNewUpdateArticleControllerFactory,
                               IProductMigrator productMigrator, IRepairConfigController repairConfigController, IPortfolioSelectionSettingsProviderFactory portfolioSelectionSettingsProviderFactory)
                               : base(axis, sizerNavigator, SizerModule.ConverterDimension)
        {
            _axis = axis;
            _popupService = popupService;
            _globalization = globalization;
            _statisticService = statisticService;

            // Article text logging is opt-in; when disabled every child view model receives a null
            // logger and must tolerate it.
            ISizerLogger logger = isArticleTextLogginEnabled ? sizerLogging.GetLogger(nameof(DimensioningViewModel)) : null; 
            _motorData4ConverterDimensioningFactory = motorData4ConverterDimensioningFactory;
            SelectedBaseTypeViewModel = new SelectedBaseTypeViewModel(changeObserver, getFreqConvDetails, _axis, _globalization, motorData4ConverterDimensioningFactory,
                                          converterDataFactory, axisDataForFCFactory, configInputBuilderFactory4Converter, cuNewUpdateArticleControllerFactory, popupService, productMigrator, dimensioningSpecificationsFactory, repairConfigController, logger);
            BaseTypeListViewModel = new BaseTypeListViewModel(changeObserver, findSuitableFreqConvs, _axis, _globalization, _statisticService, startConfiguration, _popupService, navigationService,
                                        moduleNameResolver, motorData4ConverterDimensioningFactory, converterDataFactory, axisDataForFCFactory, updatedSelectedMotorBaseTypeFactory,
                                        dbAdapterForFreqConv, dbAdapterForPortfolio, seriesFilterService, configInputBuilderFactory4Converter, configInputBuilderFactory4Motor, dimensioningSpecificationsFactory, portfolioSelectionSettingsProviderFactory, logger);
            DetailsViewModel = new DetailsViewModel(changeObserver, _popupService, getFreqConvDetails, getDetails4Developer, _axis, _globalization, motorData4ConverterDimensioningFactory,
                                           converterDataFactory, configInputBuilderFactory4Converter, dimensioningSpecificationsFactory, rampUpController, featureToggleState, logger);

            // The converter is read from the axis at construction time, so the simple-load
            // settings belong to the converter present when this view model is built.
            RequirementsViewModel = new FreqConvRequirementsViewModel(_axis, _axis.GetConverter().GetDefineSimpleLoadSettings(),
                                                                      converterDataFactory, motorData4ConverterDimensioningFactory,
                                                                      requirementFactory, changeObserver, globalization);

            _searchOrderNumberDialogViewModel = new SearchOrderNumberDialogViewModel(_axis, findFreqConvByOrderNumber, getImageId, _globalization,
                                                      updatedSelectedMotorBaseTypeFactory, startConfiguration, logger, dbAdapterForFreqConv, dbAdapterForPortfolio, configInputBuilderFactory4Converter, configInputBuilderFactory4Motor, portfolioSelectionSettingsProviderFactory);

            // The cast assumes the axis object also implements IReadOnlyAxis.
            var productArticlesController = new ProductArticlesController(changeObserver, (IReadOnlyAxis)_axis);

            ProductArticlesViewModel = new ProductArticlesViewModel(productArticlesController, downloadableDatasheetLink);

            DimSpecViewModel = new FreqConvDimSpecsViewModel(changeObserver, _axis);

            // Provisional value from the list view model; Initialize overwrites it from the motor
            // data of the axis.
            IsServoMotor = BaseTypeListViewModel.IsServoMotor;
        }

        #region Properties
        /// <summary>
        /// Evaluated on every read, so it follows changes to the axis supply system without a
        /// change notification.
        /// </summary>
        public bool IsLowVoltage => ((IReadOnlyAxis)_axis).IsAxis4LowVoltageSupplySystem();

        /// <summary>
        /// A new icon resource is built on each read; the picture is looked up with the invariant
        /// culture so it does not vary by language.
        /// </summary>
        public BitmapIconResource SearchIcon => new BitmapIconResource { BitmapIconSource = _globalization.GetTranslatedPicture("ID_IconSearch", CultureInfo.InvariantCulture) };


        /// <summary>
        /// The delegate command open search dialog.
        /// </summary>
        public DelegateCommand OpenSearchDialogCommand { get; private set; }

        #endregion

        #region Events
        /// <summary>
        /// Handles base selection changes in list
        /// e.g. if the list changes it means we should NOT have a selected base type (clear it)
        /// </summary>
        private void OnListSelectionChanged(object sender, EventArgs e)
        {
            // A non-null base type means the user picked one in the list, so the separately shown
            // selected base type is cleared to keep a single selection. A null or unrelated
            // argument skips the clear.
            if ((e as BasetypeSelectionChangedEventArgs)?.BaseType != null)
            {
                SelectedBaseTypeViewModel.ClearSelection();
            }

            // The details are always refreshed, even with a null base type, which lets the details
            // pane empty itself. The false flag marks a selection coming from the list.
            DetailsViewModel.SetConverterToShowDetails((e as BasetypeSelectionChangedEventArgs)?.BaseType, false);
        }

        /// <summary>
        /// Handles base selection changes. Clear the selection in the other list because we should have just one selected base type.
        /// </summary>
        private void OnSelectionChanged(object sender, EventArgs e)
        {
            // Mirror of the list handler: picking the selected base type clears the list
            // selection. The true flag marks the selection as coming from the selected-type view.
            if ((e as BasetypeSelectionChangedEventArgs)?.BaseType != null)
            {
                ((BaseTypeListViewModel)BaseTypeListViewModel).ClearSelection();
            }

            DetailsViewModel.SetConverterToShowDetails((e as BasetypeSelectionChangedEventArgs)?.BaseType, true);
        }
        #endregion

        /// <summary>
        /// Viewmodel lifecylce method. Call this method before accessing property values.
        /// </summary>
        public override void Initialize()
        {
            // The command is created here, not in the constructor, so binding to it before
            // Initialize yields null.
            OpenSearchDialogCommand = new DelegateCommand(OnOpenSearchDialog, OnOpenSearchDialogCanExecute);

            BaseTypeListViewModel.ServoSolutionChanged += OnServoSolutionChanged;            
            // Here IsServoMotor is set to the negation of IsOverloadCurrentNeeded(), the same value
            // that OnServoSolutionChanged computes from the motor data.
            IsServoMotor = !_motorData4ConverterDimensioningFactory.GetMotorData4ConverterDimensioning(_axis.Id).IsOverloadCurrentNeeded();

            ((SelectedBaseTypeViewModel)SelectedBaseTypeViewModel).SelectionChanged += OnSelectionChanged;
            ((BaseTypeListViewModel)BaseTypeListViewModel).SelectionChanged += OnListSelectionChanged;

            // Handlers are attached before the children initialize so selection events raised
            // during their initialization already reach this view model.
            DetailsViewModel.Initialize();

            DimSpecViewModel?.Initialize();
            SelectedBaseTypeViewModel.Initialize();
            BaseTypeListViewModel.Initialize();
            RequirementsViewModel.Initialize();
            ProductArticlesViewModel.Initialize();
        }

        /// <summary>
        /// Deinitializes controller at the end of the life cycle
        /// </summary>
        public override void Deinitialize()
        {
            ((SelectedBaseTypeViewModel)SelectedBaseTypeViewModel).SelectionChanged -= OnSelectionChanged;
            ((BaseTypeListViewModel)BaseTypeListViewModel).SelectionChanged -= OnListSelectionChanged;
            BaseTypeListViewModel.ServoSolutionChanged -= OnServoSolutionChanged;

            DimSpecViewModel?.Deinitialize();
            SelectedBaseTypeViewModel.Deinitialize();
            BaseTypeListViewModel.Deinitialize();
            DetailsViewModel.Deinitialize();
            RequirementsViewModel.Deinitialize();
            ProductArticlesViewModel.Deinitialize();
        }

        /// <summary>
        /// Handles changes requested by subcomponents
        /// </summary>
        private void OnServoSolutionChanged(object sender, EventArgs e)
        {
            // Recomputed from the motor data for this axis whenever the list reports a servo
            // solution change.
            IsServoMotor = !_motorData4ConverterDimensioningFactory.GetMotorData4ConverterDimensioning(_axis.Id).IsOverloadCurrentNeeded();
        }

        /// <summary>
        /// The method called when the open search dialog delegate command is executed.
        /// </summary>
        public void OnOpenSearchDialog()
        {
            // Initialized for each opening and deinitialized right after ShowModal returns. This
            // pairing relies on ShowModal blocking until the popup closes.
            _searchOrderNumberDialogViewModel.Initialize();
            SizerPopupDefinition popupDefinition = new SizerPopupDefinition
            {
                Content = _searchOrderNumberDialogViewModel,
                Size = SizerPopUpSize.Medium,
                Position = SizerPopUpPosition.Center,
                TitleTextId = "ID_Search_Title",
                Buttons = SizerPopupFooterButtons.Ok | SizerPopupFooterButtons.Cancel,
                HeaderButtons = SizerPopupHeaderButtons.Close,
                OkCommand = _searchOrderNumberDialogViewModel.OkCommand,
                CancelCommand = _searchOrderNumberDialogViewModel.CancelCommand,
                CloseCommand = _searchOrderNumberDialogViewModel.CancelCommand,
            };
            // With no popup service nothing is shown, but the dialog is still initialized and
            // deinitialized.
            _popupService?.ShowModal(popupDefinition);
            _searchOrderNumberDialogViewModel.Deinitialize();
        }

        /// <summary>
        /// The method checks if OnOpenSearchDialog can be executed
        /// </summary>
        /// <returns>true when depending selected items are not null; otherwise false.</returns>
        public bool OnOpenSearchDialogCanExecute()
        {
            // The dialog view model is created in the constructor and never cleared, so this
            // returns true once construction has succeeded.
            return _searchOrderNumberDialogViewModel != null;
        }

        public void Dispose()
        {
            // Only the search dialog is disposed here; the other children are released through
            // Deinitialize.
            _searchOrderNumberDialogViewModel?.Dispose();
        }
    }
}
