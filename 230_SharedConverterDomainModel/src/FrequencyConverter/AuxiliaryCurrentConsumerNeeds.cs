/*
 * Models the auxiliary current requirement of a product as a tree: a type and series, the
 * product's own consumption, further consumption entries, and nested needs of this same class for
 * secondary consumers. All members are get-only and set by the constructor. Clone builds a new
 * node, cloning the intrinsic consumption and passing both sequences through CloneEnumerable,
 * whose result is kept as an IEnumerable rather than turned into a list. Equals and GetHashCode
 * use the same five members, including both sequences.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainModel.FrequencyConverter;

public class AuxiliaryCurrentConsumerNeeds : EqualityComparerBase<AuxiliaryCurrentConsumerNeeds>, ICloneable<AuxiliaryCurrentConsumerNeeds>
{
    public ProductType Type { get; }
    public string Series { get; }
    public AuxCurrentConsumption IntrinsicCurrentNeeds { get; }
    public IEnumerable<AuxCurrentConsumption> SubConsumptionNeeds { get; }
    /// <summary>
    /// Holds needs of this same class, which makes the structure recursive. Equality and hashing
    /// reach into it through the sequence helpers.
    /// </summary>
    public IEnumerable<AuxiliaryCurrentConsumerNeeds> SecondaryConsumerNeeds { get; }

    public AuxiliaryCurrentConsumerNeeds(ProductType type,
                                         string series,
                                         AuxCurrentConsumption intrinsicCurrentNeeds,
                                         IEnumerable<AuxCurrentConsumption> subConsumptionNeeds,
                                         IEnumerable<AuxiliaryCurrentConsumerNeeds> secondaryConsumerNeeds)
    {
        Type = type;
        Series = series;
        IntrinsicCurrentNeeds = intrinsicCurrentNeeds;
        SubConsumptionNeeds = subConsumptionNeeds;
        SecondaryConsumerNeeds = secondaryConsumerNeeds;
    }

    public AuxiliaryCurrentConsumerNeeds Clone()
    {
        return new AuxiliaryCurrentConsumerNeeds(
            Type,
            Series,
            IntrinsicCurrentNeeds?.Clone(),
            SubConsumptionNeeds?.CloneEnumerable(),
            SecondaryConsumerNeeds?.CloneEnumerable()
        );
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
            return true;

        if (obj is not AuxiliaryCurrentConsumerNeeds data)
            return false;

        if (this.Type != data.Type)
            return false;

        // string.Equals with two arguments compares ordinally and treats two nulls as equal.
        if (!string.Equals(Series, data.Series))
            return false;

        // The single consumption object goes through ObjectsEqual, while the two sequences go
        // through SequenceEqualSafe.
        if (!IntrinsicCurrentNeeds.ObjectsEqual(data.IntrinsicCurrentNeeds))
            return false;

        if (!SubConsumptionNeeds.SequenceEqualSafe(data.SubConsumptionNeeds))
            return false;

        if (!SecondaryConsumerNeeds.SequenceEqualSafe(data.SecondaryConsumerNeeds))
            return false;

        return true;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(Type,
            Series,
            IntrinsicCurrentNeeds,
            this.SubConsumptionNeeds.GetEnumerableHashCode(),
            this.SecondaryConsumerNeeds.GetEnumerableHashCode());
    }
}
