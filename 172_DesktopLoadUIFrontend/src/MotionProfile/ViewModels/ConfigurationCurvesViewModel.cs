/*
 * Turns motion profile results from an editor controller into chart series and status captions for
 * a curve view. Initialize picks default units and captions from the axis's assigned model type,
 * attaches to the editor's events and starts a controller state machine. Deinitialize detaches
 * from the editor and stops that machine. A new profile result from the editor goes to a strategy
 * object, whose CurvesChanged and StateChanged events set IsBusy and rebuild Curves,
 * CurveVisibility, ErrorText and ErrorTextVisibility. The _isBusy flag gates every rebuild, so the
 * chart and message stay hidden while work is pending.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Mvvm;
using Desktop.Load.Infrastructure;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Load.Infrastructure.MechanicalSystems;
using Desktop.Load.UI.Backend.MotionProfile;
using Cyravex.Base.Ui.Controls;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Load.ApplicationServices.MotionProfile.SS_CreateMotionProfileCurves;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.UnitHandling;

namespace Desktop.Load.UI.Frontend.MotionProfile.ViewModels
{
    public class ConfigurationCurvesViewModel : ValidatableBase, IViewModel
    {
        private readonly IAxis _axis;
        /// <summary>
        /// The strategy feeds the state machine and is also the source of the curve data and
        /// service state that this view model reads back.
        /// </summary>
        private readonly MotionProfileCurvesControllerStrategy _motionProfileCurvesControllerStrategy;
        private readonly ControllerStateMachine<IServiceBase<CreateMotionProfileCurvesInput, CreateMotionProfileCurvesResult>, CreateMotionProfileCurvesInput, CreateMotionProfileCurvesResult> _createCurvesControllerStateMachine;
        /// <summary>
        /// OnCurvesChanged reads this field directly, so it reflects the last value stored through
        /// IsBusy.
        /// </summary>
        private bool _isBusy;
        private Visibility _curveVisibility;
        private ObservableCollection<PointSeries> _curves;
        private Visibility _errorTextVisibility;
        private string _errorText;
        private bool _isValid;
        private bool _areTheFirstAndLastPointsSpeedIdentical;
        private string _speedText;
        private string _speedUnitText;
        private string _effectText;
        private string _effectUnitText;
        private string _motorElectricalTorqueText;
        private string _motorElectricalTorqueUnitText;

        /// <summary>
        /// Supplies the profile validity, the first-and-last speed check and the quick edit flag
        /// that each rebuild reads.
        /// </summary>
        internal MotionProfileEditorController EditorController { get; }

        public bool IsBusy
        {
            get => _isBusy;
            set => SetProperty(ref _isBusy, value);
        }

        public ObservableCollection<PointSeries> Curves
        {
            get => _curves;
            set => SetProperty(ref _curves, value);
        }

        public Visibility CurveVisibility
        {
            get => _curveVisibility;
            set => SetProperty(ref _curveVisibility, value);
        }

        public Visibility ErrorTextVisibility
        {
            get => _errorTextVisibility;
            set => SetProperty(ref _errorTextVisibility, value);
        }

        public string ErrorText
        {
            get => _errorText;
            set => SetProperty(ref _errorText, value);
        }

        public bool IsValid
        {
            get => _isValid;
            set => SetProperty(ref _isValid, value);
        }

        public bool AreTheFirstAndLastPointsSpeedIdentical
        {
            get => _areTheFirstAndLastPointsSpeedIdentical;
            set => SetProperty(ref _areTheFirstAndLastPointsSpeedIdentical, value);
        }

        public string SpeedText
        {
            get => _speedText;
            set => SetProperty(ref _speedText, value);
        }

        public string SpeedUnitText
        {
            get => _speedUnitText;
            set => SetProperty(ref _speedUnitText, value);
        }

        public string EffectText
        {
            get => _effectText;
            set => SetProperty(ref _effectText, value);
        }

        public string EffectUnitText
        {
            get => _effectUnitText;
            set => SetProperty(ref _effectUnitText, value);
        }

        /// <summary>
        /// Set only in the non-linear branch of SetCurveTexts, so for a linear model it keeps its
        /// previous value, which is null on a fresh instance.
        /// </summary>
        public string MotorElectricalTorqueText
        {
            get => _motorElectricalTorqueText;
            private set => SetProperty(ref _motorElectricalTorqueText, value);
        }

        public string MotorElectricalTorqueUnitText
        {
            get => _motorElectricalTorqueUnitText;
            private set => SetProperty(ref _motorElectricalTorqueUnitText, value);
        }

        /// <summary>
        /// Null until Initialize runs.
        /// </summary>
        public DefaultUnits4Mechanics DefaultUnits { get; private set; }

        public ConfigurationCurvesViewModel(IAxis axis, IServiceBase<CreateMotionProfileCurvesInput, CreateMotionProfileCurvesResult> createMotionProfileCurvesService, ISizerLogging sizerLogging, IMechanicalSystemCalculatorFactory mechanicalSystemCalculatorFactory, IMotionProfileCalculatorFactory motionProfileCalculatorFactory, IMotorDataForMotionProfileFactory motorDataForMotionProfileFactory, IChangeObserver changeObserver, MotionProfileEditorController editorController)
        {
            _axis = axis;
            // The strategy is built from the injected factories and change observer, while the
            // service itself goes only to the state machine.
            _motionProfileCurvesControllerStrategy = new MotionProfileCurvesControllerStrategy(axis, mechanicalSystemCalculatorFactory, motionProfileCalculatorFactory, motorDataForMotionProfileFactory, changeObserver);
            // Only the error text starts collapsed; _curveVisibility keeps the enum default
            // Visible until the first rebuild.
            _errorTextVisibility = Visibility.Collapsed;
            // The logger argument is null when no logging service is passed in.
            _createCurvesControllerStateMachine = new ControllerStateMachine<IServiceBase<CreateMotionProfileCurvesInput, CreateMotionProfileCurvesResult>, CreateMotionProfileCurvesInput, CreateMotionProfileCurvesResult>(createMotionProfileCurvesService, _motionProfileCurvesControllerStrategy, sizerLogging?.GetLogger("Controller"));
            EditorController = editorController;

            // Strategy events are attached here, once per instance, while editor events wait for
            // Initialize.
            _motionProfileCurvesControllerStrategy.CurvesChanged += OnCurvesChanged;
            _motionProfileCurvesControllerStrategy.StateChanged += OnStateChanged;
        }

        public void Initialize()
        {
            // Unlike the rebuild in OnCurvesChanged, this chain has no null checks, so the axis
            // must already have a load group and motion profile here.
            var modelType = _axis.GetLoadAdapter().GetLoadGroup().GetMotionProfile().GetAssignedModelType();
            // Linear and linear-driven model types both get the linear default units, while SetCurveTexts
            // switches only on Linear, so a linear-driven profile keeps torque captions with these units.
            DefaultUnits = new DefaultUnits4Mechanics(modelType == Shared.Common.DomainModel.Commons.ModelType.LinearModel || modelType == Shared.Common.DomainModel.Commons.ModelType.LinearDrivenModel);
            SetCurveTexts(modelType);

            EditorController.MotionProfileChanged += OnMotionProfileChanged;
            EditorController.QuickEditModeChanged += OnCurvesChanged;

            // The state machine starts only after units, captions and editor handlers are in
            // place.
            _createCurvesControllerStateMachine.Initialize();
        }

        private void OnMotionProfileChanged(object sender, EventArgs e)
        {
            var eventArgs = e as MotionProfileResultEventArgs;
            // Events that do not carry a MotionProfileResultEventArgs are ignored.
            if (eventArgs is null)
            {
                return;
            }

            _motionProfileCurvesControllerStrategy.SetMotionProfileResult(eventArgs.Result, eventArgs.LastValidLoadCycle);
        }

        private void OnStateChanged(object sender, EventArgs eventArgs)
        {
            // Pending and ServiceIsRunning mark the view busy, and every other state, success
            // included, clears it.
            switch (_motionProfileCurvesControllerStrategy.State)
            {
                case SearchServiceState.Pending:
                case SearchServiceState.ServiceIsRunning:
                    IsBusy = true;
                    break;

                case SearchServiceState.ServiceSucceeded:
                    IsBusy = false;
                    break;

                default:
                    IsBusy = false;
                    break;
            }

            // A finished or failed run rebuilds the view at once, while a busy state leaves the
            // current display as it is.
            if (!IsBusy)
            {
                OnCurvesChanged(sender, eventArgs);
            }
        }

        /// <summary>
        /// Shared by the strategy's CurvesChanged, the editor's QuickEditModeChanged and
        /// OnStateChanged.
        /// </summary>
        private void OnCurvesChanged(object sender, EventArgs e)
        {
            // While busy, the chart and message are hidden and the old series are dropped rather
            // than shown stale.
            if (_isBusy)
            {
                CurveVisibility = Visibility.Collapsed;
                ErrorTextVisibility = Visibility.Collapsed;
                Curves = null;
                return;
            }

            // Both flags must be stored before GetErrorText and GetErrorTextVisibility, which read
            // these properties.
            IsValid = EditorController.Profile.IsValid;
            AreTheFirstAndLastPointsSpeedIdentical = EditorController.AreTheFirstAndLastPointsSpeedIdentical;

            // Falls back to the default model type when the load group or motion profile is
            // missing.
            var modelType = _axis.GetLoadAdapter().GetLoadGroup()?.GetMotionProfile()?.GetAssignedModelType() ?? default;
            // A motor counts as selected only when its base type order number is non-empty.
            var motorSelected = !string.IsNullOrEmpty(_axis.GetMotor()?.GetSelectedBaseTypeOrderNumber());
            var pointSeries = MotionProfileCurveCreator.CreateSeries(_motionProfileCurvesControllerStrategy.Curves?.CurveDataSeriesCollection, modelType, motorSelected);

            // Replacing the collection rather than editing it raises one change notification for
            // the whole chart.
            Curves = new ObservableCollection<PointSeries>(pointSeries);

            CurveVisibility = pointSeries.Count > 0
                ? Visibility.Visible
                : Visibility.Collapsed;

            ErrorText = GetErrorText();
            ErrorTextVisibility = GetErrorTextVisibility(pointSeries.Count);
        }

        /// <summary>
        /// Returns a text identifier, checked in priority order: invalid profile, then speed
        /// mismatch, then quick edit info. For example, a valid profile with differing speeds and
        /// quick edit on yields the speed message.
        /// </summary>
        private string GetErrorText()
        {
            if (!IsValid)
            {
                return "ID_MotionProfile_Curve_Error";
            }

            if (!AreTheFirstAndLastPointsSpeedIdentical)
            {
                return "ID_MotionProfile_SpeedValidation_ErrorMessage";
            }

            if (EditorController.QuickEditModeEnabled)
            {
                return "Sizer_ID_MotionProfile_QuickEdit_Info";
            }

            return string.Empty;
        }

        /// <summary>
        /// Errors show only when at least one curve exists, while quick edit info shows regardless.
        /// For example, an invalid profile with 0 curves and quick edit off gives Collapsed; with
        /// quick edit on it gives Visible, and the text shown is still the curve error.
        /// </summary>
        private Visibility GetErrorTextVisibility(int numberOfCalculatedCurves)
        {
            if (!IsValid || !AreTheFirstAndLastPointsSpeedIdentical)
            {
                if (numberOfCalculatedCurves > 0)
                {
                    return Visibility.Visible;
                }
            }

            if (EditorController.QuickEditModeEnabled)
            {
                return Visibility.Visible;
            }

            return Visibility.Collapsed;
        }

        /// <summary>
        /// Only LinearModel gets force and velocity captions; every other model type, linear-driven
        /// included, gets torque and speed-at-load captions.
        /// </summary>
        private void SetCurveTexts(Shared.Common.DomainModel.Commons.ModelType modelType)
        {
            if (modelType == Shared.Common.DomainModel.Commons.ModelType.LinearModel)
            {
                EffectText = "ID_Force_F";
                EffectUnitText = "ID_Force_N";
                MotorElectricalTorqueUnitText = "ID_Force_N";
                SpeedText = "ID_Velocity_v";
                SpeedUnitText = "ID_Speed_m_per_min";
            }
            else
            {
                EffectText = "Sizer_ID_Torque_At_Load";
                EffectUnitText = "ID_Torque_Nm";
                MotorElectricalTorqueText = "Sizer_ID_Torque_M_electrical";
                MotorElectricalTorqueUnitText = "ID_Torque_Nm";
                SpeedText = "Sizer_ID_Speed_At_Load";
                SpeedUnitText = "ID_RotationalSpeed_min";
            }
        }

        /// <summary>
        /// Only the editor handlers are removed here; the strategy handlers attached in the
        /// constructor stay in place.
        /// </summary>
        public void Deinitialize()
        {
            EditorController.MotionProfileChanged -= OnMotionProfileChanged;
            EditorController.QuickEditModeChanged -= OnCurvesChanged;
            _createCurvesControllerStateMachine.Deinitialize();
        }
    }
}
