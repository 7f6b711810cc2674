/*
 * Turns three flags into the derating checks a dimensioning should apply. Only the two checked
 * flags and LoadCycleAvailable are stored; each Consider property is computed from them on every
 * read, and Equals, GetHashCode and Clone use the stored values alone.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.DomainModel.Common;

public class DimensioningSpecifications(bool lowOutputFrequencyChecked, bool igbtDeratingChecked, bool loadCycleAvailable)
    : EqualityComparerBase<DimensioningSpecifications>, ICloneable<DimensioningSpecifications>
{
    private readonly bool _lowOutputFrequencyChecked = lowOutputFrequencyChecked;
    private readonly bool _igbtDeratingChecked = igbtDeratingChecked;

    public bool LoadCycleAvailable { get; } = loadCycleAvailable;
    public bool ConsiderLowOutputFrequency => _lowOutputFrequencyChecked;
    public bool ConsiderLowOutputFrequencyForNotLoadCycle => _lowOutputFrequencyChecked && !LoadCycleAvailable;
    /// <summary>
    /// IGBT derating applies only with a load cycle: with low output frequency checked, IGBT
    /// checked and no load cycle, this is false while ConsiderLowOutputFrequencyForNotLoadCycle is
    /// true.
    /// </summary>
    public bool ConsiderIgbtDerating => _igbtDeratingChecked && LoadCycleAvailable;
    /// <summary>
    /// Low output frequency alone makes this true, with or without a load cycle.
    /// </summary>
    public bool ConsiderLowOutputFrequencyOrIgbtDeratingForLoadCycle => ConsiderLowOutputFrequency || ConsiderIgbtDerating;

    public override bool Equals(object? obj)
    {
        if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;
        return obj is DimensioningSpecifications ds && _lowOutputFrequencyChecked == ds._lowOutputFrequencyChecked &&
               _igbtDeratingChecked == ds._igbtDeratingChecked &&
               LoadCycleAvailable == ds.LoadCycleAvailable;
    }

    public override int GetHashCode() => HashCode.Combine(_lowOutputFrequencyChecked, _igbtDeratingChecked, LoadCycleAvailable);

    public DimensioningSpecifications Clone() =>
        new(_lowOutputFrequencyChecked, _igbtDeratingChecked, LoadCycleAvailable);
}
