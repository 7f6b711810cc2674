/*
 * A view model for configuring a soft-starter feeder. It asks
 * SoftStartedLoadFeederConfiguratorHelper for candidate soft starters and keeps the chosen
 * starter, line-contactor position, rated voltage, control supply voltage and construction type in
 * sync with the feeder's SoftStarterConfig. Calculate runs the device selection, keeps only
 * results that pass the failure and short-circuit checks, and then writes the chosen result into
 * the feeder. Inside a plugin command it then rebuilds the feeder's devices, or deletes them when
 * there is no valid result. Most programmatic initialisation runs inside
 * m_SavingDisabler.DisableScope(), and the helper must exist before any of the selection logic
 * runs.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Attributes;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product;
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.ViewModels;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederUl.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.ViewModelArgs;
using Siemens.Dalrilin.CPD.Product.Objects.FeederUl;
using Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Common;
using Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Models;
using STS_3RW.Model;
using STS_3RW.Model.Enums;
using STS_3RW.Model.FeederComponents;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Constants = Siemens.Dalrilin.CPD.Common.Constants;
namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Feeder.FeederUl.ViewModels;

public class FeederUlSoftStarterConfigureViewModel : FeederUlConfigureBaseViewModel<SoftStarterDeviceSelectionResult>
{
    /// <summary>
    /// Creates and deletes the feeder's devices. It can be null, because the constructor reads it
    /// through args?.; DeleteDevices allows for that.
    /// </summary>
    private readonly IFeederDevicesCreatorUl m_UlFeederDevicesCreator;
    private Sts.AppContainer.CpdInterface.SoftStarterCollection.ISoftStarter m_SelectedSoftStarter;
    private string m_SelectedLineContactor;
    /// <summary>
    /// Is true only while Calculate runs InitAvailableStarters. During that time
    /// IsValidResultAvailable shows failure messages, and the first supported result replaces the
    /// one that matches the stored feeder.
    /// </summary>
    private bool m_IsCalculatedButtonClicked;

    /// <summary>
    /// Is null while the helper is not yet created. The members below that dereference it directly
    /// need the helper to exist first.
    /// </summary>
    private Sts.AppContainer.CpdInterface.SoftStarterCollection.ISoftStarterSelection m_SoftStarterSelection => SoftStartedLoadFeederConfiguratorHelper?.SoftStarterSelection;

    private string m_SafetyLevel => ElectricalLoad.StsSimulationState.AdditionalFunctions.SafetyLevel;
    private bool m_IsLineContactorMandatory => SoftStarterFeederComponentsHelper.IsLineContactorMandatory(m_SoftStarterSelection);

    /// <summary>
    /// Is false when nothing is selected. Otherwise it is true only when the starter's description
    /// contains "3RW5F", ignoring case.
    /// </summary>
    private bool m_IsFailSafeSoftStarterSelected => m_SelectedSoftStarter?.Description.Contains("3RW5F", StringComparison.OrdinalIgnoreCase) == true;

    public SoftStartedLoadFeederConfiguratorHelper SoftStartedLoadFeederConfiguratorHelper { get; set; }
    public bool AreSoftStarterResultsAvailable { get; private set; }
    public Sts.AppContainer.CpdInterface.SoftStarterCollection.ISoftStarter SelectedResult
    {
        // Falls back to the first available result without storing it, so a getter call never
        // raises change notifications.
        get { return m_SelectedSoftStarter ?? SoftStartedLoadFeederConfiguratorHelper?.AvailableResults.FirstOrDefault(); }
        set
        {
            // Null is ignored, so a failed lookup in SetSelectedSoftStarter keeps the previous
            // selection.
            if (value == null)
            {
                return;
            }

            // Stops when the value is unchanged. This avoids pushing the id again and rerunning
            // the whole reselection chain.
            if (!SetAndNotify(ref m_SelectedSoftStarter, value))
            {
                return;
            }

            m_SoftStarterSelection.SoftStarters.SelectionId = value.Id?.Value;
            OnDifferentSoftStarterSelected(value);
        }
    }

    /// <summary>
    /// Hides the base member. It is true whenever a starter is selected or at least one result is
    /// available.
    /// </summary>
    public new bool IsLoadSoftStarterType => SelectedResult != null;

    public string SelectedLineContactor
    {
        get
        {
            // Falls back to the first offered position, but does not store it.
            return m_SelectedLineContactor ?? SoftStartedLoadFeederConfiguratorHelper.AvailableLineContactors.FirstOrDefault();
        }

        set
        {
            // A null value is ignored. When the helper offers no positions,
            // CheckIfSelectedValuesAreAvailable assigns null, and this check ends that path.
            if (value == null)
            {
                return;
            }

            if (!SetAndNotify(ref m_SelectedLineContactor, value))
            {
                return;
            }

            // Can assign this property again when the new value is not offered. That nested call
            // ends because the replacement is either in the list or null.
            CheckIfSelectedValuesAreAvailable();
            // Maps the chosen description back onto the feeder's contactor flags before the change
            // is announced and saved.
            UpdateLineContactorPositionInFeeder();
            OnPropertyChanged();
            OnDeviceSelectionRelevantParameterChanged();
            Save();
        }
    }
    /// <summary>
    /// Only forwards to the base. It is sealed, so derived types cannot replace the save that the
    /// setters in this class call.
    /// </summary>
    public override sealed void Save()
    {
        base.Save();
    }

    [ShouldTriggerSave]
    public new StartType SelectedStartType
    {
        // Reads and writes FeederUl directly, with no equality check, so every assignment raises a
        // notification.
        get => FeederUl.StartType;
        set
        {
            FeederUl.StartType = value;
            OnPropertyChanged();
        }
    }

    [ShouldTriggerSave]
    public string SelectedRatedOperationalVoltage
    {
        get
        {
            // Falls back to the helper's first voltage when the feeder has no config or no stored
            // voltage.
            return FeederUl?.SoftStarterConfig?.RatedOperationalVoltage ??
                   SoftStartedLoadFeederConfiguratorHelper.RatedOperationalVoltages.FirstOrDefault();
        }

        set
        {
            // Expects SoftStarterConfig to exist already.
            FeederUl.SoftStarterConfig.RatedOperationalVoltage = value;
            OnPropertyChanged();
            OnDeviceSelectionRelevantParameterChanged();
        }
    }

    public object DescriptionOptionalLineContactor => SoftStartedLoadFeederConfiguratorHelper.GetDescriptionOptionalLineContactor(
        m_Services.Backend.CultureProvider.GetCurrentCulture(), ElectricalLoad, m_SoftStarterSelection, Feeder);

    public ObservableCollection<Sts.AppContainer.CpdInterface.SoftStarterCollection.ISoftStarter> AvailableResults => SoftStartedLoadFeederConfiguratorHelper.AvailableResults;
    [ShouldTriggerSave]
    public override int SelectedTemperature
    {
        get => FeederUl.AirTemperatureInsideCabinet.GetInt(Unit.DegreeCentiGrade);
        set
        {
            var airTemperature = ValueWithUnit.Create(value, Unit.DegreeCentiGrade);
            // Setting the same temperature again returns early, so the soft-starter results are
            // not fetched again for nothing.
            if (FeederUl.AirTemperatureInsideCabinet == airTemperature)
            {
                return;
            }

            FeederUl.AirTemperatureInsideCabinet = airTemperature;
            // Temperature is an input for the candidate list, so the results are built again
            // before the change is announced.
            InitiateSoftStarterResults();
            OnPropertyChanged();
            OnPropertyChanged(nameof(ShowFeederTemperatureWarningFused));
        }
    }

    /// <summary>
    /// Is null when there is no helper. Otherwise the helper filters the voltages by the chosen
    /// AC/DC type.
    /// </summary>
    public int[] ControlSupplyVoltagesForSelectedSoftStarter => SoftStartedLoadFeederConfiguratorHelper?.GetControlSupplyVoltagesForSelectedSoftStarter(SelectedTypeControlSupplyVoltage);
    /// <summary>
    /// Snaps the line contactor and the rated voltage back to the helper's first offered values
    /// when the current choice is no longer offered, then refreshes the single-line view.
    /// </summary>
    private void CheckIfSelectedValuesAreAvailable()
    {
        if (!SoftStartedLoadFeederConfiguratorHelper.AvailableLineContactors.Contains(SelectedLineContactor))
        {
            SelectedLineContactor = SoftStartedLoadFeederConfiguratorHelper.AvailableLineContactors.FirstOrDefault();
        }

        if (!SoftStartedLoadFeederConfiguratorHelper.RatedOperationalVoltages.Contains(SelectedRatedOperationalVoltage))
        {
            SelectedRatedOperationalVoltage = SoftStartedLoadFeederConfiguratorHelper.RatedOperationalVoltages.FirstOrDefault();
        }

        SetupSldView();
    }

    /// <summary>
    /// Chooses the soft starter after the candidate list changes. It prefers the id the helper
    /// resolves for this feeder and otherwise takes the first result. It then copies the
    /// selection's details into SoftStarterConfig.
    /// </summary>
    private void SetSelectedSoftStarter()
    {
        // Does nothing when there are no candidates, which leaves the previous selection and
        // config untouched.
        if (!SoftStartedLoadFeederConfiguratorHelper.SoftStartersWithoutNonFailsafe.Any())
        {
            return;
        }

        // Reads this before SelectedResult is assigned, because that assignment writes SelectionId
        // on the same selection object. The value is written back afterwards.
        var typeOfTerminals = m_SoftStarterSelection.TypeOfTerminals.Value;

        string selectedSoftStarterId = SoftStartedLoadFeederConfiguratorHelper.GetSelectedSoftStarterId(
            Feeder, m_SoftStarterSelection, m_CpdDataProvider);

        if (selectedSoftStarterId != null)
        {
            SelectedResult = SoftStartedLoadFeederConfiguratorHelper.AvailableResults.FirstOrDefault(x => x.Id.Value == selectedSoftStarterId);
        }
        else
        {
            // A config is created here so that the writes further down have a target when the
            // feeder had no stored starter.
            Feeder.SoftStarterConfig ??= new SoftStarterConfig();

            selectedSoftStarterId = SoftStartedLoadFeederConfiguratorHelper.AvailableResults.FirstOrDefault()?.Id.Value;
            SelectedResult = SoftStartedLoadFeederConfiguratorHelper.AvailableResults.FirstOrDefault();
        }

        m_SoftStarterSelection.TypeOfTerminals.Value = typeOfTerminals;
        m_SoftStarterSelection.RatedOperationalVoltage.Value = Feeder.SoftStarterConfig?.RatedOperationalVoltage;

        OnPropertyChanged(nameof(DescriptionOptionalLineContactor));
        OnPropertyChanged(nameof(SoftStartedLoadFeederConfiguratorHelper));
        UpdateLineContactorPositions();

        // Stops when the feeder has no config, because the lines below write into it.
        if (Feeder?.SoftStarterConfig is null)
        {
            return;
        }

        Feeder.SoftStarterConfig.IsSoftStarterInsideDelta =
            m_SoftStarterSelection.IsSelectedSoftStarterInsideDelta.Value;
        // For example, a description "X" with an inside-delta starter gives "X_InsideDelta";
        // without inside delta it stays "X".
        Feeder.SoftStarterConfig.SoftStarterIdentifier = SelectedResult?.Description +
                                                         (Feeder.SoftStarterConfig.IsSoftStarterInsideDelta ? "_InsideDelta" : string.Empty);
        Feeder.SoftStarterConfig.FullArticleNumber = m_SoftStarterSelection.FinalArticleNumber.Value;
    }

    /// <summary>
    /// Turns the chosen position text into the two feeder flags. DescriptionNo clears both flags.
    /// DescriptionInsideDelta and DescriptionInInfeed set the inside-delta flag to true or false.
    /// DescriptionYes only sets required and leaves the inside-delta flag as it was.
    /// </summary>
    private void UpdateLineContactorPositionInFeeder()
    {
        if (SelectedLineContactor == null)
        {
            return;
        }

        if (SelectedLineContactor.Equals(SoftStartedLoadFeederConfiguratorHelper.DescriptionNo, StringComparison.Ordinal))
        {
            Feeder.SoftStarterConfig.IsLineContactorRequired = false;
            Feeder.SoftStarterConfig.IsLineContactorInsideDelta = false;
        }
        else
        {
            Feeder.SoftStarterConfig.IsLineContactorRequired = true;
            if (SelectedLineContactor.Equals(SoftStartedLoadFeederConfiguratorHelper.DescriptionInsideDelta, StringComparison.Ordinal))
            {
                Feeder.SoftStarterConfig.IsLineContactorInsideDelta = true;
            }

            if (SelectedLineContactor.Equals(SoftStartedLoadFeederConfiguratorHelper.DescriptionInInfeed, StringComparison.Ordinal))
            {
                Feeder.SoftStarterConfig.IsLineContactorInsideDelta = false;
            }
        }
    }

    /// <summary>
    /// Runs after the user or the code picks a different starter. The feeder writes and Save run
    /// only while m_SavingDisabler.IsEnabled is true. The dependent lists and notifications are
    /// refreshed in every case.
    /// </summary>
    private void OnDifferentSoftStarterSelected(Sts.AppContainer.CpdInterface.SoftStarterCollection.ISoftStarter selectedSoftStarter)
    {
        if (selectedSoftStarter == null)
        {
            return;
        }

        if (m_SavingDisabler.IsEnabled)
        {
            // Within one "FeederChanged" command, it clears the invalid simulation status, drops
            // the stored connection-type difference and refreshes the filter warnings.
            m_PluginCommandFactory.Execute(graph =>
            {
                m_CpdDataProvider.SetStsSimulationInvalidStatus(Feeder.LoadFeederGroup, false, graph);
                Feeder.RemoveProperty(Constants.DifferentContactorConnectionTypeMainCircuitKey, graph);
                ShowWarningsOnFilters();
            }, "FeederChanged");

            m_SoftStarterSelection.SoftStarters.SelectionId = selectedSoftStarter.Id.Value;
            Feeder.SoftStarterConfig.IsSoftStarterInsideDelta =
                m_SoftStarterSelection.IsSelectedSoftStarterInsideDelta.Value;
            Feeder.SoftStarterConfig.SoftStarterIdentifier = selectedSoftStarter.Description +
                                                             (Feeder.SoftStarterConfig.IsSoftStarterInsideDelta ? "_InsideDelta" : string.Empty);
            // The line contactor follows the starter: an inside-delta starter puts the contactor
            // inside delta too.
            Feeder.SoftStarterConfig.IsLineContactorInsideDelta = Feeder.SoftStarterConfig.IsSoftStarterInsideDelta;
            Feeder.SoftStarterConfig.FullArticleNumber = m_SoftStarterSelection.FinalArticleNumber.Value;
            Feeder.SoftStarterConfig.RatedOperationalVoltage = m_SoftStarterSelection.RatedOperationalVoltage.Value;
            OnPropertyChanged(nameof(SelectedRatedOperationalVoltage));
            Save();
        }

        OnPropertyChanged(nameof(DescriptionOptionalLineContactor));
        OnPropertyChanged(nameof(SoftStartedLoadFeederConfiguratorHelper));
        UpdateLineContactorPositions();
        UpdateConstructionTypes();
        // Control supply voltages depend on the starter, so they are updated before their list is
        // announced.
        SoftStartedLoadFeederConfiguratorHelper?.UpdateControlSupplyVoltages(m_SoftStarterSelection.ControlSupplyVoltage);
        OnPropertyChanged(nameof(ControlSupplyVoltagesForSelectedSoftStarter));
        OnDeviceSelectionRelevantParameterChanged();
    }

    /// <summary>
    /// Decides which UL construction types are offered from the protection devices the selection
    /// reports. Without a valid bypass article only Combination is offered. Without a valid
    /// circuit-breaker article only E is offered. With both, both are offered, and the stored
    /// Combination is kept or E is chosen.
    /// </summary>
    protected override void UpdateConstructionTypes()
    {
        if (SelectedResult == null)
        {
            return;
        }

        var bypassArticleNumber = GetUlProtectionDeviceArticleNumber(ProtectionDeviceType.BypassUnit);
        var circuitBreakerArticleNumberNumber = GetUlProtectionDeviceArticleNumber(ProtectionDeviceType.CircuitBreakerProtectionRelay);

        if (IsArticleNumberNotValid(bypassArticleNumber))
        {
            AvailableConstructionTypes = new[] { UlConstructionType.Combination };
            SelectedConstructionType = UlConstructionType.Combination;
            return;
        }

        if (IsArticleNumberNotValid(circuitBreakerArticleNumberNumber))
        {
            AvailableConstructionTypes = new[] { UlConstructionType.E };
            SelectedConstructionType = UlConstructionType.E;
            return;
        }

        AvailableConstructionTypes = new[] { UlConstructionType.E, UlConstructionType.Combination };

        SelectedConstructionType = FeederUl.ConstructionType == UlConstructionType.Combination
                                       ? UlConstructionType.Combination
                                       : UlConstructionType.E;

    }

    /// <summary>
    /// Returns the article number of the first protection option with the given device type. If
    /// that one is not valid, it repeats the lookup on the second option set. If neither gives a
    /// valid article, it returns an empty string, which IsArticleNumberNotValid also rejects.
    /// </summary>
    private string GetUlProtectionDeviceArticleNumber(ProtectionDeviceType protectionDeviceType)
    {
        var ul508ProtectionOptions = m_SoftStarterSelection.GetUlProtectionOptions(SCCRType.Standard);
        var ul508NoNeutralProtectionOptions = m_SoftStarterSelection.GetUlProtectionOptions(SCCRType.Standard);
        var protectionArticleNumber = ul508ProtectionOptions?.Options?.FirstOrDefault(p => p.Device.ProtectionDeviceType == protectionDeviceType)
                                              ?.Device.ArticleNumber;

        if (IsArticleNumberNotValid(protectionArticleNumber))
        {
            protectionArticleNumber = ul508NoNeutralProtectionOptions?.Options?.FirstOrDefault(p => p.Device.ProtectionDeviceType == protectionDeviceType)?.Device.ArticleNumber;
        }
        if (!IsArticleNumberNotValid(protectionArticleNumber))
        {
            return protectionArticleNumber;
        }

        return string.Empty;
    }

    /// <summary>
    /// Null, empty, and the text "Report_ContactTechnical_Notice" (in any case) all count as not
    /// valid.
    /// </summary>
    private static bool IsArticleNumberNotValid(string articleNumber)
    {
        return string.IsNullOrEmpty(articleNumber) || articleNumber.Equals("Report_ContactTechnical_Notice", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Switching between AC and DC first announces the filtered voltage list, then picks a default
    /// from it.
    /// </summary>
    protected override void OnCsvTypeChanged()
    {
        OnPropertyChanged(nameof(ControlSupplyVoltagesForSelectedSoftStarter));
        SelectedControlSupplyVoltage = SelectedTypeControlSupplyVoltage == VoltageType.Ac ? DefaultAcControlSupplyVoltage() : DefaultDcControlSupplyVoltage();
    }

    /// <summary>
    /// Prefers 24 when offered. Otherwise it takes the first entry, and an empty list gives 0.
    /// </summary>
    private int DefaultDcControlSupplyVoltage()
    {
        return ControlSupplyVoltagesForSelectedSoftStarter.Any(v => v == 24)
            ? 24 : ControlSupplyVoltagesForSelectedSoftStarter.FirstOrDefault();
    }

    /// <summary>
    /// Prefers 120 when offered. Otherwise it takes the first entry, and an empty list gives 0.
    /// </summary>
    private int DefaultAcControlSupplyVoltage()
    {
        return ControlSupplyVoltagesForSelectedSoftStarter.Any(v => v == 120)
            ? 120 : ControlSupplyVoltagesForSelectedSoftStarter.FirstOrDefault();
    }

    private void UpdateLineContactorPositions()
    {
        using (m_SavingDisabler.DisableScope())
        {
            // A contactor is mandatory when the helper says so, or when safety functionality is on
            // and the starter is not fail-safe or the level is not "Sil1". For example, safety on
            // with a non-fail-safe starter takes the mandatory path. Safety on with a fail-safe
            // starter at "SIL1" falls through to the optional path.
            SelectedLineContactor = m_IsLineContactorMandatory || (ElectricalLoad.StsSimulationState.AdditionalFunctions.SafetyFunctionality
                                                      && (!m_IsFailSafeSoftStarterSelected || !m_SafetyLevel.Equals("Sil1", StringComparison.OrdinalIgnoreCase)))
                ? LineContactorPositionForMandatoryContactor() : LineContactorPositionForOptionalContactor();
        }

        // The setter only notifies when the value changes, so this repeats the notification for
        // bindings that were changed inside the scope.
        OnPropertyChanged(nameof(SelectedLineContactor));
    }

    /// <summary>
    /// Never returns DescriptionNo. An inside-delta starter keeps its stored position, and any
    /// other starter gets DescriptionYes.
    /// </summary>
    private string LineContactorPositionForMandatoryContactor()
    {
        if (m_SoftStarterSelection?.IsSelectedSoftStarterInsideDelta.Value == true)
        {
            return Feeder.SoftStarterConfig.IsLineContactorInsideDelta
                ? SoftStartedLoadFeederConfiguratorHelper.DescriptionInsideDelta : SoftStartedLoadFeederConfiguratorHelper.DescriptionInInfeed;
        }

        return SoftStartedLoadFeederConfiguratorHelper.DescriptionYes;
    }

    /// <summary>
    /// An inside-delta starter shows its stored position only when a contactor is required, and
    /// DescriptionNo otherwise. For other starters, safety functionality forces DescriptionNo, and
    /// otherwise the stored required flag picks Yes or No.
    /// </summary>
    private string LineContactorPositionForOptionalContactor()
    {
        if (m_SoftStarterSelection.IsSelectedSoftStarterInsideDelta.Value)
        {
            if (FeederUl.SoftStarterConfig.IsLineContactorRequired)
            {
                return Feeder.SoftStarterConfig.IsLineContactorInsideDelta
                    ? SoftStartedLoadFeederConfiguratorHelper.DescriptionInsideDelta : SoftStartedLoadFeederConfiguratorHelper.DescriptionInInfeed;
            }

            return SoftStartedLoadFeederConfiguratorHelper.DescriptionNo;
        }

        if (ElectricalLoad.StsSimulationState.AdditionalFunctions.SafetyFunctionality)
        {
            return SoftStartedLoadFeederConfiguratorHelper.DescriptionNo;
        }

        return FeederUl.SoftStarterConfig.IsLineContactorRequired == false ?
            SoftStartedLoadFeederConfiguratorHelper.DescriptionNo : SoftStartedLoadFeederConfiguratorHelper.DescriptionYes;
    }

    public FeederUlSoftStarterConfigureViewModel(FeederViewModelArgs args)
        : base(args)
    {
        m_UlFeederDevicesCreator = args?.Cpd.Ul.FeederDevicesCreator;
        // InitiateSoftStarterResults then dereferences the helper directly, so the helper must be
        // set once Update returns.
        Update();
        InitiateSoftStarterResults();
    }

    /// <summary>
    /// Asks the helper for candidate starters with the current infeed and connection types, then
    /// rebuilds the selection and its dependent values. The whole step runs inside
    /// m_SavingDisabler's scope.
    /// </summary>
    private void InitiateSoftStarterResults()
    {
        using (m_SavingDisabler.DisableScope())
        {
            SoftStartedLoadFeederConfiguratorHelper.GetSoftStarters(Infeed, AvailableConnectionTypes);
            AreSoftStarterResultsAvailable = SoftStartedLoadFeederConfiguratorHelper.SoftStartersWithoutNonFailsafe.Any();
            OnPropertyChanged(nameof(SoftStartedLoadFeederConfiguratorHelper));
            if (SoftStartedLoadFeederConfiguratorHelper.SoftStartersWithoutNonFailsafe.Any())
            {
                // The rated voltage is pushed into the selection before the contactor positions
                // are worked out from it.
                m_SoftStarterSelection.RatedOperationalVoltage.Value = SelectedRatedOperationalVoltage;
                UpdateLineContactorPositions();
            }

            InitSoftStarterDetails();
        }
    }

    private void InitSoftStarterDetails()
    {
        // Clears and refills the existing collection instead of replacing it, so views bound to
        // AvailableResults keep the same instance.
        SoftStartedLoadFeederConfiguratorHelper.AvailableResults.Clear();
        foreach (var softStarter in SoftStartedLoadFeederConfiguratorHelper.SoftStartersWithoutNonFailsafe)
        {
            SoftStartedLoadFeederConfiguratorHelper.AvailableResults.Add(softStarter);
        }

        // The selection is resolved before the warnings and the availability checks, which read
        // the chosen starter.
        SetSelectedSoftStarter();
        ShowWarningsOnFilters();
        OnPropertyChanged(nameof(IsLoadSoftStarterType));
        CheckIfSelectedValuesAreAvailable();
    }

    /// <summary>
    /// The flag is set only around InitAvailableStarters. ExecuteResult then runs with it reset, so
    /// validation there shows no failure message.
    /// </summary>
    protected override void Calculate()
    {
        m_IsCalculatedButtonClicked = true;
        InitAvailableStarters();
        m_IsCalculatedButtonClicked = false;
        ExecuteResult(SelectedProtectionOption);
    }

    private void ExecuteResult(SoftStarterDeviceSelectionResult result)
    {
        m_PluginCommandFactory.Execute(graph =>
        {
            // Devices are rebuilt only when the load validates and the result passes
            // IsValidResultAvailable. Otherwise the old devices are removed and the no-results
            // message is shown.
            if (m_LoadUlValidator.Validate(ElectricalLoad) == LoadStatus.Ok && IsValidResultAvailable(result))
            {
                UpdateFeeder(result, graph);
                CreateDevices(result, graph);
                DetermineWarningsForFilters(result, graph);
                ShowWarningsOnFilters();
            }
            else
            {
                DeleteDevices(graph);
                CalculationAndResultsViewModel.ShowNoResultsMessage = true;
                Save(graph);
            }
        }, "CpdDevicesCreated");

        // The contactor counts and flags may have changed inside the command, so the position
        // binding is refreshed.
        OnPropertyChanged(nameof(SelectedLineContactor));
    }

    protected override void OnDifferentStarterSelected(SoftStarterDeviceSelectionResult result)
    {
        if (result != null)
        {
            ExecuteResult(result);
        }
    }

    protected override void InitAvailableStarters()
    {
        CalculationAndResultsViewModel.HasWarning = !ControlDeviceStatus.CheckIfControlsGroupIsOk(m_Services.Backend.StatusCalculationService,
                                                        m_ControlDevicesGroup);
        // Creates the helper on first use. Every later member relies on it being present.
        SoftStartedLoadFeederConfiguratorHelper ??= new SoftStartedLoadFeederConfiguratorHelper(ElectricalLoad, Feeder, Infeed,
            m_CpdService, m_Services);

        // A helper with no soft-starter collection has not been queried yet, so the candidates are
        // fetched before the query below.
        if (SoftStartedLoadFeederConfiguratorHelper?.SoftStarterSelection?.SoftStarters == null)
        {
            InitiateSoftStarterResults();
        }

        List<SoftStarterDeviceSelectionResult> supportedResults;

        using (m_SavingDisabler.DisableScope())
        {
            // Invalid results are dropped here. Because the flag is set during Calculate, each
            // rejected result can overwrite FailureReason, and the last rejected one wins.
            supportedResults = SoftStartedLoadFeederConfiguratorHelper
                ?.QueryDeviceSelection(SelectedResult, SelectedRatedOperationalVoltage, AvailableConnectionTypes)
                .Where(IsValidResultAvailable)
                .ToList();
        }

        var comparer = new UlSoftStarterDeviceSelectionResultComparer();
        // Prefers the result that matches the feeder's stored configuration, and otherwise takes
        // the first supported one.
        SelectedProtectionOption = supportedResults?.FirstOrDefault(s => comparer.Compare(s, FeederUl))
                                   ?? supportedResults?.FirstOrDefault();

        if (m_IsCalculatedButtonClicked)
        {
            SelectedProtectionOption = supportedResults?.FirstOrDefault();
        }

        // Results are shown only when devices already exist and at least one result is supported.
        if (DevicesAreExisting(m_ControlDevicesGroup) && supportedResults != null
                                                      && supportedResults.Any())
        {
            CalculationAndResultsViewModel.ShowResults(supportedResults, SelectedProtectionOption, FeederUl, filterLog: null);
        }
    }

    public SoftStarterDeviceSelectionResult SelectedProtectionOption { get; set; }

    /// <summary>
    /// Rejects null results and results that carry a known failure reason. Any other result must
    /// reach the infeed's maximum short-circuit current. A failure message is shown only during
    /// Calculate.
    /// </summary>
    private bool IsValidResultAvailable(SoftStarterDeviceSelectionResult result)
    {
        if (result == null)
        {
            return false;
        }

        string failureReason = null;

        var infeedSettings = m_CpdService.CpdDataProvider.InfeedHelperUl.GetInfeedSettings(FeederUl);

        if (result.NoResultFailureReason == ReasonNoResult.ControlSupplyVoltageNotSupported)
        {
            failureReason = m_TextProvider.GetText("ControlSupplyVoltageNotSupported");
        }
        else if (result.NoResultFailureReason == ReasonNoResult.ContactorsNotFound)
        {
            failureReason = m_TextProvider.GetText("ContactorsNotFound");
        }
        else if (result.NoResultFailureReason == ReasonNoResult.SemiconductorFuseNotAvailable)
        {
            failureReason = m_TextProvider.GetText("SemiconductorFuseNotAvailable");
        }
        else if (result.NoResultFailureReason == ReasonNoResult.ProtectorsNotAvailable)
        {
            failureReason = m_TextProvider.GetText("ProtectorsNotAvailable");
        }
        else
        {
            var invalidSelectedIkMaxFailureReason = IsValidInfeedIkmaxSelected(result, infeedSettings);
            if (invalidSelectedIkMaxFailureReason != null)
            {
                failureReason = invalidSelectedIkMaxFailureReason;
            }
        }

        if (failureReason != null)
        {
            if (m_IsCalculatedButtonClicked)
            {
                CalculationAndResultsViewModel.ShowNoResultsInfoMessage = true;
                CalculationAndResultsViewModel.FailureReason = failureReason;
            }
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns null when the result is good enough, otherwise a localized message. For example, a
    /// 65 kA rating against a 50 kA IkMax passes, and a 35 kA rating against the same IkMax gives
    /// the message. A rating equal to IkMax also passes.
    /// </summary>
    private string IsValidInfeedIkmaxSelected(SoftStarterDeviceSelectionResult result, IInfeedUl infeedSettings)
    {
        if (result.ShortCircuitCapacityInKa >= infeedSettings.IkMax.GetDouble(Unit.KiloAmpere))
        {
            return null;
        }

        return m_TextProvider.GetText("IkmaxNotSupportedByCombination", infeedSettings.IkMax.ToString(CultureInfo.CurrentCulture));
    }

    private void CreateDevices(SoftStarterDeviceSelectionResult results, IGraph graph)
    {
        // Existing devices are always removed first, so a null result leaves the feeder without
        // devices.
        DeleteDevices(graph);

        if (results == null)
        {
            return;
        }

        m_UlFeederDevicesCreator.CreateDevices(FeederUl, Infeed, results, graph);
        // After the new devices are created, the feeder group's simulation status is cleared.
        m_CpdDataProvider.SetStsSimulationInvalidStatus(FeederUl.LoadFeederGroup, false, graph);
    }

    /// <summary>
    /// Copies the chosen result into SoftStarterConfig and the feeder's ratings, then saves within
    /// the same graph command.
    /// </summary>
    private void UpdateFeeder(SoftStarterDeviceSelectionResult ulResult, IGraph graph)
    {
        if (FeederUl == null || ulResult == null)
        {
            return;
        }

        FeederUl.SoftStarterConfig.IsSoftStarterInsideDelta = ulResult.IsSoftStarterInsideDelta;
        FeederUl.SoftStarterConfig.IsLineContactorRequired = ulResult.IsLineContactorRequired;
        FeederUl.SoftStarterConfig.SoftStarterIdentifier = ulResult.SoftStarter.Description +
            (FeederUl.SoftStarterConfig.IsSoftStarterInsideDelta ? "_InsideDelta" : string.Empty);
        FeederUl.SoftStarterConfig.FullArticleNumber = ulResult.SoftStarter.ArticleNumber;
        FeederUl.SoftStarterConfig.RatedOperationalVoltage = SelectedRatedOperationalVoltage;
        // Takes the order count of the first contactor whose description contains "Bypass"
        // (ignoring case) as the bypass count. The first contactor without that word gives the
        // line-contactor count. A missing match gives 0.
        FeederUl.SoftStarterConfig.CountOfBypassOrFailsafeContactors = ulResult.Contactors.FirstOrDefault(c =>
            c.Description.Contains("Bypass", StringComparison.OrdinalIgnoreCase))?.OrderCount ?? 0;

        FeederUl.SoftStarterConfig.CountOfLineContactors = ulResult.Contactors.FirstOrDefault(c =>
            !c.Description.Contains("Bypass", StringComparison.OrdinalIgnoreCase))?.OrderCount ?? 0;
        // The rating is stored in amperes, so for example 65 kA becomes 65000 A.
        FeederUl.LoadFeederShortCircuitCurrentRating = ValueWithUnit.Create(ulResult.ShortCircuitCapacityInKa * 1000, Unit.Ampere);
        var shortCircuitProtector = ulResult.ShortCircuitProtectors?.FirstOrDefault();

        // Only a fuse protector replaces the feeder's fuse model. Any other protector type leaves
        // Fuse unchanged.
        if (shortCircuitProtector != null && Equals(shortCircuitProtector.DeviceType, CpdDeviceTypes.FuseIec))
        {
            FeederUl.Fuse = new FuseUlModel
            {
                FuseOperatingClass = shortCircuitProtector.ArticleNumber
            };
        }

        Save(graph);
    }

    /// <summary>
    /// Records the connection type the selection actually used when it differs from the one the
    /// user picked. Otherwise it stores an empty string, so earlier warnings are cleared.
    /// </summary>
    private void DetermineWarningsForFilters(SoftStarterDeviceSelectionResult result, IGraph graph)
    {
        var currentConnectionType = result.UsedConnectionType;
        if (currentConnectionType != SelectedConnectionType)
        {
            FeederUl.SetProperty(Constants.DifferentContactorConnectionTypeMainCircuitKey, currentConnectionType.ToString(), graph);
        }
        else
        {
            FeederUl.SetProperty(Constants.DifferentContactorConnectionTypeMainCircuitKey, "", graph);
        }
    }

    private void DeleteDevices(IGraph graph)
    {
        // Marks the control devices group's calculation as failed before the devices are removed.
        m_Services.Backend.StatusCalculationService.UpdateResult(m_ControlDevicesGroup, CableDimensioningProjectTreeStatus.CalculationGuid,
            CableDimensioningProjectTreeStatus.Failed);

        m_UlFeederDevicesCreator?.DeleteDevices(FeederUl, graph);
    }
}
