namespace Siemens.Dalrilin.CPD.SoftStarterSimulation.ViewModels;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Cyravex.Base.Ui.Controls;
using Cyravex.Plugin;

using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.SoftStarterSimulation.Common;
using Siemens.Dalrilin.Sts.AppContainer.API;
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums;
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Interfaces;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.LoadConfiguration;


/// <summary>
/// Represents the view model for <see cref="StsLoadConfiguratorControl"/>.
/// </summary>
public class StsLoadConfiguratorViewModel : StsConfigurationViewModel
{
    private ILoadSimulation m_LoadConfigurator;

    private DelegateCommand<object> m_TorqueAtRatedSpeedChangedCommand;

    /// <summary>
    /// Rounded display value, kept separate from the configurator's torque.
    /// </summary>
    private double m_TorqueAtRatedSpeedPreview;

    /// <summary>
    /// Initializes a new instance of the <see cref="StsLoadConfiguratorViewModel"/> class.
    /// </summary>
    /// <param name="device">The device.</param>
    /// <param name="service">The service.</param>
    /// <param name="electricalLoadIecModel">The electrical load model.</param>
    /// <param name="paramterizedCpdPluginCommand">The parameterized CPD plugin command.</param>
    /// <param name="cpdService">The CPD service.</param>
    public StsLoadConfiguratorViewModel(IReadOnlyDevice device, ICpdServiceContainer service, ICpdElectricalLoad electricalLoadIecModel, IParamterizedCpdPluginCommand paramterizedCpdPluginCommand, ICpdService cpdService)
        : base(device, service, electricalLoadIecModel, paramterizedCpdPluginCommand, cpdService)
    {
    }

    /// <summary>
    /// Gets or sets a value indicating whether [expand load configuration].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [expand load configuration]; otherwise, <c>false</c>.
    /// </value>
    public bool ExpandLoadConfiguration
    {
        get
        {
            // Kept as a session key per device, and false when it is not yet stored.
            return GetBooleanSessionKey(Constants.ExpandStsLoadConfiguration, false, Device);
        }

        set
        {
            SetBooleanSessionKey(Constants.ExpandStsLoadConfiguration, value, Device);
        }
    }

    /// <summary>
    /// Gets or sets the load configurator.
    /// </summary>
    /// <value>
    /// The load configurator.
    /// </value>
    public ILoadSimulation LoadConfigurator
    {
        get
        {
            return m_LoadConfigurator;
        }

        set
        {
            if (!this.SetAndNotify(ref m_LoadConfigurator, value))
            {
                return;
            }

            // Runs only when the configurator instance actually changed, because SetAndNotify
            // returned false for the same instance.
            SubscribeToLoadConfigPropertyChanges();

            // Rebuilds the curve and its dependent flags from the new configurator at once. The
            // handler ignores sender and event args, so null args are accepted.
            SelectedLoadTorqueChart_PropertyChanged(this, null);

            TorqueAtRatedSpeedPreview = TorqueAtRatedSpeed;
        }
    }

    /// <summary>
    /// Gets or sets the load type.
    /// </summary>
    /// <value>
    /// The load type.
    /// </value>
    [CustomValidation(typeof(StsConfigurationViewModelValidator), nameof(StsConfigurationViewModelValidator.ValidateLoadType))]
    public string LoadType
    {
        get => LoadConfigurator.LoadType.Value;
        set
        {
            // Nested notifications and updates run with saving off, so the single Save after the
            // scope persists the final state once.
            using (SavingDisabler.DisableScope())
            {
                LoadConfigurator.LoadType.Value = value;
                UpdateLoadTypeSimulationState();

                this.OnPropertyChanged(nameof(TorqueAtRatedSpeed));

                this.OnPropertyChanged(nameof(LoadType));
            }

            Save();
        }
    }

