/*
 * Checks the electrical braking inputs of a braking editor view model against each field's
 * inclusive min/max range and writes the result into that field's IsValid flag. The three
 * deceleration fields use IsEditableValid, which skips fields that can't be edited. The other
 * fields use IsValid. An empty value passes both checks.
 */
using Desktop.Common.UI.Frontend.ViewModels;

namespace Desktop.Load.UI.Frontend.MotionProfile.ViewModels;

internal static class BrakeValidator
{
    internal static void ValidateElectricalBrakingDataInputs(BrakingRequirementsEditorViewModel input)
    {
        // A null view model is skipped and no flag changes.
        if (input != null)
        {
            input.MaximumDeceleration.IsValid = IsEditableValid(input.MaximumDeceleration);
            input.DurationOfDeceleration.IsValid = IsEditableValid(input.DurationOfDeceleration);
            input.DistanceOfDeceleration.IsValid = IsEditableValid(input.DistanceOfDeceleration);
            input.MaximumVelocity.IsValid = IsValid(input.MaximumVelocity);
            input.AdditionalMass.IsValid = IsValid(input.AdditionalMass);
            input.AdditionalMomentOfInertia.IsValid = IsValid(input.AdditionalMomentOfInertia);
            input.AdditionalForce.IsValid = IsValid(input.AdditionalForce);
            input.AdditionalTorque.IsValid = IsValid(input.AdditionalTorque);
            input.AdditionalAngleOfInclination.IsValid = IsValid(input.AdditionalAngleOfInclination);
        }
    }

    /// <summary>
    /// Fails only when the field is editable and has a value outside the range. With a 0 to 10
    /// range, an editable 12 fails, while a non-editable 12 or a null passes.
    /// </summary>
    private static bool IsEditableValid(NullablePinableDoubleViewModel item)
    {
        if (item.IsEditable && item.Value != null && (item.Value >= item.ValidationProperty.MinValue && item.Value <= item.ValidationProperty.MaxValue))
        {
            return true;
        }
        else if (item.IsEditable == false || item.Value == null)
        {
            return true;
        }

        return false;
    }

    private static bool IsValid(NullablePinableDoubleViewModel item)
    {
        // Null is mapped to NaN, so both null and NaN reach the second branch and pass. Any other
        // value must lie within the inclusive bounds, so 10 passes for a 0 to 10 range.
        if (!double.IsNaN(item.Value ?? double.NaN) && (item.Value >= item.ValidationProperty.MinValue && item.Value <= item.ValidationProperty.MaxValue))
        {
            return true;
        }
        else if (double.IsNaN(item.Value ?? double.NaN))
        {
            return true;
        }

        return false;
    }
}
