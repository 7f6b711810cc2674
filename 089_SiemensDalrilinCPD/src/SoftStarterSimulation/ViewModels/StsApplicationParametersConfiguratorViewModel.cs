/*
 * Connects a soft starter application parameter simulator to the UI. Each setter writes the user's
 * value into the simulator's parameter object and into StsSimulationState.ApplicationParameters,
 * raises change notifications inside a SavingDisabler scope, and then calls Save once. Assigning
 * ApplicationParametersConfigurator subscribes to the simulator's per-parameter PropertyChanged
 * events, so changes made on the simulator side flow back to the bindings. The same assignment
 * immediately rebuilds the torque and current charts and the preview values. The chart handlers
 * copy simulator series into PointSeries collections on the dispatcher and derive axis maxima and
 * a starting current factor. Nearly every member reads through ApplicationParametersConfigurator,
 * so it has to be assigned before bindings or commands touch them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Cyravex.Base.Ui.Controls;
using Cyravex.Plugin;
using Cyravex.Shared;
using Siemens.CPD.LineSideDevices;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Load;
using Siemens.Dalrilin.CPD.SoftStarterSimulation.Common;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.ApplicationParametersConfiguration;
using Sts.Engine;

// ReSharper disable ExplicitCallerInfoArgument
// ReSharper disable AssignNullToNotNullAttribute
// ReSharper disable ExplicitCallerInfoArgument

namespace Siemens.Dalrilin.CPD.SoftStarterSimulation.ViewModels
{
    /// <summary>
    /// ViewModel class for STS application parameters configuration.
    /// </summary>
    public class StsApplicationParametersConfiguratorViewModel : StsConfigurationViewModel
    {
        #region private fields

        /// <summary>
        /// Backing field of ApplicationParametersConfigurator. It is assigned through the property
        /// so that RegisterOnChanged and the initial chart refresh run. RegisterOnChanged then
        /// reads this field directly.
        /// </summary>
        private IApplicationParametersSimulation m_ApplicationParametersConfigurator;

        /// <summary>
        /// Holds the in-progress relative current limit shown to the user, separately from the
        /// committed value in the simulator. It is validated on its own and reset to the committed
        /// value after every commit.
        /// </summary>
        private double m_RelativeStartingCurrentLimitPreview;

        /// <summary>
        /// Created lazily on first access of RelativeStartingCurrentLimitChangedCommand and reused
        /// afterwards. This differs from the start commands, which build a new instance on every
        /// read.
        /// </summary>
        private DelegateCommand<object> m_RelativeStartingCurrentLimitChangedCommand;

        /// <summary>
        /// Created lazily on first access of StartingVoltageChangedCommand and reused afterwards.
        /// </summary>
        private DelegateCommand<object> m_StartingVoltageChangedCommand;

        /// <summary>
        /// Preview of the starting voltage. Unlike the relative limit preview it is stored without
        /// rounding. It is resynced whenever StartingVoltage changes, from either the UI or the
        /// simulator.
        /// </summary>
        private double m_StartingVoltagePreview;
        #endregion

        #region public properties
        /// <summary>
        /// Gets or sets the speed maximum value.
        /// </summary>
        public double SpeedMaxValue { get; set; }

        /// <summary>
        /// Gets or sets the torque maximum value.
        /// </summary>
        public double TorqueMaxValue { get; set; }

        /// <summary>
        /// Gets or sets the current maximum value.
        /// </summary>
        public double CurrentMaxValue { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [expand application parameter].
        /// </summary>
        public bool ExpandApplicationParameter
        {
            get
            {
                // The expanded state is kept as a session key scoped to Device. It reads as false
                // until a value has been stored for that device.
                return GetBooleanSessionKey(Constants.ExpandStsApplicationParametersConfiguration, false, Device);
            }

            set
            {
                SetBooleanSessionKey(Constants.ExpandStsApplicationParametersConfiguration, value, Device);
            }
        }

        /// <summary>
        /// Gets the application parameter header.
        /// </summary>
        public string ApplicationParameterHeader => StsConfigHelper.GetApplicationParameterHeader(CpdService.TextProvider);
        #endregion

        #region private properties

        /// <summary>
        /// Gets or sets the application parameter configurator.
        /// </summary>
        public IApplicationParametersSimulation ApplicationParametersConfigurator
        {
            get => m_ApplicationParametersConfigurator;

            set
            {
                // When SetAndNotify reports no change, the method returns here. This keeps the
                // handlers below from being subscribed a second time for the same simulator.
                if (!SetAndNotify(ref m_ApplicationParametersConfigurator, value))
                {
                    return;
                }

                // Order matters. Handlers are subscribed first, then both chart handlers are
                // called directly with null event args, which they ignore. This fills the charts
                // without waiting for a simulator event. Finally both previews are synced to the
                // new simulator's values.
                RegisterOnChanged();
                TorqueOverSpeedChart_PropertyChanged(this, null);
                CurrentOverSpeedChart_PropertyChanged(this, null);
                RelativeStartingCurrentLimitPreview = RelativeStartingCurrentLimit;
                StartingVoltagePreview = StartingVoltage;
            }
        }

        /// <summary>
        /// Gets the expected minimum rel. starting current limit.
        /// </summary>
        public double ExpectedMinimumRelStartingCurrentLimit => ApplicationParametersConfigurator.ExpectedMinimumRelStartingCurrentLimit.Value;

        /// <summary>
        /// Text for visualize the minimum value for RelativeStartingCurrentLimit
        /// </summary>
        public string ExpectedMinimumRelStartingCurrentLimitToolTip => string.Format(CurrentCulture, TextProvider.GetText("SelectEnterHigherValueRequest", this.CurrentCulture), ExpectedMinimumRelStartingCurrentLimit);

        /// <summary>
        /// Gets or sets the relative starting current limit.
        /// </summary>
        public double RelativeStartingCurrentLimit
        {
            // No local copy is kept. Every read goes to the simulator's parameter object.
            get => ApplicationParametersConfigurator.RelativeStartingCurrentLimit.Value;

            set
            {
                // An unchanged value returns early, so no state write and no Save happen. IsEqual
                // decides equality for the doubles.
                if (RelativeStartingCurrentLimit.IsEqual(value))
                {
                    return;
                }

                // The simulator write, the simulation state mirror and the notifications all
                // happen while saving is disabled. The single Save after the scope then persists
                // the combined result.
                using (SavingDisabler.DisableScope())
                {
                    ApplicationParametersConfigurator.RelativeStartingCurrentLimit.Value = value;
                    // Mirrors the value into the shared simulation state so it matches the
                    // simulator.
                    StsSimulationState.ApplicationParameters.CurrentLimiting.RelativeStartingCurrentLimit = value;
                    OnPropertyChanged();
                    // The expected minimum and its tooltip are re-read after the limit changes.
                    OnPropertyChanged(nameof(ExpectedMinimumRelStartingCurrentLimit));
                    OnPropertyChanged(nameof(ExpectedMinimumRelStartingCurrentLimitToolTip));
                    // Resets the preview to the committed value. The preview setter rounds it to
                    // two decimals.
                    RelativeStartingCurrentLimitPreview = RelativeStartingCurrentLimit;
                }

                Save();
            }
        }

        /// <summary>
        /// Gets or sets the absolute starting current limit.
        /// </summary>
        [CustomValidation(typeof(StsConfigurationViewModelValidator), nameof(StsConfigurationViewModelValidator.ValidateAbsoluteStartingCurrent))]
        public double AbsoluteStartingCurrentLimit
        {
            // Both getter and setter pass the value through
            // StsConfigHelper.GetAbsoluteStartingCurrentLimit with the load model. What is
            // displayed and what is stored therefore go through the same transformation.
            get => StsConfigHelper.GetAbsoluteStartingCurrentLimit(ApplicationParametersConfigurator.AbsoluteStartingCurrentLimit.Value, ElectricalLoadModel);

            set
            {
                // There is no equality check here, so every assignment writes both stores and
                // saves, even when the value is unchanged.
                using (SavingDisabler.DisableScope())
                {
                    // The normalised value, not the raw input, is what the simulator and the
                    // simulation state receive.
                    var normalisedLimit = StsConfigHelper.GetAbsoluteStartingCurrentLimit(value, ElectricalLoadModel);
                    ApplicationParametersConfigurator.AbsoluteStartingCurrentLimit.Value = normalisedLimit;
                    StsSimulationState.ApplicationParameters.CurrentLimiting.AbsoluteStartingCurrentLimit = normalisedLimit;
                    OnPropertyChanged();
                    // RelativeStartingCurrentLimit is notified too, so its binding re-reads the
                    // simulator after the absolute limit changes.
                    OnPropertyChanged(nameof(RelativeStartingCurrentLimit));
                }

                Save();
                // Raised after Save, outside the disabler scope. The visibility depends on the
                // value just stored and on the load model.
                OnPropertyChanged(nameof(AbsoluteStartingCurrentLimitVisibility));
            }
        }

        /// <summary>
        /// Gets a value indicating whether [absolute starting current limit visibility].
        /// </summary>
        public bool AbsoluteStartingCurrentLimitVisibility => !AbsoluteStartingCurrentLimit.IsZero() && !StsConfigHelper.IsAbsoluteStartingCurrentLimitValid(ElectricalLoadModel);
        
        /// <summary>
        /// Gets or sets the starting voltage.
        /// </summary>
        public double StartingVoltage
        {
            // Read straight from the simulator's StartingVoltage parameter.
            get => ApplicationParametersConfigurator.StartingVoltage.Value;

            set
            {
                // An equal value skips the write, the notifications and the Save.
                if (StartingVoltage.IsEqual(value))
                {
                    return;
                }

                using (SavingDisabler.DisableScope())
                {
                    ApplicationParametersConfigurator.StartingVoltage.Value = value;
                    // The value is read back from the simulator and truncated to an integer for
                    // the simulation state. For example, 35.8 is stored there as 35, while the
                    // simulator keeps 35.8.
                    StsSimulationState.ApplicationParameters.VoltageRamp.StartingVoltage = (int)ApplicationParametersConfigurator.StartingVoltage.Value;
                    OnPropertyChanged();
                    // Keeps the preview equal to the committed voltage after an edit from the UI.
                    StartingVoltagePreview = StartingVoltage;
                }

                Save();
            }
        }

        /// <summary>
        /// Gets or sets the voltage ramp starting time.
        /// </summary>
        [CustomValidation(typeof(StsConfigurationViewModelValidator), nameof(StsConfigurationViewModelValidator.ValidateVoltageRampStartingTime))]
        public double VoltageRampStartingTime
        {
            // Maps to the simulator's StartingTime parameter and to RampUpTime in the simulation
            // state.
            get => ApplicationParametersConfigurator.StartingTime.Value;

            set
            {
                // As with the absolute limit, there is no equality check, so every assignment
                // saves.
                using (SavingDisabler.DisableScope())
                {
                    ApplicationParametersConfigurator.StartingTime.Value = value;
                    StsSimulationState.ApplicationParameters.VoltageRamp.RampUpTime = value;
                    OnPropertyChanged();
                    // The warning visibility depends on
                    // StsConfigHelper.IsSoftStarterVoltageRampValid for the new time, so it is
                    // re-raised together with the value.
                    OnPropertyChanged(nameof(VoltageRampStartingTimeVisibility));
                }

                Save();
            }
        }

        /// <summary>
        /// Gets a value indicating whether [voltage ramp starting time visibility].
        /// </summary>
        public bool VoltageRampStartingTimeVisibility => !VoltageRampStartingTime.IsZero() && !StsConfigHelper.IsSoftStarterVoltageRampValid(VoltageRampStartingTime);


        /// <summary>
        /// Gets the start with current limiting command.
        /// </summary>
        public ICommand StartWithCurrentLimitingCommand => new DelegateCommand<bool>(StartWithCurrentLimiting);

        /// <summary>
        /// Handler for the "with current limiting" option. isChecked is written as-is to both the
        /// simulator and the simulation state. Dependent properties are then refreshed and the
        /// change is saved once.
        /// </summary>
        private void StartWithCurrentLimiting(bool isChecked)
        {
            ApplicationParametersConfigurator.IsCurrentLimiting.Value = isChecked;

            StsSimulationState.ApplicationParameters.IsCurrentLimiting = isChecked;

            // IsCurrentLimiting is raised before the disabler scope. Only the properties that
            // depend on it are raised inside the scope.
            OnPropertyChanged(nameof(IsCurrentLimiting));
            using (SavingDisabler.DisableScope())
            {
                OnPropertyChanged(nameof(AbsoluteStartingCurrentLimit));
                OnPropertyChanged(nameof(IsRelativeCurrentLimitVisible));
                OnPropertyChanged(nameof(CurrentLimitingTextVisibility));
            }
            Save();
        }

        /// <summary>
        /// Gets the start without current limiting command.
        /// </summary>
        public ICommand StartWithoutCurrentLimitingCommand => new DelegateCommand<bool>(StartWithoutCurrentLimiting);

        /// <summary>
        /// Handler for the "without current limiting" option. isChecked is inverted, so checking
        /// this option (true) sets IsCurrentLimiting to false in both stores.
        /// </summary>
        private void StartWithoutCurrentLimiting(bool isChecked)
        {
            ApplicationParametersConfigurator.IsCurrentLimiting.Value = !isChecked;

            StsSimulationState.ApplicationParameters.IsCurrentLimiting = !isChecked;

            // Copies the simulator's current ramp time into the simulation state when switching
            // modes, so both stores hold the same RampUpTime.
            StsSimulationState.ApplicationParameters.VoltageRamp.RampUpTime = VoltageRampStartingTime;

            OnPropertyChanged(nameof(IsCurrentLimiting));
            using (SavingDisabler.DisableScope())
            {
                // The voltage ramp fields are re-raised so their bindings read the simulator's
                // values for the ramp mode.
                OnPropertyChanged(nameof(StartingVoltage));
                OnPropertyChanged(nameof(VoltageRampStartingTime));
                OnPropertyChanged(nameof(IsRelativeCurrentLimitVisible));
                OnPropertyChanged(nameof(CurrentLimitingTextVisibility));
            }
            Save();
        }

        /// <summary>
        /// Gets a value indicating whether this instance is current limiting.
        /// </summary>
        public bool IsCurrentLimiting => StsConfigHelper.IsCurrentLimiting(ApplicationParametersConfigurator);

        /// <summary>
        /// Gets a value indicating whether [current limiting text visibility].
        /// </summary>
        public bool CurrentLimitingTextVisibility => IsCurrentLimiting && !StsSimulationState.LoadState.IsSimulationBasedOnLoadClass;

        /// <summary>
        /// Gets the absolute starting current limit display text.
        /// </summary>
        /// <value>
        /// The absolute starting current limit display text.
        /// </value>
        public string AbsoluteStartingCurrentLimitDisplayText => StsConfigHelper.GetAbsoluteStartingCurrentLimitDisplayText(ApplicationParametersConfigurator);

        /// <summary>
        /// Gets the voltage ramp starting time display text.
        /// </summary>
        /// <value>
        /// The voltage ramp starting time display text.
        /// </value>
        public string VoltageRampStartingTimeDisplayText => StsConfigHelper.GetVoltageRampStartingTimeDisplayText(ApplicationParametersConfigurator);

        /// <summary>
        /// Gets the absolute starting torque display text.
        /// </summary>
        /// <value>
        /// The absolute starting torque display text.
        /// </value>
        public string AbsoluteStartingTorqueDisplayText => StsConfigHelper.GetAbsoluteStartingTorqueDisplayText(ApplicationParametersConfigurator);

        /// <summary>
        /// Gets the real starting time display text.
        /// </summary>
        /// <value>
        /// The real starting time display text.
        /// </value>
        public string RealStartingTimeDisplayText => StsConfigHelper.GetRealStartingTimeDisplayText(ApplicationParametersConfigurator);

        /// <summary>
        /// Gets the voltage ramp summary text.
        /// </summary>
        /// <value>
        /// The voltage ramp summary text.
        /// </value>
		public string VoltageRampSummaryText => ApplicationParametersConfigurator.StartingVoltage.Value + " % " + ApplicationParametersConfigurator.VoltageRampText.DisplayText;

        /// <summary>
        /// Gets the starting voltage display text.
        /// </summary>
        /// <value>
        /// The starting voltage display text.
        /// </value>
        public string StartingVoltageDisplayText => StsConfigHelper.GetStartingVoltageDisplayText(ApplicationParametersConfigurator);

        /// <summary>
        /// Gets the config expander collapsed command.
        /// </summary>
        /// <value>
        /// The config expander collapsed command.
        /// </value>
        public ICommand ConfiguratorExpanderCollapsedCommand => new DelegateCommand(ConfiguratorExpanderCollapsed);

        /// <summary>
        /// When the expander collapses, the summary text is refreshed so the header reflects the
        /// latest starting voltage and ramp text.
        /// </summary>
        private void ConfiguratorExpanderCollapsed()
        {
            OnPropertyChanged(nameof(VoltageRampSummaryText));
        }

        /// <summary>
        /// Gets the starting current factor.
        /// </summary>
        public double StartingCurrentFactor { get; private set; }

        /// <summary>
        /// Gets a value indicating whether is voltage ramp enabled.
        /// </summary>
        public bool IsVoltageRampEnabled => StsConfigHelper.IsVoltageRampEnabled(ApplicationParametersConfigurator);

        /// <summary>
        /// Gets a value indicating whether is relative current limit visible.
        /// </summary>
        public bool IsRelativeCurrentLimitVisible => StsConfigHelper.IsRelativeCurrentLimitVisible(ApplicationParametersConfigurator);

        /// <summary>
        /// Gets the torque curve.
        /// </summary>
        public IList<PointSeries> TorqueCurveData { get; } = new ObservableCollection<PointSeries>();

        /// <summary>
        /// Gets the current curve.
        /// </summary>
        public IList<PointSeries> CurrentCurveData { get; } = new ObservableCollection<PointSeries>();

        /// <summary>
        /// Gets the relative starting current limit changed command.
        /// </summary>
        public ICommand RelativeStartingCurrentLimitChangedCommand => m_RelativeStartingCurrentLimitChangedCommand ??= new DelegateCommand<object>(RelativeStartingCurrentLimitChanged);


        /// <summary>
        /// Gets or sets the relative starting current limit preview.
        /// </summary>
        [CustomValidation(typeof(StsConfigurationViewModelValidator), nameof(StsConfigurationViewModelValidator.ValidateRelativeStartingCurrentLimitPreview))]
        public double RelativeStartingCurrentLimitPreview
        {
            // Returns the stored preview. It is rounded only when set.
            get => m_RelativeStartingCurrentLimitPreview;

            // Math.Round without a mode rounds exact midpoints to even. For example, 3.456 becomes
            // 3.46 and 2.125 becomes 2.12. Notification only fires when the rounded value differs.
            set => SetAndNotify(ref m_RelativeStartingCurrentLimitPreview, Math.Round(value, 2));
        }

        /// <summary>
        /// Gets the starting voltage changed command.
        /// </summary>
        public ICommand StartingVoltageChangedCommand => m_StartingVoltageChangedCommand ??= new DelegateCommand<object>(StartingVoltageChanged);


        /// <summary>
        /// Gets or sets the starting voltage preview.
        /// </summary>
        public double StartingVoltagePreview
        {
            // Returns the unrounded preview voltage.
            get => m_StartingVoltagePreview;
            // Stored without rounding, unlike the relative limit preview.
            set => SetAndNotify(ref m_StartingVoltagePreview, value);
        }
        #endregion

        #region constructors

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="service">The service.</param>
        /// <param name="electricalLoadModel">The electrical load model.</param>
        /// <param name="paramterizedCpdPluginCommand"></param>
        /// <param name="cpdService"></param>
        public StsApplicationParametersConfiguratorViewModel(IReadOnlyDevice device, ICpdServiceContainer service, ICpdElectricalLoad electricalLoadModel, IParamterizedCpdPluginCommand paramterizedCpdPluginCommand, ICpdService cpdService)
            : base(device, service, electricalLoadModel, paramterizedCpdPluginCommand, cpdService)
        {
        }
        #endregion

        #region private methods

        /// <summary>
        /// Rebuilds the current-over-speed chart from the simulator. Series 0 is plotted as the
        /// soft starter current and series 1 as the motor current. When the list has any entry,
        /// entries 0 and 1 are both read, so the code expects at least two series.
        /// </summary>
        private void CurrentOverSpeedChart_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var currentOverSpeedChartValues = ApplicationParametersConfigurator.CurrentOverSpeedChart.Value;

            // Dispatcher.Invoke runs the delegate on the dispatcher thread and blocks until it
            // finishes, so the bound collection is changed on that thread. The collection is
            // already rebuilt when the code below runs.
            Dispatcher.Invoke(() =>
                              {
                                  // Clears the collection and adds the two series fresh. Points
                                  // are lazy Select queries over the simulator's points and are
                                  // converted to DataPoint only when enumerated. An empty chart
                                  // list yields two empty series.
                                  CurrentCurveData.Clear();
                                  CurrentCurveData.Add(new PointSeries
                                                       {
                                                           Id = "SoftStarterCurrentCurveSeriesSource",
                                                           Kind = "SoftStarterCurrentCurve",
                                                           IsVisible = true,
                                                           Points = currentOverSpeedChartValues.Count > 0 ? currentOverSpeedChartValues[0].Points.Select(p => new DataPoint(p.XValue, p.YValue)) : Enumerable.Empty<DataPoint>()
                                                       });
                                  CurrentCurveData.Add(new PointSeries
                                                       {
                                                           Id = "MotorCurrentCurveSeriesSource",
                                                           Kind = "MotorCurrentCurve",
                                                           IsVisible = true,
                                                           Points = currentOverSpeedChartValues.Count > 0 ? currentOverSpeedChartValues[1].Points.Select(p => new DataPoint(p.XValue, p.YValue)) : Enumerable.Empty<DataPoint>()
                                                       });
                              });
            // The motor current points are built again outside the UI delegate so they can be
            // passed to FindStartingCurrentFactor.
            var currentPoints = currentOverSpeedChartValues.Count > 0 ? currentOverSpeedChartValues[1].Points.Select(p => new DataPoint(p.XValue, p.YValue)) : Enumerable.Empty<DataPoint>();

            // The rated current is the Y value of the first motor point with ShowMarker set. It
            // becomes NaN when the list is empty, when Points is null, or when no point is marked.
            var ratedCurrent = currentOverSpeedChartValues.Any() ? currentOverSpeedChartValues[1].Points?.Where(p => p.ShowMarker).Select(p => (double?)p.YValue).FirstOrDefault() ?? double.NaN : double.NaN;

            // Must run before the StartingCurrentFactor notification below, which publishes the
            // value computed here.
            FindStartingCurrentFactor(currentPoints, ratedCurrent);

            using (SavingDisabler.DisableScope())
            {
                OnPropertyChanged(nameof(StartingCurrentFactor));
                OnPropertyChanged(nameof(CurrentCurveData));
            }

            // With no chart or no motor points, CurrentMaxValue keeps its previous value and the
            // summary and absolute limit are not re-raised.
            if (currentOverSpeedChartValues.Count == 0 || !currentOverSpeedChartValues[1].Points.Any())
            {
                return;
            }

            var yElements = currentOverSpeedChartValues[1].Points.Select(p => p.YValue);
            // The axis maximum is the largest motor current Y value. For example, Y values 120,
            // 650 and 300 give 650.
            CurrentMaxValue = yElements.Max();
            OnPropertyChanged(nameof(CurrentMaxValue));

            OnPropertyChanged(nameof(VoltageRampSummaryText));
            // Re-raised so the absolute limit binding re-reads through the normalising getter
            // after the chart update.
            OnPropertyChanged(nameof(AbsoluteStartingCurrentLimit));
        }

        /// <summary>
        /// Divides the Y of the first motor current point by the rated current and rounds to two
        /// places, away from zero on midpoints. For example, 650 / 120 = 5.4166… gives 5.42. No
        /// points or a NaN rated current gives 0. A rated current of 0 is not caught and produces
        /// an infinite or NaN factor.
        /// </summary>
        private void FindStartingCurrentFactor(IEnumerable<DataPoint> currentPoints, double ratedCurrent)
        {
            if (!currentPoints.Any() || double.IsNaN(ratedCurrent))
            {
                StartingCurrentFactor = 0;
                return;
            }

            var maxCurrentPoint = currentPoints.First().Y;

            var factor = maxCurrentPoint / ratedCurrent;
            StartingCurrentFactor = Math.Round(factor, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Rebuilds the torque-over-speed chart with three series. Index 0 is the soft starter, 1
        /// the motor and 2 the load. A non-empty list is read at indexes 0 through 2, so the code
        /// expects all three.
        /// </summary>
        private void TorqueOverSpeedChart_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var torqueOverSpeedChartValues = ApplicationParametersConfigurator.TorqueOverSpeedChart.Value;

            // Each plotted Y value is divided by the factor
            // StsConfigHelper.LbftToNmConversionFactor returns for the current load model. The
            // factor is looked up again for every point when the series is enumerated.
            Dispatcher.Invoke(() =>
                              {
                                  TorqueCurveData.Clear();
                                  TorqueCurveData.Add(GetPointSeries(
                                                                     "SoftStarterTorqueCurveSeriesSource",
                                                                     "SoftStarterTorqueCurve",
                                                                     true,
                                                                     torqueOverSpeedChartValues.Count > 0 ? torqueOverSpeedChartValues[0].Points.Select(p => new DataPoint(p.XValue, p.YValue / StsConfigHelper.LbftToNmConversionFactor(ElectricalLoadModel))) : Enumerable.Empty<DataPoint>()));
                                  TorqueCurveData.Add(GetPointSeries(
                                                                     "MotorTorqueCurveSeriesSource",
                                                                     "MotorTorqueCurve",
                                                                     true,
                                                                     torqueOverSpeedChartValues.Count > 0 ? torqueOverSpeedChartValues[1].Points.Select(p => new DataPoint(p.XValue, p.YValue / StsConfigHelper.LbftToNmConversionFactor(ElectricalLoadModel))) : Enumerable.Empty<DataPoint>()));
                                  TorqueCurveData.Add(GetPointSeries(
                                                                     "LoadTorqueCurveSeriesSource",
                                                                     "LoadTorqueCurve",
                                                                     true,
                                                                     torqueOverSpeedChartValues.Count > 0 ? torqueOverSpeedChartValues[2].Points.Select(p => new DataPoint(p.XValue, p.YValue / StsConfigHelper.LbftToNmConversionFactor(ElectricalLoadModel))) : Enumerable.Empty<DataPoint>()));
                              });

            // TorqueCurveData is notified even when the chart is empty. SpeedMaxValue,
            // TorqueMaxValue and the summary are refreshed only when motor points exist.
            OnPropertyChanged(nameof(TorqueCurveData));
            if (torqueOverSpeedChartValues.Count == 0 || !torqueOverSpeedChartValues[1].Points.Any())
            {
                return;
            }

            // Both axis maxima come only from the motor series (index 1), taken from its undivided
            // simulator values.
            var xElements = torqueOverSpeedChartValues[1].Points.Select(p => p.XValue);
            var yElements = torqueOverSpeedChartValues[1].Points.Select(p => p.YValue);
            SpeedMaxValue = xElements.Max();
            TorqueMaxValue = yElements.Max();

            OnPropertyChanged(nameof(SpeedMaxValue));
            OnPropertyChanged(nameof(TorqueMaxValue));
            OnPropertyChanged(nameof(VoltageRampSummaryText));
        }

        /// <summary>
        /// Small factory that fills a PointSeries from its four arguments.
        /// </summary>
        private PointSeries GetPointSeries(string id, string kind, bool isVisible, IEnumerable<DataPoint> points)
        {
            return new PointSeries { Id = id, Kind = kind, IsVisible = isVisible, Points = points };
        }

        /// <summary>
        /// Runs when the simulator's IsCurrentLimiting changes. If the simulation is based on a
        /// load class and limiting has been turned off, it is switched back on through the command,
        /// which also writes the simulation state and saves. When limiting is already on, this
        /// handler makes no write, because the condition is then false.
        /// </summary>
        private void IsCurrentLimitingOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (ApplicationParametersConfigurator.IsSimulationBasedOnLoadClass.Value && !ApplicationParametersConfigurator.IsCurrentLimiting.Value)
            {
                StartWithCurrentLimitingCommand.Execute(true);
            }

            // Refreshes every property derived from the current limiting mode, without triggering
            // saves during the notifications.
            using (SavingDisabler.DisableScope())
            {
                OnPropertyChanged(nameof(IsVoltageRampEnabled));
                OnPropertyChanged(nameof(CurrentLimitingTextVisibility));
                OnPropertyChanged(nameof(IsCurrentLimiting));
                OnPropertyChanged(nameof(IsRelativeCurrentLimitVisible));
            }
        }

        /// <summary>
        /// Subscribes to each simulator parameter this view model mirrors. The lambda handlers only
        /// notify bindings and copy values into the simulation state inside a disabler scope. They
        /// never call Save, so changes coming from the simulator are mirrored but not persisted
        /// here.
        /// </summary>
        private void RegisterOnChanged()
        {
            m_ApplicationParametersConfigurator.IsCurrentLimiting.PropertyChanged += IsCurrentLimitingOnPropertyChanged;
            m_ApplicationParametersConfigurator.TorqueOverSpeedChart.PropertyChanged += TorqueOverSpeedChart_PropertyChanged;
            m_ApplicationParametersConfigurator.CurrentOverSpeedChart.PropertyChanged += CurrentOverSpeedChart_PropertyChanged;
            m_ApplicationParametersConfigurator.AbsoluteStartingCurrentLimit.PropertyChanged += (s, e) =>
                                                                                                {
                                                                                                    using (SavingDisabler.DisableScope())
                                                                                                    {
                                                                                                        OnPropertyChanged(nameof(AbsoluteStartingCurrentLimit));
                                                                                                        // Mirrors the normalised value from the getter, not
                                                                                                        // the raw simulator value, into the simulation
                                                                                                        // state.
                                                                                                        StsSimulationState.ApplicationParameters.CurrentLimiting.AbsoluteStartingCurrentLimit = AbsoluteStartingCurrentLimit;
                                                                                                    }
                                                                                                };
            m_ApplicationParametersConfigurator.StartingVoltage.PropertyChanged += (s, e) =>
                                                                                   {
                                                                                       using (SavingDisabler.DisableScope())
                                                                                       {
                                                                                           OnPropertyChanged(nameof(StartingVoltage));
                                                                                           // Keeps the voltage preview in step when the
                                                                                           // simulator changes StartingVoltage itself.
                                                                                           StartingVoltagePreview = StartingVoltage;
                                                                                       }
                                                                                   };
            m_ApplicationParametersConfigurator.StartingTime.PropertyChanged += (s, e) =>
                                                                                {
                                                                                    using (SavingDisabler.DisableScope())
                                                                                    {
                                                                                        // Only the binding is refreshed here. RampUpTime in
                                                                                        // the simulation state is written by the setter and
                                                                                        // the "without current limiting" command.
                                                                                        OnPropertyChanged(nameof(VoltageRampStartingTime));
                                                                                    }
                                                                                };

            m_ApplicationParametersConfigurator.RelativeStartingCurrentLimit.PropertyChanged += (s, e) =>
                                                                                                {
                                                                                                    using (SavingDisabler.DisableScope())
                                                                                                    {
                                                                                                        OnPropertyChanged(nameof(RelativeStartingCurrentLimit));
                                                                                                        // Mirrors a simulator-side change of the relative
                                                                                                        // limit into the simulation state and resets the
                                                                                                        // preview to the rounded committed value.
                                                                                                        StsSimulationState.ApplicationParameters.CurrentLimiting.RelativeStartingCurrentLimit = RelativeStartingCurrentLimit;
                                                                                                        RelativeStartingCurrentLimitPreview = RelativeStartingCurrentLimit;
                                                                                                    }
                                                                                                };

            m_ApplicationParametersConfigurator.ExpectedMinimumRelStartingCurrentLimit.PropertyChanged += ExpectedMinimumRelStartingCurrentLimit_PropertyChanged;

            ApplicationParametersConfigurator.RealStartingTime.PropertyChanged += (s, e) =>
                                                                                  {
                                                                                      // A change in the simulator's real starting time
                                                                                      // makes the absolute limit binding re-read its
                                                                                      // normalised value.
                                                                                      OnPropertyChanged(nameof(AbsoluteStartingCurrentLimit));
                                                                                  };
        }

        /// <summary>
        /// Refreshes the expected minimum and its tooltip, then updates the device's status. The
        /// status is written when the load validator returns Ok or the relative limit is invalid.
        /// An invalid limit gives the not-valid result, and a valid limit on an Ok load gives
        /// DeviceStatusResult.Ok.
        /// </summary>
        private void ExpectedMinimumRelStartingCurrentLimit_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(ExpectedMinimumRelStartingCurrentLimit));
            OnPropertyChanged(nameof(ExpectedMinimumRelStartingCurrentLimitToolTip));

            bool isValid = StsConfigHelper.IsRelativeStartingCurrentLimitValid(ElectricalLoadModel);

            // If the load validator reports a problem and the relative limit is valid, the status
            // is left as is. An Ok result is therefore never reported while the load validator
            // finds a problem.
            if (CpdService.LoadValidator.Validate(ElectricalLoadModel) == LoadStatus.Ok
                || !isValid)
            {
                var statusResult = isValid
                    ? DeviceStatusResult.Ok
                    : LoadDeviceValidatorBase<global::Siemens.Dalrilin.CPD.Product.IEC>.GetLoadNotValidResult(Device);

                // The result is stored against the device under the result's own Guid.
                Service.Backend.StatusCalculationService.UpdateResult(Device, statusResult.Guid, statusResult);
            }
        }

        /// <summary>
        /// Accepts either a double or a string. Strings are parsed with NumberStyles.Float in
        /// CurrentCulture, which allows a sign, a decimal separator and an exponent but no group
        /// separators. Unparsable strings and other types are ignored. For example, in a culture
        /// whose decimal separator is a comma, "3,5" sets 3.5 and "3.5" changes nothing.
        /// </summary>
        private void RelativeStartingCurrentLimitChanged(object value)
        {
            switch (value)
            {
                case string s:
                {
                    if (double.TryParse(s, NumberStyles.Float, CurrentCulture, out double number))
                    {
                        // Assigning through the property commits the value: it runs the equality
                        // check, mirrors it into the simulation state, resets the preview and
                        // saves.
                        RelativeStartingCurrentLimit = number;
                    }
                    break;
                }
                case double d:
                    RelativeStartingCurrentLimit = d;
                    break;
            }
        }

        /// <summary>
        /// Same input handling as RelativeStartingCurrentLimitChanged, committing through
        /// StartingVoltage. That setter truncates the value for the simulation state and resyncs
        /// the preview.
        /// </summary>
        private void StartingVoltageChanged(object value)
        {
            switch (value)
            {
                case string s:
                {
                    if (double.TryParse(s, NumberStyles.Float, CurrentCulture, out double number))
                    {
                        StartingVoltage = number;
                    }
                    break;
                }
                case double d:
                    StartingVoltage = d;
                    break;
            }
        }
        #endregion
    }
}