    /// <summary>
    /// Gets or sets the torque at rated speed.
    /// </summary>
    /// <value>
    /// The torque at rated speed.
    /// </value>
    public double TorqueAtRatedSpeed
    {
        get => LoadConfigurator.TorqueAtRatedSpeed.Value;
        set
        {
            // An unchanged value skips the simulation update, the notifications and the save.
            if (TorqueAtRatedSpeed.IsEqual(value))
            {
                return;
            }

            using (SavingDisabler.DisableScope())
            {
                LoadConfigurator.TorqueAtRatedSpeed.Value = value;
                UpdateLoadTypeSimulationState();

                this.OnPropertyChanged(nameof(TorqueAtRatedSpeed));

                // Keeps the preview in step with the committed torque after any clamping the
                // configurator applies.
                TorqueAtRatedSpeedPreview = TorqueAtRatedSpeed;
            }

            Save();
        }
    }

    /// <summary>
    /// Gets or sets the torque at rated speed in preview.
    /// </summary>
    /// <value>
    /// The torque at rated speed in preview.
    /// </value>
    public double TorqueAtRatedSpeedPreview
    {
        get => m_TorqueAtRatedSpeedPreview;
        // The preview keeps two decimals, so 87.456 is shown as 87.46 while the stored torque
        // keeps its full value.
        set => SetAndNotify(ref m_TorqueAtRatedSpeedPreview, Math.Round(value, 2));
    }

    /// <summary>
    /// Gets the torque at rated speed changed command.
    /// </summary>
    /// <value>
    /// The torque at rated speed changed command.
    /// </value>
    public ICommand TorqueAtRatedSpeedChangedCommand => m_TorqueAtRatedSpeedChangedCommand ?? (m_TorqueAtRatedSpeedChangedCommand = new DelegateCommand<object>(TorqueAtRatedSpeedChanged));

    /// <summary>
    /// Gets the maximum torque at rated speed.
    /// </summary>
    /// <value>
    /// The maximum torque at rated speed.
    /// </value>
    public double MaximumTorqueAtRatedSpeed => LoadConfigurator.TorqueAtRatedSpeed.MaximumValue;

    /// <summary>
    /// Gets the minimum torque at rated speed.
    /// </summary>
    /// <value>
    /// The minimum torque at rated speed.
    /// </value>
    public double MinimumTorqueAtRatedSpeed => LoadConfigurator.TorqueAtRatedSpeed.MinimumValue;

    /// <summary>
    /// Gets or sets the load moment of inertia calculation method.
    /// </summary>
    /// <value>
    /// The load moment of inertia calculation method.
    /// </value>
    public string MomentOfInertiaEstimationMethod
    {
        get => LoadConfigurator.MomentOfInertiaEstimationMethod.Value;
        set
        {
            using (SavingDisabler.DisableScope())
            {
                LoadConfigurator.MomentOfInertiaEstimationMethod.Value = value;
                UpdateLoadTypeSimulationState();

                OnPropertyChanged(nameof(MomentOfInertiaEstimationMethod));
            }

            // Saves first and then raises the starting-time notifications, because a new
            // estimation method changes which starting time is valid.
            Save();

            OnPropertyChanged(nameof(StartingTime));
            OnPropertyChanged(nameof(StartingTimeErrorVisibility));
        }
    }

    /// <summary>
    /// Gets or sets the shaft load moment of inertia.
    /// </summary>
    /// <value>
    /// The shaft load moment of inertia.
    /// </value>
    [CustomValidation(typeof(StsConfigurationViewModelValidator), nameof(StsConfigurationViewModelValidator.ValidateMomentOfInertia))]
    public double LoadShaft
    {
        get => LoadConfigurator.LoadShaft.Value;
        set
        {
            using (SavingDisabler.DisableScope())
            {
                LoadConfigurator.LoadShaft.Value = value;
                UpdateLoadTypeSimulationState();

                OnPropertyChanged(nameof(LoadShaft));
            }

            Save();
        }
    }

    /// <summary>
    /// Gets or sets the starting method.
    /// </summary>
    /// <value>
    /// The starting method.
    /// </value>
    public string StartingMethod
    {
        get => LoadConfigurator.StartingMethod.Value;
        set
        {
            using (SavingDisabler.DisableScope())
            {
                LoadConfigurator.StartingMethod.Value = value;
                UpdateLoadTypeSimulationState();

                OnPropertyChanged(nameof(StartingMethod));
            }

            Save();
        }
    }

