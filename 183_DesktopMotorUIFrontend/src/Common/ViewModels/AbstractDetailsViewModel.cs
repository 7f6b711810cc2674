/*
 * A base view model for a motor details view that turns the state and result of a details
 * controller strategy into bindable collections and visibility flags. OnStateChanged and
 * OnResultChanged have event-handler signatures and both end in UpdateContent, which asks the
 * derived class for a fresh DetailFactory and rebuilds every collection from it. The mechanical
 * brake flags are shared state between UpdateContent, the brake toggle command and
 * DetermineMechanicalBrakeVisibility, so they must be set before the collections are built.
 * UpdateContent and OnStateChanged dereference DetailsControllerStrategy without a null check, so
 * it must be assigned before either runs.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.UI.Frontend.Common.Models;
using Desktop.Motor.UI.Frontend.Common.Models.Factory.Product;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Motor.UI.Frontend.Common.ViewModels
{
    /// <summary>
    /// Class AbstractDetailsViewModel.
    /// </summary>
    /// <seealso cref="Microsoft.Practices.Prism.Mvvm.BindableBase" />
    /// <seealso cref="Desktop.Common.UI.Frontend.IViewModel" />
    public abstract class AbstractDetailsViewModel<TDetailsService, TDetailsInput, TDetailsResult> : BindableBase, IViewModel
        where TDetailsService : IServiceBase<TDetailsInput, TDetailsResult>
        where TDetailsInput : class
    {
        #region Fields

        /// <summary>
        /// True while the service is in its Initial or ServiceIsRunning state; OnResultChanged
        /// skips updates while it is set.
        /// </summary>
        private bool _isPending;

        /// <summary>
        /// Set by OnStateChanged: true only after ServiceFailed and cleared by every other state.
        /// </summary>
        protected bool _errorOccurred;

        private bool _showNoMotorSelected;
        private bool _showMotorNotAvailableInDatabase;

        private bool _showSolution;

        protected ControllerStateMachine<TDetailsService, TDetailsInput, TDetailsResult> ControllerStateMachine;
        /// <summary>
        /// Source of the state, result, dimensioning specs and product data that every update
        /// reads.
        /// </summary>
        protected AbstractDetailsViewControllerStrategy<TDetailsInput, TDetailsResult> DetailsControllerStrategy;

        private ObservableCollection<SuitabilityDetailModel> _suitabilityCollection;
        private ObservableCollection<SuitabilityDetailModel> _mechanicalBrakeSuitabilityCollection;
        private ObservableCollection<SuitabilityDetailModel> _mechanicalBrakingDetailsCollection;
        private ObservableCollection<SuitabilityDetailModel> _mechanicalBrakeProductDetailsCollection;

        private ObservableCollection<DetailModel> _motorOperationPointsCollection;
        private ObservableCollection<DetailModel> _electricalDataCollection;
        private ObservableCollection<SuitabilityDetailModel> _inertiaDataCollection;
        private DetailModel _operatingFrequency;
        private DetailModel _fieldWeakeningFactor;
        /// <summary>
        /// Holds a text id ("ID_Show_Details" or "ID_Hide_Details") rather than translated text.
        /// </summary>
        protected string _motorSuitabilityDetailsButton;

        protected bool _isConfig;
        private string _inertiaToolTip;
        private bool _showDetails;

        /// <summary>
        /// True when the motion profile and mechanics are not specified; this hides the brake
        /// details button and fixes the brake group headers.
        /// </summary>
        protected bool _showMechanicalBrakeSuitabilityWithoutMechanics;
        /// <summary>
        /// True when the motor dimensioning specs require a brake (BrakeRequired.Yes).
        /// </summary>
        protected bool _showMechanicalBrakeSuitabilityWithEmergecy;
        /// <summary>
        /// Comes from the constructor; when false, the mechanical brake suitability group is never
        /// shown.
        /// </summary>
        protected bool _showMechanicalBrakeSuitabilityByView;
        private bool _showMechanicalBrakeSuitabilityGroup;
        private string _mechanicalBrakeSuitabilityHeaderText;
        private bool _showMechanicalBrakeDetailsGroupHeader;
        private bool _showMechanicalBrakeCatalogDataGroupHeader;
        private bool _showMechanicalBrakeDetails;
        protected bool _showMechanicalBrakeShowDetailsButton;
        protected string _mechanicalBrakeShowDetailsButtonText;
        #endregion Fields
        #region Constructors
        /// <summary>
        /// Stores the services and the initial flags only; the commands, the controller strategy
        /// and the chart view model are left for the derived class to assign.
        /// </summary>
        protected AbstractDetailsViewModel(ISizerPluginPopUpService popupService, ISizerGlobalization globalization, ISizerLogger logger, bool considerOptions, bool showMechanicalBrakeSuitabilityByView, bool isConfig)
        {
            this.ConsiderOptions = considerOptions;
            this.Globalization = globalization;
            this.PopupService = popupService;
            this.Logger = logger;
            this._showMechanicalBrakeSuitabilityByView = showMechanicalBrakeSuitabilityByView;
            this._isConfig = isConfig;
        }
        protected ISizerPluginPopUpService PopupService { get; }
        protected bool ConsiderOptions { get; }
        protected ISizerGlobalization Globalization { get; }
        protected ISizerLogger Logger { get; }

        /// <summary>
        /// Has a protected setter and is never assigned in this class.
        /// </summary>
        public MotorChartsViewModel MotorChartsViewModel { get; protected set; }

        public bool ShowMechanicalBrakeSuitabilityGroup
        {
            get => this._showMechanicalBrakeSuitabilityGroup;
            set => this.SetProperty(ref this._showMechanicalBrakeSuitabilityGroup, value);
        }
        public bool ShowMechanicalBrakeDetailsGroupHeader
        {
            get => this._showMechanicalBrakeDetailsGroupHeader;
            set => this.SetProperty(ref this._showMechanicalBrakeDetailsGroupHeader, value);
        }
        public bool ShowMechanicalBrakeCatalogDataGroupHeader
        {
            get => this._showMechanicalBrakeCatalogDataGroupHeader;
            set => SetProperty(ref this._showMechanicalBrakeCatalogDataGroupHeader, value);
        }
        /// <summary>
        /// Toggled by the brake details command and read by DetermineMechanicalBrakeVisibility.
        /// </summary>
        protected bool ShowMechanicalBrakeDetails
        {
            get => this._showMechanicalBrakeDetails;
            set => this.SetProperty(ref this._showMechanicalBrakeDetails, value);
        }
        public bool ShowMechanicalBrakeShowDetailsButton
        {
            get => this._showMechanicalBrakeShowDetailsButton;
            set => this.SetProperty(ref this._showMechanicalBrakeShowDetailsButton, value);
        }
        /// <summary>
        /// Holds a text id, like MotorSuitabilityDetailsButton.
        /// </summary>
        public string MechanicalBrakeSuitabilityDetailsButtonText
        {
            get => this._mechanicalBrakeShowDetailsButtonText;
            set => this.SetProperty(ref this._mechanicalBrakeShowDetailsButtonText, value);
        }
        public string MechanicalBrakeSuitabilityHeaderText
        {
            get => this._mechanicalBrakeSuitabilityHeaderText;
            set => this.SetProperty(ref this._mechanicalBrakeSuitabilityHeaderText, value);
        }
        public string MotorSuitabilityDetailsButton
        {
            get => this._motorSuitabilityDetailsButton;
            set => this.SetProperty(ref this._motorSuitabilityDetailsButton, value);
        }

        public DelegateCommand ShowHideMotorDetailsCommand { get; protected set; }

        public DelegateCommand ShowHideMechanicalBrakeDetailsCommand { get; protected set; }

        public bool IsPending
        {
            get => this._isPending;
            set => this.SetProperty(ref this._isPending, value);
        }

        /// <summary>
        /// Flag if supplementary details are shown or not
        /// </summary>
        public bool ShowDetails
        {
            get => this._showDetails;
            set => this.SetProperty(ref this._showDetails, value);
        }

        public bool ShowNoMotorSelected
        {
            get => this._showNoMotorSelected;
            set => this.SetProperty(ref this._showNoMotorSelected, value);
        }

        public bool IsConfig
        {
            get => this._isConfig;
            set => this.SetProperty(ref this._isConfig, value);
        }

        public string InertiaToolTip
        {
            get => this._inertiaToolTip;
            set => this.SetProperty(ref this._inertiaToolTip, value);
        }

        public bool ShowMotorNotAvailableInDatabase
        {
            get => this._showMotorNotAvailableInDatabase;
            set => this.SetProperty(ref this._showMotorNotAvailableInDatabase, value);
        }

        public bool ShowSolution
        {
            get => this._showSolution;
            set => this.SetProperty(ref this._showSolution, value);
        }

        public ObservableCollection<SuitabilityDetailModel> SuitabilityCollection
        {
            get => this._suitabilityCollection;
            set => this.SetProperty(ref this._suitabilityCollection, value);
        }

        public ObservableCollection<SuitabilityDetailModel> MechanicalBrakeSuitabilityCollection
        {
            get => this._mechanicalBrakeSuitabilityCollection;
            set => this.SetProperty(ref this._mechanicalBrakeSuitabilityCollection, value);
        }

        public ObservableCollection<SuitabilityDetailModel> MechanicalBrakingDetailsCollection
        {
            get => this._mechanicalBrakingDetailsCollection;
            set => this.SetProperty(ref this._mechanicalBrakingDetailsCollection, value);
        }

        public ObservableCollection<SuitabilityDetailModel> MechanicalBrakeProductDetailsCollection
        {
            get => this._mechanicalBrakeProductDetailsCollection;
            set => this.SetProperty(ref this._mechanicalBrakeProductDetailsCollection, value);
        }

        public ObservableCollection<DetailModel> MotorOperationPointsCollection
        {
            get => this._motorOperationPointsCollection;
            set => this.SetProperty(ref this._motorOperationPointsCollection, value);
        }

        public ObservableCollection<DetailModel> ElectricalDataCollection
        {
            get => this._electricalDataCollection;
            set => this.SetProperty(ref this._electricalDataCollection, value);
        }

        public ObservableCollection<SuitabilityDetailModel> InertiaDataCollection
        {
            get => this._inertiaDataCollection;
            set => this.SetProperty(ref this._inertiaDataCollection, value);
        }

        public DetailModel OperatingFrequency
        {
            get => this._operatingFrequency;
            set => this.SetProperty(ref this._operatingFrequency, value);
        }

        public DetailModel FieldWeakeningFactor
        {
            get => this._fieldWeakeningFactor;
            set => this.SetProperty(ref this._fieldWeakeningFactor, value);
        }
        #endregion Constructors

        #region Methods
        public abstract void Initialize();
        public abstract void Deinitialize();

        public abstract void SetMotorToShowDetails(UIBaseTypeModel motor, bool useSelectedBaseTypeFromPersistence, bool considerOptions);
        protected abstract void DetermineMechBrakeSuitabilityHeader();

        /// <summary>
        /// Result changes are ignored while pending, because OnStateChanged calls UpdateContent
        /// itself once the state moves on.
        /// </summary>
        protected void OnResultChanged(object sender, EventArgs eventArgs)
        {
            if (!this._isPending)
            {
                this.UpdateContent();
            }
        }

        protected void OnStateChanged(object sender, EventArgs eventArgs)
        {
            // Initial and ServiceIsRunning mean pending, ServiceFailed means an error, and any
            // other state clears both. UpdateContent runs afterwards in every case, including
            // while pending.
            switch (this.DetailsControllerStrategy.State)
            {
                case SearchServiceState.Initial:
                case SearchServiceState.ServiceIsRunning:
                    this.IsPending = true;
                    this._errorOccurred = false;
                    break;
                case SearchServiceState.ServiceFailed:
                    this.IsPending = false;
                    this._errorOccurred = true;
                    break;
                default:
                    this.IsPending = false;
                    this._errorOccurred = false;
                    break;
            }

            this.UpdateContent();
        }

        /// <summary>
        /// Derived classes can override this. The order matters: the brake flags are computed
        /// first, then the header visibility, then the collections that read those headers, and the
        /// visibility flags come last.
        /// </summary>
        protected virtual void UpdateContent()
        {
            // Overwrites the isConfig value passed to the constructor on every update.
            this.IsConfig = this.DetailsControllerStrategy.ConsiderOptions;
            var detailFactory = this.CreateMotorDetailFactory();

            // The rows depend on whether the user has expanded the supplementary details.
            this.SuitabilityCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetSuitabilityData(this._showDetails));

            // These two flags must be set before DetermineMechanicalBrakeVisibility and
            // InitializeMechanicalBrakeCollections, because both read them.
            this._showMechanicalBrakeSuitabilityWithEmergecy = this.DetailsControllerStrategy.DimSpecs.MotorDimSpecs.BrakeRequired == BrakeRequired.Yes;
            this._showMechanicalBrakeSuitabilityWithoutMechanics = !this.DetailsControllerStrategy.IsMotionProfileAndMechanicsSpecified;
            // The brake details button is offered only when motion profile and mechanics are
            // specified.
            this.ShowMechanicalBrakeShowDetailsButton = !_showMechanicalBrakeSuitabilityWithoutMechanics;
            DetermineMechanicalBrakeVisibility();

            DetermineMechBrakeSuitabilityHeader();
            // Reads the group header flags that DetermineMechanicalBrakeVisibility has just set.
            this.InitializeMechanicalBrakeCollections(detailFactory);

            this.InitializeDataCollections(detailFactory);

            // IsConfig has just been taken from the strategy, so it picks the actual or the basic
            // tooltip. The tooltip is null when no globalization service was given.
            this.InertiaToolTip = this.IsConfig ? Globalization?.GetTranslatedText("ID_DetailsView_Inertia_ToolTip_Actual", true) : Globalization?.GetTranslatedText("ID_DetalisView_Inertia_ToolTip_Basic", true);

            this.OperatingFrequency = detailFactory.GetOperatingFrequency();
            this.FieldWeakeningFactor = detailFactory.GetFieldWeakeningFactor();

            this.SetVisibilityFlags();
        }

        private void InitializeDataCollections(DetailFactory detailFactory)
        {
            this.MotorOperationPointsCollection = new ObservableCollection<DetailModel>(detailFactory.GetMotorOperationsPoints());
            // Passes null motor currents when no complete dimensioning data exists yet.
            this.ElectricalDataCollection = new ObservableCollection<DetailModel>(detailFactory.GetElectricalData(this.DetailsControllerStrategy.CompleteDimensioningData?.MotorCurrents));
            this.InertiaDataCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetInertiaData());
        }

        private void InitializeMechanicalBrakeCollections(DetailFactory detailFactory)
        {
            // Builds the critical movement label once so it can be passed into the braking details
            // rows.
            var criticalMovementText = this.GetCriticalMovementText();

            this.MechanicalBrakeSuitabilityCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetMechanicalBrakeSuitabilityData(
                this._showMechanicalBrakeSuitabilityWithoutMechanics,
                this._showMechanicalBrakeSuitabilityWithEmergecy));
            // Receives the details header flag as set by DetermineMechanicalBrakeVisibility,
            // before the adjustment further down.
            this.MechanicalBrakingDetailsCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetMechanicalBrakingDetailsData(
                this._showMechanicalBrakeSuitabilityWithoutMechanics,
                this._showMechanicalBrakeDetailsGroupHeader,
                this.DetailsControllerStrategy?.CompleteDimensioningData?.MechanicalBrakeDimensioningData,
                this.DetailsControllerStrategy?.IsProductAvailableInDatabase ?? false,
                _showMechanicalBrakeSuitabilityWithEmergecy,
                criticalMovementText));

            // With no dimensioning data, the catalog and braking details are passed as null,
            // availability as false and the servo flag as false.
            this.MechanicalBrakeProductDetailsCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetMechanicalBrakeProductDetailsData(
                                                                                   this._showMechanicalBrakeCatalogDataGroupHeader,
                                                                                   this.DetailsControllerStrategy?.CompleteDimensioningData?.
                                                                                        MechanicalBrakeDimensioningData?.MechanicalBrakeCatalogData,
                                                                                   this.DetailsControllerStrategy?.CompleteDimensioningData?.MechanicalBrakeDimensioningData?.MechanicalBrakeCheckResult.BrakingDetails,
                                                                                   this.DetailsControllerStrategy?.IsProductAvailableInDatabase ?? false,
                                                                                   this.DetailsControllerStrategy?.CompleteDimensioningData?.ProductData.BasicData.Type.IsTreatedAsServo() == true));

            // When mechanics are specified, the details header is shown only if at least one
            // braking row wants its details shown. For an empty collection, Any returns false and
            // the header is hidden.
            if (!this._showMechanicalBrakeSuitabilityWithoutMechanics)
            {
                this.ShowMechanicalBrakeDetailsGroupHeader = this.MechanicalBrakingDetailsCollection.Any(x => x.ShowDetails);
            }
        }

        /// <summary>
        /// Returns the translated prefix with a one-based move number, optionally followed by the
        /// move name. Example: identifiers (2, "Lift") give the prefix formatted with 3, then ":
        /// Lift". Without a globalization service the format string is empty, so only the name
        /// suffix can appear.
        /// </summary>
        protected string GetCriticalMovementText()
        {
            var moveIdentifiers = DetailsControllerStrategy?.GetMotionProfileMovementIdentifiers();
            var criticalMovementText = Globalization?.GetTranslatedText("ID_Brake_CriticalMoveNumber_With_Move_Prefix", true);
            // Item1 is treated as a zero-based move index, hence the +1.
            criticalMovementText = string.Format(criticalMovementText ?? string.Empty, moveIdentifiers.Item1 + 1);
            if (!string.IsNullOrEmpty(moveIdentifiers.Item2))
            {
                criticalMovementText += ": " + moveIdentifiers.Item2;
            }

            return criticalMovementText;
        }

        /// <summary>
        /// Sets the three messages so that exactly one of ShowSolution and the two messages can
        /// win. Example: a solution is selected, the product is not in the database and Result is
        /// null: ShowMotorNotAvailableInDatabase and ShowNoMotorSelected are both true and
        /// ShowSolution is false. If the solution is selected, in the database and Result is set,
        /// only ShowSolution is true.
        /// </summary>
        protected virtual void SetVisibilityFlags()
        {
            var result = this.DetailsControllerStrategy?.IsSolutionSelected ?? false;

            this.ShowMotorNotAvailableInDatabase = false;
            this.ShowNoMotorSelected = !result;
            if (result)
            {
                if (this.DetailsControllerStrategy.IsProductAvailableInDatabase)
                {
                    this.ShowNoMotorSelected = this.DetailsControllerStrategy.Result == null && !this.ShowMotorNotAvailableInDatabase;
                }

                this.ShowMotorNotAvailableInDatabase = !this.DetailsControllerStrategy.IsProductAvailableInDatabase;
            }

            if (this.DetailsControllerStrategy != null)
            {
                // Whenever a strategy exists, this replaces the earlier assignments: a null Result
                // always means no motor is selected.
                this.ShowNoMotorSelected = this.DetailsControllerStrategy.Result == null || (!result && !this.ShowMotorNotAvailableInDatabase);
            }

            // The solution is shown only when neither message is shown.
            this.ShowSolution = !this.ShowMotorNotAvailableInDatabase && !this.ShowNoMotorSelected;

            this.SetMechanicalBrakeSuitabilityVisibility();
        }


        /// <summary>
        /// The group is visible only when the view allows it and brake catalog data is present in
        /// the dimensioning data.
        /// </summary>
        protected void SetMechanicalBrakeSuitabilityVisibility()
        {
            if (this._showMechanicalBrakeSuitabilityByView)
            {
                this.ShowMechanicalBrakeSuitabilityGroup = this.DetailsControllerStrategy.CompleteDimensioningData?.MechanicalBrakeDimensioningData?.MechanicalBrakeCatalogData != null;
            }
            else
            {
                this.ShowMechanicalBrakeSuitabilityGroup = false;
            }
        }

        /// <summary>
        /// Called again on every update and toggle, so each rebuild uses a new factory.
        /// </summary>
        protected abstract DetailFactory CreateMotorDetailFactory();

        protected bool OnShowHideMotorDetailCommandCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Rebuilds only the suitability rows; the other collections keep their contents until the
        /// next UpdateContent.
        /// </summary>
        protected void OnShowHideMotorDetailCommandExecute()
        {
            this.ShowDetails = !this.ShowDetails;
            this.MotorSuitabilityDetailsButton = this.ShowDetails ? "ID_Hide_Details" : "ID_Show_Details";
            var detailFactory = this.CreateMotorDetailFactory();
            this.SuitabilityCollection = new ObservableCollection<SuitabilityDetailModel>(detailFactory.GetSuitabilityData(_showDetails));
        }

        protected bool OnShowHideMechanicalBrakeDetailCommandCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Recomputes the headers, the header text and the brake collections from the flags of the
        /// last UpdateContent, without contacting the service.
        /// </summary>
        protected virtual void OnShowHideMechanicalBrakeDetailCommandExecute()
        {
            this.ShowMechanicalBrakeDetails = !this.ShowMechanicalBrakeDetails;
            this.MechanicalBrakeSuitabilityDetailsButtonText = this.ShowMechanicalBrakeDetails ? "ID_Hide_Details" : "ID_Show_Details";

            DetermineMechanicalBrakeVisibility();

            DetermineMechBrakeSuitabilityHeader();

            var detailFactory = CreateMotorDetailFactory();

            InitializeMechanicalBrakeCollections(detailFactory);
        }

        /// <summary>
        /// Without mechanics, the catalog header is always shown and the details header is hidden,
        /// whatever the toggle says. Otherwise both headers follow ShowMechanicalBrakeDetails.
        /// </summary>
        protected void DetermineMechanicalBrakeVisibility()
        {
            if (this._showMechanicalBrakeSuitabilityWithoutMechanics)
            {
                this.ShowMechanicalBrakeDetailsGroupHeader = false;
                this.ShowMechanicalBrakeCatalogDataGroupHeader = true;
                return;
            }

            if (this.ShowMechanicalBrakeDetails)
            {
                this.ShowMechanicalBrakeDetailsGroupHeader = true;
                this.ShowMechanicalBrakeCatalogDataGroupHeader = true;
            }
            else
            {
                this.ShowMechanicalBrakeDetailsGroupHeader = false;
                this.ShowMechanicalBrakeCatalogDataGroupHeader = false;
            }
        }


        #endregion Methods
    }
}
