/*
 * Holds the per-slot motor module detail results of an axis validation and turns them into
 * dimensioning status records. It clones and compares through its axes dictionary and offers a
 * shared empty instance. GetValidationResults maps each axis result to one status record.
 */
using Shared.Converter.DomainModel.LineModule.Combi;
using Shared.Converter.DomainModel.LineModule.Validation;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.ApplicationServices.Common;

public sealed class AxisValidationResult(
    IDictionary<CombiSlotId, GetCombiMotorModuleDetailsResult> axes) : EqualityComparerBase<AxisValidationResult>, ICloneable<AxisValidationResult>
{
    public IDictionary<CombiSlotId, GetCombiMotorModuleDetailsResult> Axes { get; } = axes;

    public AxisValidationResult Clone() => new(
        this.Axes.CloneDictionary(x => x.Clone(), y => y.Clone())
    );

    public override bool Equals(object obj)
    {
        if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj is not AxisValidationResult other) return false;

        if (!this.Axes.SequenceEqualSafe(other.Axes)) return false;

        return true;
    }

    public override int GetHashCode() => HashCode.Combine(
        this.Axes.GetEnumerableHashCode()
    );

    /// <summary>
    /// Shared instance with no axes; GetValidationResults on it yields an empty sequence.
    /// </summary>
    public static readonly AxisValidationResult Empty = new(new Dictionary<CombiSlotId, GetCombiMotorModuleDetailsResult>());

    public IEnumerable<CombiMotorModuleDimensioningStatus> GetValidationResults()
    {
        // A null dictionary yields an empty sequence instead of a null reference error on Values.
        if (this.Axes is null) return [];

        // Yields one status per axis, in the dictionary's value order. A missing status object
        // counts as Ok, while missing base type data leaves the dimensioning status and the
        // derating factors null.
        return this.Axes.Values.Select(x => new CombiMotorModuleDimensioningStatus(
            x.BaseTypeData?.DimensioningStatus,
            x.DimensioningStatusMotorConverterCombination?.ValidationResult ?? ValidationResult.Ok,
            x.DimensioningStatusRatedCurrentForCombi?.ValidationResult ?? ValidationResult.Ok,
            x.DimensioningStatusTypeOfConstruction?.ValidationResult ?? ValidationResult.Ok,
            x.BaseTypeData?.DeratingFactors
        ));
    }
}