    /// <summary>
    /// Gets or sets the starting time.
    /// </summary>
    /// <value>
    /// The starting time.
    /// </value>
    [CustomValidation(typeof(StsConfigurationViewModelValidator), nameof(StsConfigurationViewModelValidator.ValidateStartingTime))]
    public double StartingTime
    {
        get => LoadConfigurator.StartingTime.Value;
        set
        {
            using (SavingDisabler.DisableScope())
            {
                LoadConfigurator.StartingTime.Value = value;
                UpdateLoadTypeSimulationState();

                OnPropertyChanged(nameof(StartingTime));
            }

            Save();

            // Raised after Save, because the visibility getter reads the simulation inputs
            // refreshed above.
            OnPropertyChanged(nameof(StartingTimeErrorVisibility));
        }
    }

    /// <summary>
    /// Gets a value indicating whether [starting time error visibility].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [starting time error visibility]; otherwise, <c>false</c>.
    /// </value>
    public bool StartingTimeErrorVisibility
    {
        get
        {
            // A starting time of zero never shows the error. Otherwise validity is judged on the
            // simulation inputs, which must exist or a NullReferenceException follows.
            if (StartingTime.IsZero())
            {
                return false;
            }

            return !StsConfigHelper.IsStartingTimeValid((ILoadTypeInputs)StsSimulationState!.LoadState!.LoadTypeInputs);
        }
    }

    /// <summary>
    /// Gets or sets the type of the load class.
    /// </summary>
    /// <value>
    /// The type of the load class.
    /// </value>
    [CustomValidation(typeof(StsConfigurationViewModelValidator), nameof(StsConfigurationViewModelValidator.ValidateLoadClass))]
    public string LoadClassType
    {
        get => LoadConfigurator.LoadClassType.Value;
        set
        {
            using (SavingDisabler.DisableScope())
            {
                LoadConfigurator.LoadClassType.Value = value;
                // Raised before the simulation update, since the load class change can alter the
                // limit the configurator reports.
                OnPropertyChanged(nameof(RelStartingCurrentLimit));
                UpdateLoadClassSimulationState();

                OnPropertyChanged(nameof(LoadClassType));
            }

            Save();
        }
    }

    /// <summary>
    /// Gets or sets the real starting time.
    /// </summary>
    /// <value>
    /// The real starting time.
    /// </value>
    public double RealStartingTime
    {
        get => LoadConfigurator.RealStartingTime.Value;
        set
        {
            using (SavingDisabler.DisableScope())
            {
                LoadConfigurator.RealStartingTime.Value = value;
                UpdateLoadClassSimulationState();

                OnPropertyChanged(nameof(RealStartingTime));
            }

            Save();
        }
    }

    /// <summary>
    /// Gets or sets the relative starting current limit.
    /// </summary>
    /// <value>
    /// The relative starting current limit.
    /// </value>
    public string RelStartingCurrentLimit
    {
        get => LoadConfigurator.RelStartingCurrentLimit.Value;
        set
        {
            using (SavingDisabler.DisableScope())
            {
                LoadConfigurator.RelStartingCurrentLimit.Value = value;
                UpdateLoadClassSimulationState();

                OnPropertyChanged(nameof(RelStartingCurrentLimit));
            }

            Save();
        }
    }

    /// <summary>
    /// Gets the load moment of inertia calculation methods.
    /// </summary>
    /// <value>
    /// The load moment of inertia calculation methods.
    /// </value>
    public IEnumerable<string> LoadMomentOfInertiaCalculationMethods => LoadConfigurator.MomentOfInertiaEstimationMethod.Items;

    /// <summary>
    /// Gets a value indicating whether is load moment of inertia calculation method manual.
    /// </summary>
    /// <value>
    /// The is load moment of inertia calculation method manual.
    /// </value>
    public bool IsLoadMomentOfInertiaCalculationMethodManual => LoadConfigurator.MomentOfInertiaEstimationMethod.Value == LoadConfigurator.MomentOfInertiaEstimationMethod.Items.ElementAt(0);

