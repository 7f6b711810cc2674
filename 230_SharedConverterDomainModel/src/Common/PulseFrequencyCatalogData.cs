/*
 * Pairs a control mode with a pulse frequency and the maximum output frequency for it. Equals
 * matches the mode exactly and both frequencies through Compare.Double.IsEqual; there is no Clone
 * and no EqualityComparerBase base here.
 */
using Siemens.Sizer.Significance;

using Shared.Common.DomainModel.Commons.Enums;

using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Converter.DomainModel.Common;

public class PulseFrequencyCatalogData(ControlMode controlMode, SZDouble pulseFrequency, SZDouble maxOutputFrequency)
{
    public ControlMode ControlMode { get; } = controlMode;
    public SZDouble PulseFrequency { get; } = pulseFrequency;

    public SZDouble MaxOutputFrequency { get; } = maxOutputFrequency;

    public override bool Equals(object? obj)
    {
        if (obj is not PulseFrequencyCatalogData data) return false;
        return ControlMode == data.ControlMode && Compare.Double.IsEqual(PulseFrequency, data.PulseFrequency) &&
               Compare.Double.IsEqual(MaxOutputFrequency, data.MaxOutputFrequency);
    }

    public override int GetHashCode() => HashCode.Combine(ControlMode, PulseFrequency, MaxOutputFrequency);
}
