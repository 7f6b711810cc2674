using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Validation;

namespace Shared.CE.DomainModel.Validation;

/// <summary>
/// Single assignment validation flags.
/// </summary>
public class AxisControlModeValidationFlags : ValidationFlagsBase, ICloneable<AxisControlModeValidationFlags>
{
    /// <summary>
    /// Defaults to false. Clone, Equals and GetHashCode each cover only this flag, so a new flag
    /// must be added to all three.
    /// </summary>
    public bool ControlModeValidationError { get; set; }

    /// <summary>
    /// Creates a copy of the <see cref="AxisControlModeValidationFlags"/>.
    /// </summary>
    /// <returns>A copy of this <see cref="AxisControlModeValidationFlags"/>.</returns>
    public AxisControlModeValidationFlags Clone()
    {
        return new AxisControlModeValidationFlags
        {
            ControlModeValidationError = ControlModeValidationError
        };
    }

    public override bool Equals(object? obj)
    {
        // The type pattern returns false for null and for unrelated types, then compares the one
        // flag.
        return obj is AxisControlModeValidationFlags other
            && ControlModeValidationError == other.ControlModeValidationError;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(ControlModeValidationError);
    }
}
