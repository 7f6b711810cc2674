/*
 * Builds the linear motor dimensioning screen out of child view models for requirements,
 * dimensioning specs, the selected base type, the base type list, motor details and product
 * articles, and keeps them in step. Initialize creates the children, subscribes to their events
 * and then initializes them; Deinitialize detaches the handlers it attached to the dim specs
 * controller and view model and deinitializes the children. A selection made in the
 * selected-base-type panel or in the base type list clears the selection in the other one and is
 * passed to the details view model. Changes to the dimensioning specs refresh the enabled state of
 * the order number search command. That command opens a modal pop-up with a fresh search view
 * model each time.
 */
using System;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Motor.UI.Backend;
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Desktop.Motor.UI.Frontend.Common;
using Desktop.Motor.UI.Frontend.ViewModels;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Motor.ApplicationServices.SS_GetProductSeriesFilter;
using Shared.Motor.ApplicationServices.SS_GetUpdatedSelectedMotorBaseType;
using Shared.Motor.DomainModel;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Desktop.Common.Infrastructure.Commons;

namespace Desktop.Motor.UI.Frontend.LinearMotor.ViewModels
{
    /// <summary>
    /// Passes SizerModule.MotorDimension to the base class together with the axis and navigator, so
    /// this view model is tied to the motor dimensioning module.
    /// </summary>
    public class LinearMotorDimensioningViewModel : NavigatableViewModelBase
    {
        #region Constructors

        /// <summary>
        /// Stores the injected dependencies and creates the search command, and nothing else. All
        /// child view model properties stay null until Initialize runs.
        /// </summary>
        public LinearMotorDimensioningViewModel(
            IRequirementsForMotorController<RequirementsForLinearFeeder> requirementsForMotorController,
            ILinearMotorDimSpecsController linearMotorDimSpecsController,
            ILinearMotorSelectedBaseTypeController linearMotorSelectedBaseTypeController,
            ILinearMotorBaseTypeListController linearMotorBaseTypeListController,
            ILinearMotorDetailsController linearMotorDetailsController,
            ISearchLinearMotorOrderNumberDialogController searchLinearMotorOrderNumberDialogController,
            IAxis axis,
            IChangeObserver changeObserver,
            IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult> getMotorSeriesFilterService,
            IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfiguration,
            IServiceBase<GetUpdatedSelectedMotorBaseTypeInput, GetUpdatedSelectedMotorBaseTypeResult> getUpdatedSelectedMotorBaseType,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory,
            IStatisticService statisticService,
            ISizerNavigationService navigationService,
            ISizerModuleNameResolver moduleNameResolver,
            ISizerNavigator sizerNavigator,
            ILinearMotorInfoExtractor infoExtractor,
            ISizerDesktopGlobalization globalization,
            IFeatureToggleState featureToggleState,
            Desktop.Common.UI.Controls.SizerPluginPopUpService.ISizerPluginPopUpService pluginPopupService,
            IDownloadableDatasheet downloadableDatasheet,
            IConfigInputBuilderFactory configInputBuilderFactory,
            ISizerLogger logger)
            : base(axis, sizerNavigator, SizerModule.MotorDimension)
        {
            #region PARAMETER-HANDLING

            RequirementsForMotorController = requirementsForMotorController;
            LinearMotorDimSpecsController = linearMotorDimSpecsController;
            LinearMotorSelectedBaseTypeController = linearMotorSelectedBaseTypeController;
            LinearMotorBaseTypeListController = linearMotorBaseTypeListController;
            LinearMotorDetailsController = linearMotorDetailsController;
            SearchLinearMotorOrderNumberDialogController = searchLinearMotorOrderNumberDialogController;

            Axis = axis;
            ChangeObserver = changeObserver;
            GetMotorSeriesFilterService = getMotorSeriesFilterService;
            StartConfiguration = startConfiguration;
            GetUpdatedSelectedMotorBaseType = getUpdatedSelectedMotorBaseType;
            AuxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
            StatisticService = statisticService;
            NavigationService = navigationService;
            ModuleNameResolver = moduleNameResolver;
            InfoExtractor = infoExtractor;
            Globalization = globalization;
            FeatureToggleState = featureToggleState;
            PluginPopupService = pluginPopupService;
            DownloadableDatasheet = downloadableDatasheet;
            Logger = logger;
            ConfigInputBuilderFactory = configInputBuilderFactory;

            #endregion

            // Created in the constructor, so the command exists before Initialize. Its can-execute
            // check reads the dim specs controller directly, so it does not depend on any child
            // view model.
            OpenSearchDialogCommand = new DelegateCommand(OnOpenSearchDialog, OnOpenSearchDialogCanExecute);
        }

