/*
 * Backs the electrical-braking page of a motion profile. It exposes unit choices and linear or
 * rotary visibility flags, and it keeps one editor row in sync with a controller that holds the
 * stored data. The controller is built in the constructor but stays inert until Initialize
 * subscribes to its events, creates the editor and loads units and tooltips; Deinitialize undoes
 * the subscriptions. User edits flow from focus loss or drag-drop through HandleChanges into
 * PackBrakingRampData, which builds an ElectricalBrakingRampData to compare and store. Controller
 * events flow back through RefreshElectricalBrakingRampData, and the _canSave flag keeps the two
 * directions from feeding each other.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Controls.SizerTable;
using Desktop.Common.UI.Frontend;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Load.UI.Backend.MotionProfile;
using Desktop.Load.UI.Frontend.ToolTip;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Load.ApplicationServices.MotionProfile.SS_CalculateMotionProfile;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Load.DomainModel.MotionProfile.ElectricalBrake;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Load.UI.Frontend.MotionProfile.ViewModels
{
    /// <summary>
    /// Acts as a navigation target and as a focus-aware table host. Of the focus hooks, only focus
    /// loss and drag-drop do any work, and both route to HandleChanges when saving is allowed.
    /// </summary>
    public class BrakingRequirementsViewModel : ToolTipViewModelBase, INavigatableViewModel, ISizerFocusableComposition
    {
        /// <summary>
        /// Created from the axis's load adapter. Every read and write of braking data, units and
        /// motion-profile kind goes through it, and its events drive the refresh path.
        /// </summary>
        private readonly MotionProfileBrakingRequirementsController _controller;
        private readonly ISizerNavigator _sizerNavigator;
        private readonly IAxis _axis;
        private readonly ISizerGlobalization _globalization;
        /// <summary>
        /// Holds one editor after Initialize; every reader here takes only the first element, so
        /// extra entries would be ignored.
        /// </summary>
        private ObservableCollection<BrakingRequirementsEditorViewModel> _brakingRequirementsEditorViewModels;
        /// <summary>
        /// Mirrors the controller's ElectricalBrakingEnabled flag. Initialize and
        /// RefreshElectricalBrakingRampData write it directly, so the property setter's
        /// store-and-refresh path runs only on a user toggle.
        /// </summary>
        private bool _emergencyStopState;
        /// <summary>
        /// Unit fields form a local copy of the controller's unit set. LoadUnits fills them without
        /// side effects, and PackUnits reads them back for storage.
        /// </summary>
        private UnitId _maximumDecelerationUnit;
        private UnitId _maximumAngularDecelerationUnit;
        private UnitId _durationOfDecelerationUnit;
        private UnitId _distanceOfDecelerationUnit;
        private UnitId _angularDistanceOfDecelerationUnit;
        private UnitId _maximumVelocityUnit;
        private UnitId _maximumAngularVelocityUnit;
        private UnitId _additionalMassUnit;
        private UnitId _additionalMomentOfInertiaUnit;
        private UnitId _additionalForceUnit;
        private UnitId _additionalTorqueUnit;
        private UnitId _additionalAngleOfInclinationUnit;
        private UnitId _kineticAndPotentialEnergyDissipatedUnit;
        private UnitId _torqueRequiredForBrakingUnit;
        private UnitId _forceRequiredForBrakingUnit;
        private UnitId _peakPowerDissipatedUnit;
        private bool _brakeCanBeEnabled;
        /// <summary>
        /// While false, OnFocusLost and OnDragDropExecuted skip HandleChanges. It starts false,
        /// becomes true in Initialize, and is held false for the span of a toggle or a refresh so
        /// table updates raised meanwhile are not written back.
        /// </summary>
        private bool _canSave;
        /// <summary>
        /// Identifies this page to the navigator when asking whether a next page exists and when
        /// moving to it.
        /// </summary>
        private const SizerModule _currentModuleId = SizerModule.MotionProfileBrakeRequirements;

        /// <summary>
        /// Input unit setters pass the same key string that InitToolTip registers, so the base
        /// class handles the unit change for that field's tooltip entry.
        /// </summary>
        public UnitId MaximumDecelerationUnit
        {
            get => _maximumDecelerationUnit;
            set
            {
                SetProperty(ref _maximumDecelerationUnit, value);
                OnUnitChanged("MaximumDeceleration", value);
            }
        }

        /// <summary>
        /// Linear and angular variants come in pairs keyed on the rotary flag: when one member of a
        /// pair is visible, the other is hidden.
        /// </summary>
        public bool MaximumLinearDecelerationVisibility => !_controller.IsRotaryMotionProfile;

        public UnitId MaximumAngularDecelerationUnit
        {
            get => _maximumAngularDecelerationUnit;
            set
            {
                SetProperty(ref _maximumAngularDecelerationUnit, value);
                OnUnitChanged("MaximumAngularDeceleration", value);
            }
        }

        public bool MaximumAngularDecelerationVisibility => _controller.IsRotaryMotionProfile;

        public UnitId DurationOfDecelerationUnit
        {
            get => _durationOfDecelerationUnit;
            set
            {
                SetProperty(ref _durationOfDecelerationUnit, value);
                OnUnitChanged("DurationOfDeceleration", value);
            }
        }

        public UnitId DistanceOfDecelerationUnit
        {
            get => _distanceOfDecelerationUnit;
            set
            {
                SetProperty(ref _distanceOfDecelerationUnit, value);
                OnUnitChanged("DistanceOfDeceleration", value);
            }
        }

        public bool LinearDistanceOfDecelerationVisibility => !_controller.IsRotaryMotionProfile;

        public UnitId AngularDistanceOfDecelerationUnit
        {
            get => _angularDistanceOfDecelerationUnit;
            set
            {
                SetProperty(ref _angularDistanceOfDecelerationUnit, value);
                OnUnitChanged("AngularDistanceOfDeceleration", value);
            }
        }

        public bool AngularDistanceOfDecelerationVisibility => _controller.IsRotaryMotionProfile;

        public UnitId MaximumVelocityUnit
        {
            get => _maximumVelocityUnit;
            set
            {
                SetProperty(ref _maximumVelocityUnit, value);
                OnUnitChanged("MaximumVelocity", value);
            }
        }

        public bool MaximumLinearVelocityVisibility => !_controller.IsRotaryMotionProfile;

        public UnitId MaximumAngularVelocityUnit
        {
            get => _maximumAngularVelocityUnit;
            set
            {
                SetProperty(ref _maximumAngularVelocityUnit, value);
                OnUnitChanged("MaximumAngularVelocity", value);
            }
        }

        public bool MaximumAngularVelocityVisibility => _controller.IsRotaryMotionProfile;

        public UnitId AdditionalMassUnit
        {
            get => _additionalMassUnit;
            set
            {
                SetProperty(ref _additionalMassUnit, value);
                OnUnitChanged("AdditionalMass", value);
            }
        }

        public bool AdditionalMassVisibility => !_controller.IsRotaryMotionProfile;

        public UnitId AdditionalMomentOfInertiaUnit
        {
            get => _additionalMomentOfInertiaUnit;
            set
            {
                SetProperty(ref _additionalMomentOfInertiaUnit, value);
                OnUnitChanged("AdditionalMomentOfInertia", value);
            }
        }

        /// <summary>
        /// Visible only when the controller reports a linear profile; it does not use the rotary
        /// flag, unlike the mass and force rows.
        /// </summary>
        public bool AdditionalMomentOfInertiaVisibility => _controller.IsLinearMotionProfile;

        public UnitId AdditionalForceUnit
        {
            get => _additionalForceUnit;
            set
            {
                SetProperty(ref _additionalForceUnit, value);
                OnUnitChanged("AdditionalForce", value);
            }
        }

        public bool AdditionalForceVisibility => !_controller.IsRotaryMotionProfile;

        public UnitId AdditionalTorqueUnit
        {
            get => _additionalTorqueUnit;
            set
            {
                SetProperty(ref _additionalTorqueUnit, value);
                OnUnitChanged("AdditionalTorque", value);
            }
        }

        public bool AdditionalTorqueVisibility => _controller.IsLinearMotionProfile;

        public UnitId AdditionalAngleOfInclinationUnit
        {
            get => _additionalAngleOfInclinationUnit;
            set
            {
                SetProperty(ref _additionalAngleOfInclinationUnit, value);
                OnUnitChanged("AdditionalAngleOfInclination", value);
            }
        }

        public bool AdditionalAngleOfInclinationVisibility => !_controller.IsRotaryMotionProfile;

        /// <summary>
        /// Result units have no ToolTipInfos entry, so their setters skip OnUnitChanged. Instead
        /// they store the whole set of sixteen units through the controller.
        /// </summary>
        public UnitId KineticAndPotentialEnergyDissipatedUnit
        {
            get => _kineticAndPotentialEnergyDissipatedUnit;
            set
            {
                SetProperty(ref _kineticAndPotentialEnergyDissipatedUnit, value);
                SaveUnits(PackUnits());
            }
        }

        public UnitId TorqueRequiredForBrakingUnit
        {
            get => _torqueRequiredForBrakingUnit;
            set
            {
                SetProperty(ref _torqueRequiredForBrakingUnit, value);
                SaveUnits(PackUnits());
            }
        }

        /// <summary>
        /// The torque unit is hidden for linear-driven profiles, where
        /// ForceRequiredForBrakingVisibility shows the force row instead.
        /// </summary>
        public bool TorqueRequiredForBrakingUnitVisibility => !_controller.IsLinearDrivenMotionProfile;

        /// <summary>
        /// Linear profiles show the torque row and rotary profiles show the maximum-torque row
        /// below, each keyed on a different controller flag.
        /// </summary>
        public bool TorqueRequiredForBrakingVisibility => _controller.IsLinearMotionProfile;

        public bool MaxTorqueRequiredForBrakingVisibility => _controller.IsRotaryMotionProfile;

        public UnitId ForceRequiredForBrakingUnit
        {
            get => _forceRequiredForBrakingUnit;
            set
            {
                SetProperty(ref _forceRequiredForBrakingUnit, value);
                SaveUnits(PackUnits());
            }
        }

        public bool ForceRequiredForBrakingVisibility => _controller.IsLinearDrivenMotionProfile;

        public UnitId PeakPowerDissipatedUnit
        {
            get => _peakPowerDissipatedUnit;
            set
            {
                SetProperty(ref _peakPowerDissipatedUnit, value);
                SaveUnits(PackUnits());
            }
        }

        /// <summary>
        /// The toggle blocks saving, records the new flag and stores packed data built with
        /// enablingBrake set, which may switch the movement to user-given values. It then reloads
        /// from the controller. Afterwards the displayed flag is the one the controller reports,
        /// not necessarily the one just set.
        /// </summary>
        public bool EmergencyStopState
        {
            get => _emergencyStopState;
            set
            {
                _canSave = false;
                SetProperty(ref _emergencyStopState, value);
                _controller.StoreElectricalBrakingRampData(PackBrakingRampData(true));
                RefreshElectricalBrakingRampData();
                _canSave = true;
            }
        }

        /// <summary>
        /// Copied from the controller once in Initialize and not refreshed by the controller events
        /// handled here.
        /// </summary>
        public bool BrakeCanBeEnabled
        {
            get => _brakeCanBeEnabled;
            set => SetProperty(ref _brakeCanBeEnabled, value);
        }

        public ObservableCollection<BrakingRequirementsEditorViewModel> BrakingRequirementsEditorViewModels
        {
            get => _brakingRequirementsEditorViewModels;
            set => SetProperty(ref _brakingRequirementsEditorViewModels, value);
        }

        /// <summary>
        /// Null until Initialize has run. Before then the backing collection is itself null, so
        /// FirstOrDefault throws instead of returning null.
        /// </summary>
        public BrakingRequirementsEditorViewModel CurrentBrakingRequirementsViewModel => BrakingRequirementsEditorViewModels.FirstOrDefault();

        /// <summary>
        /// Chosen once per Initialize by selectImage; the private setter raises no change
        /// notification.
        /// </summary>
        public string ImageId { get; private set; }

        /// <summary>
        /// The picture sits 50 units from the top for rotary profiles and 100 for all others.
        /// </summary>
        public Thickness ImageMargin
        {
            get
            {
                return _controller.IsRotaryMotionProfile ? new Thickness(10, 50, 0, 0) : new Thickness(10, 100, 0, 0);
            }
        }

        /// <summary>
        /// Only stores dependencies and builds the controller, so no events are wired yet. The axis
        /// must be non-null because its load adapter is fetched here.
        /// </summary>
        public BrakingRequirementsViewModel(IAxis axis, ISizerGlobalization globalization, ISizerNavigator sizerNavigator, IChangeObserver changeObserver, 
            IServiceBase<CalculateMotionProfileInput, CalculateMotionProfileResult> calculateMotionProfileService, IMotionProfileCalculatorFactory motionProfileCalculatorFactory, ISizerLogger logger) : base()
        {
            _axis = axis;
            _sizerNavigator = sizerNavigator;
            _controller = new MotionProfileBrakingRequirementsController(axis.GetLoadAdapter(), changeObserver, calculateMotionProfileService, motionProfileCalculatorFactory, logger);
            _globalization = globalization;
        }

        /// <summary>
        /// Shared handler for both validation and motion-profile changes; either one triggers a
        /// full reload of the braking data.
        /// </summary>
        private void OnValidationResultChanged(object sender, EventArgs e)
        {
            RefreshElectricalBrakingRampData();
        }

        /// <summary>
        /// The order matters. The collection is replaced first so a repeated call starts empty. The
        /// controller is initialized before the editor is built from it. Units are loaded before
        /// InitToolTip captures them, and the editor must be in the collection before
        /// UpdateToolTips reads CurrentBrakingRequirementsViewModel.
        /// </summary>
        public void Initialize()
        {
            BrakingRequirementsEditorViewModels = [];

            _controller.Initialize();

            _controller.ValidationResultChanged += OnValidationResultChanged;
            _controller.MotionProfileChanged += OnValidationResultChanged;
            _controller.UnitsChanged += OnUnitsChanged;
            var brakingRequirementsEditorViewModel = new BrakingRequirementsEditorViewModel(_controller, _globalization);
            _canSave = true;
            // Assigned to the field, not the property, so the setter's store-and-refresh does not
            // fire during setup. A missing BrakingRampData counts as disabled, and the UI is
            // notified a few steps later.
            _emergencyStopState = _controller.BrakingRampData?.ElectricalBrakingEnabled ?? false;
            BrakingRequirementsEditorViewModels.Add(brakingRequirementsEditorViewModel);
            SetLimits(brakingRequirementsEditorViewModel);

            // Must come before InitToolTip, which reads the unit properties at registration time.
            LoadUnits(_controller.BrakingRequirementsUnits);

            OnPropertyChanged(() => EmergencyStopState);

            BrakeCanBeEnabled = _controller.BrakeCanBeEnabled;

            // Picks the image once per Initialize; ImageId raises no notification when it changes.
            ImageId = selectImage();

            InitToolTip();
            UpdateToolTips();

        }

        /// <summary>
        /// Linear-driven is tested first, so it wins if the controller also reports rotary.
        /// Anything matching neither flag gets the generic image.
        /// </summary>
        private string selectImage()
        {
            if (_controller.IsLinearDrivenMotionProfile)
            {
                return "ID_electrical_braking_ramp_linear";
            }

            if (_controller.IsRotaryMotionProfile)
            {
                return "ID_electrical_braking_ramp_rotary";
            }

            return "ID_electrical_braking_ramp";
        }

        /// <summary>
        /// Removes exactly the three handlers Initialize added, then releases the controller.
        /// Without this, a later Initialize would attach a second copy of each handler.
        /// </summary>
        public void Deinitialize()
        {
            _controller.ValidationResultChanged -= OnValidationResultChanged;
            _controller.MotionProfileChanged -= OnValidationResultChanged;
            _controller.UnitsChanged -= OnUnitsChanged;
            _controller.Deinitialize();
        }

        /// <summary>
        /// The next button is shown only when a navigator was supplied.
        /// </summary>
        public bool NextButtonVisible => _sizerNavigator != null;

        /// <summary>
        /// Without a navigator the button is disabled, since the null-conditional falls through to
        /// false.
        /// </summary>
        public bool NextButtonEnabled => _sizerNavigator?.CanNavigateToNext(_currentModuleId) ?? false;

        public bool NavigateDriveOverviewButtonEnabled => true;

        /// <summary>
        /// Does nothing without a navigator; otherwise it passes this axis and the module id so the
        /// navigator can choose the next page.
        /// </summary>
        public void NavigateToNextRelevantItem()
        {
            _sizerNavigator?.NavigateToNext(_axis, _currentModuleId);
        }

        public void NavigateToDriveOverview()
        {
            _sizerNavigator?.NavigateToDriveOverview();
        }

        public void OnKeyPress(Tuple<int, bool> item, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Focus loss is the main save trigger for table edits; it is ignored during a toggle or
        /// refresh.
        /// </summary>
        public void OnFocusLost(Tuple<int, string> item)
        {
            if (_canSave) HandleChanges();
        }

        public void OnGetFocus(Tuple<int, string> item)
        {
        }

        /// <summary>
        /// Treated like focus loss: a reorder may change values, so it goes through the same
        /// guarded save.
        /// </summary>
        public void OnDragDropExecuted(int columnIndex)
        {
            if (_canSave) HandleChanges();
        }

        /// <summary>
        /// This is not a pure read. When braking is enabled it resets limits on the editor and runs
        /// the validator over it before copying values. It returns null when there is no editor,
        /// and only the disabled flag when braking is off.
        /// </summary>
        private ElectricalBrakingRampData PackBrakingRampData(bool enablingBrake = false)
        {
            if (_emergencyStopState)
            {
                var currentBrakingRequirementsViewModel = BrakingRequirementsEditorViewModels.FirstOrDefault();
                
                if (currentBrakingRequirementsViewModel == null)
                {
                    return null;
                }

                // Starts from the editor's selection; it is replaced only in the enabling case
                // below.
                var movementItem = currentBrakingRequirementsViewModel.SelectedMovementItem;
                // This runs only on the toggle, and only when the selector offers no entry for
                // user-given values. In that case the movement becomes one and the fields the user
                // must now supply are made editable.
                if (enablingBrake && !currentBrakingRequirementsViewModel.MoveSelectorValues.Any((x => ((BrakeMovementItem)x.Key).Type.Equals(BrakeMovementType.SpecificValue))))
                {
                    movementItem = new BrakeMovementItem(BrakeMovementType.SpecificValue);

                    // These seven inputs become editable because a user-given movement has no
                    // source to fill them from.
                    currentBrakingRequirementsViewModel.MaximumVelocity.IsEditable = true;

                    currentBrakingRequirementsViewModel.AdditionalMass.IsEditable = true;
                    currentBrakingRequirementsViewModel.AdditionalMomentOfInertia.IsEditable = true;
                    currentBrakingRequirementsViewModel.AdditionalForce.IsEditable = true;
                    currentBrakingRequirementsViewModel.AdditionalTorque.IsEditable = true;
                    currentBrakingRequirementsViewModel.AdditionalAngleOfInclination.IsEditable = true;
                    currentBrakingRequirementsViewModel.DirectionIsBackward.IsEditable = true;
                }

                // Re-applies ranges and fresh validation properties so the validator checks
                // against the limits set in SetLimits.
                SetLimits(currentBrakingRequirementsViewModel);

                // Runs before the copy, so the IsValid and ValidationProperty values copied below
                // reflect this validation pass.
                BrakeValidator.ValidateElectricalBrakingDataInputs(currentBrakingRequirementsViewModel);

                // Maximum deceleration is copied inline, and a missing field defaults to editable.
                // ConvertToPinableDouble defaults to not editable, so this field stays editable
                // even when the source is null. DirectionIsBackward is read without a null check.
                return new ElectricalBrakingRampData
                {
                    ElectricalBrakingEnabled = _emergencyStopState,
                    SelectedMovement = movementItem,
                    MaximumDeceleration = new PinableDouble
                    {
                        Value = currentBrakingRequirementsViewModel.MaximumDeceleration?.Value ?? double.NaN,
                        IsEditable = currentBrakingRequirementsViewModel.MaximumDeceleration?.IsEditable ?? true,
                        IsEdited = currentBrakingRequirementsViewModel.MaximumDeceleration?.IsEdited ?? false,
                        IsPinVisible = currentBrakingRequirementsViewModel.MaximumDeceleration?.IsPinVisible ?? true,
                        IsValid = currentBrakingRequirementsViewModel.MaximumDeceleration?.IsValid ?? true,
                        Significance = currentBrakingRequirementsViewModel.MaximumDeceleration?.Significance ?? new PinableDouble(double.NaN, true, true).Significance,
                        ValidationProperty = currentBrakingRequirementsViewModel.MaximumDeceleration?.ValidationProperty?.Clone()
                    },

                    MaxVelocity = ConvertToPinableDouble(currentBrakingRequirementsViewModel.MaximumVelocity),
                    
                    DurationOfDeceleration = ConvertToPinableDouble(currentBrakingRequirementsViewModel.DurationOfDeceleration),
                    DistanceOfDeceleration = ConvertToPinableDouble(currentBrakingRequirementsViewModel.DistanceOfDeceleration),
                    IsBackward = currentBrakingRequirementsViewModel.DirectionIsBackward.Clone(),
                    AdditionalMass = ConvertToPinableDouble(currentBrakingRequirementsViewModel.AdditionalMass),
                    AdditionalMomentOfInertia = ConvertToPinableDouble(currentBrakingRequirementsViewModel.AdditionalMomentOfInertia),
                    AdditionalForce = ConvertToPinableDouble(currentBrakingRequirementsViewModel.AdditionalForce),
                    AdditionalTorque = ConvertToPinableDouble(currentBrakingRequirementsViewModel.AdditionalTorque),
                    AdditionalAngleOfInclination = ConvertToPinableDouble(currentBrakingRequirementsViewModel.AdditionalAngleOfInclination)
                };
            }
            else
            {
                // With braking off, no editor values are packed; only the disabled flag is
                // carried.
                return new ElectricalBrakingRampData
                {
                    ElectricalBrakingEnabled = _emergencyStopState,
                };
            }
        }

        /// <summary>
        /// Copies a nullable editor field into a stored value. A null field becomes NaN, not
        /// editable, not edited, pin visible and valid, with the significance of a fresh NaN
        /// PinableDouble. The validation property goes through Clone() when present.
        /// </summary>
        private PinableDouble ConvertToPinableDouble(NullablePinnableDouble value)
        {
            return new PinableDouble
            {
                Value = value?.Value ?? double.NaN,
                IsEditable = value?.IsEditable ?? false,
                IsEdited = value?.IsEdited ?? false,
                IsPinVisible = value?.IsPinVisible ?? true,
                IsValid = value?.IsValid ?? true,
                Significance = value?.Significance ?? new PinableDouble(double.NaN, true, true).Significance,
                ValidationProperty = value?.ValidationProperty?.Clone()
            };
        }

        /// <summary>
        /// Pulls state from the controller with saving blocked, so UpdateTable and the limit
        /// changes cannot trigger HandleChanges. With no editor, only the flag is reloaded and
        /// announced.
        /// </summary>
        private void RefreshElectricalBrakingRampData()
        {
            _canSave = false;
            _emergencyStopState = _controller.BrakingRampData?.ElectricalBrakingEnabled ?? false;
            var currentbrakingRequirementsViewModel = _brakingRequirementsEditorViewModels.FirstOrDefault();
            if (currentbrakingRequirementsViewModel != null)
            {
                // Reloads the table from the controller before limits are re-applied, so the new
                // rows get the fixed ranges.
                currentbrakingRequirementsViewModel.UpdateTable();
                SetLimits(currentbrakingRequirementsViewModel);
                UpdateToolTips();
            }

            // Raised from the field, so listeners see the controller's flag without going through
            // the setter's store path.
            OnPropertyChanged(() => EmergencyStopState);
            _canSave = true;
        }

        /// <summary>
        /// Packs the current editor state and compares it with the controller's stored data. Data
        /// is stored only when the comparison reports a difference, so a focus change without edits
        /// does not trigger a store. Packing runs twice, and each pass repeats limit setting and
        /// validation.
        /// </summary>
        private void HandleChanges()
        {
            if(MotionProfileBrakingRequirementsController.IsElectricalBrakingRampDataChanged(PackBrakingRampData(), _controller.BrakingRampData))
            {
                _controller.StoreElectricalBrakingRampData(PackBrakingRampData());
            }

        }

        /// <summary>
        /// Applies fixed ranges in the displayed values' terms. Angular variants get only a
        /// ValidationProperty built from the matching linear range, not MinValue or MaxValue.
        /// Example: AdditionalAngleOfInclination accepts -90 through 90, so 95 falls outside its
        /// validation range.
        /// </summary>
        private void SetLimits(BrakingRequirementsEditorViewModel data)
        {
            // The minimum of 0.0001 excludes zero deceleration; the same bounds then go to the
            // angular variant.
            data.MaximumDeceleration.MinValue = 0.0001;
            data.MaximumDeceleration.MaxValue = 999999.9;
            data.MaximumDeceleration.ValidationProperty = new CalculationValidationProperty(data.MaximumDeceleration.MinValue.Value, data.MaximumDeceleration.MaxValue.Value);
            data.MaximumAngularDeceleration.ValidationProperty = new CalculationValidationProperty(data.MaximumDeceleration.MinValue.Value, data.MaximumDeceleration.MaxValue.Value);
            data.DurationOfDeceleration.MinValue = 0.00001;
            data.DurationOfDeceleration.MaxValue = 99999.99;
            data.DurationOfDeceleration.ValidationProperty = new CalculationValidationProperty(data.DurationOfDeceleration.MinValue.Value, data.DurationOfDeceleration.MaxValue.Value);
            // The distance minimum is 1e-8, which also excludes zero, and the angular distance
            // shares this range.
            data.DistanceOfDeceleration.MinValue = 0.00000001;
            data.DistanceOfDeceleration.MaxValue = 9999.999;
            data.DistanceOfDeceleration.ValidationProperty = new CalculationValidationProperty(data.DistanceOfDeceleration.MinValue.Value, data.DistanceOfDeceleration.MaxValue.Value);
            data.AngularDistanceOfDeceleration.ValidationProperty = new CalculationValidationProperty(data.DistanceOfDeceleration.MinValue.Value, data.DistanceOfDeceleration.MaxValue.Value);
            data.MaximumVelocity.MinValue = 0.000001;
            data.MaximumVelocity.MaxValue = 99999.99;
            data.MaximumVelocity.ValidationProperty = new CalculationValidationProperty(data.MaximumVelocity.MinValue.Value, data.MaximumVelocity.MaxValue.Value);
            data.MaximumAngularVelocity.ValidationProperty = new CalculationValidationProperty(data.MaximumVelocity.MinValue.Value, data.MaximumVelocity.MaxValue.Value);
            // Mass and inertia may be zero, unlike the deceleration, duration, distance and
            // velocity fields.
            data.AdditionalMass.MinValue = 0;
            data.AdditionalMass.MaxValue = 999999.9;
            data.AdditionalMass.ValidationProperty = new CalculationValidationProperty(data.AdditionalMass.MinValue.Value, data.AdditionalMass.MaxValue.Value);
            data.AdditionalMomentOfInertia.MinValue = 0;
            data.AdditionalMomentOfInertia.MaxValue = 999999.9;
            data.AdditionalMomentOfInertia.ValidationProperty = new CalculationValidationProperty(data.AdditionalMomentOfInertia.MinValue.Value, data.AdditionalMomentOfInertia.MaxValue.Value);
            // Force and torque may be negative, with symmetric bounds of ±999999.9.
            data.AdditionalForce.MinValue = -999999.9;
            data.AdditionalForce.MaxValue = 999999.9;
            data.AdditionalForce.ValidationProperty = new CalculationValidationProperty(data.AdditionalForce.MinValue.Value, data.AdditionalForce.MaxValue.Value);
            data.AdditionalTorque.MinValue = -999999.9;
            data.AdditionalTorque.MaxValue = 999999.9;
            data.AdditionalTorque.ValidationProperty = new CalculationValidationProperty(data.AdditionalTorque.MinValue.Value, data.AdditionalTorque.MaxValue.Value);
            data.AdditionalAngleOfInclination.MinValue = -90;
            data.AdditionalAngleOfInclination.MaxValue = 90;
            data.AdditionalAngleOfInclination.ValidationProperty = new CalculationValidationProperty(data.AdditionalAngleOfInclination.MinValue.Value, data.AdditionalAngleOfInclination.MaxValue.Value);
        }

        /// <summary>
        /// Triggered by the controller; it replaces the local unit copy without writing back.
        /// </summary>
        private void OnUnitsChanged(object sender, EventArgs e)
        {
            LoadUnits(_controller.BrakingRequirementsUnits);
        }

        /// <summary>
        /// Builds a unit set for the controller's current model type from all sixteen properties;
        /// every result-unit setter stores it in full.
        /// </summary>
        private MotionProfileBrakingRequirementsUnits PackUnits()
        {
            return new MotionProfileBrakingRequirementsUnits(_controller.CurrentModelType.Value)
            {
                MaximumDecelerationUnit = MaximumDecelerationUnit,
                MaximumAngularDecelerationUnit = MaximumAngularDecelerationUnit,
                DurationOfDecelerationUnit = DurationOfDecelerationUnit,
                DistanceOfDecelerationUnit = DistanceOfDecelerationUnit,
                AngularDistanceOfDecelerationUnit = AngularDistanceOfDecelerationUnit,
                MaximumVelocityUnit = MaximumVelocityUnit,
                MaximumAngularVelocityUnit = MaximumAngularVelocityUnit,
                AdditionalMassUnit = AdditionalMassUnit,
                AdditionalMomentOfInertiaUnit = AdditionalMomentOfInertiaUnit,
                AdditionalForceUnit = AdditionalForceUnit,
                AdditionalTorqueUnit = AdditionalTorqueUnit,
                AdditionalAngleOfInclinationUnit = AdditionalAngleOfInclinationUnit,
                KineticAndPotentialEnergyDissipatedUnit = KineticAndPotentialEnergyDissipatedUnit,
                TorqueRequiredForBrakingUnit = TorqueRequiredForBrakingUnit,
                ForceRequiredForBrakingUnit = ForceRequiredForBrakingUnit,
                PeakPowerDissipatedUnit = PeakPowerDissipatedUnit
            };
        }

        /// <summary>
        /// Writes fields directly, so no setter stores units back or calls OnUnitChanged.
        /// Notifications for all sixteen properties are raised even when units is null, in which
        /// case the old values are re-announced.
        /// </summary>
        private void LoadUnits(MotionProfileBrakingRequirementsUnits units)
        {
            if (units != null)
            {
                _maximumDecelerationUnit = units.MaximumDecelerationUnit;
                _maximumAngularDecelerationUnit = units.MaximumAngularDecelerationUnit;
                _durationOfDecelerationUnit = units.DurationOfDecelerationUnit;
                _distanceOfDecelerationUnit = units.DistanceOfDecelerationUnit;
                _angularDistanceOfDecelerationUnit = units.AngularDistanceOfDecelerationUnit;
                _maximumVelocityUnit = units.MaximumVelocityUnit;
                _maximumAngularVelocityUnit = units.MaximumAngularVelocityUnit;
                _additionalMassUnit = units.AdditionalMassUnit;
                _additionalMomentOfInertiaUnit = units.AdditionalMomentOfInertiaUnit;
                _additionalForceUnit = units.AdditionalForceUnit;
                _additionalTorqueUnit = units.AdditionalTorqueUnit;
                _additionalAngleOfInclinationUnit = units.AdditionalAngleOfInclinationUnit;
                _kineticAndPotentialEnergyDissipatedUnit = units.KineticAndPotentialEnergyDissipatedUnit;
                _torqueRequiredForBrakingUnit = units.TorqueRequiredForBrakingUnit;
                _forceRequiredForBrakingUnit = units.ForceRequiredForBrakingUnit;
                _peakPowerDissipatedUnit = units.PeakPowerDissipatedUnit;
            }

            OnPropertyChanged(() => MaximumDecelerationUnit);
            OnPropertyChanged(() => MaximumAngularDecelerationUnit);
            OnPropertyChanged(() => DurationOfDecelerationUnit);
            OnPropertyChanged(() => DistanceOfDecelerationUnit);
            OnPropertyChanged(() => AngularDistanceOfDecelerationUnit);
            OnPropertyChanged(() => MaximumVelocityUnit);
            OnPropertyChanged(() => MaximumAngularVelocityUnit);
            OnPropertyChanged(() => AdditionalMassUnit);
            OnPropertyChanged(() => AdditionalMomentOfInertiaUnit);
            OnPropertyChanged(() => AdditionalForceUnit);
            OnPropertyChanged(() => AdditionalTorqueUnit);
            OnPropertyChanged(() => AdditionalAngleOfInclinationUnit);
            OnPropertyChanged(() => KineticAndPotentialEnergyDissipatedUnit);
            OnPropertyChanged(() => TorqueRequiredForBrakingUnit);
            OnPropertyChanged(() => ForceRequiredForBrakingUnit);
            OnPropertyChanged(() => PeakPowerDissipatedUnit);
        }

        /// <summary>
        /// Hands the full unit set to the controller; called from each result-unit setter.
        /// </summary>
        private void SaveUnits(MotionProfileBrakingRequirementsUnits units)
        {
            _controller.StoreUnits(units);
        }

        #region ToolTip
        /// <summary>
        /// Each entry pairs a base unit with the currently selected display unit and a text key.
        /// Linear and angular variants share text keys. The inclination angle uses radians as its
        /// base, as does the angular distance.
        /// </summary>
        protected override void InitToolTip()
        {
            ToolTipInfos.Add("MaximumDeceleration", new ToolTipInfo(UnitId.MetersPerSecondSquared, MaximumDecelerationUnit, "ID_ElectricalBrake_Description_MaximumDeceleration"));
            ToolTipInfos.Add("MaximumAngularDeceleration", new ToolTipInfo(UnitId.RadiansPerSecondSquared, MaximumAngularDecelerationUnit, "ID_ElectricalBrake_Description_MaximumDeceleration"));
            ToolTipInfos.Add("DurationOfDeceleration", new ToolTipInfo(UnitId.Seconds, DurationOfDecelerationUnit, "ID_ElectricalBrake_Description_DurationOfDeceleration"));
            ToolTipInfos.Add("DistanceOfDeceleration", new ToolTipInfo(UnitId.Meters, DistanceOfDecelerationUnit, "ID_ElectricalBrake_Description_DistanceOfDeceleration"));
            ToolTipInfos.Add("AngularDistanceOfDeceleration", new ToolTipInfo(UnitId.Radians, AngularDistanceOfDecelerationUnit, "ID_ElectricalBrake_Description_DistanceOfDeceleration"));
            ToolTipInfos.Add("MaximumVelocity", new ToolTipInfo(UnitId.MetersPerSecond, MaximumVelocityUnit, "ID_ElectricalBrake_Description_MaximumVelocity"));
            ToolTipInfos.Add("MaximumAngularVelocity", new ToolTipInfo(UnitId.RadiansPerSecond, MaximumAngularVelocityUnit, "ID_ElectricalBrake_Description_MaximumVelocity"));
            ToolTipInfos.Add("AdditionalMass", new ToolTipInfo(UnitId.Kilograms, AdditionalMassUnit, "ID_ElectricalBrake_Description_AdditionalMass"));
            ToolTipInfos.Add("AdditionalMomentOfInertia", new ToolTipInfo(UnitId.KilogramSquareMeters, AdditionalMomentOfInertiaUnit, "ID_ElectricalBrake_Description_AdditionalMomentOfInertia"));
            ToolTipInfos.Add("AdditionalForce", new ToolTipInfo(UnitId.Newtons, AdditionalForceUnit, "ID_ElectricalBrake_Description_AdditionalForce"));
            ToolTipInfos.Add("AdditionalTorque", new ToolTipInfo(UnitId.NewtonMeters, AdditionalTorqueUnit, "ID_ElectricalBrake_Description_AdditionalTorque"));
            ToolTipInfos.Add("AdditionalAngleOfInclination", new ToolTipInfo(UnitId.Radians, AdditionalAngleOfInclinationUnit, "ID_ElectricalBrake_Description_AdditionalAngleOfInclination"));
        }

        /// <summary>
        /// Builds tooltips for nine editor fields in the current culture. It dereferences
        /// CurrentBrakingRequirementsViewModel without a check, so it requires Initialize to have
        /// added the editor.
        /// </summary>
        protected override void UpdateToolTips()
        {
            CurrentBrakingRequirementsViewModel.MaximumDeceleration.BuildToolTip(_globalization, _globalization.GetCurrentCulture(), GetToolTipInfo("MaximumDeceleration"));
            CurrentBrakingRequirementsViewModel.DurationOfDeceleration.BuildToolTip(_globalization, _globalization.GetCurrentCulture(), GetToolTipInfo("DurationOfDeceleration"));
            CurrentBrakingRequirementsViewModel.DistanceOfDeceleration.BuildToolTip(_globalization, _globalization.GetCurrentCulture(), GetToolTipInfo("DistanceOfDeceleration"));
            CurrentBrakingRequirementsViewModel.MaximumVelocity.BuildToolTip(_globalization, _globalization.GetCurrentCulture(), GetToolTipInfo("MaximumVelocity"));
            CurrentBrakingRequirementsViewModel.AdditionalMass.BuildToolTip(_globalization, _globalization.GetCurrentCulture(), GetToolTipInfo("AdditionalMass"));
            CurrentBrakingRequirementsViewModel.AdditionalMomentOfInertia.BuildToolTip(_globalization, _globalization.GetCurrentCulture(), GetToolTipInfo("AdditionalMomentOfInertia"));
            CurrentBrakingRequirementsViewModel.AdditionalForce.BuildToolTip(_globalization, _globalization.GetCurrentCulture(), GetToolTipInfo("AdditionalForce"));
            CurrentBrakingRequirementsViewModel.AdditionalTorque.BuildToolTip(_globalization, _globalization.GetCurrentCulture(), GetToolTipInfo("AdditionalTorque"));
            CurrentBrakingRequirementsViewModel.AdditionalAngleOfInclination.BuildToolTip(_globalization, _globalization.GetCurrentCulture(), GetToolTipInfo("AdditionalAngleOfInclination"));
        }

        /// <summary>
        /// Finds the editor property named by key through reflection, so keys must match property
        /// names exactly. A missing editor or property leaves it a no-op, while a property of
        /// another type makes the cast throw.
        /// </summary>
        protected override void UpdateToolTips(string key)
        {
            ((NullablePinnableDouble)CurrentBrakingRequirementsViewModel?.GetType().GetProperty(key)?.GetValue(CurrentBrakingRequirementsViewModel))?.BuildToolTip(_globalization, _globalization.GetCurrentCulture(), GetToolTipInfo(key));
        }

        /// <summary>
        /// Stores the full unit set built by PackUnits.
        /// </summary>
        protected override void SaveUnits()
        {
            _controller.StoreUnits(PackUnits());
        }
        #endregion
    }
}
