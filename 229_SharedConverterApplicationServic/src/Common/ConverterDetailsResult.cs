/*
 * Abstract base for converter detail results that holds product availability, ambient condition
 * limits and frequencies, and defines equality and hashing over those three. Subclasses supply
 * Clone and choose a constructor by how many of the three values they have. Their own Equals can
 * call this one last to compare the shared part.
 */
using Shared.Converter.DomainModel.Common;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.ApplicationServices.Common;

public abstract class ConverterDetailsResult<TResult> : EqualityComparerBase<TResult>, ICloneable<TResult>
{
    public abstract TResult Clone();
    public bool? ProductAvailableInDatabase { get; }
    public AmbientConditionLimits AmbientConditionLimits { get; }
    public Frequencies Frequencies { get; }

    /// <summary>
    /// Leaves all three values unset: availability is null and both data objects are null.
    /// </summary>
    protected ConverterDetailsResult()
    { }

    /// <summary>
    /// Sets only availability; limits and frequencies stay null.
    /// </summary>
    protected ConverterDetailsResult(bool? productAvailableInDatabase)
    {
        this.ProductAvailableInDatabase = productAvailableInDatabase;
    }

    protected ConverterDetailsResult(bool? productAvailableInDatabase, 
        AmbientConditionLimits ambientConditionLimits,
        Frequencies frequencies)
    {
        this.ProductAvailableInDatabase = productAvailableInDatabase;
        this.AmbientConditionLimits = ambientConditionLimits;
        this.Frequencies = frequencies;
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return false;

        if (ReferenceEquals(this, obj)) return true;

        if (obj is not ConverterDetailsResult<TResult> converterDetail) return false;

        if (!this.AmbientConditionLimits.ObjectsEqual(converterDetail.AmbientConditionLimits)) return false;
        if (!this.Frequencies.ObjectsEqual(converterDetail.Frequencies)) return false;
        // Nullable comparison: null equals only null, so true and null differ.
        if (this.ProductAvailableInDatabase != converterDetail.ProductAvailableInDatabase) return false;

        return true;
    }

    public override int GetHashCode() => HashCode.Combine(
        this.ProductAvailableInDatabase,
        this.AmbientConditionLimits,
        this.Frequencies
    );
}
