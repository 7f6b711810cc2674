/*
 * Backs the page that configures the circuit breaker protecting a load group on an IEC infeed: it
 * copies the stored protector model into bindable properties, runs a device filter to propose 3RV
 * breaker order numbers, and writes the user's choices back into the graph. The public constructor
 * stores the services, then calls Initialize, whose Update resolves the infeed and load group from
 * the group's parent chain, loads the model values, recalculates results when a valid article
 * already exists and rebuilds the single-line diagram. User edits change the LoadGroupCb model,
 * and Save pushes that model through a plugin command into the repository. Two Disabler objects
 * are shared state: one suppresses saving and the other suppresses article creation while values
 * are loaded programmatically, so the loading itself does not write back to the graph. Graph
 * changes from undo, redo or device removal, and status-service events, re-run Update or rebuild
 * the diagram.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CableDimensioning.Logger;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Attributes;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.FeederDevicesConfiguratorProperties;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.FeederDevicesConfiguratorProperties;
using Siemens.Dalrilin.CPD.Product.Objects.MainSwitch.ViewModels;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.IEC;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using ValueWithUnitExtensions = Siemens.Dalrilin.CPD.ValueWithUnitExtensions;
using Cyravex.Plugin;
using Cyravex.Plugin.DeviceCreation;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Plugin.Product.LoadFeeder2;
using Cyravex.Shared.Units;
using CalculationResultType = Cyravex.Plugin.CalculationResultType;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadGroupCb.ViewModels
{
    public class LoadGroupCbConfiguratorViewModel:
        ConfigPageViewModel
        , IChangeTrackingListener
        , IStatusUpdateListener
    {
        /// <summary>
        /// Filled only by CalculateCommandAction and emptied by ClearResults; ResultsAvailable and
        /// NoResultAvailable are derived from its count.
        /// </summary>
        public ObservableCollection<LoadGroupCb3RvViewModel> Results { get; } = new ObservableCollection<LoadGroupCb3RvViewModel>();

        private readonly ICpdServiceContainer m_Services;
        /// <summary>
        /// Mirrors LoadGroupCb.CalculateLoadGroupCbRatedCurrentAutomatically when loaded and is
        /// written back to the model in UpdateLoadGroupCbModelProperties.
        /// </summary>
        private bool m_IsModeForRatedCurrentOfLoadGroupCbInAutomatically;
        /// <summary>
        /// Re-evaluated on every access from the group's current devices, so it becomes null as
        /// soon as the group has no devices, for example after the article is removed.
        /// </summary>
        private IReadOnlyDevice m_LoadGroupCbDevice => m_LoadGroupCbGroup.GetDevices().FirstOrDefault();
        
        private readonly IReadOnlyGroup m_LoadGroupCbGroup;
        private double m_RatedCurrentOfLoadGroupCb;

        private readonly ICpdService m_CpdService;
        private readonly ICpdStatistics m_Statistics;
        private readonly IGraphHelper m_GraphHelper;
        private LoadGroupCb3RvViewModel m_SelectedLoadGroupCb;
        private readonly IPluginCommandFactory m_PluginCommandFactory;
        private SldConfigViewModel m_LoadGroupCbSld;
        private double m_BreakingCapacityValueInAmpere;
        private LoadGroupCbDeviceProperties m_SelectedLoadGroupCbDeviceProperties;
        /// <summary>
        /// While a DisableScope of this object is open, Save and SaveInternal do nothing; Update,
        /// ClearResults and the rated-current setters open it so their cascades of property changes
        /// don't each write to the graph.
        /// </summary>
        private readonly Disabler m_SavingDisabler = new Disabler();
        /// <summary>
        /// Open only during Update, so that selecting a result while reloading does not create a
        /// new article device in OnDifferentLoadGroupCbSelected.
        /// </summary>
        private readonly Disabler m_CreateLoadGroupCbAritcleDisabler = new Disabler();
        private bool m_NoResultAvailable;
        private string m_FailureReason;

        /// <summary>
        /// Used in CreateLoadGroupCbArticleDevice to get the property values for a chosen order
        /// number and to tell which of them are locked.
        /// </summary>
        private readonly CircuitBreakerIecConfiguratorProperties m_CircuitBreakerPropertyLocker;
        private readonly LoadGroupCbDataIec m_LoadGroupCbDataIec;
        private readonly IDisclaimerService m_DisclaimerService;
        private readonly IHybridStarterHelper m_HybridStarterHelper;
        /// <summary>
        /// Taken from the hybrid starter helper for the first IEC load feeder of the load group;
        /// null when there is none, and passed on to the diagram view model.
        /// </summary>
        private LoadGroupDataModel m_LoadGroupDataModel;
        
        /// <summary>
        /// m_Services must already be set here, which the chained private constructor ensures;
        /// Initialize comes last so that Update sees every field, including the IEC data and
        /// property locker assigned above.
        /// </summary>
        public LoadGroupCbConfiguratorViewModel(ICpdServiceContainer services,
            IReadOnlyGroup loadGroupCbGroup,
            LoadGroupCbDataIec loadGroupCbDataIec,
            ICpdService cpdService,
            ICpdStatistics statistics,
            IDisclaimerService disclaimerService,
            IGraphHelper graphHelper,
            IPluginCommandFactory pluginCommandFactory,
            IHybridStarterHelper hybridStarterHelper)
            : this(services,
            loadGroupCbGroup,
            cpdService,
            statistics,
            disclaimerService,
            graphHelper,
            pluginCommandFactory,
            hybridStarterHelper)
        {
            m_CircuitBreakerPropertyLocker = new CircuitBreakerIecConfiguratorProperties(m_Services.Backend.TechnicalDataProvider);
            m_LoadGroupCbDataIec = loadGroupCbDataIec;
            // Weak registration, undone in Dispose; status changes only rebuild the diagram.
            cpdService?.StatusCalculationService?.RegisterWeak<EventArgs>(OnStatusChanged);
            Initialize();
        }

        /// <summary>
        /// Assigns only the shared dependencies; the base receives the current culture and session
        /// storage, or nulls when services is null.
        /// </summary>
        private LoadGroupCbConfiguratorViewModel(ICpdServiceContainer services,
            IReadOnlyGroup loadGroupCbGroup,
            ICpdService cpdService,
            ICpdStatistics statistics,
            IDisclaimerService disclaimerService,
            IGraphHelper graphHelper,
            IPluginCommandFactory pluginCommandFactory,
            IHybridStarterHelper   hybridStarterHelper)
            : base(services?.Backend.CultureProvider.GetCurrentCulture(),
                (services?.Backend.SessionStorage))
        {
            m_Services = services;
            m_CpdService = cpdService;
            m_Statistics = statistics;
            m_DisclaimerService = disclaimerService;
            m_GraphHelper = graphHelper;
            m_PluginCommandFactory = pluginCommandFactory;
            m_HybridStarterHelper = hybridStarterHelper;
            m_LoadGroupCbGroup = loadGroupCbGroup;
        }

        /// <summary>
        /// Update must run before base.Initialize so the base sees values already loaded from the
        /// model.
        /// </summary>
        public sealed override void Initialize()
        {
            Update();
            base.Initialize();
        }


        /// <summary>
        /// Only recalculates when the device already carries an article and its status is not
        /// Error. With no device the status is Unknown, ArticleExists is false, and the results
        /// stay empty.
        /// </summary>
        public void AutoCalculateResults()
        {
            ClearResults();

            var status = m_LoadGroupCbDevice != null? m_Services?.Backend.StatusCalculationService?.GetStatus(m_LoadGroupCbDevice) ?? CalculationResultType.Unknown : CalculationResultType.Unknown;
            if (!ArticleExists() || status == CalculationResultType.Error)
            {
                return;
            }

            CalculateCommandAction();
        }
        
        /// <summary>
        /// Releases both disablers and removes the status-change handler registered in the public
        /// constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_SavingDisabler.Dispose();
                m_CreateLoadGroupCbAritcleDisabler.Dispose();
                m_CpdService?.StatusCalculationService?.UnregisterWeak<EventArgs>(OnStatusChanged);
            }
            base.Dispose(disposing);
        }

        #region dataBinding

        public IEnumerable<CableTypeSelectionIec> AvailableCableTypes { get; } =
            IecConstants.GetSupportedCableTypes();

        /// <summary>
        /// Each read of these command properties builds a new DelegateCommand.
        /// </summary>
        public ICommand NavigateToInfeedSettingsCommand => new DelegateCommand(NavigateToInfeedSettings);

        public ICommand NavigateToMainCircuitCommand => new DelegateCommand(NavigateToMainCircuit);
        public ICommand RemoveLoadGroupCbArticlecommand => new DelegateCommand(RemoveLoadGroupCbDevice);

        /// <summary>
        /// Bound to the auto-mode checkbox; the checked state goes straight into the auto-mode
        /// property and its save logic.
        /// </summary>
        public ICommand OnRatedCurrentCalculatedByCpdSelected => new DelegateCommand<bool>(isChecked =>
            IsModeForRatedCurrentOfLoadGroupCbInAutomatically = isChecked);

        public static IEnumerable<LoadGroupInInfeedSumCurrent> AvailableOptionsIsInInfeedSumCurrent
        {
            get
            {
                return new[]
                {
                    LoadGroupInInfeedSumCurrent.Yes,
                    LoadGroupInInfeedSumCurrent.No
                };
            }
        }

        /// <summary>
        /// The setter writes straight into the model and does not call Save itself.
        /// </summary>
        [ShouldTriggerSave]
        public LoadGroupInInfeedSumCurrent SelectedIsInInfeedSumCurrent
        {
            get => LoadGroupCb.IsInInfeedSumCurrent;
            set
            {
                LoadGroupCb.IsInInfeedSumCurrent = value;
                OnPropertyChanged();
            }
        }

        public static IEnumerable<ConnectionType> AvailableConnectionTypes
        {
            get
            {
                return new[]
                {
                    ConnectionType.Cable, 
                    ConnectionType.Busbar
                };
            }
        }

        /// <summary>
        /// Connection type is an input of the device filter, so changing it discards results
        /// computed for the old value.
        /// </summary>
        [ShouldTriggerSave]
        public ConnectionType SelectedConnectionType
        {
            get => LoadGroupCb.ConnectionType;
            set
            {
                LoadGroupCb.ConnectionType = value;
                ClearResults();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Stored on the model as a value with unit in degrees Celsius; the getter converts it back
        /// to an integer, and the value is also used as filter input.
        /// </summary>
        [ShouldTriggerSave]
        public int SelectedTemperature
        {
            get => LoadGroupCb.TemperatureInsideCabinet.GetInt(Unit.DegreeCentiGrade);
            set
            {
                LoadGroupCb.TemperatureInsideCabinet = ValueWithUnit.Create(value, Unit.DegreeCentiGrade);
                ClearResults();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// True while a result is selected or a device still exists in the group, so an existing
        /// article can be removed even with an empty result list.
        /// </summary>
        public bool CanLoadGroupCbBeRemoved => SelectedLoadGroupCb != null || m_LoadGroupCbDevice != null;

        /// <summary>
        /// Returns early when the value is unchanged. The notifications and ClearResults run with
        /// saving disabled so their side effects don't save, and the single Save after the scope
        /// writes the new value once.
        /// </summary>
        [System.ComponentModel.DataAnnotations.CustomValidation(typeof(LoadGroupCbConfiguratorViewModelValidator), "ValidateRatedCurrentDisplayString")]
        public double RatedCurrentOfLoadGroupCb
        {
            get => m_RatedCurrentOfLoadGroupCb;
            set
            {
                if (!SetAndNotify(ref m_RatedCurrentOfLoadGroupCb, value)) return;

                using (m_SavingDisabler.DisableScope())
                {
                    OnPropertyChanged(nameof(CalculateCommand));
                    OnPropertyChanged(nameof(ShowRatedCurrentErrorMessage));
                    ClearResults();
                }

                Save();
            }
        }

        /// <summary>
        /// Turning auto mode on copies CalculatedIres into the rated current; that nested setter's
        /// own Save is suppressed by the open scope here, so one Save at the end persists both
        /// values. Turning it off keeps the current rated value.
        /// </summary>
        public bool IsModeForRatedCurrentOfLoadGroupCbInAutomatically
        {
            get => m_IsModeForRatedCurrentOfLoadGroupCbInAutomatically;
            set
            {
                if (!SetAndNotify(ref m_IsModeForRatedCurrentOfLoadGroupCbInAutomatically, value)) return;
                using (m_SavingDisabler.DisableScope())
                {
                    if (value)
                    {
                        RatedCurrentOfLoadGroupCb = CalculatedIres;
                    }

                    OnPropertyChanged(nameof(ShowRatedCurrentErrorMessage));
                }
                Save();
            }
        }

        /// <summary>
        /// Same computation as CalculatedIres: the load group's sum current from LoadGroupHelper.
        /// </summary>
        public double SumCurrentOfLoadGroup => LoadGroupHelper.GetLoadGroupSumCurrent(m_LoadGroupCbDataIec.LoadGroup, false);
        public LoadGroupCbType TypeOfLoadGroupCb => LoadGroupCb.SwitchTypeLoadGroup;

        public ICommand CalculateCommand =>
            new DelegateCommand(CalculateCommandAction, () => CanExecuteCalculateCommand);

        /// <summary>
        /// Falls back to -1 when no IEC data was passed in.
        /// </summary>
        public int TemperatureInsidePanel =>
            m_LoadGroupCbDataIec != null
                ? MainSwitchHelpers.GetDefaultOrHighestTemperatureForInfeed(m_LoadGroupCbDataIec.MainCircuitEnvironment,
                    m_LoadGroupCbDataIec.Infeed)
                : -1;

        public double CalculatedIres => LoadGroupHelper.GetLoadGroupSumCurrent(m_LoadGroupCbDataIec.LoadGroup, false);

        public SldConfigViewModel LoadGroupCbSld
        {
            get => m_LoadGroupCbSld;
            set => SetAndNotify(ref m_LoadGroupCbSld, value);
        }

        public bool ResultsAvailable => Results?.Count > 0;

        /// <summary>
        /// Expansion states are kept in session storage per group; all default to expanded except
        /// the cable characteristics section.
        /// </summary>
        public bool ExpandLoadGroupSettings
        {
            get => GetBooleanSessionKey(Constants.ExpandLoadGroupSettings, defaultValue: true, m_LoadGroupCbGroup);
            set => SetBooleanSessionKey(Constants.ExpandLoadGroupSettings, value, m_LoadGroupCbGroup);
        }

        public bool ExpandControlDeviceOptions
        {
            get => GetBooleanSessionKey(Constants.ExpandControlDeviceOptions, defaultValue: true, m_LoadGroupCbGroup);
            set => SetBooleanSessionKey(Constants.ExpandControlDeviceOptions, value, m_LoadGroupCbGroup);
        }

        public bool ExpandProtectionDeviceConfig
        {
            get => GetBooleanSessionKey(Constants.ExpandProtectionDeviceConfig, defaultValue: true, m_LoadGroupCbGroup);
            set => SetBooleanSessionKey(Constants.ExpandProtectionDeviceConfig, value, m_LoadGroupCbGroup);
        }

        public bool ExpandCableCharacteristics
        {
            get => GetBooleanSessionKey(Constants.ExpandCableCharacteristics, defaultValue: false, m_LoadGroupCbGroup);
            set => SetBooleanSessionKey(Constants.ExpandCableCharacteristics, value, m_LoadGroupCbGroup);
        }

        /// <summary>
        /// Order matters: device properties are taken from the new selection before the article is
        /// created, then the diagram and the remove button are refreshed.
        /// </summary>
        public LoadGroupCb3RvViewModel SelectedLoadGroupCb
        {
            get => m_SelectedLoadGroupCb;
            set
            {
                if (!SetAndNotify(ref m_SelectedLoadGroupCb, value)) return;
                SetLoadGroupCbDeviceProperties();
                
                OnDifferentLoadGroupCbSelected(value);
                SetLoadGroupCbSld();
                OnPropertyChanged(nameof(CanLoadGroupCbBeRemoved));
            }
        }

        /// <summary>
        /// Any change here is persisted immediately through Save, unless a saving scope is open.
        /// </summary>
        public double BreakingCapacityValueInAmpere
        {
            get => m_BreakingCapacityValueInAmpere;
            set
            {
                if (!SetAndNotify(ref m_BreakingCapacityValueInAmpere, value)) return;
                Save();
            }
        }

        public bool NoResultAvailable
        {
            get => m_NoResultAvailable;
            set => SetAndNotify(ref m_NoResultAvailable, value);
        }

        /// <summary>
        /// Only shown in manual mode when the load group's sum current exceeds the entered rating;
        /// with Ires 40 A and a rated current of 32 A the message appears.
        /// </summary>
        public bool ShowRatedCurrentErrorMessage => !IsModeForRatedCurrentOfLoadGroupCbInAutomatically && CalculatedIres > RatedCurrentOfLoadGroupCb;

        /// <summary>
        /// Calculation is offered only for a positive rated current, since that rating is the
        /// filter's RatedCurrent input.
        /// </summary>
        public bool CanExecuteCalculateCommand => RatedCurrentOfLoadGroupCb > 0;

        public string FailureReason
        {
            get => m_FailureReason;
            set => SetAndNotify(ref m_FailureReason, value);
        }

        /// <summary>
        /// Uses the lower bound of the nominal voltage range in volts; any missing link in the
        /// chain yields 0.
        /// </summary>
        public int Voltage => m_LoadGroupCbDataIec?.Infeed?.InfeedSettings?.ElectricalNet?.NominalVoltage?.Minimum?.GetInt(Unit.Volt) ?? 0;

        public string NominalVoltage => Voltage.ToString(m_Services.Backend.CultureProvider.GetCurrentCulture());

        public string Frequency => m_LoadGroupCbDataIec?.Infeed?.InfeedSettings?.ElectricalNet?.Frequency.AsDisplayValue(m_Services.Backend.CultureProvider.GetCurrentCulture());

        /// <summary>
        /// Maximum three-pole short-circuit current of the infeed in amperes, or 0 when
        /// unavailable.
        /// </summary>
        public double Ikmax3PoleInAmpere => m_LoadGroupCbDataIec?.Infeed?.InfeedSettings?.IkMax.GetDouble(Unit.Ampere) ?? 0;

        public string SystemConfiguration =>
            m_LoadGroupCbDataIec?.Infeed?.InfeedSettings?.ElectricalNet?.SystemConfiguration.GetDescription();

        /// <summary>
        /// Integer values of the enum, excluding the element whose value is zero.
        /// </summary>
        public static IEnumerable<int> AvailableNumbersOfCableInDucts =>
            EnumUtility.GetIntValuesFromEnum<NumbersOfLoadedCircuitsInCableDuct>(ExcludeElementsOptions.ElementsWithValueZero);

        [ShouldTriggerSave]
        public int SelectedNumbersOfCableInDucts
        {
            get => LoadGroupCb.CableCharactersticsInsideCabinet.NoOfLoadsInDuct;
            set
            {
                LoadGroupCb.CableCharactersticsInsideCabinet.NoOfLoadsInDuct = value;
                OnPropertyChanged();
            }
        }

        [ShouldTriggerSave]
        public IecInstallationMethod SelectedInstallationMethod
        {
            get => LoadGroupCb.CableCharactersticsInsideCabinet.IecInstallationMethod;
            set
            {
                LoadGroupCb.CableCharactersticsInsideCabinet.IecInstallationMethod = value;
                OnPropertyChanged();
            }
        }

        [ShouldTriggerSave]
        public CableTypeSelectionIec SelectedCableType
        {
            // Builds a fresh selection object from the model's two fields on every read.
            get => new CableTypeSelectionIec(LoadGroupCb.CableCharactersticsInsideCabinet.ConductorMaterial,
                LoadGroupCb.CableCharactersticsInsideCabinet.Isolation);
            set
            {
                LoadGroupCb.CableCharactersticsInsideCabinet.ConductorMaterial = value.ConductorMaterial;
                LoadGroupCb.CableCharactersticsInsideCabinet.Isolation = value.Isolation;
                OnPropertyChanged();
            }
        }
        #endregion

        #region Letter methods

        /// <summary>
        /// Assigned in UpdateIec from the load group's protector, and only once an infeed was
        /// found; most setters above dereference it without a null check.
        /// </summary>
        public ILoadGroupCb LoadGroupCb { get; set; }

        /// <summary>
        /// Both disablers stay open while the model is copied into the view model and results are
        /// recalculated, so nothing is saved and no article is created. When no LoadGroupCb exists
        /// the early return also skips the diagram rebuild. OnPropertyChanged with an empty name
        /// refreshes every binding.
        /// </summary>
        private void Update()
        {
            using (m_CreateLoadGroupCbAritcleDisabler.DisableScope())
            using (m_SavingDisabler.DisableScope())
            {
                if (m_LoadGroupCbDataIec != null)
                    UpdateIec();

                if (LoadGroupCb == null)
                {
                    return;
                }
                
                UpdateLoadGroupCb();
                AutoCalculateResults();
                OnPropertyChanged(String.Empty);
            }
            
            SetLoadGroupCbSld();
        }

        /// <summary>
        /// The protector's group sits under an infeed-and-feeders group whose parent is the infeed
        /// group; the infeed is resolved from that grandparent and the load group model from the
        /// parent.
        /// </summary>
        private void UpdateIec()
        {
            if (m_LoadGroupCbDataIec == null)
                return;

            var infeedAndFeedersGroup = m_LoadGroupCbGroup?.GetParent();
            m_LoadGroupCbDataIec.Infeed = m_LoadGroupCbDataIec.InfeedHelper.GetInfeedFromInfeedGroup(infeedAndFeedersGroup?.GetParent());
            
            m_LoadGroupCbDataIec.LoadGroup = m_LoadGroupCbDataIec.InfeedHelper.GetLoadGroupModel(infeedAndFeedersGroup);
            var firstFeeder = m_LoadGroupCbDataIec.LoadGroup.LoadFeeders?.OfType<LoadFeederIecModel>().FirstOrDefault();
            // Pattern match: the hybrid-starter load group is looked up only when the first IEC
            // feeder model has a non-null Feeder.
            m_LoadGroupDataModel = firstFeeder?.Feeder is { } feeder ? m_HybridStarterHelper.GetLoadGroup(feeder) : null;
            
            // Without an infeed, LoadGroupCb is not reassigned and keeps whatever value it had.
            if (m_LoadGroupCbDataIec.Infeed == null)
            {
                return;
            }

            LoadGroupCb = m_LoadGroupCbDataIec.LoadGroup.LoadGroupProtector;
        }

        /// <summary>
        /// The mode is set first so the rated current that follows picks the automatic sum current
        /// when auto mode is on. All these setters run inside Update's saving scope, so they don't
        /// save.
        /// </summary>
        private void UpdateLoadGroupCb()
        {
            if (LoadGroupCb == null)
                return;

            IsModeForRatedCurrentOfLoadGroupCbInAutomatically = LoadGroupCb.CalculateLoadGroupCbRatedCurrentAutomatically;

            RatedCurrentOfLoadGroupCb = IsModeForRatedCurrentOfLoadGroupCbInAutomatically
                ? CalculatedIres
                : LoadGroupCb.LoadGroupCbRatedCurrent.AsDouble();

            // The larger of the infeed Ikmax and the stored breaking capacity is used: with Ikmax
            // 25000 A and a stored 16000 A the result is 25000 A, which is then written back to
            // the model.
            BreakingCapacityValueInAmpere = Ikmax3PoleInAmpere > LoadGroupCb.BreakingCapacity.GetDouble(Unit.Ampere) ? 
                Ikmax3PoleInAmpere : 
                LoadGroupCb.BreakingCapacity.GetDouble(Unit.Ampere);

            LoadGroupCb.BreakingCapacity = ValueWithUnit.Create(BreakingCapacityValueInAmpere, Unit.Ampere);
            // Falls back to an empty properties object so that SetLoadGroupCbDeviceProperties,
            // which skips while this is null, starts working after the first load.
            m_SelectedLoadGroupCbDeviceProperties = LoadGroupCb.SelectedLoadGroupCbDeviceProperties ?? new LoadGroupCbDeviceProperties();
        }

        /// <summary>
        /// A new diagram view model is built on every call from the current load group, hybrid load
        /// group and device, which may be null.
        /// </summary>
        private void SetLoadGroupCbSld()
        {
            LoadGroupCbSld = new LoadGroupIecCbConfigSldViewModel(m_CpdService, 
                m_LoadGroupCbDataIec?.LoadGroup,
                m_LoadGroupDataModel,
                m_LoadGroupCbDevice);
        }

        private void NavigateToInfeedSettings()
        {
            // Navigates to the infeed resolved in UpdateIec.
            m_CpdService?.Navigator.Navigate(m_LoadGroupCbDataIec.Infeed);
        }

        private void NavigateToMainCircuit()
        {
            MainSwitchConfigHelper.NavigateToMainCircuit(m_Services);
        }


        /// <summary>
        /// The wait cursor is saved and restored around the filter run. Each filter result becomes
        /// an initialized result view model, then a selection is chosen, the no-result flag is set,
        /// and the IEC disclaimer is shown only if it has not been shown yet and at least one
        /// result exists.
        /// </summary>
        private void CalculateCommandAction()
        {
            ClearResults();
            var tmpCursor = System.Windows.Input.Mouse.OverrideCursor;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            foreach (var selectedOrderNumber in Calculate3RvCircuitBreakerMlfbs())
            {
                var loadGroupCb = new LoadGroupCb3RvViewModel(m_CpdService?.TextProvider, m_Services?.Platform.PopupService, 
                    (m_LoadGroupCbDataIec.NetProperties ));
                loadGroupCb.Init(selectedOrderNumber);
                Results.Add(loadGroupCb);
            }
            System.Windows.Input.Mouse.OverrideCursor = tmpCursor;
            // Setting the selection can create an article device through the selection setter,
            // unless Update's article-creation scope is open.
            SetSelectedLoadGroupCbProperty();
            NoResultAvailable = !Results.Any();
            if (Results.Any() && m_DisclaimerService != null && m_LoadGroupCbDataIec != null && 
                !m_DisclaimerService.WasDisclaimerShownIec)
            {
                m_DisclaimerService.ShowDisclaimerForIec();
            }

            SetLoadGroupCbSld();
            OnPropertyChanged(nameof(ResultsAvailable));
        }

        /// <summary>
        /// Unknown when the device is null or no status service is available.
        /// </summary>
        private CalculationResultType GetDeviceStatus(IReadOnlyDevice device)
        {
            return device != null ? m_Services?.Backend.StatusCalculationService?.GetStatus(device) ?? CalculationResultType.Unknown : CalculationResultType.Unknown;
        }

        /// <summary>
        /// With an existing article whose status is not Error, the result matching the order number
        /// of the device's first article is reselected, or null if none matches. Otherwise the
        /// first result is selected, or null when the list is empty, and a no-result statistic is
        /// recorded only for an empty list.
        /// </summary>
        private void SetSelectedLoadGroupCbProperty()
        {
            var status = GetDeviceStatus(m_LoadGroupCbDevice);

            if (ArticleExists() && status != CalculationResultType.Error)
            {
                SelectedLoadGroupCb = Results.FirstOrDefault(m => m.OrderNumber == (Mlfb)m_LoadGroupCbDevice.GetArticles().FirstOrDefault()?.Mlfb);
                return;
            }

            SelectedLoadGroupCb = Results.FirstOrDefault();
            RecordCalculatedLoadGroupCbNoResultStatistic();
        }

        /// <summary>
        /// Collects the filter inputs. The station temperature is 0 unless the group has a property
        /// under the ET200SP station id key that resolves to a device, in which case that device's
        /// TemperatureMax in degrees Celsius is used.
        /// </summary>
        private IEnumerable<IDeviceFilterResult> Calculate3RvCircuitBreakerMlfbs()
        {
            var deviceFilter = new IecLoadGroup3RVFilter {Services = m_Services.Backend};

            var temperature = 0;
            var lineTemperature = m_LoadGroupCbDataIec.LoadGroup.Group.GetProperty(Constants.ET200SPStationIdKey);

            if (lineTemperature != null)
            {
                var loadGroupLine = m_Services.Backend.Graph.GetDevice(lineTemperature);
                if (loadGroupLine != null) {
                    temperature = loadGroupLine.GetPropertyInfo("TemperatureMax").Value.GetInt(Unit.DegreeCentiGrade);
                }
            }


            var ikMin1Pole = 0.0;
            var ikMin2Pole = 0.0;
            // Fills the two pole currents from the voltage and the three-pole Ikmax; the first of
            // them is handed to the filter as Ikmax1Pole.
            IkIec.CalculateIksAtInfeed(Voltage, Ikmax3PoleInAmpere, ref ikMin1Pole, ref ikMin2Pole, out _, out _, null);

            // Fixed inputs are AC-22a load, 3RV20 motor starter protector, three poles, horizontal
            // mounting and the IEC standard; the rest comes from the current view-model values and
            // the infeed.
            var args = new IecLoadGroupDeviceFilterInputArgs
            {
                Voltage = new IecNetVoltage(Voltage),
                Ikmax3Pole = Ikmax3PoleInAmpere,
                Ikmax1Pole = ikMin1Pole,
                KindOfLoad = KindOfLoad.AC22a,
                ProtectionDeviceType = ShortCircuitProtectionDeviceType.MotorStarterProtector_3RV20,
                RatedCurrent = RatedCurrentOfLoadGroupCb,
                Poles = Siemens.Dalrilin.CPD.Common.Poles.Three,
                ConnectionType = SelectedConnectionType,
                TemperatureInsidePanel = SelectedTemperature,
                Standard = NetStandard.IEC,
                LoadGroupModel = m_LoadGroupCbDataIec.LoadGroup,
                Altitude = m_LoadGroupCbDataIec.Infeed.InfeedSettings.MaximumInstallationAltitude.AsInt(),
                StationTemperature =  temperature,
                MountingPosition = MountingPosition.Horizontal,
            };
            
            var result = deviceFilter.SelectDevice(args, m_Services.Backend.CultureProvider.GetCurrentCulture(), out var log);


            // Only the first failure reason is translated and shown. The result is returned either
            // way, and FailureReason is cleared when there is no failure.
            if (log.FailureReasons.HasFailureReason)
            {
                var failureReason = log.FailureReasons.Reasons[0];
                FailureReason = failureReason.ToTranslatedUIString(m_CpdService.TextProvider);
                return result;
            }

            FailureReason = null;
            return result;
        }



        /// <summary>
        /// False when there is no device; true only when the device has at least one article.
        /// </summary>
        private bool ArticleExists()
        {
            return !m_LoadGroupCbDevice?.GetArticles().IsNullOrEmpty() ?? false;
        }

        /// <summary>
        /// Skipped during Update and when the selection is cleared; otherwise the article device is
        /// created inside a plugin command, and the selection is recorded in the statistics.
        /// </summary>
        private void OnDifferentLoadGroupCbSelected(LoadGroupCb3RvViewModel selectedResult)
        {
            if (m_CreateLoadGroupCbAritcleDisabler.IsDisabled || selectedResult == null)
            {
                return;
            }

            m_PluginCommandFactory.Execute(graph => CreateLoadGroupCbArticleDevice(graph, selectedResult), "LoadGroupCbSelected");

            m_Statistics.RecordLoadgroupProtectorSelected(LoadGroupCb, m_LoadGroupCbDataIec.Infeed.InfeedSettings);
        }



        /// <summary>
        /// Removes the article and saves inside one plugin command, then clears the selection (null
        /// skips article creation) and the results.
        /// </summary>
        private void RemoveLoadGroupCbDevice()
        {
            m_PluginCommandFactory.Execute(graph =>
            {
                if (LoadGroupCb != null)
                {
                    m_LoadGroupCbDataIec.LoadGroupCbRepository.RemoveLoadGroupCbArticle(LoadGroupCb, graph);
                }
                SaveInternal(graph);
            },"RemoveDevice");

            SelectedLoadGroupCb = null;
            ClearResults();
        }

        /// <summary>
        /// Does nothing without a model. The repository creates the article device for the chosen
        /// order number and the model is saved; then the technical properties for that order number
        /// are applied and the locked ones are locked. Finally all result order numbers are stored
        /// on the new device joined by ';', for example "A;B" for two results.
        /// </summary>
        private void CreateLoadGroupCbArticleDevice(IGraph graph, LoadGroupCb3RvViewModel selectedResult)
        {
            if (LoadGroupCb == null)
            {
                return;
            }
            var newLoadGroupCb = m_LoadGroupCbDataIec
                .LoadGroupCbRepository
                .CreateloadGroupCbArticleDevice(LoadGroupCb, (string)selectedResult.OrderNumber, graph);
            SaveInternal(graph);
            var props = m_CircuitBreakerPropertyLocker.GetProperties(LoadGroupCb, m_LoadGroupCbDataIec?.Infeed?.InfeedSettings, (string)selectedResult.OrderNumber);
            m_Services.Backend.DeviceFactory.SetProperties(props.Select(x => x.PropertyInfo));
            m_Services.Backend.DeviceFactory.LockProperties(props.Where(x => x.Locked).Select(x => x.PropertyInfo), true);
            newLoadGroupCb.SetProperty(Constants.MlfbResults, string.Join(';', Results.Select(r => r.OrderNumber)));
        }

        /// <summary>
        /// Runs with saving disabled. The current selection is not reset here, so the device
        /// properties are recomputed from whatever result is still selected.
        /// </summary>
        private void ClearResults()
        {
            using (m_SavingDisabler.DisableScope())
            {
               Results.Clear();
               NoResultAvailable = false;
               SetLoadGroupCbDeviceProperties();
               OnPropertyChanged(nameof(ResultsAvailable));
            }
        }

        /// <summary>
        /// Does nothing until UpdateLoadGroupCb has created the properties object. With no
        /// selection it resets to an empty object without touching the model; otherwise it derives
        /// the properties from the selection and stores them on the model.
        /// </summary>
        private void SetLoadGroupCbDeviceProperties()
        {
            if (m_SelectedLoadGroupCbDeviceProperties == null)
                return;

            if (SelectedLoadGroupCb == null)
            {
                m_SelectedLoadGroupCbDeviceProperties = new LoadGroupCbDeviceProperties();
                return;
            }

            m_SelectedLoadGroupCbDeviceProperties = SelectedLoadGroupCb.CreateMainSwitchDeviceProperties();
            LoadGroupCb.SelectedLoadGroupCbDeviceProperties = m_SelectedLoadGroupCbDeviceProperties;
        }

        /// <summary>
        /// Applies only to the concrete LoadGroupCbModel; other ILoadGroupCb implementations are
        /// left unchanged. The cable properties are replaced by a new object built from the current
        /// selections.
        /// </summary>
        private void UpdateLoadGroupCbModelProperties(ILoadGroupCb loadGroupCb)
        {
            if (!(loadGroupCb is LoadGroupCbModel loadGroupCbModel))
                return;

            loadGroupCbModel.CalculateLoadGroupCbRatedCurrentAutomatically = IsModeForRatedCurrentOfLoadGroupCbInAutomatically;
            loadGroupCbModel.LoadGroupCbRatedCurrent = RatedCurrentOfLoadGroupCb.As(Unit.Ampere);
            loadGroupCbModel.BreakingCapacity = ValueWithUnit.Create(m_BreakingCapacityValueInAmpere, Unit.Ampere);
            loadGroupCbModel.ConnectionType = SelectedConnectionType;

            loadGroupCbModel.CableCharactersticsInsideCabinet = new IecCablePropertiesModel
            {
                ConductorMaterial = SelectedCableType.ConductorMaterial,
                Isolation = SelectedCableType.Isolation,
                NoOfLoadsInDuct = SelectedNumbersOfCableInDucts,
                IecInstallationMethod = SelectedInstallationMethod
            };

            SetLoadGroupCbDeviceProperties();
            loadGroupCbModel.SelectedLoadGroupCbDeviceProperties = m_SelectedLoadGroupCbDeviceProperties;
        }

        /// <summary>
        /// Records the statistic only when the calculation produced no results.
        /// </summary>
        private void RecordCalculatedLoadGroupCbNoResultStatistic()
        {
            if (Results.IsEmpty())
            {
                m_Statistics.RecordCalculatedLoadgroupProtectorNoResult(LoadGroupCb, m_LoadGroupCbDataIec.Infeed.InfeedSettings);
            }
        }

        /// <summary>
        /// Skipped while a saving scope is open; otherwise SaveInternal runs as a plugin command
        /// and the diagram is rebuilt from the saved state.
        /// </summary>
        public override void Save()
        {
            if (m_SavingDisabler.IsEnabled)
            {
                m_PluginCommandFactory?.Execute(SaveInternal, "LoadGroupCbChanged");
                SetLoadGroupCbSld();
            }
        }

        /// <summary>
        /// Checks the disabler again because it is also called directly inside the remove and
        /// create commands; it copies the view-model values into the model before the repository
        /// saves it.
        /// </summary>
        public void SaveInternal(IGraph graph)
        {
            if (m_SavingDisabler.IsEnabled && LoadGroupCb != null)
            {
                UpdateLoadGroupCbModelProperties(LoadGroupCb);
                m_LoadGroupCbDataIec.LoadGroupCbRepository.SaveLoadGroupCb(LoadGroupCb, graph);
            }
        }

        #endregion

        #region event handling
        /// <summary>
        /// Undo and redo always reload everything; otherwise a reload happens only when devices
        /// were removed from this group and none is left.
        /// </summary>
        public void OnChange(GraphChangeSet changes)
        {
            if (m_GraphHelper.IsUndoOrRedo(changes))
            {
                Update();
                return;
            }

            if (m_GraphHelper.AreRemovedDevicesInGroup(changes, m_LoadGroupCbGroup) && 
                m_LoadGroupCbDevice == null)
            {
                Update();
            }
        }

        /// <summary>
        /// Adapter that lets the weakly registered status event reach the public listener method.
        /// </summary>
        private void OnStatusChanged(object sender, EventArgs e)
        {
            OnStatusChanged();
        }

        /// <summary>
        /// A status change only rebuilds the diagram, so it shows the device's new calculation
        /// status.
        /// </summary>
        public void OnStatusChanged()
        {
            SetLoadGroupCbSld();
        }

        #endregion
    }
}
