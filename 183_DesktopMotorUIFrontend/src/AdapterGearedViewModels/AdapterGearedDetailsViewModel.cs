/*
 * Presents the details card for an adapter-geared motor: a controller strategy and a state machine
 * fetch the motor details result, and the view model turns that result into observable
 * suitability, product, brake, electrical and inertia collections, plus charts and visibility
 * flags for binding. Initialize must run first. It builds the strategy, wires its ResultChanged
 * and StateChanged events, creates the commands, the charts and the developer-info view model, and
 * starts the state machine. SetMotorToShowDetails passes the chosen motor to the strategy, the
 * developer info and the ramp-up controller. UpdateContent rebuilds every collection from a fresh
 * detail factory, while the gearbox and brake toggle commands rebuild only their own collections
 * from the same current strategy state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.RampUp;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels.RampUp;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend.AdapterGearedMotor;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.UI.Frontend.AdapterGearedModels;
using Desktop.Motor.UI.Frontend.Common.Models;
using Desktop.Motor.UI.Frontend.Common.Models.Factory.Product;
using Desktop.Motor.UI.Frontend.Common.ViewModels;
using Desktop.Motor.UI.Frontend.GearViewModels;
using Desktop.Motor.UI.Printing;
using Cyravex.Base.Ui.Controls;
using Microsoft.Practices.Prism.Commands;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.RampUp;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_DEV_GetDetails4Developer;
using Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Motor.UI.Frontend.AdapterGearedViewModels
{
    /// <summary>
    /// View model for the adapter-geared details.
    /// </summary>
    public class AdapterGearedDetailsViewModel : AbstractDetailsViewModel<IServiceBase<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult>, GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult>
    {
        #region Fields

        /// <summary>
        /// Derived flag, recomputed in the setters of ShowGearBoxDetails and
        /// GearBoxProductDetailsCollection rather than set on its own.
        /// </summary>
        private bool _showProductDetails;
        private ObservableCollection<SuitabilityDetailModel> _motorGearboxCombinationSuitabilityCollection;
        private ObservableCollection<SuitabilityDetailModel> _gearBoxSuitabilityCollection;
        private ObservableCollection<SuitabilityDetailModel> _gearBoxProductDetailsCollection;

        /// <summary>
        /// Filled from the detail factory on each UpdateContent; it is shown only when
        /// MinConstFreqIsVisible is true, which follows the developer-info button.
        /// </summary>
        private DetailModel _minConstantFrequency;

        private bool _devInfoButtonIsVisible;
        private bool _minConstFreqIsVisible;

        /// <summary>
        /// Created in Initialize, not in the constructor, so SetMotorToShowDetails and the
        /// developer-info command need Initialize to have run first.
        /// </summary>
        private DeveloperInfoViewModel _developerInfoViewModel;
        private readonly IServiceBase<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult> _getMotorDetails;
        private readonly IServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult> _getDetails4Developer;
        private readonly IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> _getDefaultFactorsForSimpleSelection;
        private readonly IAxis _axis;
        private readonly IChangeObserver _changeObserver;
        /// <summary>
        /// Passed on to AdapterGearedDetailsControllerStrategy; this class never reads it.
        /// </summary>
        private readonly bool _useDataIdFromAdapter;

        /// <summary>
        /// Holds a text id ("ID_Show_Details" or "ID_Hide_Details") rather than display text;
        /// Initialize sets the field directly and the toggle command sets it through the property.
        /// </summary>
        private string _gearBoxSuitabilityDetailsButton;
        private bool _showGearBoxDetails;
        private bool _solutionSelected;
        private bool _showHydraInfo;
        /// <summary>
        /// Passed to every AdapterGearedMotorDetailFactory this class builds, so the content method
        /// and both toggle commands agree on whether bearing lifetime data is included.
        /// </summary>
        private readonly bool _isEnableBearingLifetime;
        private readonly IConfigurationResultsProviderFactory _configResultsProviderFactory;
        private readonly ILoadDataProviderForRotaryMotorsFactory _loadDataProviderFactory;
        private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;
        private readonly IMechanicalSystemDataFactory _mechanicalSystemDataFactory;
        private RampUpViewModel _rampUpViewModel;
        private readonly IRampUpController _rampUpController;

        #endregion

        #region Constructor

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="popupService">Is used to display the accessories.</param>
        /// <param name="getMotorDetails">Calculations for the details card.</param>
        /// <param name="getDetails4DeveloperService">Calculation for developer infos card.</param>
        /// <param name="getDefaultFactorsForSimpleSelection">Calculate the default factors for the simple selection.</param>
        /// <param name="axis">The adapter.</param>
        /// <param name="changeObserver">The change observer.</param>
        /// <param name="useDataIdFromAdapter">Determine if data Id will be taken from adapter.</param>
        /// <param name="considerOptions">Determines whether to solve including the motor options.</param>
        /// <param name="showMechanicalBrakeSuitabilityByView">Determine if the mechanical brake suitability should be shown.</param>
        /// <param name="globalization">Terminology service.</param>
        /// <param name="isConfig">Indicates, whether the current user is a knowledge engineer.</param>
        /// <param name="configResultsProviderFactory">The configuration results provider.</param>
        /// <param name="loadDataProviderFactory">The load data provider.</param>
        /// <param name="auxiliaryInterfacesFactory">The auxiliary interfaces factory.</param>
        /// <param name="mechanicalSystemDataFactory">The data of the mechanical system object.</param>
        /// <param name="enableBearingLifetime">Determine if bearing life time calculations are enabled.</param>
        /// <param name="rampUpController">The RampUp controller.</param>
        /// <param name="logger">The Logger</param>
        /// <param name="featureToggleState">The FeatureToggleState</param>
        public AdapterGearedDetailsViewModel(
           ISizerPluginPopUpService popupService,
           IServiceBase<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult> getMotorDetails,
           IServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult> getDetails4DeveloperService,
           IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> getDefaultFactorsForSimpleSelection,
           IAxis axis,
           IChangeObserver changeObserver,
           bool useDataIdFromAdapter,
           bool considerOptions, 
           bool showMechanicalBrakeSuitabilityByView,
           ISizerGlobalization globalization,
           bool isConfig,
           IConfigurationResultsProviderFactory configResultsProviderFactory,
           ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
           IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory,
           IMechanicalSystemDataFactory mechanicalSystemDataFactory,
           bool enableBearingLifetime,
           IRampUpController rampUpController,
           IFeatureToggleState featureToggleState,
           ISizerLogger logger)
           : base(popupService, globalization, logger, considerOptions, showMechanicalBrakeSuitabilityByView, isConfig)
        {
            this._getMotorDetails = getMotorDetails;
            this._getDetails4Developer = getDetails4DeveloperService;
            this._getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
            this._axis = axis;
            this._changeObserver = changeObserver;
            this._useDataIdFromAdapter = useDataIdFromAdapter;
            _isEnableBearingLifetime = enableBearingLifetime;
            _loadDataProviderFactory = loadDataProviderFactory;
            _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
            _configResultsProviderFactory = configResultsProviderFactory;
            _mechanicalSystemDataFactory = mechanicalSystemDataFactory;
            _rampUpController = rampUpController;
            // The ramp-up view model is built once here but only initialized in Initialize and
            // deinitialized in Deinitialize, so the same instance survives repeated
            // Initialize/Deinitialize cycles.
            _rampUpViewModel = new RampUpViewModel(RampUpViewModel.Context.InDetailsView, popupService, _rampUpController, globalization, featureToggleState);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Property to handle the visibility of hydra informations.
        /// </summary>
        public bool ShowHydraInfo
        {
            get => _showHydraInfo;
            set => SetProperty(ref _showHydraInfo, value);
        }

        /// <summary>
        /// The text of the Details button for the GearboxSuitability.
        /// </summary>
        public string GearBoxSuitabilityDetailsButton
        {
            get => _gearBoxSuitabilityDetailsButton;
            set => SetProperty(ref _gearBoxSuitabilityDetailsButton, value);
        }

        /// <summary>
        /// The command to hide or show the details of the GearboxSuitability.
        /// </summary>
        public DelegateCommand ShowHideGearBoxDetailsCommand { get; private set; }

        /// <summary>Gets or sets a value indicating whether to show GearBoxDetails card or not.</summary>
        public bool ShowGearBoxDetails
        {
            get => _showGearBoxDetails;
            set
            {
                SetProperty(ref _showGearBoxDetails, value);
                // Product details appear only when there is something to show and the gearbox
                // details are expanded; for example a three-item collection with
                // ShowGearBoxDetails false gives false, and a null or empty collection gives false
                // whatever the toggle says.
                ShowProductDetails = GearBoxProductDetailsCollection != null && GearBoxProductDetailsCollection.Any() && ShowGearBoxDetails;
            }
        }

        /// <summary>Gets or sets a value indicating whether a solution is selected.</summary>
        public bool SolutionSelected
        {
            get => _solutionSelected;
            set => SetProperty(ref _solutionSelected, value);
        }

        /// <summary>
        /// Gets or sets the value indicating whether to show product details card or not
        /// </summary>
        public bool ShowProductDetails
        {
            get => _showProductDetails;
            set => SetProperty(ref _showProductDetails, value);
        }

        /// <summary>
        /// Gets or sets collection that contains the suitability items of the motor and gearbox combination
        /// that need to be shown in the suitability card.
        /// </summary>
        public ObservableCollection<SuitabilityDetailModel> MotorGearboxCombinationSuitabilityCollection
        {
            get => _motorGearboxCombinationSuitabilityCollection;
            set => SetProperty(ref _motorGearboxCombinationSuitabilityCollection, value);
        }

        /// <summary>
        /// Gets or sets collection that contains the suitabilitity items of the gearbox that need to be shown in the suitability card
        /// </summary>
        public ObservableCollection<SuitabilityDetailModel> GearBoxSuitabilityCollection
        {
            get => _gearBoxSuitabilityCollection;
            set => SetProperty(ref _gearBoxSuitabilityCollection, value);
        }

        /// <summary>
        /// Gets or sets collection that contains the mechanical details
        /// </summary>
        public ObservableCollection<SuitabilityDetailModel> GearBoxProductDetailsCollection
        {
            get => _gearBoxProductDetailsCollection;
            set
            {
                SetProperty(ref _gearBoxProductDetailsCollection, value);
                // Same rule as in ShowGearBoxDetails, repeated here because the collection can be
                // replaced by UpdateContent or the gearbox toggle without the toggle changing.
                ShowProductDetails = GearBoxProductDetailsCollection != null && GearBoxProductDetailsCollection.Any() && ShowGearBoxDetails;
            }
        }

        /// <summary>
        /// Gets or sets the minimum constant frequency.
        /// </summary>
        public DetailModel MinConstantFrequency
        {
            get => _minConstantFrequency;
            set => SetProperty(ref _minConstantFrequency, value);
        }

        /// <summary>
        /// The command to show the developer infos.
        /// </summary>
        public ICommand ShowDeveloperInfoCommand { get; set; }

        /// <summary>Gets or sets a value indicating whether the developer info button is visible.</summary>
        public bool DevInfoButtonIsVisible
        {
            get => _devInfoButtonIsVisible;
            set => SetProperty(ref _devInfoButtonIsVisible, value);
        }

        /// <summary>Gets or sets a value indicating whether the minimum constant frequency is visible.</summary>
        public bool MinConstFreqIsVisible
        {
            get => _minConstFreqIsVisible;
            set => SetProperty(ref _minConstFreqIsVisible, value);
        }

        /// <summary>
        /// Gets or sets the instance that allows to access and control the view services of RampUp card.
        /// </summary>
        public RampUpViewModel RampUpViewModel
        {
            get => _rampUpViewModel;
            set => SetProperty(ref _rampUpViewModel, value);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Initializes the view model.
        /// </summary>
        public override void Initialize()
        {
            // The strategy is created first because the state machine below takes it, and the
            // event handlers must be attached before ControllerStateMachine.Initialize so that
            // results produced during startup already reach OnResultChanged and OnStateChanged.
            DetailsControllerStrategy = new AdapterGearedDetailsControllerStrategy(this._axis, this._changeObserver, this._useDataIdFromAdapter, this.ConsiderOptions, this._getDefaultFactorsForSimpleSelection,
                                                                                   _configResultsProviderFactory, _loadDataProviderFactory, _mechanicalSystemDataFactory, _auxiliaryInterfacesFactory);

            DetailsControllerStrategy.ResultChanged += this.OnResultChanged;
            DetailsControllerStrategy.StateChanged += this.OnStateChanged;

            this.ControllerStateMachine = new ControllerStateMachine<IServiceBase<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult>, GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult>(
                this._getMotorDetails,
                this.DetailsControllerStrategy,
                Logger);

            // Start-up state: nothing pending, no error, and every details section collapsed,
            // shown by setting the backing fields directly to the "show" text id.
            this.IsPending = false;
            this._errorOccurred = false;
            this._motorSuitabilityDetailsButton = "ID_Show_Details";
            this._gearBoxSuitabilityDetailsButton = "ID_Show_Details";
            this._mechanicalBrakeShowDetailsButtonText = "ID_Show_Details";

            // The charts view model is recreated on each Initialize because Deinitialize sets it
            // to null; UpdateCurves relies on it being present.
            this.MotorChartsViewModel = new MotorChartsViewModel(ConsiderOptions, false);

            this.MotorChartsViewModel.Initialize();

            _rampUpViewModel.Initialize();

            // The developer-info view model gets the converter and axis-data factories from the
            // auxiliary interfaces factory passed to the constructor.
            this._developerInfoViewModel = new DeveloperInfoViewModel(this._getDetails4Developer, this._axis, _auxiliaryInterfacesFactory.ConverterDataProviderFactory, _auxiliaryInterfacesFactory.AxisDataForMotorFactory);

            this.ShowDeveloperInfoCommand = new DelegateCommand(this.OnShowDeveloperInfoCommandExecute, this.OnShowDeveloperInfoCommandCanExecute);
            this.ShowHideMotorDetailsCommand = new DelegateCommand(this.OnShowHideMotorDetailCommandExecute, this.OnShowHideMotorDetailCommandCanExecute);
            this.ShowHideGearBoxDetailsCommand = new DelegateCommand(this.OnShowHideGearBoxDetailCommandExecute, this.OnShowHideGearBoxDetailCommandCanExecute);
            this.ShowHideMechanicalBrakeDetailsCommand = new DelegateCommand(this.OnShowHideMechanicalBrakeDetailCommandExecute, this.OnShowHideMechanicalBrakeDetailCommandCanExecute);
            
            // Must come after ShowDeveloperInfoCommand is created, because
            // HandleDeveloperInfoButton casts that command to DelegateCommand and raises
            // CanExecuteChanged on it.
            this.HandleDeveloperInfoButton();

            // Started only after all commands and child view models exist, since the strategy's
            // result events can then trigger UpdateContent, which uses all of them.
            this.ControllerStateMachine.Initialize();

            // The brake flags read the strategy's DimSpecs after the state machine has started;
            // the emergency variant is used only when the motor dimensioning specs say a brake is
            // required.
            _showMechanicalBrakeSuitabilityWithEmergecy = DetailsControllerStrategy.DimSpecs.MotorDimSpecs.BrakeRequired == BrakeRequired.Yes;
            _showMechanicalBrakeSuitabilityWithoutMechanics = !DetailsControllerStrategy.IsMechanicsSpecifiedForMechanicalBrake;
            // The details button is offered only when mechanics are specified for the mechanical
            // brake, i.e. it is the inverse of the "without mechanics" flag.
            _showMechanicalBrakeShowDetailsButton = !_showMechanicalBrakeSuitabilityWithoutMechanics;
        }

        /// <summary>
        /// Deinitializes the view model.
        /// </summary>
        public override void Deinitialize()
        {
            // Unsubscribes exactly the two handlers added in Initialize, so a later Initialize,
            // which builds a new strategy, does not leave the old one calling this view model.
            DetailsControllerStrategy.ResultChanged -= this.OnResultChanged;
            DetailsControllerStrategy.StateChanged -= this.OnStateChanged;

            this.MotorChartsViewModel.Deinitialize();
            // Cleared so that the next Initialize builds a fresh charts view model.
            this.MotorChartsViewModel = null;

            _rampUpViewModel.Deinitialize();

            this.ControllerStateMachine.Deinitialize();
        }

        /// <summary>
        /// Updates the content.
        /// </summary>
        protected override void UpdateContent()
        {
            // IsConfig follows the strategy's ConsiderOptions and is set before anything else
            // here, because the inertia tooltip further down picks its text from it.
            IsConfig = DetailsControllerStrategy.ConsiderOptions;

            // The cast holds because CreateMotorDetailFactory in this class returns an
            // AdapterGearedMotorDetailFactory; the gearbox-specific methods used below exist only
            // on that type.
            AdapterGearedMotorDetailFactory detailFactory = (AdapterGearedMotorDetailFactory)CreateMotorDetailFactory();

            // Each collection is rebuilt with the current expand state of its section (ShowDetails
            // for motor data, _showGearBoxDetails for gearbox data), so a refresh keeps what the
            // user has opened.
            this.MotorGearboxCombinationSuitabilityCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetMotorGearboxCombinationSuitability(this.ShowDetails));
            this.SuitabilityCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetSuitabilityData(this.ShowDetails));
            this.GearBoxSuitabilityCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetGearBoxSuitabilityData(_showGearBoxDetails));
            // Replaces the product details only when the result has a mechanical utilization of
            // the output shaft; otherwise the previous collection stays as it is.
            this.FillGearBoxProductDetailsCollection(detailFactory);

            // Recomputed on every content update because the brake requirement and the mechanics
            // specification can change with each new result.
            _showMechanicalBrakeSuitabilityWithEmergecy = DetailsControllerStrategy.DimSpecs.MotorDimSpecs.BrakeRequired == BrakeRequired.Yes;
            _showMechanicalBrakeSuitabilityWithoutMechanics = !DetailsControllerStrategy.IsMechanicsSpecifiedForMechanicalBrake;
            ShowMechanicalBrakeShowDetailsButton = !_showMechanicalBrakeSuitabilityWithoutMechanics;
            
            // Header rules: without mechanics the catalog header is shown and the details header
            // hidden whatever the toggle says; with mechanics both headers follow
            // ShowMechanicalBrakeDetails, e.g. expanded gives true/true and collapsed gives
            // false/false.
            if (_showMechanicalBrakeSuitabilityWithoutMechanics)
            {
                ShowMechanicalBrakeDetailsGroupHeader = false;
                ShowMechanicalBrakeCatalogDataGroupHeader = true;
            }
            else
            {
                if (ShowMechanicalBrakeDetails)
                {
                    ShowMechanicalBrakeDetailsGroupHeader = true;
                    ShowMechanicalBrakeCatalogDataGroupHeader = true;
                }
                else
                {
                    ShowMechanicalBrakeDetailsGroupHeader = false;
                    ShowMechanicalBrakeCatalogDataGroupHeader = false;
                }
            }

            // Falls back to an empty string when there is no globalization service or the
            // translation comes back null.
            MechanicalBrakeSuitabilityHeaderText = Globalization?.GetTranslatedText("ID_MechanicalBrakeSuitability", true) ?? string.Empty;
            MechanicalBrakeSuitabilityCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetMechanicalBrakeSuitabilityData(_showMechanicalBrakeSuitabilityWithoutMechanics, _showMechanicalBrakeSuitabilityWithEmergecy));
            // The details header flag chosen above is passed into the factory and may then be
            // overwritten below, so the factory sees the toggle-based value.
            MechanicalBrakingDetailsCollection = new ObservableCollection<SuitabilityDetailModel>(
                       detailFactory.GetMechanicalBrakingDetailsData(
                              _showMechanicalBrakeSuitabilityWithoutMechanics,
                              ShowMechanicalBrakeDetailsGroupHeader,
                              _showMechanicalBrakeSuitabilityWithEmergecy, GetCriticalMovementText()));
            MechanicalBrakeProductDetailsCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetMechanicalBrakeProductDetailsData(ShowMechanicalBrakeCatalogDataGroupHeader));

            // With mechanics specified, the details header stays visible only if at least one
            // built item has ShowDetails set; for example, expanded but with every item having
            // ShowDetails false ends with the header hidden.
            if(!_showMechanicalBrakeSuitabilityWithoutMechanics)
            {
                ShowMechanicalBrakeDetailsGroupHeader = MechanicalBrakingDetailsCollection.Any(x => x.ShowDetails);
            }

            this.MotorOperationPointsCollection = new ObservableCollection<DetailModel>(detailFactory.GetOperationsPointsMotorShaft());
            // Every step is null-propagated, so the factory receives null motor currents when
            // there is no result or no geared motor data.
            this.ElectricalDataCollection = new ObservableCollection<DetailModel>(detailFactory.GetElectricalData(DetailsControllerStrategy?.Result?.GearedMotorData?.MotorCompleteDimensioningData?.MotorCurrents));
            this.InertiaDataCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetInertiaData());
            // Configurator users (IsConfig true) get the "actual" inertia tooltip and others the
            // "basic" one; both are null when Globalization is null.
            this.InertiaToolTip = this.IsConfig ? this.Globalization?.GetTranslatedText("ID_DetailsView_Inertia_ToolTip_Actual", true) : this.Globalization?.GetTranslatedText("ID_DetalisView_Inertia_ToolTip_Basic", true);

            this.OperatingFrequency = detailFactory.GetOperatingFrequency();
            this.FieldWeakeningFactor = detailFactory.GetFieldWeakeningFactor();
            this.MinConstantFrequency = detailFactory.GetMinConstantFrequency();
            // Defaults to hidden when the strategy is missing.
            this.ShowHydraInfo = DetailsControllerStrategy?.ShowHydraInfo ?? false;

            // Curves are refreshed before the visibility flags, and the flags before the command
            // re-check, so everything here reads the same new result.
            this.UpdateCurves();

            this.SetVisibilityFlags();
            
            // Re-evaluates whether the developer-info command can run, since the new result may
            // have gained or lost a motor order number.
            if (this.DevInfoButtonIsVisible)
            {
                ((DelegateCommand)this.ShowDeveloperInfoCommand).RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Uses the same translated header id no matter which brake state applies, with an empty
        /// string when no translation is available.
        /// </summary>
        protected override void DetermineMechBrakeSuitabilityHeader()
        {
            MechanicalBrakeSuitabilityHeaderText = Globalization?.GetTranslatedText("ID_MechanicalBrakeSuitability", true) ?? string.Empty;
        }

        /// <summary>
        /// Creates the DetailFactory.
        /// </summary>
        /// <returns>An instance of the DetailFactory.</returns>
        protected override DetailFactory CreateMotorDetailFactory()
        {
            // Snapshots the current pending and error state and the strategy's result, ambient
            // conditions and dimensioning specs; a factory built before a new result arrives keeps
            // describing the old one.
            return new AdapterGearedMotorDetailFactory(IsPending, _errorOccurred, DetailsControllerStrategy.Result, DetailsControllerStrategy.AmbientConditions, DetailsControllerStrategy.DimSpecs, Globalization, _isEnableBearingLifetime);
        }

        /// <summary>
        /// Shared by UpdateContent and the gearbox toggle, so both apply the same rule: no
        /// output-shaft utilization means the existing collection is kept.
        /// </summary>
        private void FillGearBoxProductDetailsCollection(AdapterGearedMotorDetailFactory detailFactory)
        {
            // The comparison with true also covers any null along the chain; a missing result,
            // geared motor data or dimensioning results all count as "no value".
            if (DetailsControllerStrategy.Result?.GearedMotorData?.GearBoxDimensioningResults?.MechanicalUtilizationOutputShaft.HasValue == true)
            {
                this.GearBoxProductDetailsCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetGearBoxProductDetailsData(_showGearBoxDetails));
            }
        }

        /// <summary>
        /// Sets the visibility flags.
        /// </summary>
        protected override void SetVisibilityFlags()
        {
            // A solution counts as selected only when a result with a DataId exists and its
            // base-type data id is not null or empty; a null result or DataId gives null, which is
            // not equal to false.
            this.SolutionSelected = DetailsControllerStrategy.Result?.DataId?.IsBaseTypeDataIdNullOrEmpty() == false;

            var productAvailableInDatabase = DetailsControllerStrategy.Result?.ProductAvailableInDatabase;
            // A missing availability value is treated as available, so the "not in database"
            // message appears only when the result explicitly says false.
            this.ShowMotorNotAvailableInDatabase = !(productAvailableInDatabase ?? true);
            // Exactly one of the three states is true: for a null result, NoMotorSelected; for a
            // result marked unavailable, MotorNotAvailableInDatabase; for a selected and available
            // product, ShowSolution.
            this.ShowNoMotorSelected = !SolutionSelected && !this.ShowMotorNotAvailableInDatabase;
            this.ShowSolution = !this.ShowMotorNotAvailableInDatabase && !this.ShowNoMotorSelected;
            
            this.SetMechanicalBrakeSuitabilityVisibility();
            // The minimum constant frequency is a developer-only value, so its visibility follows
            // the developer-info button.
            this.MinConstFreqIsVisible = _devInfoButtonIsVisible;

            if (this.DevInfoButtonIsVisible)
            {
                ((DelegateCommand)this.ShowDeveloperInfoCommand).RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Updates the curves.
        /// </summary>
        private void UpdateCurves()
        {
            // With no result yet the charts keep their previous curves.
            var resultFromDetailsViewModel = DetailsControllerStrategy.Result;
            if (resultFromDetailsViewModel == null)
            {
                return;
            }

            // The existing series are copied into lists and handed to the curve creator, which
            // returns the updated series; the chart view models' own collections are not passed in
            // directly.
            List<PointSeries> speedCurvesToAdd = this.MotorChartsViewModel.TorqueOverSpeedCurvesChartViewModel.SpeedCurves.ToList();
            List<PointSeries> updatedTorqueOverSpeedCurves = new MotorSpeedCurveCreator(false, false).CreateSeries(
                                                                               resultFromDetailsViewModel,
                                                                               speedCurvesToAdd,
                                                                               null);

            List<PointSeries> speedCurvesForPowerOverspeed = this.MotorChartsViewModel.PowerOverSpeedCurvesChartViewModel.SpeedCurves.ToList();
            // The power chart uses a curve creator whose first constructor argument is true, while
            // the torque chart uses false; the rest of the call is the same.
            List<PointSeries> updatedPowerOverSpeedCurves = new MotorSpeedCurveCreator(true, false).CreateSeries(
                resultFromDetailsViewModel,
                speedCurvesForPowerOverspeed,
                null);

            // The time curve info is null whenever geared motor data or its complete dimensioning
            // data is missing; it is passed on as is.
            TimeCurveInfos timeCurveInfos = resultFromDetailsViewModel.GearedMotorData?.MotorCompleteDimensioningData?.TimeCurveInfos;

            this.MotorChartsViewModel.UpdateCurves(updatedTorqueOverSpeedCurves, updatedPowerOverSpeedCurves, timeCurveInfos);
        }

        /// <summary>
        /// Sets the content.
        /// </summary>
        /// <param name="motor">The UIBaseTypeModel.</param>
        /// <param name="useSelectedBaseTypeFromPersistence">Determine if selected base type should be used.</param>
        /// <param name="considerOptions">Determine if ConsiderOptions should be set to true.</param>
        public override void SetMotorToShowDetails(UIBaseTypeModel motor, bool useSelectedBaseTypeFromPersistence, bool considerOptions)
        {
            // The brake-suitability view flag follows considerOptions and is set before the
            // strategy is updated, so content updates triggered by the strategy already see the
            // new value.
            this._showMechanicalBrakeSuitabilityByView = considerOptions;
            // A null motor passes null for both the data id and the series id; the converter
            // series id is also null when the motor was not dimensioned with a frequency
            // converter.
            this.DetailsControllerStrategy.SetMotorDataIdToShowDetails(motor?.UiMotorProductId.DataId, motor?.UiMotorProductId.DimensionedWithFrequencyConverter?.SeriesId, useSelectedBaseTypeFromPersistence, considerOptions);

            // Requires Initialize to have run, because the developer-info view model is created
            // there.
            this._developerInfoViewModel.DataId = motor?.UiMotorProductId.DataId;

            // The ramp-up input replaces missing values with neutral defaults: a null motor or
            // data id gives empty order-number strings, a star connection of false, and a series
            // id of -1 when no frequency converter is attached.
            _rampUpController.SetMotorInputData(new RampUpMotorInputData(
                useSelectedBaseTypeFromPersistence,
                motor?.UiMotorProductId.DataId.GetBaseTypeOrderNumber() ?? string.Empty,
                motor?.UiMotorProductId.DataId.GetBaseTypeShortOptions() ?? string.Empty,
                motor?.UiMotorProductId.DataId.GearboxFullOrderNo ?? string.Empty,
                motor?.UiMotorProductId.DataId.AdapterFullOrderNo ?? string.Empty,
                motor?.UiMotorProductId.DataId.MotorConnection == Connection.Star,
                motor?.UiMotorProductId.DimensionedWithFrequencyConverter?.SeriesId ?? -1));
        }
        
        /// <summary>
        /// The button starts hidden and is shown only when the environment variable parses as the
        /// integer 1; a missing, non-numeric or different value keeps it hidden.
        /// </summary>
        private void HandleDeveloperInfoButton()
        {
            DevInfoButtonIsVisible = false;

            // A failed parse leaves activationValue at 0, so the equality test also rejects
            // unparsable text.
            if (int.TryParse(Environment.GetEnvironmentVariable("SZ4TST_showDeveleoperInfos.rotaryMotor"), out int activationValue) && 1 == activationValue)
            {
                DevInfoButtonIsVisible = true;
                ((DelegateCommand)this.ShowDeveloperInfoCommand).RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// The developer info can only be opened once the result carries a non-empty motor order
        /// number; no result counts as empty.
        /// </summary>
        private bool OnShowDeveloperInfoCommandCanExecute()
        {
            if (!string.IsNullOrEmpty(DetailsControllerStrategy.Result?.MotorOrderNumber))
            {
                return true;
            }
            return false;
        }

        private void OnShowDeveloperInfoCommandExecute()
        {
            // The developer-info view model is initialized just before the popup and deinitialized
            // after ShowModal returns, so it only holds live state while shown.
            this._developerInfoViewModel.Initialize();

            // The title is a fixed literal rather than a text id, and both Cancel and the header
            // Close button route to the same cancel command.
            SizerPopupDefinition popup = new SizerPopupDefinition()
            {
                Content = this._developerInfoViewModel,
                TitleTextId = "Motor - Developer Infos",
                OkCommand = this._developerInfoViewModel.OkCommand,
                CancelCommand = this._developerInfoViewModel.CancelCommand,
                Buttons = SizerPopupFooterButtons.Ok,
                Size = SizerPopUpSize.Default,
                HeaderButtons = SizerPopupHeaderButtons.Close,
                CloseCommand = this._developerInfoViewModel.CancelCommand
            };

            // With no popup service nothing is shown, but the view model is still initialized and
            // deinitialized.
            this.PopupService?.ShowModal(popup);
            this._developerInfoViewModel.Deinitialize();
        }

        /// <summary>
        /// The gearbox toggle is always available, even with no result.
        /// </summary>
        private bool OnShowHideGearBoxDetailCommandCanExecute()
        {
            return true;
        }

        private void OnShowHideGearBoxDetailCommandExecute()
        {
            // Setting the property rather than the field also recomputes ShowProductDetails.
            this.ShowGearBoxDetails = !this.ShowGearBoxDetails;
            this.GearBoxSuitabilityDetailsButton = this.ShowGearBoxDetails ? "ID_Hide_Details" : "ID_Show_Details";

            // Built with the same arguments as CreateMotorDetailFactory, so the toggle shows data
            // for the strategy's current result.
            AdapterGearedMotorDetailFactory detailFactory = new AdapterGearedMotorDetailFactory(IsPending, _errorOccurred, DetailsControllerStrategy.Result, DetailsControllerStrategy.AmbientConditions, DetailsControllerStrategy.DimSpecs, Globalization, _isEnableBearingLifetime);

            // Only the gearbox collections are rebuilt; the suitability, brake and electrical
            // collections keep what the last UpdateContent produced.
            this.GearBoxSuitabilityCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetGearBoxSuitabilityData(_showGearBoxDetails));
            this.FillGearBoxProductDetailsCollection(detailFactory);
        }

        /// <summary>
        /// Flips the brake details section and rebuilds only the brake collections, using the same
        /// header rules as UpdateContent so both paths give the same layout.
        /// </summary>
        protected override void OnShowHideMechanicalBrakeDetailCommandExecute()
        {
            ShowMechanicalBrakeDetails = !ShowMechanicalBrakeDetails;
            MechanicalBrakeSuitabilityDetailsButtonText = ShowMechanicalBrakeDetails ? "ID_Hide_Details" : "ID_Show_Details";

            // Without mechanics the toggle changes the button text but not the headers: the
            // details header stays hidden and the catalog header shown.
            if (_showMechanicalBrakeSuitabilityWithoutMechanics)
            {
                ShowMechanicalBrakeDetailsGroupHeader = false;
                ShowMechanicalBrakeCatalogDataGroupHeader = true;
            }
            else
            {
                if (ShowMechanicalBrakeDetails)
                {
                    ShowMechanicalBrakeDetailsGroupHeader = true;
                    ShowMechanicalBrakeCatalogDataGroupHeader = true;
                }
                else
                {
                    ShowMechanicalBrakeDetailsGroupHeader = false;
                    ShowMechanicalBrakeCatalogDataGroupHeader = false;
                }
            }

            MechanicalBrakeSuitabilityHeaderText = Globalization?.GetTranslatedText("ID_MechanicalBrakeSuitability", true) ?? string.Empty;

            // Unlike the other factory constructions, this one null-propagates the strategy, so a
            // missing strategy passes null result, conditions and specs instead of throwing here.
            var detailFactory = new AdapterGearedMotorDetailFactory(
                                     IsPending,
                                     _errorOccurred,
                                     DetailsControllerStrategy?.Result,
                                     DetailsControllerStrategy?.AmbientConditions,
                                     DetailsControllerStrategy?.DimSpecs,
                                     Globalization,
                                     _isEnableBearingLifetime);

            MechanicalBrakeSuitabilityCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetMechanicalBrakeSuitabilityData(_showMechanicalBrakeSuitabilityWithoutMechanics, _showMechanicalBrakeSuitabilityWithEmergecy));
            // The toggle-based details header flag is passed in first and may be narrowed below
            // once the items are known.
            MechanicalBrakingDetailsCollection = new ObservableCollection<SuitabilityDetailModel>(
                       detailFactory.GetMechanicalBrakingDetailsData(
                              _showMechanicalBrakeSuitabilityWithoutMechanics,
                              ShowMechanicalBrakeDetailsGroupHeader,
                              _showMechanicalBrakeSuitabilityWithEmergecy,
                              GetCriticalMovementText()));
            MechanicalBrakeProductDetailsCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetMechanicalBrakeProductDetailsData(ShowMechanicalBrakeCatalogDataGroupHeader));

            // Same narrowing as in UpdateContent: with mechanics specified, the details header
            // stays only if some built item has ShowDetails set.
            if (!_showMechanicalBrakeSuitabilityWithoutMechanics)
            {
                ShowMechanicalBrakeDetailsGroupHeader = MechanicalBrakingDetailsCollection.Any(x => x.ShowDetails);
            }
        }
        #endregion
    }
}