    /// <summary>
    /// Gets a value indicating whether is load moment of inertia calculation method starting time.
    /// </summary>
    /// <value>
    /// The is load moment of inertia calculation method starting time.
    /// </value>
    public bool IsLoadMomentOfInertiaCalculationMethodStartingTime => StsConfigHelper.IsLoadMomentOfInertiaCalculationMethodStartingTime(LoadConfigurator);

    /// <summary>
    /// Gets the load configurator header.
    /// </summary>
    /// <value>
    /// The load configurator header.
    /// </value>
    public string LoadConfiguratorHeader => StsConfigHelper.GetLoadConfiguratorHeader(LoadConfigurator);

    /// <summary>
    /// Gets the torque at rated speed display text.
    /// </summary>
    /// <value>
    /// The torque at rated speed display text.
    /// </value>
    public string TorqueAtRatedSpeedDisplayText => StsConfigHelper.GetTorqueAtRatedSpeedDisplayText(LoadConfigurator);

    /// <summary>
    /// Gets the moment of inertia display text.
    /// </summary>
    /// <value>
    /// The moment of inertia display text.
    /// </value>
    public string MomentOfInertiaDisplayText => StsConfigHelper.GetMomentOfInertiaDisplayText(LoadConfigurator);

    /// <summary>
    /// Gets the starting time display text.
    /// </summary>
    /// <value>
    /// The starting time display text.
    /// </value>
    public string StartingTimeDisplayText => StsConfigHelper.GetStartingTimeDisplayText(LoadConfigurator);

    /// <summary>
    /// Gets the estimated starting time display text.
    /// </summary>
    /// <value>
    /// The estimated starting time display text.
    /// </value>
    public string EstimatedStartingTimeDisplayText => StsConfigHelper.GetEstimatedStartingTimeDisplayText(LoadConfigurator);

    /// <summary>
    /// Gets a value indicating whether [is simulation based on load class].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [is simulation based on load class]; otherwise, <c>false</c>.
    /// </value>
    public bool IsSimulationBasedOnLoadClass => StsConfigHelper.IsSimulationBasedOnLoadClass(LoadConfigurator);

    /// <summary>
    /// Gets the simulation based on load type command.
    /// </summary>
    /// <value>
    /// The simulation based on load type command.
    /// </value>
    public ICommand SimulationBasedOnLoadTypeCommand
    {
        get
        {
            // A new command is created on every read, so a binding keeps whichever instance it
            // received.
            return new DelegateCommand<bool>(SetSimulationBasedOnLoadType);
        }
    }

