/*
 * Binds the additional-functions page of a soft-starter simulation to an
 * IAdditionalFunctionsSimulation configurator and mirrors its choices into
 * StsSimulationState.AdditionalFunctions. Each bound property reads the configurator directly.
 * Each setter writes the configurator, and for most flags also the state. It then raises change
 * notifications, saves, and recomputes whether the reset button is enabled. Save and
 * SaveWithInvalidStatus both call UpdateDependencies first, which copies every configurator value
 * into the state and re-raises all notifications before anything is persisted. Assigning
 * AdditionalFunctionsConfigurator is the required first step, because it hooks chart and server
 * events, builds the chart, fills state defaults and sets the reset state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Input;
using Cyravex.Base.Ui.Controls;
using Cyravex.Plugin;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.SoftStarterSimulation.Common;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.AdditionalFunctionsConfiguration;

namespace Siemens.Dalrilin.CPD.SoftStarterSimulation.ViewModels;

/// <summary>
/// View model whose getters all dereference AdditionalFunctionsConfigurator without a null check,
/// so it must be assigned before the view reads any bound property.
/// </summary>
public class StsAdditionalFunctionsViewModel : StsConfigurationViewModel
{
    /// <summary>
    /// Backing field for AdditionalFunctionsConfigurator; it stays null from construction until the
    /// property setter runs.
    /// </summary>
    private IAdditionalFunctionsSimulation m_AdditionalFunctionsConfigurator;
    /// <summary>
    /// Chart source rebuilt by SoftStartCycleChart_PropertyChanged; it holds at most one series
    /// after each rebuild, because the handler clears it first.
    /// </summary>
    public IList<PointSeries> SoftStartCycleCurveData { get; } = new ObservableCollection<PointSeries>();
    /// <summary>
    /// Backing field for EnableResetBtn, refreshed through GetResetButtonStatus after every change
    /// that can alter its result.
    /// </summary>
    private bool m_EnableResetBtn;

    /// <summary>
    /// Only forwards its arguments to the base view model; the configurator is supplied later
    /// through its property.
    /// </summary>
    public StsAdditionalFunctionsViewModel(IReadOnlyDevice device, ICpdServiceContainer service,
        ICpdElectricalLoad electricalLoadIecModel, IParamterizedCpdPluginCommand saveCommand,
        ICpdService cpdService)
        : base(device, service, electricalLoadIecModel, saveCommand, cpdService)
    {
    }

    /// <summary>
    /// Seeds the simulation state with configurator defaults, but only once: the null
    /// CommunicationModule check makes later calls do nothing after a value has been stored.
    /// </summary>
    private void InitAdditionalFunctionsDefaultValue()
    {
        // All four conditions must hold, so a missing state, missing AdditionalFunctions,
        // already-set CommunicationModule or absent configurator skips the whole block.
        if (StsSimulationState != null &&
            StsSimulationState.AdditionalFunctions != null &&
            StsSimulationState.AdditionalFunctions.CommunicationModule is null &&
            AdditionalFunctionsConfigurator is not null)
        {
            StsSimulationState.AdditionalFunctions.CommunicationModule = AdditionalFunctionsConfigurator.CommunicationModule.Value;
            StsSimulationState.AdditionalFunctions.HmiType = AdditionalFunctionsConfigurator.HmiType.Value;
            // SafetyLevel and StoppingMode take the key of the first detailed item as their
            // default.
            StsSimulationState.AdditionalFunctions.SafetyLevel = AdditionalFunctionsConfigurator.SafetyLevel.ItemsWithDetails.FirstOrDefault().Key;
            StsSimulationState.AdditionalFunctions.StoppingMode = AdditionalFunctionsConfigurator.StoppingMode.ItemsWithDetails.FirstOrDefault().Key;
            // ElementAt(2) picks the third detailed item, so
            // DisplayConnectionCable.ItemsWithDetails must hold at least three entries or this
            // throws.
            StsSimulationState.AdditionalFunctions.DisplayConnectionCable = AdditionalFunctionsConfigurator.DisplayConnectionCable.ItemsWithDetails.ElementAt(2).Key;
        }
    }

    /// <summary>
    /// True only when the electrical load model is an IElectricalLoadIec; it is a type test and has
    /// no setter.
    /// </summary>
    public bool IsElectricalLoadIec => ElectricalLoadModel is IElectricalLoadIec;

    /// <summary>
    /// Assigning this wires the view model to a configurator, and the setter's steps depend on each
    /// other in order.
    /// </summary>
    public IAdditionalFunctionsSimulation AdditionalFunctionsConfigurator
    {
        get => m_AdditionalFunctionsConfigurator;
        set
        {
            // Stores and notifies first, so every later line of the setter reads the newly
            // assigned instance; a null value would throw on the next line.
            SetAndNotify(ref m_AdditionalFunctionsConfigurator, value);
            AdditionalFunctionsConfigurator.OpenAdditionalFunctionsClicked = string.Empty;
            // Each assignment adds these handlers to the new configurator's objects; the chart
            // handler rebuilds SoftStartCycleCurveData whenever the chart object reports a change.
            AdditionalFunctionsConfigurator.SoftStartCycleChart.PropertyChanged += SoftStartCycleChart_PropertyChanged;
            // Either server flag changing makes the view re-read CommunicationModuleValue, keeping
            // the displayed module in step with those flags.
            AdditionalFunctionsConfigurator.WebServer.PropertyChanged += (s, e) => OnPropertyChanged(nameof(CommunicationModuleValue));
            AdditionalFunctionsConfigurator.OpcUaServer.PropertyChanged += (s ,e) => OnPropertyChanged(nameof(CommunicationModuleValue));
            // Builds the chart once immediately; the handler ignores both arguments, so passing
            // null is acceptable here.
            SoftStartCycleChart_PropertyChanged(this, null);
            // Runs after the configurator is set, because the defaults are read from it.
            InitAdditionalFunctionsDefaultValue();
            EnableResetBtn = GetResetButtonStatus();
        }
    }

    /// <summary>
    /// The setter raises PropertyChanged on every assignment, even when the value is unchanged.
    /// </summary>
    public bool EnableResetBtn
    {
        get => m_EnableResetBtn;
        set
        {
            m_EnableResetBtn = value;
            OnPropertyChanged(nameof(EnableResetBtn));
        }
    }

    /// <summary>
    /// Decides whether anything differs from a blank configuration, so the reset action is offered
    /// only when there is something to reset.
    /// </summary>
    public bool GetResetButtonStatus()
    {
        // Collects twenty boolean feature flags from the configurator; any single true entry is
        // enough to enable reset.
        var listVal = new List<bool>() {AdditionalFunctionsConfigurator.SideBySideMounting.Value,
            AdditionalFunctionsConfigurator.TorqueControl.Value,
            AdditionalFunctionsConfigurator.BreakawayTorque.Value,
            AdditionalFunctionsConfigurator.SoftTorque.Value,
            AdditionalFunctionsConfigurator.AlternativeStoppingFunction.Value,
            AdditionalFunctionsConfigurator.HorizontalMounting.Value,
            AdditionalFunctionsConfigurator.DeviceOverloadProtection.Value ,
            AdditionalFunctionsConfigurator.MotorHeating.Value,
            AdditionalFunctionsConfigurator.SlowSpeedMode.Value ,
            AdditionalFunctionsConfigurator.Autoparameterization.Value,
            AdditionalFunctionsConfigurator.PumpCleaning.Value ,
            AdditionalFunctionsConfigurator.ConditionMonitoring.Value ,
            AdditionalFunctionsConfigurator.FullSpeedReverseMode.Value,
            AdditionalFunctionsConfigurator.ExternalBypassOperation.Value ,
            AdditionalFunctionsConfigurator.AnalogOutput.Value ,
            AdditionalFunctionsConfigurator.SafetyFunctionality.Value ,
            AdditionalFunctionsConfigurator.OpcUaServer.Value ,
            AdditionalFunctionsConfigurator.WebServer.Value,
            AdditionalFunctionsConfigurator.ExternalDisplay.Value,
            AdditionalFunctionsConfigurator.IntegratedDisplay.Value};

        var listValCopy = new List<bool>(listVal);
        var loadClass = listVal.Contains(true);
        var loadClassSimulation = listValCopy.Contains(true);
        // A selection counts as active when its display value does not contain the substring
        // "None"; a null Value would throw here.
        var stoppingModeStatus = !AdditionalFunctionsConfigurator.StoppingMode.Value.Contains("None");
        var communicationModuleStatus = !AdditionalFunctionsConfigurator.CommunicationModule.Value.Contains("None");
        var stoppingModeAndCommModule = stoppingModeStatus || communicationModuleStatus;

        // Combines the flag result with the two selection checks. For example, if all flags are
        // false and both StoppingMode and CommunicationModule contain "None", the result is false;
        // switching on WebServer alone, or choosing a stopping mode without "None", makes it true.
        return AdditionalFunctionsConfigurator.IsSimulationBasedOnLoadClass.Value ? loadClassSimulation || stoppingModeAndCommModule : loadClass || stoppingModeAndCommModule;
    }

    /// <summary>
    /// Each read of the property returns a new DelegateCommand.
    /// </summary>
    public ICommand ResetAdditionalFunctions
    {
        get
        {
            return new DelegateCommand(() =>
            {
                // The order matters: reset the configurator, then Save so UpdateDependencies
                // copies the reset values into the state, then recompute the button from the reset
                // values.
                AdditionalFunctionsConfigurator.ResetAdditionalFunctions();
                Save();
                EnableResetBtn = GetResetButtonStatus();
            });
        }
    }


    /// <summary>
    /// Checked by the custom validator. The setter uses SaveWithInvalidStatus rather than Save, so
    /// the load feeder group's simulation is flagged invalid when this changes.
    /// </summary>
    [CustomValidation(typeof(StsConfigurationViewModelValidator), nameof(StsConfigurationViewModelValidator.ValidateNumberOfStarts))]
    public double NumberOfStarts
    {
        get => AdditionalFunctionsConfigurator.NumberOfStarts.Value;
        set
        {
            AdditionalFunctionsConfigurator.NumberOfStarts.Value = value;
            OnPropertyChanged(nameof(NumberOfStarts));
            SaveWithInvalidStatus();
            // Raised after saving, so the error flag is evaluated against the electrical load
            // model after the save has run.
            OnPropertyChanged(nameof(NumberOfStartsErrorVisibility));
        }
    }

    /// <summary>
    /// A zero value never shows the error; a non-zero value shows it only when StsConfigHelper
    /// rejects the electrical load model.
    /// </summary>
    public bool NumberOfStartsErrorVisibility => !NumberOfStarts.IsZero() && !StsConfigHelper.IsNumberOfStartsValid(ElectricalLoadModel);

    /// <summary>
    /// Follows the same path as NumberOfStarts: it has custom validation, saves with the invalid
    /// status, and refreshes its error flag afterwards.
    /// </summary>
    [CustomValidation(typeof(StsConfigurationViewModelValidator), nameof(StsConfigurationViewModelValidator.ValidateOnPeriod))]
    public double OnPeriod
    {
        get => AdditionalFunctionsConfigurator.OnPeriod.Value;
        set
        {
            AdditionalFunctionsConfigurator.OnPeriod.Value = value;
            OnPropertyChanged(nameof(OnPeriod));
            SaveWithInvalidStatus();
            OnPropertyChanged(nameof(OnPeriodErrorVisibility));
        }
    }

    /// <summary>
    /// As with NumberOfStarts, zero suppresses the error, and otherwise
    /// StsConfigHelper.IsOnPeriodValid decides.
    /// </summary>
    public bool OnPeriodErrorVisibility => !OnPeriod.IsZero() && !StsConfigHelper.IsOnPeriodValid(ElectricalLoadModel);

    /// <summary>
    /// Offers only the stopping modes whose key does not contain "braking", compared without regard
    /// to case; a key such as "DcBraking" would be left out, while its display text is never
    /// examined.
    /// </summary>
    public IEnumerable<string> AvailableStoppingMode =>
        AdditionalFunctionsConfigurator.StoppingMode.Items.Where(x => !AdditionalFunctionsConfigurator.StoppingMode.GetKey(x).Contains("braking", StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// Stores the display value; UpdateDependencies later converts it to a key with GetKey before
    /// writing it to the simulation state.
    /// </summary>
    public string StoppingMode
    {
        get => AdditionalFunctionsConfigurator.StoppingMode.Value;
        set
        {
            AdditionalFunctionsConfigurator.StoppingMode.Value = value;
            OnPropertyChanged(nameof(StoppingMode));
            // StoppingTime is re-announced as well, so the view re-reads it whenever the stopping
            // mode changes.
            OnPropertyChanged(nameof(StoppingTime));
            Save();
            // The stopping mode takes part in GetResetButtonStatus, so the reset state is
            // recomputed after saving.
            EnableResetBtn = GetResetButtonStatus();
        }
    }

    /// <summary>
    /// Unlike the feature flags, this setter leaves the simulation state to UpdateDependencies
    /// inside Save, and it does not recompute the reset button because the safety level is not part
    /// of that check.
    /// </summary>
    public string SafetyLevelValue
    {
        get => AdditionalFunctionsConfigurator.SafetyLevel.Value;
        set
        {
            AdditionalFunctionsConfigurator.SafetyLevel.Value = value;
            OnPropertyChanged(nameof(SafetyLevelValue));
            Save();
        }
    }

    /// <summary>
    /// Also re-announced by the WebServer and OpcUaServer change handlers attached in the
    /// configurator setter.
    /// </summary>
    public string CommunicationModuleValue
    {
        get => AdditionalFunctionsConfigurator.CommunicationModule.Value;
        set
        {
            AdditionalFunctionsConfigurator.CommunicationModule.Value = value;
            OnPropertyChanged(nameof(CommunicationModuleValue));
            Save();
            // The communication module is one of the inputs to GetResetButtonStatus, hence the
            // recompute after saving.
            EnableResetBtn = GetResetButtonStatus();
        }
    }

    /// <summary>
    /// Behaves like SafetyLevelValue: the key reaches the state only through UpdateDependencies,
    /// and the reset state is left unchanged.
    /// </summary>
    public string HmiTypeValue
    {
        get => AdditionalFunctionsConfigurator.HmiType.Value;
        set
        {
            AdditionalFunctionsConfigurator.HmiType.Value = value;
            OnPropertyChanged(nameof(HmiTypeValue));
            Save();
        }
    }

    /// <summary>
    /// Its default in the state is the third detailed item, set by
    /// InitAdditionalFunctionsDefaultValue.
    /// </summary>
    public string DisplayConnectionCableValue
    {
        get => AdditionalFunctionsConfigurator.DisplayConnectionCable.Value;
        set
        {
            AdditionalFunctionsConfigurator.DisplayConnectionCable.Value = value;
            OnPropertyChanged(nameof(DisplayConnectionCableValue));
            Save();
        }
    }

    /// <summary>
    /// Bound to the web and OPC UA server checkboxes and given their new checked state. Checking
    /// either one moves the communication module to the third item; unchecking changes nothing.
    /// </summary>
    public ICommand WebOrOpcUaServerChangedCommand =>
        new DelegateCommand<bool>(isChecked =>
        {
            // Skips the assignment when the third item is already selected, so no redundant save
            // is triggered; Items must hold at least three entries.
            if (isChecked && CommunicationModuleValue != AdditionalFunctionsConfigurator.CommunicationModule.Items.ElementAt(2))
            {
                // Goes through the CommunicationModuleValue setter, so the change is saved and the
                // reset state recomputed.
                CommunicationModuleValue = AdditionalFunctionsConfigurator.CommunicationModule.Items.ElementAt(2);
            }
        });

    /// <summary>
    /// Template for the boolean feature setters below: write the configurator, mirror the value
    /// into the state at once, notify, save, then recompute the reset button.
    /// </summary>
    public bool SideBySideMounting
    {
        get => AdditionalFunctionsConfigurator.SideBySideMounting.Value;
        set
        {
            AdditionalFunctionsConfigurator.SideBySideMounting.Value = value;
            // Written directly here as well as in UpdateDependencies, so the state already holds
            // the value before Save runs.
            StsSimulationState.AdditionalFunctions.SideBySideMounting = value;
            OnPropertyChanged(nameof(SideBySideMounting));
            Save();
            EnableResetBtn = GetResetButtonStatus();
        }
    }

    public bool HorizontalMounting
    {
        get => AdditionalFunctionsConfigurator.HorizontalMounting.Value;
        set
        {
            AdditionalFunctionsConfigurator.HorizontalMounting.Value = value;
            StsSimulationState.AdditionalFunctions.HorizontalMounting = value;
            OnPropertyChanged(nameof(HorizontalMounting));
            Save();
            EnableResetBtn = GetResetButtonStatus();
        }
    }

    public bool TorqueControl
    {
        get => AdditionalFunctionsConfigurator.TorqueControl.Value;
        set
        {
            AdditionalFunctionsConfigurator.TorqueControl.Value = value;
            StsSimulationState.AdditionalFunctions.TorqueControl = value;
            OnPropertyChanged(nameof(TorqueControl));
            Save();
            EnableResetBtn = GetResetButtonStatus();
        }
    }

    public bool BreakawayTorque
    {
        get => AdditionalFunctionsConfigurator.BreakawayTorque.Value;
        set
        {
            AdditionalFunctionsConfigurator.BreakawayTorque.Value = value;
            StsSimulationState.AdditionalFunctions.BreakawayTorque = value;
            OnPropertyChanged(nameof(BreakawayTorque));
            Save();
            EnableResetBtn = GetResetButtonStatus();
        }
    }

    public bool SoftTorque
    {
        get => AdditionalFunctionsConfigurator.SoftTorque.Value;
        set
        {
            AdditionalFunctionsConfigurator.SoftTorque.Value = value;
            StsSimulationState.AdditionalFunctions.SoftTorque = value;
            OnPropertyChanged(nameof(SoftTorque));
            Save();
            EnableResetBtn = GetResetButtonStatus();
        }
    }

    /// <summary>
    /// Same write, mirror, notify, save and recompute sequence as the other feature flags.
    /// </summary>
    public bool DeviceOverloadProtection
    {
        get => AdditionalFunctionsConfigurator.DeviceOverloadProtection.Value;
        set
        {
            AdditionalFunctionsConfigurator.DeviceOverloadProtection.Value = value;
            StsSimulationState.AdditionalFunctions.DeviceOverloadProtection = value;
            OnPropertyChanged(nameof(DeviceOverloadProtection));
            Save();
            EnableResetBtn = GetResetButtonStatus();
        }
    }

    public bool MotorHeating
    {
        get => AdditionalFunctionsConfigurator.MotorHeating.Value;
        set
        {
            AdditionalFunctionsConfigurator.MotorHeating.Value = value;
            StsSimulationState.AdditionalFunctions.MotorHeating = value;
            OnPropertyChanged(nameof(MotorHeating));
            Save();
            EnableResetBtn = GetResetButtonStatus();
        }
    }

    public bool SlowSpeedMode
    {
        get => AdditionalFunctionsConfigurator.SlowSpeedMode.Value;
        set
        {
            AdditionalFunctionsConfigurator.SlowSpeedMode.Value = value;
            StsSimulationState.AdditionalFunctions.SlowSpeedMode = value;
            OnPropertyChanged(nameof(SlowSpeedMode));
            Save();
            EnableResetBtn = GetResetButtonStatus();
        }
    }

    public bool Autoparameterization
    {
        get => AdditionalFunctionsConfigurator.Autoparameterization.Value;
        set
        {
            AdditionalFunctionsConfigurator.Autoparameterization.Value = value;
            StsSimulationState.AdditionalFunctions.Autoparameterization = value;
            OnPropertyChanged(nameof(Autoparameterization));
            Save();
            EnableResetBtn = GetResetButtonStatus();
        }
    }

    public bool PumpCleaning
    {
        get => AdditionalFunctionsConfigurator.PumpCleaning.Value;
        set
        {
            AdditionalFunctionsConfigurator.PumpCleaning.Value = value;
            StsSimulationState.AdditionalFunctions.PumpCleaning = value;
            OnPropertyChanged(nameof(PumpCleaning));
            Save();
            EnableResetBtn = GetResetButtonStatus();
        }
    }

    /// <summary>
    /// Same sequence as the other feature flags; its value also counts towards enabling reset.
    /// </summary>
    public bool AnalogOutput
    {
        get => AdditionalFunctionsConfigurator.AnalogOutput.Value;
        set
        {
            AdditionalFunctionsConfigurator.AnalogOutput.Value = value;
            StsSimulationState.AdditionalFunctions.AnalogOutput = value;
            OnPropertyChanged(nameof(AnalogOutput));
            Save();
            EnableResetBtn = GetResetButtonStatus();
        }
    }

    public bool ConditionMonitoring
    {
        get => AdditionalFunctionsConfigurator.ConditionMonitoring.Value;
        set
        {
            AdditionalFunctionsConfigurator.ConditionMonitoring.Value = value;
            StsSimulationState.AdditionalFunctions.ConditionMonitoring = value;
            OnPropertyChanged(nameof(ConditionMonitoring));
            Save();
            EnableResetBtn = GetResetButtonStatus();
        }
    }

    public bool FullSpeedReverseMode
    {
        get => AdditionalFunctionsConfigurator.FullSpeedReverseMode.Value;
        set
        {
            AdditionalFunctionsConfigurator.FullSpeedReverseMode.Value = value;
            StsSimulationState.AdditionalFunctions.FullSpeedReverseMode = value;
            OnPropertyChanged(nameof(FullSpeedReverseMode));
            Save();
            EnableResetBtn = GetResetButtonStatus();
        }
    }

    public bool ExternalBypassOperation
    {
        get => AdditionalFunctionsConfigurator.ExternalBypassOperation.Value;
        set
        {
            AdditionalFunctionsConfigurator.ExternalBypassOperation.Value = value;
            StsSimulationState.AdditionalFunctions.ExternalBypassOperation = value;
            OnPropertyChanged(nameof(ExternalBypassOperation));
            Save();
            EnableResetBtn = GetResetButtonStatus();
        }
    }

    /// <summary>
    /// Same sequence as the other feature flags; the safety level selection itself is handled
    /// separately through SafetyLevelValue.
    /// </summary>
    public bool SafetyFunctionality
    {
        get => AdditionalFunctionsConfigurator.SafetyFunctionality.Value;
        set
        {
            AdditionalFunctionsConfigurator.SafetyFunctionality.Value = value;
            StsSimulationState.AdditionalFunctions.SafetyFunctionality = value;
            OnPropertyChanged(nameof(SafetyFunctionality));
            Save();
            EnableResetBtn = GetResetButtonStatus();
        }
    }
    /// <summary>
    /// Same sequence as the other feature flags; this flag is also copied again in
    /// UpdateDependencies.
    /// </summary>
    public bool AlternativeStoppingFunction
    {
        get => AdditionalFunctionsConfigurator.AlternativeStoppingFunction.Value;
        set
        {
            AdditionalFunctionsConfigurator.AlternativeStoppingFunction.Value = value;
            StsSimulationState.AdditionalFunctions.AlternativeStoppingFunction = value;
            OnPropertyChanged(nameof(AlternativeStoppingFunction));
            Save();
            EnableResetBtn = GetResetButtonStatus();
        }
    }

    /// <summary>
    /// A numeric value, not a flag, but its setter follows the same mirror, save and recompute
    /// sequence as the flags.
    /// </summary>
    public double StoppingTime
    {
        get => AdditionalFunctionsConfigurator.StoppingTime.Value;
        set
        {
            AdditionalFunctionsConfigurator.StoppingTime.Value = value;
            StsSimulationState.AdditionalFunctions.StoppingTime = value;
            OnPropertyChanged(nameof(StoppingTime));
            Save();
            EnableResetBtn = GetResetButtonStatus();
        }
    }

    /// <summary>
    /// Apart from this setter, a change to the configurator's WebServer object also re-announces
    /// CommunicationModuleValue through the handler attached in the configurator setter.
    /// </summary>
    public bool WebServer
    {
        get => AdditionalFunctionsConfigurator.WebServer.Value;
        set
        {
            AdditionalFunctionsConfigurator.WebServer.Value = value;
            StsSimulationState.AdditionalFunctions.WebServer = value;
            OnPropertyChanged(nameof(WebServer));
            Save();
            EnableResetBtn = GetResetButtonStatus();
        }
    }

    /// <summary>
    /// Shares the OPC UA server change handler that refreshes CommunicationModuleValue.
    /// </summary>
    public bool OpcUaServer
    {
        get => AdditionalFunctionsConfigurator.OpcUaServer.Value;
        set
        {
            AdditionalFunctionsConfigurator.OpcUaServer.Value = value;
            StsSimulationState.AdditionalFunctions.OpcUaServer = value;
            OnPropertyChanged(nameof(OpcUaServer));
            Save();
            EnableResetBtn = GetResetButtonStatus();
        }
    }

    /// <summary>
    /// One of the twenty flags read by GetResetButtonStatus.
    /// </summary>
    public bool ExternalDisplay
    {
        get => AdditionalFunctionsConfigurator.ExternalDisplay.Value;
        set
        {
            AdditionalFunctionsConfigurator.ExternalDisplay.Value = value;
            StsSimulationState.AdditionalFunctions.ExternalDisplay = value;
            OnPropertyChanged(nameof(ExternalDisplay));
            Save();
            EnableResetBtn = GetResetButtonStatus();
        }
    }

    public bool IntegratedDisplay
    {
        get => AdditionalFunctionsConfigurator.IntegratedDisplay.Value;
        set
        {
            AdditionalFunctionsConfigurator.IntegratedDisplay.Value = value;
            StsSimulationState.AdditionalFunctions.IntegratedDisplay = value;
            OnPropertyChanged(nameof(IntegratedDisplay));
            Save();
            EnableResetBtn = GetResetButtonStatus();
        }
    }

    /// <summary>
    /// Follows the same setter sequence as the other flags.
    /// </summary>
    public bool Ip65DoorMountingKit
    {
        get => AdditionalFunctionsConfigurator.Ip65DoorMountingKit.Value;
        set
        {
            AdditionalFunctionsConfigurator.Ip65DoorMountingKit.Value = value;
            StsSimulationState.AdditionalFunctions.Ip65DoorMountingKit = value;
            OnPropertyChanged(nameof(Ip65DoorMountingKit));
            Save();
            EnableResetBtn = GetResetButtonStatus();
        }
    }

    /// <summary>
    /// Copies every configurator value into the simulation state before the base save persists it.
    /// </summary>
    public override void Save()
    {
        UpdateDependencies();
        base.Save();
    }

    /// <summary>
    /// Like Save, but it runs only while SavingDisabler is enabled and marks the load feeder
    /// group's simulation as invalid as part of the save command.
    /// </summary>
    public void SaveWithInvalidStatus()
    {
        UpdateDependencies();
        if (SavingDisabler.IsEnabled)
        {
            // Attaches the updated state to the load model before the command saves that model.
            ElectricalLoadModel.StsSimulationState = StsSimulationState;
            // When SaveCommand is null nothing is saved. Otherwise the callback passed in sets the
            // invalid status to true for LoadFeederGroup on the graph it receives.
            SaveCommand?.ExecuteAsNewPluginCommand(ElectricalLoadModel, "SoftStarterChanged",
                graph => CpdService.CpdDataProvider.SetStsSimulationInvalidStatus(LoadFeederGroup, true, graph));
        }
    }

    /// <summary>
    /// Rebuilds the chart series by running synchronously through the Dispatcher, because the chart
    /// object's change notifications may arrive on another thread.
    /// </summary>
    private void SoftStartCycleChart_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        Dispatcher.Invoke(() =>
        {
            // Clearing first keeps exactly one series in the collection after each rebuild.
            SoftStartCycleCurveData.Clear();
            SoftStartCycleCurveData.Add(new PointSeries()
            {
                Id = "SoftStartCycleSeriesSource",
                Kind = "SoftStartCycleCurve",
                IsVisible = true,
                Points = AddPoints()
            });
            // Also raises a property change for the collection itself, so bindings that read the
            // property again pick up the new series.
            OnPropertyChanged(nameof(SoftStartCycleCurveData));
        });
    }

    /// <summary>
    /// Flattens the points of every entry in SoftStartCycleChart.Value into one list, keeping the
    /// entries in order. For example, entries with 3 and 4 points yield 7 points for the single
    /// series.
    /// </summary>
    private IEnumerable<DataPoint> AddPoints()
    {
        var allPoints = Enumerable.Empty<DataPoint>().ToList();

        // A missing configurator or chart yields an empty list instead of throwing.
        if (AdditionalFunctionsConfigurator?.SoftStartCycleChart is not null)
        {
            for (int i = 0; i < AdditionalFunctionsConfigurator.SoftStartCycleChart.Value.Count; i++)
            {
                // A null entry contributes an empty collection, so it is skipped without breaking
                // the loop.
                allPoints.AddRange(AdditionalFunctionsConfigurator.SoftStartCycleChart.Value[i]?.Points.Select(p => new DataPoint(p.XValue, p.YValue)) ?? []);
            }
        }

        return allPoints;
    }

    /// <summary>
    /// Synchronizes the whole AdditionalFunctions state from the configurator. Selection properties
    /// are stored by key via GetKey, while the view model itself exposes their display values.
    /// </summary>
    private void UpdateDependencies()
    {
        // NumberOfStarts is stored in the state under NumberOfStartsPerHour.
        StsSimulationState.AdditionalFunctions.NumberOfStartsPerHour = NumberOfStarts;
        StsSimulationState.AdditionalFunctions.OnPeriod = OnPeriod;
        StsSimulationState.AdditionalFunctions.SafetyLevel = AdditionalFunctionsConfigurator.SafetyLevel.GetKey(AdditionalFunctionsConfigurator.SafetyLevel.Value);
        StsSimulationState.AdditionalFunctions.AlternativeStoppingFunction = AdditionalFunctionsConfigurator.AlternativeStoppingFunction.Value;
        StsSimulationState.AdditionalFunctions.StoppingMode = AdditionalFunctionsConfigurator.StoppingMode.GetKey(AdditionalFunctionsConfigurator.StoppingMode.Value);
        StsSimulationState.AdditionalFunctions.StoppingTime = StoppingTime;
        StsSimulationState.AdditionalFunctions.CommunicationModule = AdditionalFunctionsConfigurator.CommunicationModule.GetKey(AdditionalFunctionsConfigurator.CommunicationModule.Value);
        StsSimulationState.AdditionalFunctions.WebServer = AdditionalFunctionsConfigurator.WebServer.Value;
        StsSimulationState.AdditionalFunctions.OpcUaServer = AdditionalFunctionsConfigurator.OpcUaServer.Value;
        StsSimulationState.AdditionalFunctions.ExternalDisplay = AdditionalFunctionsConfigurator.ExternalDisplay.Value;
        StsSimulationState.AdditionalFunctions.IntegratedDisplay = AdditionalFunctionsConfigurator.IntegratedDisplay.Value;
        StsSimulationState.AdditionalFunctions.HmiType = AdditionalFunctionsConfigurator.HmiType.GetKey(AdditionalFunctionsConfigurator.HmiType.Value);
        StsSimulationState.AdditionalFunctions.DisplayConnectionCable = AdditionalFunctionsConfigurator.DisplayConnectionCable.GetKey(AdditionalFunctionsConfigurator.DisplayConnectionCable.Value);
        StsSimulationState.AdditionalFunctions.Ip65DoorMountingKit = AdditionalFunctionsConfigurator.Ip65DoorMountingKit.Value;
        StsSimulationState.AdditionalFunctions.SafetyFunctionality = AdditionalFunctionsConfigurator.SafetyFunctionality.Value;
        StsSimulationState.AdditionalFunctions.ExternalBypassOperation = AdditionalFunctionsConfigurator.ExternalBypassOperation.Value;
        StsSimulationState.AdditionalFunctions.ConditionMonitoring = AdditionalFunctionsConfigurator.ConditionMonitoring.Value;
        StsSimulationState.AdditionalFunctions.SideBySideMounting = AdditionalFunctionsConfigurator.SideBySideMounting.Value;
        StsSimulationState.AdditionalFunctions.HorizontalMounting = AdditionalFunctionsConfigurator.HorizontalMounting.Value;
        StsSimulationState.AdditionalFunctions.TorqueControl = AdditionalFunctionsConfigurator.TorqueControl.Value;
        StsSimulationState.AdditionalFunctions.BreakawayTorque = AdditionalFunctionsConfigurator.BreakawayTorque.Value;
        StsSimulationState.AdditionalFunctions.SoftTorque = AdditionalFunctionsConfigurator.SoftTorque.Value;
        StsSimulationState.AdditionalFunctions.DeviceOverloadProtection = AdditionalFunctionsConfigurator.DeviceOverloadProtection.Value;
        StsSimulationState.AdditionalFunctions.MotorHeating = AdditionalFunctionsConfigurator.MotorHeating.Value;
        StsSimulationState.AdditionalFunctions.SlowSpeedMode = AdditionalFunctionsConfigurator.SlowSpeedMode.Value;
        StsSimulationState.AdditionalFunctions.Autoparameterization = AdditionalFunctionsConfigurator.Autoparameterization.Value;
        StsSimulationState.AdditionalFunctions.PumpCleaning = AdditionalFunctionsConfigurator.PumpCleaning.Value;
        StsSimulationState.AdditionalFunctions.AnalogOutput = AdditionalFunctionsConfigurator.AnalogOutput.Value;
        StsSimulationState.AdditionalFunctions.FullSpeedReverseMode = AdditionalFunctionsConfigurator.FullSpeedReverseMode.Value;

        // Refresh runs inside the scope returned by SavingDisabler.DisableScope, which is disposed
        // once all notifications are raised; SaveWithInvalidStatus only saves while SavingDisabler
        // is enabled.
        using (SavingDisabler.DisableScope())
        {
            Refresh();
        }
    }

    /// <summary>
    /// Re-announces every bound configuration property so the view re-reads them all from the
    /// configurator. The error-visibility flags, the chart and EnableResetBtn are not included.
    /// </summary>
    public override void Refresh()
    {
        OnPropertyChanged(nameof(SafetyLevelValue));
        OnPropertyChanged(nameof(AlternativeStoppingFunction));
        OnPropertyChanged(nameof(StoppingMode));
        OnPropertyChanged(nameof(StoppingTime));
        OnPropertyChanged(nameof(CommunicationModuleValue));
        OnPropertyChanged(nameof(WebServer));
        OnPropertyChanged(nameof(OpcUaServer));
        OnPropertyChanged(nameof(ExternalDisplay));
        OnPropertyChanged(nameof(IntegratedDisplay));
        OnPropertyChanged(nameof(HmiTypeValue));
        OnPropertyChanged(nameof(DisplayConnectionCableValue));
        OnPropertyChanged(nameof(Ip65DoorMountingKit));
        OnPropertyChanged(nameof(SafetyFunctionality));
        OnPropertyChanged(nameof(ExternalBypassOperation));
        OnPropertyChanged(nameof(ConditionMonitoring));
        OnPropertyChanged(nameof(SideBySideMounting));
        OnPropertyChanged(nameof(HorizontalMounting));
        OnPropertyChanged(nameof(TorqueControl));
        OnPropertyChanged(nameof(BreakawayTorque));
        OnPropertyChanged(nameof(SoftTorque));
        OnPropertyChanged(nameof(DeviceOverloadProtection));
        OnPropertyChanged(nameof(MotorHeating));
        OnPropertyChanged(nameof(SlowSpeedMode));
        OnPropertyChanged(nameof(Autoparameterization));
        OnPropertyChanged(nameof(PumpCleaning));
        OnPropertyChanged(nameof(AnalogOutput));
        OnPropertyChanged(nameof(FullSpeedReverseMode));
        OnPropertyChanged(nameof(NumberOfStarts));
        OnPropertyChanged(nameof(OnPeriod));
    }
}
