/*
 * Drives the IEC soft-starter feeder configuration screen. Its properties read and write the
 * FeederIec model, and the ones that affect device selection call
 * OnDeviceSelectionRelevantParameterChanged. Calculate creates the
 * SoftStartedLoadFeederConfiguratorHelper if needed, loads soft starters, queries device-selection
 * results and keeps only the valid ones. It then prefers the result that matches the current
 * feeder and passes it to ExecuteResult, which either updates the feeder and creates devices or
 * deletes them, all inside one plugin command. Choosing a soft starter goes from
 * InitiateSoftStarterResults through InitSoftStarterDetails and SetSelectedSoftStarter to the
 * SelectedResult setter and OnDifferentSoftStarterSelected. Several members use the helper without
 * a null check, so it has to exist before they run.
 */
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.ViewModelArgs;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Attributes;
using Siemens.Dalrilin.CPD.Common.Validation;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.Common;
using Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.SoftStarterCollection;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Cyravex.Plugin;
using System.Windows.Input;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using System;
using System.Linq;
using Siemens.Dalrilin.CPD.Product;
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.ViewModels;
using System.Globalization;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Feeder.FeederIec.ViewModels
{
    /// <summary>
    /// Uses SoftStarterDeviceSelectionResult as the base class's result type, so Calculate,
    /// OnDifferentStarterSelected and InitAvailableStarters all work on soft-starter selection
    /// results.
    /// </summary>
    public class FeederIecSoftStarterConfigureViewModel : FeederIecConfigureBaseViewModel<SoftStarterDeviceSelectionResult>
    {
        #region Fields

        /// <summary>
        /// Taken from the constructor arguments; it is null when args is null, because only args
        /// itself is null-checked.
        /// </summary>
        private readonly IFeederDevicesCreatorIec m_IecFeederDevicesCreator;

        /// <summary>
        /// Backing field for SelectedLineContactor. While it is null, the getter falls back to the
        /// first available line-contactor description.
        /// </summary>
        private string m_SelectedLineContactor;
        /// <summary>
        /// Stays null until UpdateProtectionTypes assigns a list; until then the getter offers both
        /// Fused and Fuseless.
        /// </summary>
        private IEnumerable<ProtectionType> m_AvailableProtectionTypes;
        /// <summary>
        /// Backing field for SelectedResult. The fail-safe check reads this field, so the getter's
        /// fallback to the first result does not count as a selection there.
        /// </summary>
        private ISoftStarter m_SelectedSoftStarter;
        /// <summary>
        /// True only while Calculate runs InitAvailableStarters. During that time
        /// IsValidResultAvailable also publishes its failure text to the results view model.
        /// </summary>
        private bool m_IsCalucateButtonClicked;

        #endregion

        public FeederIecSoftStarterConfigureViewModel(FeederViewModelArgs args)
            : base(args)
        {
            // base(args) has already run by this point. The constructor then calls Update, which
            // comes from the base class.
            m_IecFeederDevicesCreator = args?.Cpd.Iec.FeederDevicesCreator;
            Update();
        }

        #region Properties

        /// <summary>
        /// Settable from outside, and otherwise created lazily by InitAvailableStarters.
        /// </summary>
        public SoftStartedLoadFeederConfiguratorHelper SoftStartedLoadFeederConfiguratorHelper { get; set; }

        /// <summary>
        /// Set by InitiateSoftStarterResults; true when the helper's SoftStartersWithoutNonFailsafe
        /// list has at least one entry.
        /// </summary>
        public bool AreSoftStarterResultsAvailable { get; private set; }

        /// <summary>
        /// Null while the helper has not been created, so callers that dereference it need the
        /// helper first.
        /// </summary>
        private ISoftStarterSelection m_SoftStarterSelection =>
            SoftStartedLoadFeederConfiguratorHelper?.SoftStarterSelection;

        /// <summary>
        /// Compared case-insensitively with "Sil1" in UpdateLineContactorPositions.
        /// </summary>
        private string m_SafetyLevel => ElectricalLoad.StsSimulationState.AdditionalFunctions.SafetyLevel;
        private bool m_IsLineContactorMandatory => SoftStarterFeederComponentsHelper.IsLineContactorMandatory(m_SoftStarterSelection);

        /// <summary>
        /// True when the explicitly selected soft starter's description contains "3RW5F", ignoring
        /// case; false when nothing has been selected.
        /// </summary>
        private bool m_IsFailSafeSoftStarterSelected => m_SelectedSoftStarter?.Description
            .Contains("3RW5F", StringComparison.OrdinalIgnoreCase) ?? false;

        [ShouldTriggerSave]
        public string SelectedRatedOperationalVoltage
        {
            // Falls back to the helper's first rated voltage when the feeder or its soft-starter
            // config is null. That fallback dereferences the helper.
            get => FeederIec?.SoftStarterConfig?.RatedOperationalVoltage ??
                   SoftStartedLoadFeederConfiguratorHelper.RatedOperationalVoltages.FirstOrDefault();
            set
            {
                // Writes without comparing to the old value, so every assignment raises the change
                // notifications. The soft-starter config must be non-null here.
                FeederIec.SoftStarterConfig.RatedOperationalVoltage = value;
                OnPropertyChanged(nameof(SelectedRatedOperationalVoltage));
                OnDeviceSelectionRelevantParameterChanged();
            }
        }

        public StartType SelectedStartType
        {
            // Unlike its neighbours, this property has no ShouldTriggerSave attribute and does not
            // signal a device-selection change.
            get => FeederIec.StartType;
            set
            {
                FeederIec.StartType = value;
                OnPropertyChanged(nameof(SelectedStartType));
            }
        }

        public string SelectedLineContactor
        {
            get => m_SelectedLineContactor ?? SoftStartedLoadFeederConfiguratorHelper.AvailableLineContactors.FirstOrDefault();
            set
            {
                // Null is ignored, so a list that briefly has no selection cannot wipe the stored
                // contactor position.
                if (value == null)
                {
                    return;
                }
                // Stops here when SetAndNotify reports that the value did not change, so the
                // follow-up steps below run only on a real change.
                if (!SetAndNotify(ref m_SelectedLineContactor, value, nameof(SelectedLineContactor)))
                {
                    return;
                }

                // May assign the first available description back into this property and re-enter
                // this setter. Example: X is not in the list, so the nested call stores the first
                // entry F, writes it into the feeder and saves; the outer call then continues with
                // F.
                CheckIfSelectedValuesAreAvailable();
                // Translates the chosen description into the feeder's IsLineContactorRequired and
                // IsLineContactorInsideDelta flags.
                UpdateLineContactorPositionInFeeder();
                OnPropertyChanged(nameof(SelectedLineContactor));
                OnDeviceSelectionRelevantParameterChanged();
                
                // Saves explicitly, because this property has no ShouldTriggerSave attribute.
                Save();
            }
        }

        public IEnumerable<ProtectionType> AvailableProtectionTypes
        {
            get => m_AvailableProtectionTypes ?? new[]
                       {
                           ProtectionType.Fused,
                           ProtectionType.Fuseless
                       };
            set
            {
                m_AvailableProtectionTypes = value;
                OnPropertyChanged(nameof(AvailableProtectionTypes));
            }
        }

        [ShouldTriggerSave]
        public ProtectionType SelectedProtectionType
        {
            // Reports Fuseless when there is no feeder.
            get => FeederIec?.ProtectionType ?? ProtectionType.Fuseless;
            set
            {
                FeederIec.ProtectionType = value;
                // The fused temperature warning depends on the protection type, so it is refreshed
                // together with it.
                OnPropertyChanged(nameof(ShowFeederTemperatureWarningFused));
                OnPropertyChanged(nameof(SelectedProtectionType));
                OnDeviceSelectionRelevantParameterChanged();
            }
        }

        [ShouldTriggerSave]
        public CpdCoordinationType SelectedCoordinationType
        {
            get => FeederIec.CoordinationType;
            set
            {
                FeederIec.CoordinationType = value;
                // A new coordination type changes which component list UpdateProtectionTypes
                // reads, so it can restrict the offered protection types and force
                // SelectedProtectionType.
                UpdateProtectionTypes();
                OnPropertyChanged(nameof(SelectedCoordinationType));
                OnDeviceSelectionRelevantParameterChanged();
            }
        }

        /// <summary>
        /// A fixed set of three overload classes; the OneOf attribute on SelectedOverloadClass
        /// refers to this list by name.
        /// </summary>
        public IEnumerable<CpdOverloadClass> AvailableOverloadClasses { get; } = new[]
        {
            CpdOverloadClass.Class10,
            CpdOverloadClass.Class20,
            CpdOverloadClass.Class30
        };

        [ShouldTriggerSave]
        [OneOf(nameof(AvailableOverloadClasses), "SelectValueRequest")]
        public CpdOverloadClass SelectedOverloadClass
        {
            get => FeederIec.OverloadClass;
            set
            {
                FeederIec.OverloadClass = value;
                OnPropertyChanged(nameof(SelectedOverloadClass));
            }
        }

        [ShouldTriggerSave]
        public int SelectedTemperature
        {
            // Stored as a ValueWithUnit and exposed to the view as whole degrees Celsius.
            get => FeederIec.AirTemperatureInsideCabinet.GetInt(Unit.DegreeCentiGrade);
            set
            {
                var newAirTemp = ValueWithUnit.Create(value, Unit.DegreeCentiGrade);
                // Returning on an equal value avoids reloading the soft-starter list when nothing
                // changed.
                if (FeederIec.AirTemperatureInsideCabinet == newAirTemp)
                {
                    return;
                }

                FeederIec.AirTemperatureInsideCabinet = newAirTemp;
                // A new cabinet temperature rebuilds the soft-starter list and the selection that
                // depends on it, before the change notifications go out.
                InitiateSoftStarterResults();
                OnPropertyChanged(nameof(SelectedTemperature));
                OnPropertyChanged(nameof(ShowFeederTemperatureWarningFused));
            }
        }

        /// <summary>
        /// Null until the helper exists; the same holds for the DC voltages below.
        /// </summary>
        private protected override int[] AcControlSupplyVoltages =>
            SoftStartedLoadFeederConfiguratorHelper?.GetAcControlSupplyVoltages();

        private protected override int[] DcControlSupplyVoltages =>
            SoftStartedLoadFeederConfiguratorHelper?.GetDcControlSupplyVoltages();

        public ICommand ControlSupplyVoltageSelectedCommand
        {
            get
            {
                // A new command object is built on every read; a null parameter is ignored.
                return new DelegateCommand<int?>(param =>
                {
                    if (param.HasValue)
                    {
                        SelectedControlSupplyVoltage = param.Value;
                    }
                });
            }
        }

        public ISoftStarter SelectedResult
        {
            // Falls back to the first available result when nothing has been selected explicitly,
            // and returns null when the helper is null.
            get => m_SelectedSoftStarter ?? SoftStartedLoadFeederConfiguratorHelper?.AvailableResults.FirstOrDefault();
            set
            {
                if (value == null)
                {
                    return;
                }
                // OnDifferentSoftStarterSelected runs only when SetAndNotify reports a real
                // change, so assigning the same instance again does nothing.
                if (!SetAndNotify(ref m_SelectedSoftStarter, value, nameof(SelectedResult)))
                {
                    return;
                }

                OnDifferentSoftStarterSelected(value);
            }
        }

        /// <summary>
        /// The result list is shown only when the electrical load passes the IEC load validator.
        /// </summary>
        public bool ResultListVisibility => m_LoadIecValidator.Validate(ElectricalLoad) == LoadStatus.Ok;

        /// <summary>
        /// Also true when SelectedResult only comes from the first-result fallback.
        /// </summary>
        public bool IsLoadSoftStarterType => SelectedResult != null;

        #region Sir-421 warning

        /// <summary>
        /// Recomputed on every read using the current culture. SetSelectedSoftStarter and
        /// OnDifferentSoftStarterSelected raise its change notification so the view reads it again.
        /// </summary>
        [SuppressMessage("Usage", "CA1807:Vermeiden Sie unnötige Zuordnungen",
            Justification = "An diese Stelle muss aktuell noch auf die directive config zugegriffen werden")]
        public object DescriptionOptionalLineContactor => 
            SoftStartedLoadFeederConfiguratorHelper.GetDescriptionOptionalLineContactor(
                m_Services.Backend.CultureProvider.GetCurrentCulture(), ElectricalLoad, m_SoftStarterSelection,
                Feeder);

        #endregion

        #region Register changed properties

        /// <summary>
        /// Exposes the helper's own collection. InitSoftStarterDetails clears and refills it in
        /// place, so bindings see each removal and addition.
        /// </summary>
        public ObservableCollection<ISoftStarter> AvailableResults =>
            SoftStartedLoadFeederConfiguratorHelper.AvailableResults;

        /// <summary>
        /// Filled by InitAvailableStarters and handed to ExecuteResult by Calculate; it can be null
        /// when no valid result was found.
        /// </summary>
        public SoftStarterDeviceSelectionResult SelectedProtectionOption { get; set; }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// The flag frames only InitAvailableStarters. ExecuteResult then validates again with the
        /// flag off, so that second check does not overwrite the failure message.
        /// </summary>
        protected override void Calculate()
        {
            m_IsCalucateButtonClicked = true;
            InitAvailableStarters();
            m_IsCalucateButtonClicked = false;
            // Runs even when SelectedProtectionOption is null. IsValidResultAvailable rejects
            // null, so ExecuteResult then takes the delete-devices path.
            ExecuteResult(SelectedProtectionOption);
        }

        /// <summary>
        /// Null is ignored, so clearing the result selection leaves devices and feeder unchanged.
        /// </summary>
        protected override void OnDifferentStarterSelected(SoftStarterDeviceSelectionResult result)
        {
            if (result != null)
            {
                ExecuteResult(result);
            }
        }

        protected override void InitAvailableStarters()
        {
            // The warning flag is set from the control devices group's status before anything else
            // is calculated.
            CalculationAndResultsViewModel.HasWarning =
                !ControlDeviceStatus.CheckIfControlsGroupIsOk(m_Services.Backend.StatusCalculationService,
                                                              m_ControlDevicesGroup);

            // The helper is created here only once and then reused by every later member.
            if (SoftStartedLoadFeederConfiguratorHelper == null)
            {
                SoftStartedLoadFeederConfiguratorHelper = new SoftStartedLoadFeederConfiguratorHelper(ElectricalLoad,
                    Feeder, Infeed, m_CpdService, m_Services);
            }

            // The soft-starter list is loaded only if the helper's selection has none yet;
            // otherwise the existing list and choice are kept.
            if (SoftStartedLoadFeederConfiguratorHelper?.SoftStarterSelection?.SoftStarters == null)
            {
                InitiateSoftStarterResults();
            }

            List<SoftStarterDeviceSelectionResult> softStartersResults;
            // The query runs inside m_SavingDisabler's scope. Disposing at the end of the using
            // block closes the scope even if the query throws.
            using (m_SavingDisabler.DisableScope())
            {
                // Where drops null and failing results. Because the Calculate flag is set, each
                // failing result overwrites FailureReason, so the last failing one is the message
                // left in the view model.
                softStartersResults = SoftStartedLoadFeederConfiguratorHelper
                    ?.QueryDeviceSelection(SelectedResult, SelectedRatedOperationalVoltage,
                        AvailableConnectionTypes)
                    .Where(IsValidResultAvailable)
                    .ToList();
            }

            var comparer = new IecSoftStarterDeviceSelectionResultComparer();
            // Prefers the first result the comparer matches against the current feeder, so the
            // existing choice survives a recalculation. Otherwise it takes the first result, and
            // null when the list is empty or missing.
            var result =
                softStartersResults?.FirstOrDefault(s => comparer.Compare(s, FeederIec)) ??
                softStartersResults?.FirstOrDefault();
            SelectedProtectionOption = result;

            // Results are shown only when control devices already exist and at least one valid
            // result remains.
            if (DevicesAreExisting(m_ControlDevicesGroup) && softStartersResults?.Any() == true)
            {
                CalculationAndResultsViewModel.ShowResults(softStartersResults, SelectedProtectionOption, FeederIec, filterLog: null);
            }
        }

        /// <summary>
        /// Applies a result inside one plugin command named "CpdDevicesCreated". A valid result
        /// updates the feeder, recreates the devices and records the connection-type warning;
        /// otherwise the devices are removed and the no-results message is shown.
        /// </summary>
        private void ExecuteResult(SoftStarterDeviceSelectionResult result)
        {
            m_PluginCommandFactory.Execute(graph =>
            {
                // Checked again here because OnDifferentStarterSelected passes in results that
                // were not filtered by the query.
                if (m_LoadIecValidator.Validate(ElectricalLoad) == LoadStatus.Ok && IsValidResultAvailable(result))
                {
                    UpdateFeeder(result, graph);
                    CreateDevices(result, graph);
                    DetermineWarningsForFilters(result, graph);
                    ShowWarningsOnFilters();
                    return;
                }

                DeleteDevices(graph);
                CalculationAndResultsViewModel.ShowNoResultsMessage = true;
                // Save(graph) on this path stores the feeder without devices; the valid path saves
                // through UpdateFeeder.
                Save(graph);
            }, "CpdDevicesCreated");

            // The command may have changed the feeder's line-contactor flags, so the view re-reads
            // the selected contactor.
            OnPropertyChanged(nameof(SelectedLineContactor));
        }

        /// <summary>
        /// Needs a helper that already exists. It reloads soft starters for the current infeed and
        /// connection types with saving disabled, and then rebuilds the selection state.
        /// </summary>
        private void InitiateSoftStarterResults()
        {
            using (m_SavingDisabler.DisableScope())
            {
                SoftStartedLoadFeederConfiguratorHelper.GetSoftStarters(Infeed, AvailableConnectionTypes);
                AreSoftStarterResultsAvailable =
                    SoftStartedLoadFeederConfiguratorHelper.SoftStartersWithoutNonFailsafe.Any();
                OnPropertyChanged(nameof(SoftStartedLoadFeederConfiguratorHelper));

                // The rated voltage is copied into the selection and the contactor position
                // recomputed only when at least one soft starter is available.
                if (SoftStartedLoadFeederConfiguratorHelper.SoftStartersWithoutNonFailsafe.Any())
                {
                    m_SoftStarterSelection.RatedOperationalVoltage.Value = SelectedRatedOperationalVoltage;
                    UpdateLineContactorPositions();
                }

                InitSoftStarterDetails();
            }
        }

        /// <summary>
        /// Mirrors SoftStartersWithoutNonFailsafe into AvailableResults, then selects a soft
        /// starter, refreshes warnings and corrects the contactor and voltage choices that are no
        /// longer offered.
        /// </summary>
        private void InitSoftStarterDetails()
        {
            SoftStartedLoadFeederConfiguratorHelper.AvailableResults.Clear();
            foreach (var softStarter in SoftStartedLoadFeederConfiguratorHelper.SoftStartersWithoutNonFailsafe)
            {
                SoftStartedLoadFeederConfiguratorHelper.AvailableResults.Add(softStarter);
            }

            SetSelectedSoftStarter();
            ShowWarningsOnFilters();
            OnPropertyChanged(nameof(IsLoadSoftStarterType));
            CheckIfSelectedValuesAreAvailable();
        }

        /// <summary>
        /// Resets each selection that is no longer in the helper's lists to the list's first entry.
        /// Both setters re-enter their own update logic. With an empty voltage list, null is
        /// written into the configuration; with an empty contactor list, the setter ignores the
        /// null.
        /// </summary>
        private void CheckIfSelectedValuesAreAvailable()
        {
            if (!SoftStartedLoadFeederConfiguratorHelper.AvailableLineContactors.Contains(SelectedLineContactor))
            {
                SelectedLineContactor = SoftStartedLoadFeederConfiguratorHelper.AvailableLineContactors.FirstOrDefault();
            }

            if (!SoftStartedLoadFeederConfiguratorHelper.RatedOperationalVoltages.Contains(SelectedRatedOperationalVoltage))
            {
                SelectedRatedOperationalVoltage =
                    SoftStartedLoadFeederConfiguratorHelper.RatedOperationalVoltages.FirstOrDefault();
            }

            // The single-line diagram view is set up only outside unit tests.
            if (!TestDetector.IsUnitTest)
            {
                SetupSldView();
            }
        }

        [SuppressMessage("Major Code Smell", "S1871:Zweige von If-Anweisungen dürfen nicht dieselben Implementierungen haben",
            Justification = "Hier werden unterschiedliche Fehlermeldungen gesetzt. Zu erkennen an der Lokalisierung")]
        private bool IsValidResultAvailable(SoftStarterDeviceSelectionResult result)
        {
            if (result == null)
            {
                return false;
            }

            string failureReason = null;
            // Resolved for every call, even when the switch never uses it; the 'as' cast yields
            // null for settings that are not IInfeedIec.
            var infeedSettings =
                m_CpdService.CpdDataProvider.InfeedHelperIec.GetInfeedSettings(FeederIec) as IInfeedIec;

            switch (result.NoResultFailureReason)
            {
                case ReasonNoResult.ControlSupplyVoltageNotSupported:
                    failureReason = m_TextProvider.GetText("ControlSupplyVoltageNotSupported");
                    break;
                case ReasonNoResult.ContactorsNotFound:
                    failureReason = m_TextProvider.GetText("ContactorsNotFound");
                    break;
                case ReasonNoResult.SemiconductorFuseNotAvailable:
                    failureReason = m_TextProvider.GetText("SemiconductorFuseNotAvailable");
                    break;
                default:
                {
                    // The message names fuses or circuit breakers depending on the feeder's
                    // current protection type.
                    if (result.NoResultFailureReason == ReasonNoResult.ProtectorsNotAvailable)
                    {
                        failureReason =
                            m_TextProvider.GetText(FeederIec.ProtectionType == ProtectionType.Fused
                                                       ? "Cpd_FusesNotFound"
                                                       : "Cpd_CircuitBreakersNotFound");
                    }
                    else
                    {
                        // Returns null when the capacity is enough, otherwise the localized
                        // message, which becomes the failure reason.
                        var isValidIkmaxSelected = IsValidInfeedIkmaxSelected(result, infeedSettings);
                        if (isValidIkmaxSelected != null)
                        {
                            failureReason = isValidIkmaxSelected;
                        }
                    }

                    break;
                }
            }

            if (failureReason != null)
            {
                // The failure text reaches the view only during Calculate, so rejections during
                // other validations stay silent.
                if (m_IsCalucateButtonClicked)
                {
                    CalculationAndResultsViewModel.ShowNoResultsInfoMessage = true;
                    CalculationAndResultsViewModel.FailureReason = failureReason;
                }

                return false;
            }

            return true;
        }

        [SuppressMessage("Major Code Smell", "S3358:Die verschachtelten ternären Operatoren extrahieren",
            Justification = "Eine größere Änderung wird vermieden.")]
        private string IsValidInfeedIkmaxSelected(SoftStarterDeviceSelectionResult result, IInfeedIec infeedSettings)
        {
            var scChosen = result.ShortCircuitCapacityInKa;
            var ikMax = infeedSettings?.IkMax.GetDouble(Unit.KiloAmpere);
            return scChosen >= ikMax
                       ? null
                       : m_TextProvider.GetText("IkmaxNotSupportedByCombination", infeedSettings?.IkMax.ToString(CultureInfo.CurrentCulture));
        }

        [SuppressMessage("Design", "MA0051:Methode zu lang")]
        [SuppressMessage("Refactoring", "S3220:Methodenaufrufe sollten nicht mehrdeutig sein",
            Justification = "An diese Stelle muss aktuell noch auf die directive config zugegriffen werden")]
        private void CreateDevices(SoftStarterDeviceSelectionResult iecResults, IGraph graph) 
        {
            DeleteDevices(graph);

            if (iecResults != null)
            {
                m_IecFeederDevicesCreator.CreateDevices(FeederIec, Infeed, iecResults, graph);
                // Called with false for the load feeder group right after the devices are created.
                m_CpdDataProvider.SetStsSimulationInvalidStatus(FeederIec.LoadFeederGroup, false, graph);
            }
        }

        /// <summary>
        /// Sets the control devices group's calculation status to Failed and then removes the
        /// feeder's devices inside the given graph.
        /// </summary>
        private void DeleteDevices(IGraph graph)
        {
            m_Services.Backend.StatusCalculationService.UpdateResult(m_ControlDevicesGroup,
                                                                     CableDimensioningProjectTreeStatus
                                                                         .CalculationGuid,
                                                                     CableDimensioningProjectTreeStatus.Failed);

            m_IecFeederDevicesCreator.DeleteDevices(FeederIec, graph);
        }

        /// <summary>
        /// Picks the mandatory-contactor description when the helper says a contactor is mandatory,
        /// or when safety functionality is on and the fail-safe check or the "Sil1" level does not
        /// hold. Example: safety on, a fail-safe starter and level "SIL1" go to the optional
        /// branch.
        /// </summary>
        private void UpdateLineContactorPositions()
        {
            using (m_SavingDisabler.DisableScope())
            {
                // Assigning through the property runs its setter, including its Save call, inside
                // the saving-disabled scope.
                SelectedLineContactor =
                    (m_IsLineContactorMandatory == true)
                        || (ElectricalLoad.StsSimulationState.AdditionalFunctions.SafetyFunctionality
                        && (!m_IsFailSafeSoftStarterSelected
                            || !m_SafetyLevel.Equals("Sil1", StringComparison.OrdinalIgnoreCase)))
                        ? LineContactorPositionForMandatoryContactor()
                        : LineContactorPositionForOptionalContactor();
            }

            // Raised again because the setter returns early, without a notification, when the
            // value is unchanged.
            OnPropertyChanged(nameof(SelectedLineContactor));
        }

        /// <summary>
        /// For an inside-delta soft starter it returns the infeed or inside-delta description,
        /// following the config's IsLineContactorInsideDelta; otherwise it returns the plain "yes"
        /// description.
        /// </summary>
        private string LineContactorPositionForMandatoryContactor()
        {
            if (FeederIec.SoftStarterConfig.IsSoftStarterInsideDelta)
            {
                return !FeederIec.SoftStarterConfig.IsLineContactorInsideDelta
                           ? SoftStartedLoadFeederConfiguratorHelper.DescriptionInInfeed
                           : SoftStartedLoadFeederConfiguratorHelper.DescriptionInsideDelta;
            }

            return SoftStartedLoadFeederConfiguratorHelper.DescriptionYes;
        }

        /// <summary>
        /// Reads inside-delta from the selection, not from the config. Inside delta maps to No, or
        /// to a position when a contactor is required; with safety functionality it is always No;
        /// otherwise Yes or No follows IsLineContactorRequired.
        /// </summary>
        private string LineContactorPositionForOptionalContactor()
        {
            if (m_SoftStarterSelection.IsSelectedSoftStarterInsideDelta.Value)
            {
                return FeederIec.SoftStarterConfig.IsLineContactorRequired
                           ? (!FeederIec.SoftStarterConfig.IsLineContactorInsideDelta
                                  ? SoftStartedLoadFeederConfiguratorHelper.DescriptionInInfeed
                                  : SoftStartedLoadFeederConfiguratorHelper.DescriptionInsideDelta)
                           : SoftStartedLoadFeederConfiguratorHelper.DescriptionNo;
            }

            if (ElectricalLoad.StsSimulationState.AdditionalFunctions.SafetyFunctionality)
            {
                return SoftStartedLoadFeederConfiguratorHelper.DescriptionNo;
            }

            return FeederIec.SoftStarterConfig.IsLineContactorRequired
                       ? SoftStartedLoadFeederConfiguratorHelper.DescriptionYes
                       : SoftStartedLoadFeederConfiguratorHelper.DescriptionNo;
        }

        /// <summary>
        /// Chooses the soft starter that matches the feeder's stored identifier, or the first
        /// available one, and then writes the choice back into the selection and into the feeder's
        /// soft-starter config.
        /// </summary>
        private void SetSelectedSoftStarter()
        {
            if (!SoftStartedLoadFeederConfiguratorHelper.SoftStartersWithoutNonFailsafe.Any())
            {
                return;
            }

            // The terminal type is captured before SelectedResult is assigned and written back
            // afterwards, so the selection ends with the same terminal type it had on entry.
            var typeOfTerminalsSelected = m_SoftStarterSelection.TypeOfTerminals.Value;
            var selectedSoftStarterId = SoftStartedLoadFeederConfiguratorHelper.GetSelectedSoftStarterId(
                FeederIec, m_SoftStarterSelection, m_CpdDataProvider);

            // If the id matches no available result, FirstOrDefault returns null and the setter
            // ignores it. The previous SelectedResult stays, while SelectionId is still set to the
            // id.
            if (selectedSoftStarterId != null)
            {
                SelectedResult = SoftStartedLoadFeederConfiguratorHelper.AvailableResults.FirstOrDefault(
                    x => x.Id.Value == selectedSoftStarterId);
            }
            else
            {
                // Creates the config when it is missing, so the fallback path has somewhere to
                // write.
                FeederIec.SoftStarterConfig ??= new Siemens.Dalrilin.CPD.Common.Models.SoftStarterConfig();
                var firstSoftStarter = SoftStartedLoadFeederConfiguratorHelper.AvailableResults.FirstOrDefault();
                selectedSoftStarterId = firstSoftStarter?.Id.Value;
                SelectedResult = firstSoftStarter;
            }

            //Update Soft Starter Selection
            m_SoftStarterSelection.SoftStarters.SelectionId = selectedSoftStarterId;
            m_SoftStarterSelection.TypeOfTerminals.Value = typeOfTerminalsSelected;
            m_SoftStarterSelection.RatedOperationalVoltage.Value =
                FeederIec.SoftStarterConfig?.RatedOperationalVoltage;

            OnPropertyChanged(nameof(DescriptionOptionalLineContactor));
            OnPropertyChanged(nameof(SoftStartedLoadFeederConfiguratorHelper));
            // Recomputed after the selection is updated, because the contactor decision reads the
            // selected soft starter and the selection's inside-delta flag.
            UpdateLineContactorPositions();

            if (FeederIec?.SoftStarterConfig == null)
            {
                return;
            }

            FeederIec.SoftStarterConfig.IsSoftStarterInsideDelta =
                m_SoftStarterSelection.IsSelectedSoftStarterInsideDelta.Value;

            // Example: a description X becomes X_InsideDelta for an inside-delta starter and stays
            // X otherwise. The same scheme is used in OnDifferentSoftStarterSelected and
            // UpdateFeeder.
            FeederIec.SoftStarterConfig.SoftStarterIdentifier = SelectedResult?.Description +
                                                                (FeederIec.SoftStarterConfig
                                                                          .IsSoftStarterInsideDelta
                                                                     ? "_InsideDelta"
                                                                     : string.Empty);
            FeederIec.SoftStarterConfig.FullArticleNumber = m_SoftStarterSelection.FinalArticleNumber.Value;
        }

        /// <summary>
        /// Maps the chosen description to the config flags by ordinal comparison. "No" clears both
        /// flags. "Yes" sets required and leaves IsLineContactorInsideDelta as it was; the
        /// inside-delta and infeed descriptions also set that flag.
        /// </summary>
        private void UpdateLineContactorPositionInFeeder()
        {
            if (SelectedLineContactor == null)
            {
                return;
            }

            if (SelectedLineContactor.Equals(SoftStartedLoadFeederConfiguratorHelper.DescriptionNo,
                                             StringComparison.Ordinal))
            {
                FeederIec.SoftStarterConfig.IsLineContactorRequired = false;
                FeederIec.SoftStarterConfig.IsLineContactorInsideDelta = false;
            }
            else
            {
                FeederIec.SoftStarterConfig.IsLineContactorRequired = true;
                if (SelectedLineContactor.Equals(SoftStartedLoadFeederConfiguratorHelper.DescriptionInsideDelta,
                                                 StringComparison.Ordinal))
                {
                    FeederIec.SoftStarterConfig.IsLineContactorInsideDelta = true;
                }

                if (SelectedLineContactor.Equals(SoftStartedLoadFeederConfiguratorHelper.DescriptionInInfeed,
                                                 StringComparison.Ordinal))
                {
                    FeederIec.SoftStarterConfig.IsLineContactorInsideDelta = false;
                }
            }
        }

        /// <summary>
        /// Raised only on a real change from the SelectedResult setter. When
        /// m_SavingDisabler.IsEnabled is true, the new choice is written into the feeder and saved;
        /// in every case the dependent lists, contactor position, protection types and control
        /// supply voltages are refreshed.
        /// </summary>
        private void OnDifferentSoftStarterSelected(ISoftStarter selectedSoftStarter)
        {
            if (selectedSoftStarter == null)
            {
                return;
            }

            if (m_SavingDisabler.IsEnabled)
            {
                m_PluginCommandFactory.Execute(graph =>
                {
                    m_CpdDataProvider.SetStsSimulationInvalidStatus(FeederIec.LoadFeederGroup, false, graph);
                    // The stored connection-type replacement marker is removed, so the filter
                    // warning clears until the next ExecuteResult records it again.
                    FeederIec.RemoveProperty(Constants.DifferentContactorConnectionTypeMainCircuitKey, graph);
                    ShowWarningsOnFilters();
                }, "FeederChanged");
                
                // The inside-delta flag, article number and voltage below are read only after this
                // selection id has been written.
                m_SoftStarterSelection.SoftStarters.SelectionId = selectedSoftStarter.Id.Value;
                FeederIec.SoftStarterConfig.IsSoftStarterInsideDelta =
                    m_SoftStarterSelection.IsSelectedSoftStarterInsideDelta.Value;
                FeederIec.SoftStarterConfig.SoftStarterIdentifier = selectedSoftStarter.Description +
                    (FeederIec.SoftStarterConfig.IsSoftStarterInsideDelta
                         ? "_InsideDelta"
                         : string.Empty);
                // The line contactor's inside-delta flag simply follows the soft starter's.
                FeederIec.SoftStarterConfig.IsLineContactorInsideDelta =
                    FeederIec.SoftStarterConfig.IsSoftStarterInsideDelta;
                FeederIec.SoftStarterConfig.FullArticleNumber = m_SoftStarterSelection.FinalArticleNumber.Value;
                FeederIec.SoftStarterConfig.RatedOperationalVoltage =
                    m_SoftStarterSelection.RatedOperationalVoltage.Value;
                OnPropertyChanged(nameof(SelectedRatedOperationalVoltage));
                Save();
            }

            OnPropertyChanged(nameof(DescriptionOptionalLineContactor));
            OnPropertyChanged(nameof(SoftStartedLoadFeederConfiguratorHelper));
            UpdateLineContactorPositions();
            UpdateProtectionTypes();

            // The control supply voltage list is rebuilt from the new selection before the view is
            // told to re-read it.
            SoftStartedLoadFeederConfiguratorHelper?.UpdateControlSupplyVoltages(
                m_SoftStarterSelection.ControlSupplyVoltage);
            OnPropertyChanged(nameof(AvailableControlSupplyVoltages));
            OnDeviceSelectionRelevantParameterChanged();
        }

        /// <summary>
        /// Limits the protection types to what the current coordination type's components support.
        /// If the motor-starter-protector value is null, empty or the technical-notice marker, only
        /// Fused is offered; if the line-protection fuse value is, only Fuseless; otherwise both.
        /// Assigning SelectedProtectionType also raises a device-selection change.
        /// </summary>
        private void UpdateProtectionTypes()
        {
            if (SelectedResult == null)
            {
                return;
            }

            var isCoordinationType1 = SelectedCoordinationType == CpdCoordinationType.CoordType1;
            var motorStarterProtectorType = (isCoordinationType1
                                                 ? m_SoftStarterSelection.FeederComponentsCoordinationType1
                                                 : m_SoftStarterSelection.FeederComponentsCoordinationType2).ItemsWithDetails
                                            .FirstOrDefault(i =>
                                                                i.Key.Equals("motorStarterProtectorMLFB",
                                                                             StringComparison.OrdinalIgnoreCase))
                                            .Value;

            var lineProtectionMlfb = (isCoordinationType1
                                          ? m_SoftStarterSelection.FeederComponentsCoordinationType1
                                          : m_SoftStarterSelection.FeederComponentsCoordinationType2).ItemsWithDetails
                                     .FirstOrDefault(i =>
                                                         i.Key.Equals("lineProtectionFuseMLFB",
                                                                      StringComparison.OrdinalIgnoreCase))
                                     .Value;

            if (string.IsNullOrEmpty(motorStarterProtectorType)
                    || motorStarterProtectorType.Equals("Report_ContactTechnical_Notice", StringComparison.OrdinalIgnoreCase))
            {
                AvailableProtectionTypes = new[]
                {
                    ProtectionType.Fused
                };
                SelectedProtectionType = ProtectionType.Fused;
            }
            else if (string.IsNullOrEmpty(lineProtectionMlfb)
                         || lineProtectionMlfb.Equals("Report_ContactTechnical_Notice", StringComparison.OrdinalIgnoreCase))
            {
                AvailableProtectionTypes = new[]
                {
                    ProtectionType.Fuseless
                };
                SelectedProtectionType = ProtectionType.Fuseless;
            }
            else
            {
                AvailableProtectionTypes = new[]
                {
                    ProtectionType.Fused,
                    ProtectionType.Fuseless
                };
                // The current value is reassigned so its setter raises the notifications and the
                // selection-relevant change.
                SelectedProtectionType = FeederIec.ProtectionType;
            }
        }

        /// <summary>
        /// Copies the chosen result into the feeder's soft-starter config and short-circuit rating
        /// and saves within the graph. A null feeder or null result leaves everything untouched.
        /// </summary>
        private void UpdateFeeder(SoftStarterDeviceSelectionResult iecResults, IGraph graph)
        {
            if (FeederIec != null && iecResults != null)
            {
                FeederIec.SoftStarterConfig.IsSoftStarterInsideDelta = iecResults.IsSoftStarterInsideDelta;
                FeederIec.SoftStarterConfig.IsLineContactorRequired = iecResults.IsLineContactorRequired;
                FeederIec.SoftStarterConfig.SoftStarterIdentifier = iecResults.SoftStarter.Description +
                    (FeederIec.SoftStarterConfig.IsSoftStarterInsideDelta
                         ? "_InsideDelta"
                         : string.Empty);
                FeederIec.SoftStarterConfig.FullArticleNumber = iecResults.SoftStarter.ArticleNumber;
                FeederIec.SoftStarterConfig.RatedOperationalVoltage = SelectedRatedOperationalVoltage;
                // Takes the OrderCount of the first contactor whose description contains "Bypass";
                // the next statement takes it from the first contactor whose description does not.
                // Each count is 0 when no contactor matches.
                FeederIec.SoftStarterConfig.CountOfBypassOrFailsafeContactors = iecResults.Contactors
                    .FirstOrDefault(c => c.Description.Contains("Bypass", StringComparison.OrdinalIgnoreCase))
                    ?.OrderCount ?? 0;
                FeederIec.SoftStarterConfig.CountOfLineContactors = iecResults.Contactors
                    .FirstOrDefault(c => !c.Description.Contains("Bypass", StringComparison.OrdinalIgnoreCase))
                    ?.OrderCount ?? 0;
                FeederIec.LoadFeederShortCircuitCurrentRating =
                    ValueWithUnit.Create(iecResults.ShortCircuitCapacityInKa, Unit.KiloAmpere);
                Save(graph);
            }
        }

        /// <summary>
        /// Stores the used connection type's name when it differs from the one the user selected,
        /// and an empty string when they match; ShowWarningsOnFilters reads this property.
        /// </summary>
        private void DetermineWarningsForFilters(SoftStarterDeviceSelectionResult result, IGraph graph)
        {
            var usedConnectionType = result.UsedConnectionType;
            FeederIec.SetProperty(Constants.DifferentContactorConnectionTypeMainCircuitKey,
                          usedConnectionType != SelectedConnectionType ? usedConnectionType.ToString() : "", graph);
        }

        /// <summary>
        /// A non-empty stored value becomes a message made of a fixed key, a '|' and the localized
        /// text for that value; an empty or missing value clears the message.
        /// </summary>
        protected override void ShowWarningsOnFilters()
        {
            var removedFilter = FeederIec.GetProperty(Constants.DifferentContactorConnectionTypeMainCircuitKey);

            if (!string.IsNullOrEmpty(removedFilter))
            {
                var replacementValueForFilter = m_TextProvider.GetText(removedFilter);
                ConnectionTypeReplacementMessage = "ReplacementValueForFilterUsedWarning|" + replacementValueForFilter;
            }
            else
            {
                ConnectionTypeReplacementMessage = null;
            }
        }

        #endregion

        #region SIR-421

        /// <summary>
        /// Sealed, so derived classes cannot change saving; it simply calls the base
        /// implementation.
        /// </summary>
        public sealed override void Save()
        {
            base.Save();
        }

        #endregion
    }
}