        #endregion

        #region Properties

        public IRequirementsForMotorController<RequirementsForLinearFeeder> RequirementsForMotorController { get; }

        /// <summary>
        /// The child view model properties call SetProperty, so views bound to them are notified
        /// when Initialize or the search dialog assigns a new instance.
        /// </summary>
        public LinearMotorRequirementsViewModel MotorRequirementsViewModel
        {
            get { return _motorRequirementsViewModel; }
            set { SetProperty(ref _motorRequirementsViewModel, value); }
        }
        private LinearMotorRequirementsViewModel _motorRequirementsViewModel;

        public ILinearMotorDimSpecsController LinearMotorDimSpecsController { get; }

        public LinearMotorDimSpecsViewModel DimSpecsViewModel
        {
            get { return _dimSpecsViewModel; }
            set { SetProperty(ref _dimSpecsViewModel, value); }
        }
        private LinearMotorDimSpecsViewModel _dimSpecsViewModel;

        public ILinearMotorSelectedBaseTypeController LinearMotorSelectedBaseTypeController { get; }

        public LinearMotorSelectedBaseTypeViewModel SelectedBaseTypeViewModel
        {
            get { return _selectedBaseTypeViewModel; }
            set { SetProperty(ref _selectedBaseTypeViewModel, value); }
        }

        private LinearMotorSelectedBaseTypeViewModel _selectedBaseTypeViewModel;

        public ILinearMotorBaseTypeListController LinearMotorBaseTypeListController { get; }

        public LinearMotorListViewModel BaseTypeListViewModel
        {
            get { return _baseTypeListViewModel; }
            set { SetProperty(ref _baseTypeListViewModel, value); }
        }
        private LinearMotorListViewModel _baseTypeListViewModel;

        public ILinearMotorDetailsController LinearMotorDetailsController { get; }

        public LinearMotorDetailsViewModel DetailsViewModel
        {
            get { return _detailsViewModel; }
            set { SetProperty(ref _detailsViewModel, value); }
        }

        private LinearMotorDetailsViewModel _detailsViewModel;

        public ISearchLinearMotorOrderNumberDialogController SearchLinearMotorOrderNumberDialogController { get; }

        /// <summary>
        /// Holds a value only while the search pop-up is open. OnOpenSearchDialog assigns it before
        /// showing the pop-up and resets it to null afterwards.
        /// </summary>
        public SearchLinearMotorOrderNumberDialogViewModel SearchViewModel
        {
            get { return _searchViewViewModel; }
            set { SetProperty(ref _searchViewViewModel, value); }
        }
        private SearchLinearMotorOrderNumberDialogViewModel _searchViewViewModel;

        public ProductArticlesViewModel ProductArticlesViewModel
        {
            get { return _productArticlesViewModel; }
            set { SetProperty(ref _productArticlesViewModel, value); }
        }
        private ProductArticlesViewModel _productArticlesViewModel;

        public IAxis Axis { get; }

        public IChangeObserver ChangeObserver { get; }

        public IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult> GetMotorSeriesFilterService { get; }

        public IServiceBase<StartConfigurationInput, StartConfigurationResult> StartConfiguration { get; }

        public IServiceBase<GetUpdatedSelectedMotorBaseTypeInput, GetUpdatedSelectedMotorBaseTypeResult> GetUpdatedSelectedMotorBaseType { get; }

        public IAuxiliaryInterfacesFactory AuxiliaryInterfacesFactory { get; }

        /// <summary>
        /// Statistics section
        /// </summary>
        public IStatisticService StatisticService { get; }

        public ISizerNavigationService NavigationService { get; }

        public ISizerModuleNameResolver ModuleNameResolver { get; }

        public ILinearMotorInfoExtractor InfoExtractor { get; }

        public ISizerDesktopGlobalization Globalization
        {
            get;
        }

        public IFeatureToggleState FeatureToggleState
        {
            get;
        }

        /// <summary>
        /// Kept private, unlike most dependencies. It is handed to the child view models and used
        /// to show the search dialog.
        /// </summary>
        private ISizerPluginPopUpService PluginPopupService
        {
            get;
        }

        public IDownloadableDatasheet DownloadableDatasheet { get; }

        public IConfigInputBuilderFactory ConfigInputBuilderFactory { get; }

        private ISizerLogger Logger { get; }

        #endregion

        #region Inherited Members

