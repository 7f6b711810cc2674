/*
 * Holds the outcome of a search for adapter geared motors: the constructor keeps at most the first
 * 50 entries of the given list, together with the context flags. Clone, Equals and GetHashCode
 * work on the list contents and the flags rather than on object identity.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainServices.Interfaces;

using System.Collections.Immutable;

namespace Shared.Motor.ApplicationServices.SS_FindSuitableAdapterGearedMotors;

public class FindSuitableAdapterGearedMotorsResult : EqualityComparerBase<FindSuitableAdapterGearedMotorsResult>, ICloneable<FindSuitableAdapterGearedMotorsResult>
{
    public const int ConstResultListSize = 50;

    public FindSuitableAdapterGearedMotorsResult(List<AdapterGearedMotorBasetype> gearedOrDriveSystemMotorDatasgearedMotorDatas, ContextFlagsForFindSuitableServices contextFlags)
    {
        if (gearedOrDriveSystemMotorDatasgearedMotorDatas != null)
        {
            // Caps the copy: 120 candidates keep the first 50, 7 keep all 7, and an empty list
            // yields an empty one.
            int upperLimit = Math.Min(ConstResultListSize, gearedOrDriveSystemMotorDatasgearedMotorDatas.Count);
            // GetRange builds a new list, so later changes to the caller's list don't reach this
            // result, though the motor objects are shared.
            GearedMotorDatas = gearedOrDriveSystemMotorDatasgearedMotorDatas.GetRange(0, upperLimit);
        }
        ContextFlags = contextFlags;
    }

    [ExpectedSize(ConstResultListSize, "Size of result list", 0)]
    public List<AdapterGearedMotorBasetype> GearedMotorDatas { get; }

    /// <summary>
    /// A null input list leaves GearedMotorDatas null, and Count then reports 0.
    /// </summary>
    public int Count => GearedMotorDatas?.Count ?? 0;
    public ContextFlagsForFindSuitableServices ContextFlags { get; }

    public FindSuitableAdapterGearedMotorsResult Clone()
    {
        // The constructor copies the list again, so the clone gets its own list; the flags are
        // cloned only when present.
        return new FindSuitableAdapterGearedMotorsResult(
            GearedMotorDatas,
            ContextFlags?.Clone());
    }

    public override bool Equals(object obj)
    {
        if (this == obj) return true;
        if (obj is not FindSuitableAdapterGearedMotorsResult other) return false;

        if (!GearedMotorDatas.SequenceEqualSafe(other.GearedMotorDatas)) return false;
        // The default comparer handles null flags on either side before calling Equals.
        if (!EqualityComparer<ContextFlagsForFindSuitableServices>.Default.Equals(ContextFlags, other.ContextFlags)) return false;
        return true;
    }

    public override int GetHashCode()
    {
        // Hashes the same parts Equals compares, so equal results give equal hash codes.
        return HashCode.Combine(
            GearedMotorDatas.GetEnumerableHashCode(),
            ContextFlags
        );
    }
}
