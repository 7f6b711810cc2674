/*
 * Immutable pair of a control mode and an optional pulse frequency, with value equality and
 * cloning. Clone builds a new instance from the same two values, and Equals and GetHashCode both
 * use exactly these two values, so equal instances hash alike.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainModel.Common;

public class ConverterSettings(ControlMode selectedControlMode, int? selectedPulseFrequency = null)
    : EqualityComparerBase<ConverterSettings>, ICloneable<ConverterSettings>
{
    public ControlMode SelectedControlMode { get; } = selectedControlMode;
    public int? SelectedPulseFrequency { get; } = selectedPulseFrequency;

    public ConverterSettings Clone() => new(SelectedControlMode, SelectedPulseFrequency);

    public override bool Equals(object? obj)
    {
        if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;
        // A null pulse frequency equals only another null one, by the lifted == on int?.
        return obj is ConverterSettings vfData && SelectedControlMode == vfData.SelectedControlMode &&
               SelectedPulseFrequency == vfData.SelectedPulseFrequency;
    }

    public override int GetHashCode() => HashCode.Combine(SelectedControlMode, SelectedPulseFrequency);
}