        #region IInitializableViewModel

        /// <summary>
        /// Builds every child first and initializes them afterwards. The MotorSelectionChanged
        /// handlers are attached before the children's Initialize calls, so a selection event
        /// raised while a child initializes already reaches this class. DetailsViewModel is
        /// constructed before either child is initialized, so the handlers can forward to it.
        /// </summary>
        public override void Initialize()
        {
            MotorRequirementsViewModel = new LinearMotorRequirementsViewModel(RequirementsForMotorController, Globalization);
            DimSpecsViewModel = new LinearMotorDimSpecsViewModel(LinearMotorDimSpecsController, PluginPopupService, Globalization, FeatureToggleState);
            SelectedBaseTypeViewModel = new LinearMotorSelectedBaseTypeViewModel(LinearMotorSelectedBaseTypeController,
                Globalization, ChangeObserver, PluginPopupService, StartConfiguration, GetUpdatedSelectedMotorBaseType,
                AuxiliaryInterfacesFactory, ConfigInputBuilderFactory, FeatureToggleState, Logger, StatisticService);
            SelectedBaseTypeViewModel.MotorSelectionChanged += OnMotorSelectionChanged_SelectedBaseTypeViewModel;
            BaseTypeListViewModel = new LinearMotorListViewModel(LinearMotorBaseTypeListController, Axis, ChangeObserver, StatisticService, NavigationService, ModuleNameResolver,
                Globalization, PluginPopupService, Logger);
            BaseTypeListViewModel.MotorSelectionChanged += OnMotorSelectionChanged_BaseTypeListViewModel;
            DetailsViewModel = new LinearMotorDetailsViewModel(LinearMotorDetailsController, false, Globalization);
            // The product articles controller is built here from the axis and change observer
            // rather than injected.
            ProductArticlesViewModel = new ProductArticlesViewModel(Globalization, new ProductArticlesController(Axis, ChangeObserver), DownloadableDatasheet);

            MotorRequirementsViewModel?.Initialize();
            DimSpecsViewModel?.Initialize();
            SelectedBaseTypeViewModel.Initialize();
            BaseTypeListViewModel.Initialize();
            DetailsViewModel.Initialize();
            ProductArticlesViewModel.Initialize();
            // Paired with the unsubscribe in Deinitialize. Calling Initialize twice without
            // Deinitialize in between attaches this handler twice.
            LinearMotorDimSpecsController.DimSpecsValueChanged += LinearMotorDimSpecsControllerOnDimSpecsValueChanged;
            if (DimSpecsViewModel != null)
            {
                DimSpecsViewModel.HighlightMaxTraversingDistanceChanged += DimSpecsViewModelOnHighlightMaxTraversingDistanceChanged;
            }
            // Pushes the current highlight flag once at start-up. Without this, the requirements
            // view would only reflect the flag after the first
            // HighlightMaxTraversingDistanceChanged event.
            UpdateHighlightCalculatedTraversingDistance();
        }

        private void DimSpecsViewModelOnHighlightMaxTraversingDistanceChanged(object sender, EventArgs e)
        {
            UpdateHighlightCalculatedTraversingDistance();
        }

        /// <summary>
        /// Copies the dim specs view model's HighlightMaxTraversingDistance flag into the
        /// requirements view model. If either child is null, for example before Initialize, nothing
        /// happens.
        /// </summary>
        private void UpdateHighlightCalculatedTraversingDistance()
        {
            if (DimSpecsViewModel != null && MotorRequirementsViewModel != null)
            {
                MotorRequirementsViewModel.UpdateHighlightCalculatedTraversingDistance(DimSpecsViewModel.HighlightMaxTraversingDistance);
            }
        }