    /// <summary>
    /// Gets the simulation based on load class command.
    /// </summary>
    /// <value>
    /// The simulation based on load class command.
    /// </value>
    public ICommand SimulationBasedOnLoadClassCommand
    {
        get
        {
            // A new command is created on every read, as with the load-type command.
            return new DelegateCommand<bool>(SetSimulationBasedOnLoadClass);
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [motor overload protection].
    /// </summary>
    /// <value>
    /// <c>true</c> if [motor overload protection]; otherwise, <c>false</c>.
    /// </value>
    public bool MotorOverloadProtection
    {
        get => LoadConfigurator.MotorOverloadProtection.Value;
        set
        {
            LoadConfigurator.MotorOverloadProtection.Value = value;
            // The configurator and the simulation state are written together so that both hold the
            // same protection flags.
            StsSimulationState!.AdditionalFunctions.MotorOverloadProtection = value;

            OnPropertyChanged(nameof(MotorOverloadProtection));
            // The ATEX validation and the protection message both depend on this flag.
            OnPropertyChanged(nameof(AtexCertification));
            OnPropertyChanged(nameof(ExCertificationMotorProtectionTypeMsg));

            Save();
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [thermistor motor protection].
    /// </summary>
    /// <value>
    /// <c>true</c> if [thermistor motor protection]; otherwise, <c>false</c>.
    /// </value>
    public bool ThermistorMotorProtection
    {
        get => LoadConfigurator.ThermistorMotorProtection.Value;
        set
        {
            LoadConfigurator.ThermistorMotorProtection.Value = value;
            StsSimulationState!.AdditionalFunctions.ThermistorMotorProtection = value;

            OnPropertyChanged(nameof(ThermistorMotorProtection));
            OnPropertyChanged(nameof(AtexCertification));
            OnPropertyChanged(nameof(ExCertificationMotorProtectionTypeMsg));

            Save();
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [atex certification].
    /// </summary>
    /// <value>
    /// <c>true</c> if [atex certification]; otherwise, <c>false</c>.
    /// </value>
    [CustomValidation(typeof(StsConfigurationViewModelValidator), nameof(StsConfigurationViewModelValidator.ValidateLoadTypeExCertification))]
    public bool AtexCertification
    {
        get => LoadConfigurator.AtexCertification.Value;
        set
        {
            // Returning on an unchanged value stops a repeated save and a notification round trip.
            // The configurator's own change event leads back here through the bindings.
            if (LoadConfigurator.AtexCertification.Value == value)
                {
                return;
                }

            LoadConfigurator.AtexCertification.Value = value;
            StsSimulationState!.AdditionalFunctions.AtexCertification = value;
            // Re-copies both protection flags from the configurator, so the simulation state
            // matches whatever the configurator holds after the ATEX change.
            StsSimulationState!.AdditionalFunctions.MotorOverloadProtection = LoadConfigurator.MotorOverloadProtection.Value;
            StsSimulationState!.AdditionalFunctions.ThermistorMotorProtection = LoadConfigurator.ThermistorMotorProtection.Value;

            OnPropertyChanged(nameof(AtexCertification));
            OnPropertyChanged(nameof(MotorOverloadProtection));
            OnPropertyChanged(nameof(ThermistorMotorProtection));
            OnPropertyChanged(nameof(ExCertificationMotorProtectionTypeMsg));

            Save();
        }
    }

    public string ExCertificationMotorProtectionTypeMsg
    {
        get
        {
            // Only reads the flags and returns the text, despite the method's name.
            return SetExCertificationMotorProtectionType();
        }
    }

    public string ExCertificationWarning
    {
        get
        {
            // The text is looked up again on each read in the current culture. StsAppContainer
            // must be set.
            return ElectricalLoadModel.StsAppContainer!.GetText("Information_ATEXCerticationRequiresAtLeastOneMotorOverloadProtection", CurrentCulture);
        }
    }

    /// <summary>
    /// Gets the message describing the motor protection of an ATEX certified motor.
    /// </summary>
    /// <returns>The message, or an empty string if none applies.</returns>
    public string SetExCertificationMotorProtectionType()
    {
        // A message appears only while ATEX certification is set: both protections give the
        // complete message, one gives its own message, and none gives an empty string.
        if (LoadConfigurator.MotorOverloadProtection.Value && LoadConfigurator.ThermistorMotorProtection.Value && LoadConfigurator.AtexCertification.Value)
        {
            return TextProvider.GetText("StsWithCompleteMotorProtectionMessage", CurrentCulture);
        }

        if (LoadConfigurator.MotorOverloadProtection.Value && !LoadConfigurator.ThermistorMotorProtection.Value && LoadConfigurator.AtexCertification.Value)
        {
            return TextProvider.GetText("StsWithMotorOverLoadProtectionMessage", CurrentCulture);
        }

        if (LoadConfigurator.ThermistorMotorProtection.Value && !LoadConfigurator.MotorOverloadProtection.Value && LoadConfigurator.AtexCertification.Value)
        {
            return TextProvider.GetText("StsThermistorMotorProtectionMessage", CurrentCulture);
        }

        return string.Empty;
    }

    /// <summary>
    /// Gets the load torque curve data.
    /// </summary>
    /// <value>
    /// The load torque curve data.
    /// </value>
    public IList<PointSeries> LoadTorqueCurveData { get; } = new ObservableCollection<PointSeries>();

    private void SubscribeToLoadConfigPropertyChanges()
    {
        // Handlers are attached to the configurator held at the moment of assignment.
        m_LoadConfigurator.SelectedLoadTorqueChart.PropertyChanged += SelectedLoadTorqueChart_PropertyChanged;
        m_LoadConfigurator.MomentOfInertiaEstimationMethod.PropertyChanged += MomentOfInertiaEstimationMethod_PropertyChanged;
        m_LoadConfigurator.LoadShaft.PropertyChanged += LoadShaft_PropertyChanged;
        m_LoadConfigurator.RealStartingTime.PropertyChanged += RealStartingTime_PropertyChanged;
        m_LoadConfigurator.TorqueAtRatedSpeed.PropertyChanged += TorqueAtRatedSpeed_PropertyChanged;
        m_LoadConfigurator.MotorOverloadProtection.PropertyChanged += MotorOverloadProtectionChanged;
        // Thermistor protection and ATEX certification share one handler because each affects the
        // same three bound flags.
        m_LoadConfigurator.ThermistorMotorProtection.PropertyChanged += MotorWithThermistorWithExCertificationChanged;
        m_LoadConfigurator.AtexCertification.PropertyChanged += MotorWithThermistorWithExCertificationChanged;
    }

    private void TorqueAtRatedSpeed_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Bindings refreshed here must not trigger a save of their own.
        using (SavingDisabler.DisableScope())
        {
            OnPropertyChanged(nameof(TorqueAtRatedSpeed));
            OnPropertyChanged(nameof(MaximumTorqueAtRatedSpeed));
            OnPropertyChanged(nameof(MinimumTorqueAtRatedSpeed));

            // An external torque change also resets the preview to the committed value.
            TorqueAtRatedSpeedPreview = TorqueAtRatedSpeed;
        }
    }

    /// <summary>
    /// Handles changes of the motor overload protection.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">Event args.</param>
    private void MotorOverloadProtectionChanged(object sender, PropertyChangedEventArgs e)
    {
        // While simulating by load class, overload protection cannot be switched off. Both the
        // configurator and the simulation state are held at true.
        if (LoadConfigurator.IsSimulationBasedOnLoadClass.Value)
        {
            LoadConfigurator.MotorOverloadProtection.Value = true;
            StsSimulationState!.AdditionalFunctions.MotorOverloadProtection = true;
        }

        OnPropertyChanged(nameof(MotorOverloadProtectionChanged));
        SetExCertificationMotorProtectionType();
        OnPropertyChanged(nameof(MotorOverloadProtection));
        OnPropertyChanged(nameof(AtexCertification));
        OnPropertyChanged(nameof(ExCertificationMotorProtectionTypeMsg));
    }

    /// <summary>
    /// Handles changes of the thermistor motor protection and the ATEX certification.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event args.</param>
    private void MotorWithThermistorWithExCertificationChanged(object sender, PropertyChangedEventArgs e)
    {
        OnPropertyChanged(nameof(MotorOverloadProtection));
        OnPropertyChanged(nameof(ThermistorMotorProtection));
        OnPropertyChanged(nameof(AtexCertification));
    }

    private void RealStartingTime_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        using (SavingDisabler.DisableScope())
        {
            OnPropertyChanged(nameof(RealStartingTime));
        }
    }

    private void SelectedLoadTorqueChart_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Invoke runs synchronously on the UI thread, so the bound collection is only changed
        // there and is already refilled before the notifications below are raised.
        Dispatcher.Invoke(() =>
        {
            // LoadTorqueCurveData
            LoadTorqueCurveData.Clear();
            // Only the first chart in the selection is plotted, and an empty selection gives an
            // empty series. Select is deferred, so the points are read from the chart again each
            // time the series is enumerated.
            LoadTorqueCurveData.Add(new PointSeries
            {
                Id = "LoadTorqueCurveSeriesSource",
                Kind = "LoadTorqueCurve",
                IsVisible = true,
                Points = LoadConfigurator.SelectedLoadTorqueChart.Value.Count <= 0 ? Enumerable.Empty<DataPoint>() : LoadConfigurator.SelectedLoadTorqueChart.Value.FirstOrDefault()?.Points.Select(p => new DataPoint(p.XValue, p.YValue)),
            });
        });

        // Notify everything that is linked to that collection.
        using (SavingDisabler.DisableScope())
        {
            OnPropertyChanged(nameof(LoadTorqueCurveData));
            OnPropertyChanged(nameof(LoadConfiguratorHeader));
            OnPropertyChanged(nameof(IsLoadMomentOfInertiaCalculationMethodManual));
            OnPropertyChanged(nameof(IsLoadMomentOfInertiaCalculationMethodStartingTime));
        }
    }

    private void MomentOfInertiaEstimationMethod_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        using (SavingDisabler.DisableScope())
        {
            OnPropertyChanged(nameof(LoadMomentOfInertiaCalculationMethods));
            OnPropertyChanged(nameof(MomentOfInertiaEstimationMethod));
        }
    }

    private void LoadShaft_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        using (SavingDisabler.DisableScope())
        {
            OnPropertyChanged(nameof(LoadShaft));
        }
    }

    private void UpdateLoadTypeSimulationState()
    {
        // Without a simulation load state only the configurator is updated, and nothing is
        // mirrored.
        if (StsSimulationState?.LoadState == null)
        {
            return;
        }

        // The simulation receives keys obtained through GetKey, not the displayed strings.
        StsSimulationState.LoadState.LoadTypeInputs.StartingMethod = LoadConfigurator.StartingMethod.GetKey(LoadConfigurator.StartingMethod.Value);
        StsSimulationState.LoadState.LoadTypeInputs.LoadCurveType = LoadConfigurator.LoadType.GetKey(LoadConfigurator.LoadType.Value);
        // NaN from an unset or cleared field is passed to the simulation as 0.
        StsSimulationState.LoadState.LoadTypeInputs.MomentOfInertia = double.IsNaN(m_LoadConfigurator.LoadShaft.Value) ? 0 : m_LoadConfigurator.LoadShaft.Value;
        StsSimulationState.LoadState.LoadTypeInputs.MomentOfInertiaCalculationMethod = LoadConfigurator.MomentOfInertiaEstimationMethod.GetKey(LoadConfigurator.MomentOfInertiaEstimationMethod.Value);
        // The cast truncates toward zero, so a torque of 87.9 reaches the simulation as 87
        // percent, not 88.
        StsSimulationState.LoadState.LoadTypeInputs.PercentageTorqueAtRatedSpeed = (int)LoadConfigurator.TorqueAtRatedSpeed.Value;
        // NaN becomes 0 here as well.
        StsSimulationState.LoadState.LoadTypeInputs.StartingTimeForMoICalculation = double.IsNaN(LoadConfigurator.StartingTime.Value) ? 0 : LoadConfigurator.StartingTime.Value;
    }

    private void UpdateLoadClassSimulationState()
    {
        if (StsSimulationState?.LoadState == null)
        {
            return;
        }

        // The load class is passed as its key, like the load type inputs.
        StsSimulationState.LoadState.LoadClassInputs.LoadClass = LoadConfigurator.LoadClassType.GetKey(LoadConfigurator.LoadClassType.Value);
        // Strings must match exactly and culture-free: "2.0", "1,5", null or any unlisted text all
        // fall back to OnePointFive rather than failing.
        StsSimulationState.LoadState.LoadClassInputs.RelativeStartingCurrentLimit = LoadConfigurator.RelStartingCurrentLimit.Value switch
        {
            "1.5" => RelativeStartingCurrentLimit.RelativeStartingCurrent_150,
            "2" => RelativeStartingCurrentLimit.RelativeStartingCurrent_200,
            "2.5" => RelativeStartingCurrentLimit.RelativeStartingCurrent_250,
            "3" => RelativeStartingCurrentLimit.RelativeStartingCurrent_300,
            "3.5" => RelativeStartingCurrentLimit.RelativeStartingCurrent_350,
            "4" => RelativeStartingCurrentLimit.RelativeStartingCurrent_400,
            "4.5" => RelativeStartingCurrentLimit.RelativeStartingCurrent_450,
            "5" => RelativeStartingCurrentLimit.RelativeStartingCurrent_500,
            "5.5" => RelativeStartingCurrentLimit.RelativeStartingCurrent_550,
            "6" => RelativeStartingCurrentLimit.RelativeStartingCurrent_600,
            "6.5" => RelativeStartingCurrentLimit.RelativeStartingCurrent_650,
            "7" => RelativeStartingCurrentLimit.RelativeStartingCurrent_700,
            "7.5" => RelativeStartingCurrentLimit.RelativeStartingCurrent_750,
            "8" => RelativeStartingCurrentLimit.RelativeStartingCurrent_800,
            _ => RelativeStartingCurrentLimit.RelativeStartingCurrent_150,
        };
        // NaN becomes 0 here as well.
        StsSimulationState.LoadState.LoadClassInputs.EstimatedStartingTime = double.IsNaN(LoadConfigurator.RealStartingTime.Value) ? 0 : LoadConfigurator.RealStartingTime.Value;
    }

    private void TorqueAtRatedSpeedChanged(object value)
    {
        if (value is string strValue)
        {
            // Parses with the current culture, so "12,5" reads as 12.5 under a comma-decimal
            // culture. Text that does not parse is ignored and the torque stays as it was.
            if (double.TryParse(strValue, System.Globalization.NumberStyles.Float, CurrentCulture, out var intValue))
            {
                TorqueAtRatedSpeed = intValue;
            }
        }
        else if (value is double doubleValue)
        {
            // Values that are neither string nor double are ignored.
            TorqueAtRatedSpeed = doubleValue;
        }
    }

    private void SetSimulationBasedOnLoadType(bool isChecked)
    {
        if (LoadConfigurator == null)
        {
            return;
        }

        // A checked load-type option means load-class mode is off, hence the negation.
        StsSimulationState.LoadState.IsSimulationBasedOnLoadClass = !isChecked;
        LoadConfigurator.IsSimulationBasedOnLoadClass.Value = !isChecked;

        // The nested setters run inside this scope, and one Save follows it.
        using (SavingDisabler.DisableScope())
        {
            // Switching modes resets the load-class inputs to a starting time of 5 and the first
            // load class.
            LoadClassType = LoadConfigurator.LoadClassType.Items.FirstOrDefault();
            RealStartingTime = 5;
            // Picks the sixth entry of the current limit list as the default. A list with fewer
            // than six entries throws ArgumentOutOfRangeException here.
            RelStartingCurrentLimit = LoadConfigurator.RelStartingCurrentLimit.Items.ElementAt(5);
            OnPropertyChanged(nameof(IsSimulationBasedOnLoadClass));
            OnPropertyChanged(nameof(LoadClassType));
        }

        Save();
    }

    private void SetSimulationBasedOnLoadClass(bool isChecked)
    {
        if (LoadConfigurator == null)
        {
            return;
        }

        StsSimulationState.LoadState.IsSimulationBasedOnLoadClass = isChecked;
        LoadConfigurator.IsSimulationBasedOnLoadClass.Value = isChecked;

        using (SavingDisabler.DisableScope())
        {
            LoadType = LoadConfigurator.LoadType.Items.FirstOrDefault();
            // Resets torque to 100. If it is already 100 the setter's equality check skips the
            // update.
            TorqueAtRatedSpeed = 100;
            // Defaults to the second estimation method when there is more than one, otherwise to
            // the first. An empty list gives null.
            MomentOfInertiaEstimationMethod = LoadConfigurator.MomentOfInertiaEstimationMethod.Items.Count() > 1 ? LoadConfigurator.MomentOfInertiaEstimationMethod.Items.ElementAt(1) : LoadConfigurator.MomentOfInertiaEstimationMethod.Items.FirstOrDefault();
            OnPropertyChanged(nameof(LoadType));
            OnPropertyChanged(nameof(IsSimulationBasedOnLoadClass));
            // In load-class mode the simulation always runs with motor overload protection and
            // current limiting on.
            StsSimulationState.AdditionalFunctions.MotorOverloadProtection = true;
            StsSimulationState.ApplicationParameters.IsCurrentLimiting = true;
        }

        Save();
    }
}
