/*
 * Describes an auxiliary current draw as a type label, an optional rated current and a maximum
 * current, all held as SZDouble values carrying significant digits. AddCurrent builds a new
 * combined instance and leaves both inputs unchanged, and SumUpCurrents folds a sequence through
 * it starting from an empty seed. Equality uses the raw optional rated current, not the fallback
 * value that RatedCurrent reports.
 */
using System;
using System.Collections.Generic;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Common.DomainModel.Commons;

public class AuxCurrentConsumption : EqualityComparerBase<AuxCurrentConsumption>, ICloneable<AuxCurrentConsumption>
{
    private readonly SZDouble? _ratedCurrent;

    public string Type { get; }
    /// <summary>
    /// With no rated current stored, the maximum current is reported instead.
    /// </summary>
    public SZDouble RatedCurrent => _ratedCurrent ?? MaxCurrent;

    public SZDouble MaxCurrent { get; }

    /// <summary>
    /// Empty seed used by SumUpCurrents: empty type, no rated current and zero maximum current.
    /// </summary>
    public AuxCurrentConsumption()
    {
        Type = string.Empty;
        _ratedCurrent = null;
        MaxCurrent = new SZDouble(0);
    }

    public AuxCurrentConsumption(string type, SZDouble? ratedCurrent, SZDouble maxCurrent)
    {
        Type = type;
        _ratedCurrent = ratedCurrent;
        MaxCurrent = maxCurrent;
    }

    /// <summary>
    /// Rated currents add only when both sides have one; if only one side has one, it passes
    /// through unchanged. Example: this (rated none, max 2) plus other (rated 1.5, max 3) gives
    /// rated 1.5 and max 5, not rated 3.5, because the raw field, not the RatedCurrent fallback, is
    /// summed. Sums keep this instance's SigDigits, and a null argument returns this.
    /// </summary>
    public AuxCurrentConsumption AddCurrent(AuxCurrentConsumption currentToAdd)
    {
        if (currentToAdd == null)
            return this;

        SZDouble? totalRatedCurrent = _ratedCurrent;
        if (currentToAdd._ratedCurrent.HasValue)
        {
            if (totalRatedCurrent.HasValue)
            {
                totalRatedCurrent = new SZDouble(totalRatedCurrent.Value.Value + currentToAdd._ratedCurrent.Value.Value, totalRatedCurrent.Value.SigDigits);
            }
            else
            {
                totalRatedCurrent = currentToAdd._ratedCurrent;
            }
        }

        // The first non-empty Type wins, so in a fold the earliest labelled entry names the total.
        return new AuxCurrentConsumption(Type != string.Empty ? Type : currentToAdd.Type,
                                        totalRatedCurrent,
                                        new SZDouble(MaxCurrent.Value + currentToAdd.MaxCurrent.Value, MaxCurrent.SigDigits));
    }

    /// <summary>
    /// A null sequence gives the zero seed, and null entries are skipped because AddCurrent returns
    /// the running total unchanged.
    /// </summary>
    public static AuxCurrentConsumption SumUpCurrents(IEnumerable<AuxCurrentConsumption> currents)
    {
        var totalCurrent = new AuxCurrentConsumption();

        if (currents == null)
            return totalCurrent;

        foreach (var current in currents)
        {
            totalCurrent = totalCurrent.AddCurrent(current);
        }

        return totalCurrent;
    }

    public override bool Equals(object obj)
    {
        if (this == obj)
            return true;

        if (obj is not AuxCurrentConsumption other)
            return false;

        if (!string.Equals(Type, other.Type))
            return false;

        // A stored null rated current and a stored value count as different here, even when
        // RatedCurrent would report the same number.
        if (!Double.IsEqual(_ratedCurrent, other._ratedCurrent))
            return false;

        if (!Double.IsEqual(MaxCurrent, other.MaxCurrent))
            return false;

        return true;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(Type, _ratedCurrent, MaxCurrent);
    }

    public AuxCurrentConsumption Clone()
    {
        return new AuxCurrentConsumption(Type, _ratedCurrent, MaxCurrent);
    }
}