        /// <summary>
        /// Makes the view ask the command again whether it can run. For example, once a dim specs
        /// change gives MaxTraversingDistance a value, the check returns true and the search button
        /// becomes enabled.
        /// </summary>
        private void LinearMotorDimSpecsControllerOnDimSpecsValueChanged(object sender, EventArgs e)
        {
            OpenSearchDialogCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Removes the two handlers attached in Initialize before deinitializing the children. The
        /// null checks let this run even if Initialize never created them. The child properties
        /// keep their instances afterwards.
        /// </summary>
        public override void Deinitialize()
        {
            LinearMotorDimSpecsController.DimSpecsValueChanged -= LinearMotorDimSpecsControllerOnDimSpecsValueChanged;
            if (DimSpecsViewModel != null)
            {
                DimSpecsViewModel.HighlightMaxTraversingDistanceChanged -= DimSpecsViewModelOnHighlightMaxTraversingDistanceChanged;
            }
            MotorRequirementsViewModel?.Deinitialize();
            DimSpecsViewModel?.Deinitialize();
            SelectedBaseTypeViewModel?.Deinitialize();
            BaseTypeListViewModel?.Deinitialize();
            DetailsViewModel?.Deinitialize();
            ProductArticlesViewModel?.Deinitialize();

        }
        #endregion

        #endregion

        #region Commands

        public DelegateCommand OpenSearchDialogCommand { get; }

        #endregion


        /// <summary>
        /// Handles a selection made in the selected-base-type panel. A non-null motor base type
        /// clears the list's UI selection so that two motors never appear selected at once. The
        /// details view then receives the motor with both flags set to true.
        /// </summary>
        private void OnMotorSelectionChanged_SelectedBaseTypeViewModel(object sender, EventArgs e)
        {
            // The as cast yields null for any other event args type. In that case no selection is
            // cleared and the details view receives a null motor.
            var args = e as MotorSelectionChangedEventArgs<LinearMotorBaseTypeListItemViewModel>;
            if (args?.BaseTypeListItemViewModel?.MotorBaseType != null)
            {
                // if the new selected type is changed within the SelectedBaseTypeViewModel we have to clear the selection of the list
                _baseTypeListViewModel?.ClearMotorSelection4Ui();
            }
            // Runs even when the motor is null, so clearing the selection in the panel also passes
            // null to the details view.
            DetailsViewModel?.SetMotorToShowDetails(args?.BaseTypeListItemViewModel?.MotorBaseType, true, true);
        }

        /// <summary>
        /// Handles a selection made in the base type list. This is the mirror of the panel handler,
        /// but here both flags passed to the details view are false.
        /// </summary>
        private void OnMotorSelectionChanged_BaseTypeListViewModel(object sender, EventArgs e)
        {
            var args = e as MotorSelectionChangedEventArgs<LinearMotorBaseTypeListItemViewModel>;
            // A hint item has no motor base type but still clears the panel's selection. A plain
            // item without a motor leaves the panel selection as it is.
            if (args?.BaseTypeListItemViewModel?.MotorBaseType != null || args?.BaseTypeListItemViewModel?.IsHintItem == true)
            {
                _selectedBaseTypeViewModel?.ClearMotorSelection4Ui();
            }
            DetailsViewModel?.SetMotorToShowDetails(args?.BaseTypeListItemViewModel?.MotorBaseType, false, false);
        }

        /// <summary>
        /// Open the plugin pop-up for searching an order number.
        /// </summary>
        public void OnOpenSearchDialog()
        {
            // A new search view model is created and initialized on every opening, so no state
            // from an earlier search carries over.
            SearchViewModel = new SearchLinearMotorOrderNumberDialogViewModel(SearchLinearMotorOrderNumberDialogController, InfoExtractor, Globalization);
            SearchViewModel.Initialize();

            // show pop-up
            SizerPopupDefinition popupDefinition = new SizerPopupDefinition
            {
                Content = SearchViewModel,
                Size = SizerPopUpSize.Medium,
                Position = SizerPopUpPosition.Center,
                TitleTextId = "ID_Search_Title",
                Buttons = SizerPopupFooterButtons.OkCancel,
                HeaderButtons = SizerPopupHeaderButtons.Close,
                OkCommand = SearchViewModel.OkCommand,
                CancelCommand = SearchViewModel.CancelCommand,
                CloseCommand = SearchViewModel.CancelCommand // uses the same as the cancel button (is optional so it is possible to place the close button in the top of the window)
            };


            // The search view model is deinitialized directly after ShowModal returns. Its OK and
            // Cancel commands, with Cancel also used for the header close button, decide how the
            // dialog ends.
            PluginPopupService.ShowModal(popupDefinition);

            // deinitialize view model
            SearchViewModel.Deinitialize();
            // Clearing the property drops the dialog content from bindings and marks that no
            // search is open.
            SearchViewModel = null;
        }

        /// <summary>
        /// Evaluate when the search icon button shall be enabled or disabled.
        /// </summary>
        /// <returns>False, if the search plug in shall be deactivated. Otherwise true.</returns>
        public bool OnOpenSearchDialogCanExecute()
        {
            // The plug in is activated, if and only if the maximum traversing distance is available.

            return LinearMotorDimSpecsController?.LinearMotorDimSpecsInformation?
                       .MaxTraversingDistance.HasValue
                   == true;
        }
    }
}
