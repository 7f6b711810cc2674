/*
 * Presents one row of the electrical braking requirements table. UpdateTable reads the stored
 * braking ramp data and the latest validation result from the controller and rebuilds every cell
 * view model from them, using empty defaults when the controller or its data is missing. Of the
 * three deceleration inputs, whichever the stored data marks editable comes from the user's value,
 * and the other two come from the validation result. FillUpMovements builds the movement drop-down
 * from the calculated profile, then UpdateTable restores the stored selection and raises change
 * notifications for the list and the selection. Setting SelectedMovementItem switches which
 * additional-load cells can be edited, and the drag-and-drop check limits pin moves to the three
 * deceleration cells.
 */
using Desktop.Common.UI.Controls.SizerTable;
using Desktop.Common.UI.Mvvm;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Load.UI.Backend.MotionProfile;
using Desktop.Load.UI.Frontend.Common;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Load.ApplicationServices.MotionProfile.VS_ValidateElectricalBrakingRampData;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Load.DomainModel.MotionProfile.ElectricalBrake;
using Shared.Load.DomainServices.MotionProfile.MotionProfileValidation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Load.UI.Frontend.MotionProfile.ViewModels;

public class BrakingRequirementsEditorViewModel : ValidatableBase,
    IEquatable<BrakingRequirementsEditorViewModel>, ISizerDragDropComposition, ISizerIndexableComposition
{
    private int _index;
    /// <summary>
    /// Backing field for the drop-down selection. FillUpMovements and UpdateTable write it
    /// directly, bypassing the setter, so OnSelectedMovementChanged does not run for those writes.
    /// The UI only learns of the new value through the explicit notification at the end of
    /// UpdateTable.
    /// </summary>
    private BrakeMovementItem _selectedMovementItem;
    private NullablePinableDoubleViewModel _maximumDeceleration;
    private NullablePinableDoubleViewModel _maximumAngularDeceleration;
    private NullablePinableDoubleViewModel _durationOfDeceleration;
    private NullablePinableDoubleViewModel _distanceOfDeceleration;
    private NullablePinableDoubleViewModel _angularDistanceOfDeceleration;
    private PinableBoolViewModel _directionIsBackward;
    private MotionDirectionCellDirection _direction;
    private NullablePinableDoubleViewModel _maximumVelocity;
    private NullablePinableDoubleViewModel _maximumAngularVelocity;
    private NullablePinableDoubleViewModel _additionalMass;
    private NullablePinableDoubleViewModel _additionalMomentOfInertia;
    private NullablePinableDoubleViewModel _additionalForce;
    private NullablePinableDoubleViewModel _additionalTorque;
    private NullablePinableDoubleViewModel _additionalAngleOfInclination;
    private NullablePinableDoubleViewModel _kineticAndPotentialEnergyDissipated;
    private NullablePinableDoubleViewModel _torqueRequiredForBraking;
    private NullablePinableDoubleViewModel _forceRequiredForBraking;
    private NullablePinableDoubleViewModel _peakPowerDissipated;

    /// <summary>
    /// May be null: most uses go through the null-conditional operator, so a missing context yields
    /// null menu texts instead of stopping the build of the list.
    /// </summary>
    private readonly ISizerGlobalization _globalizationContext;
    /// <summary>
    /// May be null: every read from the controller in this class is null-conditional, and
    /// UpdateTable replaces missing data with empty defaults.
    /// </summary>
    private readonly MotionProfileBrakingRequirementsController _controller;

    /// <summary>
    /// Items for the movement drop-down. Each key is a BrakeMovementItem and each value is the text
    /// shown for it. After FillUpMovements runs, the first entry is always the SpecificValue
    /// ("other") item.
    /// </summary>
    public List<SerializableKeyValuePair<object, string>> MoveSelectorValues { get; set; }

    #region RequestReturnPropertiesSizerTable
    public BrakeMovementItem SelectedMovementItem
    {
        get => _selectedMovementItem;
        // OnSelectedMovementChanged runs after every assignment, even when SetProperty finds the
        // value unchanged, so the editability of the dependent cells is re-applied each time.
        set
        {
            SetProperty(ref _selectedMovementItem, value);
            OnSelectedMovementChanged();
        }
    }
    public int Index { get => _index; set => SetProperty(ref _index, value); }

    public NullablePinableDoubleViewModel MaximumDeceleration
    {
        get => _maximumDeceleration;
        set => SetProperty(ref _maximumDeceleration, value);
    }

    public NullablePinableDoubleViewModel MaximumAngularDeceleration
    {
        get => _maximumAngularDeceleration;
        set => SetProperty(ref _maximumAngularDeceleration, value);
    }

    public NullablePinableDoubleViewModel DurationOfDeceleration
    {
        get => _durationOfDeceleration;
        set => SetProperty(ref _durationOfDeceleration, value);
    }

    public NullablePinableDoubleViewModel DistanceOfDeceleration
    {
        get => _distanceOfDeceleration;
        set => SetProperty(ref _distanceOfDeceleration, value);
    }

    public NullablePinableDoubleViewModel AngularDistanceOfDeceleration
    {
        get => _angularDistanceOfDeceleration;
        set => SetProperty(ref _angularDistanceOfDeceleration, value);
    }

    public PinableBoolViewModel DirectionIsBackward
    {
        get => _directionIsBackward;
        set => SetProperty(ref _directionIsBackward, value);
    }

    public MotionDirectionCellDirection Direction
    {
        get => _direction;
        set => SetProperty(ref _direction, value);
    }

    public NullablePinableDoubleViewModel MaximumVelocity
    {
        get => _maximumVelocity;
        set => SetProperty(ref _maximumVelocity, value);
    }

    public NullablePinableDoubleViewModel MaximumAngularVelocity
    {
        get => _maximumAngularVelocity;
        set => SetProperty(ref _maximumAngularVelocity, value);
    }

    public NullablePinableDoubleViewModel AdditionalMass
    {
        get => _additionalMass;
        set => SetProperty(ref _additionalMass, value);
    }

    public NullablePinableDoubleViewModel AdditionalMomentOfInertia
    {
        get => _additionalMomentOfInertia;
        set => SetProperty(ref _additionalMomentOfInertia, value);
    }

    public NullablePinableDoubleViewModel AdditionalForce
    {
        get => _additionalForce;
        set => SetProperty(ref _additionalForce, value);
    }

    public NullablePinableDoubleViewModel AdditionalTorque
    {
        get => _additionalTorque;
        set => SetProperty(ref _additionalTorque, value);
    }

    public NullablePinableDoubleViewModel AdditionalAngleOfInclination
    {
        get => _additionalAngleOfInclination;
        set => SetProperty(ref _additionalAngleOfInclination, value);
    }

    public NullablePinableDoubleViewModel KineticAndPotentialEnergyDissipated
    {
        get => _kineticAndPotentialEnergyDissipated;
        set => SetProperty(ref _kineticAndPotentialEnergyDissipated, value);
    }

    public NullablePinableDoubleViewModel TorqueRequiredForBraking
    {
        get => _torqueRequiredForBraking;
        set => SetProperty(ref _torqueRequiredForBraking, value);
    }

    public NullablePinableDoubleViewModel ForceRequiredForBraking
    {
        get => _forceRequiredForBraking;
        set => SetProperty(ref _forceRequiredForBraking, value);
    }

    public NullablePinableDoubleViewModel PeakPowerDissipated
    {
        get => _peakPowerDissipated;
        set => SetProperty(ref _peakPowerDissipated, value);
    }

    #endregion RequestReturnPropertiesSizerTable

    /// <summary>
    /// With no controller both flags read false. UpdateTable then treats the profile as not linear
    /// and puts the braking effect into the torque cell.
    /// </summary>
    public bool IsLinearDrivenMotionProfile => _controller?.IsLinearDrivenMotionProfile ?? false;
    public bool IsRotaryMotionProfile => _controller?.IsRotaryMotionProfile ?? false;

    /// <summary>
    /// The selector list is set to an empty list before UpdateTable runs, so the list is never
    /// null. UpdateTable then creates the cell view models and the real list. It tolerates a null
    /// controller, which gives a row of defaults.
    /// </summary>
    public BrakingRequirementsEditorViewModel(MotionProfileBrakingRequirementsController controller, ISizerGlobalization globalization)
    {
        _globalizationContext = globalization;
        _controller = controller;
        MoveSelectorValues = [];
        UpdateTable();
    }

    #region Drag & drop interface methods
    public bool IsDraggableFrom(object movement, string fromProperty, string toProperty)
    {
        // Only these three cells take part in pin dragging. They are the deceleration inputs where
        // one is entered and the other two are derived.
        IList<string> pins =
        [
            nameof(BrakingRequirementsEditorViewModel.MaximumDeceleration),
            nameof(BrakingRequirementsEditorViewModel.DurationOfDeceleration),
            nameof(BrakingRequirementsEditorViewModel.DistanceOfDeceleration)
        ];
        // Both ends must be in the set, and the movement argument is not consulted. For example,
        // MaximumDeceleration to DistanceOfDeceleration returns true, but MaximumDeceleration to
        // MaximumAngularDeceleration returns false.
        return pins.Contains(fromProperty) && pins.Contains(toProperty);
    }
    #endregion Drag & drop interface methods

    #region ISizerIndexableComposition methods
    public void SetVisibilityToPins(string parameterName)
    {
        //Nothing to do here
    }
    #endregion ISizerIndexableComposition methods

    /// <summary>
    /// Sets which load cells the user may edit, based on the kind of movement chosen. The cell view
    /// models must already exist, which UpdateTable ensures by building them in the constructor.
    /// </summary>
    public void OnSelectedMovementChanged()
    {
        // No selection leaves the current editability as it is.
        if (_selectedMovementItem == null)
        {
            return;
        }
        switch (_selectedMovementItem.Type)
        {
            // A specific value means the user types the load and velocity figures directly, so
            // those cells are unlocked.
            case BrakeMovementType.SpecificValue:
                MaximumVelocity.IsEditable = true;
                AdditionalMass.IsEditable = true;
                AdditionalMomentOfInertia.IsEditable = true;
                AdditionalForce.IsEditable = true;
                AdditionalTorque.IsEditable = true;
                AdditionalAngleOfInclination.IsEditable = true;
                DirectionIsBackward.IsEditable = true;
                break;
            // For a chosen or critical movement the figures come from the validation result, so
            // the cells are locked to read-only.
            case BrakeMovementType.CriticalMovement:
            case BrakeMovementType.Movement:
                MaximumVelocity.IsEditable = false;
                AdditionalMass.IsEditable = false;
                AdditionalMomentOfInertia.IsEditable = false;
                AdditionalForce.IsEditable = false;
                AdditionalTorque.IsEditable = false;
                AdditionalAngleOfInclination.IsEditable = false;
                DirectionIsBackward.IsEditable = false;
                break;
        }
    }

    /// <summary>
    /// Rebuilds the drop-down from the profile's movements. The order is fixed: the "other" entry,
    /// then a critical-movement entry if any movement qualifies, then one entry per qualifying
    /// movement.
    /// </summary>
    private void FillUpMovements(List<MotionProfileMovement> movements)
    {
        List<SerializableKeyValuePair<object, string>> moveSelectorValues =
        [
            new SerializableKeyValuePair<object, string>(
                new BrakeMovementItem(BrakeMovementType.SpecificValue), _globalizationContext?.GetTranslatedText("ID_ElectricalBrake_Menu_Other", _globalizationContext?.GetCurrentCulture()))
        ];
        // The default selection is the "other" item. It moves to the critical item below when one
        // is added. UpdateTable later replaces this choice with the stored selection or a matching
        // entry.
        _selectedMovementItem = moveSelectorValues.First().Key as BrakeMovementItem;
        // Without movements the list holds only the "other" entry.
        if (movements == null)
        {
            MoveSelectorValues = moveSelectorValues;
            return;
        }
        var validator = new MotionProfileValidator();
        // A movement qualifies only if it is both non-empty according to MotionProfileValidator
        // and marked valid. The loop below applies the same test.
        var countValidMovements =
            movements.Count(x => !validator.IsEmptyColumn(x) && x.IsValid);
        if (countValidMovements > 0)
        {
            moveSelectorValues.Add(new SerializableKeyValuePair<object, string>(
                new BrakeMovementItem(BrakeMovementType.CriticalMovement), _globalizationContext?.GetTranslatedText("ID_ElectricalBrake_Menu_CriticalMovement", _globalizationContext?.GetCurrentCulture())
                ));
            // Index 1 is always the critical entry at this point, because exactly one item, the
            // "other" entry, comes before it.
            if (moveSelectorValues[1].Key is BrakeMovementItem criticalItem)
            {
                _selectedMovementItem = criticalItem;
            }
        }
        var translationPattern = _globalizationContext.GetTranslatedText("ID_ElectricalBrake_Menu_With_Move_Prefix", _globalizationContext?.GetCurrentCulture());
        foreach (var movement in movements)
        {
            if (validator.IsEmptyColumn(movement) || !movement.IsValid)
            {
                continue;
            }
            // Unnamed movements are labelled through the translated pattern with a one-based
            // number. For example, a movement with Index 0 and no name gets the pattern formatted
            // with 1, while a named one shows its name unchanged.
            var movementName = string.IsNullOrEmpty(movement.Name?.Value)
                ? string.Format(translationPattern, movement.Index + 1)
                : movement.Name.Value;
            // The movement key is stored in the item so that UpdateTable can match a stored
            // selection to this entry.
            moveSelectorValues.Add(new SerializableKeyValuePair<object, string>(
                new BrakeMovementItem(BrakeMovementType.Movement, movement.Key), movementName));
        }
        MoveSelectorValues = moveSelectorValues;
    }

    /// <summary>
    /// Rebuilds every cell from the controller's stored ramp data and validation result. It can be
    /// called again at any time to refresh the row, and it ends by notifying the list and the
    /// selection.
    /// </summary>
    public void UpdateTable()
    {
        var storedData = _controller?.BrakingRampData;
        var result = _controller?.ValidationResult;
        // When the controller has no data, this default has electrical braking disabled, and the
        // empty result stands in for a missing validation result.
        storedData ??= new ElectricalBrakingRampData()
        {
            ElectricalBrakingEnabled = false
        };
        result ??= new ValidateElectricalBrakingRampDataResult();

        // NaN from the validation result is mapped to null, so a value that could not be computed
        // shows as an empty cell rather than NaN.
        double? currentMaximumDeceleration = result.MaximumDeceleration?.Value;
        double? currentDurationOfDeceleration = result.DurationOfDeceleration?.Value;
        double? currentDistanceOfDeceleration = result.DistanceOfDeceleration?.Value;
        if (currentMaximumDeceleration.HasValue && double.IsNaN(currentMaximumDeceleration.Value))
        {
            currentMaximumDeceleration = null;
        }
        if (currentDurationOfDeceleration.HasValue && double.IsNaN(currentDurationOfDeceleration.Value))
        {
            currentDurationOfDeceleration = null;
        }
        if (currentDistanceOfDeceleration.HasValue && double.IsNaN(currentDistanceOfDeceleration.Value))
        {
            currentDistanceOfDeceleration = null;
        }

        #region Deceleration parameters
        // The three blocks are independent ifs, not an else-chain. If more than one stored value
        // were editable, the later block would overwrite cells set by an earlier one. If none is
        // editable, these five cells keep whatever they held before this call.
        if (storedData.MaximumDeceleration.IsEditable)
        {
            MaximumDeceleration = new NullablePinableDoubleViewModel(ToNullable(storedData.MaximumDeceleration));
            // The angular cell is filled from the same stored linear value, so the linear and
            // angular cells always show the same number.
            MaximumAngularDeceleration = new NullablePinableDoubleViewModel(ToNullable(storedData.MaximumDeceleration));
            DurationOfDeceleration = new NullablePinableDoubleViewModel(currentDurationOfDeceleration, false, true);
            DistanceOfDeceleration = new NullablePinableDoubleViewModel(currentDistanceOfDeceleration, false, true);
            AngularDistanceOfDeceleration = new NullablePinableDoubleViewModel(currentDistanceOfDeceleration, false, true);
        }
        if (storedData.DurationOfDeceleration.IsEditable)
        {
            DurationOfDeceleration = new NullablePinableDoubleViewModel(ToNullable(storedData.DurationOfDeceleration));
            MaximumDeceleration = new NullablePinableDoubleViewModel(currentMaximumDeceleration, false, true);
            MaximumAngularDeceleration = new NullablePinableDoubleViewModel(currentMaximumDeceleration, false, true);
            DistanceOfDeceleration = new NullablePinableDoubleViewModel(currentDistanceOfDeceleration, false, true);
            AngularDistanceOfDeceleration = new NullablePinableDoubleViewModel(currentDistanceOfDeceleration, false, true);
        }
        if (storedData.DistanceOfDeceleration.IsEditable)
        {
            DistanceOfDeceleration = new NullablePinableDoubleViewModel(ToNullable(storedData.DistanceOfDeceleration));
            AngularDistanceOfDeceleration = new NullablePinableDoubleViewModel(ToNullable(storedData.DistanceOfDeceleration));
            MaximumDeceleration = new NullablePinableDoubleViewModel(currentMaximumDeceleration, false, true);
            MaximumAngularDeceleration = new NullablePinableDoubleViewModel(currentMaximumDeceleration, false, true);
            DurationOfDeceleration = new NullablePinableDoubleViewModel(currentDurationOfDeceleration, false, true);
        }
        #endregion Deceleration parameters

        #region Results
        // Result cells are always rebuilt from the validation result, with NaN turned into an
        // empty value.
        KineticAndPotentialEnergyDissipated = new NullablePinableDoubleViewModel(new NullablePinnableDouble(double.IsNaN(result.Energy) ? (double?)null : result.Energy, false, false, true, false));
        PeakPowerDissipated = new NullablePinableDoubleViewModel(new NullablePinnableDouble(double.IsNaN(result.Power) ? (double?)null : result.Power, false, false, true, false));
        var valueTorqueRequiredForBraking = new NullablePinableDoubleViewModel(new NullablePinnableDouble((double?)null, false, false, true, false));
        double? valueForceRequiredForBraking = null;
        // A NaN braking effect leaves the force empty. A negative one is clamped to zero and a
        // positive one is kept. For example, -12.5 gives 0, and 30 gives 30.
        if (!double.IsNaN(result.BrakingEffect))
        {
            valueForceRequiredForBraking = result.BrakingEffect < 0 ? 0 : result.BrakingEffect;
        }
        var valueForceRequiredForBrakingNP = new NullablePinableDoubleViewModel(new NullablePinnableDouble(valueForceRequiredForBraking, false, false, true, false));
        // On a linear profile the braking effect is shown as a force and the torque cell stays
        // empty. Otherwise the same empty and filled cells are swapped, so the effect appears as a
        // torque.
        if (IsLinearDrivenMotionProfile)
        {
            TorqueRequiredForBraking = valueTorqueRequiredForBraking;
            ForceRequiredForBraking = valueForceRequiredForBrakingNP;
        }
        else
        {
            TorqueRequiredForBraking = valueForceRequiredForBrakingNP;
            ForceRequiredForBraking = valueTorqueRequiredForBraking;
        }
        #endregion Results
        // The list must be rebuilt before the selection is restored, because the matching below
        // searches MoveSelectorValues.
        FillUpMovements(_controller?.CalculateMotionProfileResult?.Profile?.Movements);

        // Restores the stored selection against the fresh list. Every path below sets the
        // selection, so the default chosen in FillUpMovements never lasts past this point.
        var changed = false;
        var validItems = MoveSelectorValues
            .Where(x => ((BrakeMovementItem)x.Key)?.Type.Equals(storedData.SelectedMovement.Type) == true).ToList();
        // "Other" and critical items carry no movement key, so a single entry of the stored type
        // is taken as the match.
        if (validItems.Count == 1 && validItems.First().Key is BrakeMovementItem validItem
            && (validItem.Type.Equals(BrakeMovementType.SpecificValue)
            || validItem.Type.Equals(BrakeMovementType.CriticalMovement)))
        {
            _selectedMovementItem = (BrakeMovementItem)validItems.First().Key;
            changed = true;
        }
        else if (validItems.FirstOrDefault(x => ((BrakeMovementItem)x.Key)?.MovementKey
            .Equals(storedData.SelectedMovement?.MovementKey) == true) is { Key: BrakeMovementItem trueItem })
        {
            _selectedMovementItem = trueItem;
            changed = true;
        }

        // With no match, for example a movement that was removed from the profile, the stored item
        // itself is selected, even though it is no longer in the list.
        if (!changed)
        {
            _selectedMovementItem = storedData.SelectedMovement;
        }

        // This test uses the stored selection's type, not the restored item. A specific value
        // takes the user's own load, velocity and direction entries from the stored data.
        if (storedData.SelectedMovement.Type.Equals(BrakeMovementType.SpecificValue))
        {
            AdditionalMass = new NullablePinableDoubleViewModel(ToNullable(storedData.AdditionalMass));
            AdditionalMomentOfInertia = new NullablePinableDoubleViewModel(ToNullable(storedData.AdditionalMomentOfInertia));
            AdditionalForce = new NullablePinableDoubleViewModel(ToNullable(storedData.AdditionalForce));
            AdditionalTorque = new NullablePinableDoubleViewModel(ToNullable(storedData.AdditionalTorque));
            AdditionalAngleOfInclination = new NullablePinableDoubleViewModel(ToNullable(storedData.AdditionalAngleOfInclination));
            MaximumVelocity = new NullablePinableDoubleViewModel(ToNullable(storedData.MaxVelocity));
            // As with deceleration, the angular velocity cell takes the stored linear value.
            MaximumAngularVelocity = new NullablePinableDoubleViewModel(ToNullable(storedData.MaxVelocity));
            DirectionIsBackward = new PinableBoolViewModel(storedData.IsBackward);
            // The displayed direction combines the profile kind, the backward flag (treated as
            // false when missing) and the resulting angle from the validation result.
            Direction = UiHelper.ConvertAngleToDirection(IsRotaryMotionProfile, storedData.IsBackward?.Value ?? false, result.ResultingAngle);
        }
        else
        {
            // For a movement the load figures come from the validation result. A missing figure
            // falls back to an empty cell.
            AdditionalMass = new NullablePinableDoubleViewModel(result.AdditionalMass != null ? ToNullable(result.AdditionalMass) : new NullablePinableDoubleViewModel(null, false, false));
            AdditionalMomentOfInertia = new NullablePinableDoubleViewModel(result.AdditionalMomentOfInertia != null ? ToNullable(result.AdditionalMomentOfInertia) : new NullablePinableDoubleViewModel(null, false, false));
            AdditionalForce = new NullablePinableDoubleViewModel(result.AdditionalForce != null ? ToNullable(result.AdditionalForce) : new NullablePinableDoubleViewModel(null, false, false));
            AdditionalTorque = new NullablePinableDoubleViewModel(result.AdditionalTorque != null ? ToNullable(result.AdditionalTorque) : new NullablePinableDoubleViewModel(null, false, false));
            AdditionalAngleOfInclination = new NullablePinableDoubleViewModel(result.AdditionalAngleOfInclination != null ? ToNullable(result.AdditionalAngleOfInclination) : new NullablePinableDoubleViewModel(null, false, false));
            MaximumVelocity = new NullablePinableDoubleViewModel(result.LinearVelocity != null ? ToNullable(result.LinearVelocity) : new NullablePinableDoubleViewModel(null, false, false));
            MaximumAngularVelocity = new NullablePinableDoubleViewModel(result.LinearVelocity != null ? ToNullable(result.LinearVelocity) : new NullablePinableDoubleViewModel(null, false, false));
            // When the result has no backward flag, a default of false is shown.
            DirectionIsBackward = new PinableBoolViewModel(result.IsBackward ?? new PinableBool(false, false));
            Direction = UiHelper.ConvertAngleToDirection(IsRotaryMotionProfile, result.IsBackward?.Value ?? false, result.ResultingAngle);
        }
        // These notifications are needed because the list and the selection were written to their
        // backing fields without going through their setters.
        OnPropertyChanged(() => MoveSelectorValues);
        OnPropertyChanged(() => SelectedMovementItem);
    }

    /// <summary>
    /// When both selections are null the rows count as equal without comparing any cells. Otherwise
    /// the selection and every cell must be equal. A null other is never equal.
    /// </summary>
    public bool Equals(BrakingRequirementsEditorViewModel other) =>
        other != null &&
        (SelectedMovementItem == null
            ? other.SelectedMovementItem == null
            : SelectedMovementItem.Equals(other.SelectedMovementItem) &&
              MaximumDeceleration.Equals(other.MaximumDeceleration) &&
              MaximumAngularDeceleration.Equals(other.MaximumAngularDeceleration) &&
              DurationOfDeceleration.Equals(other.DurationOfDeceleration) &&
              DistanceOfDeceleration.Equals(other.DistanceOfDeceleration) &&
              AngularDistanceOfDeceleration.Equals(other.AngularDistanceOfDeceleration) &&
              DirectionIsBackward.Equals(other.DirectionIsBackward) &&
              MaximumVelocity.Equals(other.MaximumVelocity) &&
              MaximumAngularVelocity.Equals(other.MaximumAngularVelocity) &&
              Direction.Equals(other.Direction) &&
              AdditionalMass.Equals(other.AdditionalMass) &&
              AdditionalMomentOfInertia.Equals(other.AdditionalMomentOfInertia) &&
              AdditionalForce.Equals(other.AdditionalForce) &&
              AdditionalTorque.Equals(other.AdditionalTorque) &&
              AdditionalAngleOfInclination.Equals(other.AdditionalAngleOfInclination) &&
              KineticAndPotentialEnergyDissipated.Equals(other.KineticAndPotentialEnergyDissipated) &&
              TorqueRequiredForBraking.Equals(other.TorqueRequiredForBraking) &&
              ForceRequiredForBraking.Equals(other.ForceRequiredForBraking) &&
              PeakPowerDissipated.Equals(other.PeakPowerDissipated));

    /// <summary>
    /// Wraps a stored or validated value for the nullable cells: NaN becomes an empty value, the flags are kept.
    /// </summary>
    private static NullablePinnableDouble ToNullable(PinableDouble value) =>
        new NullablePinnableDouble(double.IsNaN(value.Value) ? null : value.Value, value.IsEditable, value.IsPinVisible,
            value.IsValid, value.IsEdited, value.Significance, value.ValidationProperty, value.AttainedValue,
            value.IsAttainedValueAccepted);
}
