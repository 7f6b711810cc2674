using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_02VersionObjects;

/// <summary>
/// Immutable pair of power factors; Clone only copies the two values.
/// </summary>
public sealed class PowerFactors : EqualityComparerBase<PowerFactors>, ICloneable<PowerFactors>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PowerFactors"/> class.
    /// </summary>
    /// <param name="continuousPowerFactor">The continuous power factor.</param>
    /// <param name="maxPowerFactor">The maximum power factor.</param>
    public PowerFactors(SZDouble continuousPowerFactor, SZDouble maxPowerFactor)
    {
        ContinuousPowerFactor = continuousPowerFactor;
        MaxPowerFactor = maxPowerFactor;
    }

    /// <summary>
    /// Gets the continuous power factor.
    /// </summary>
    /// <value>The continuous power factor.</value>
    public SZDouble ContinuousPowerFactor { get; }

    /// <summary>
    /// Gets the maximum power factor.
    /// </summary>
    /// <value>The maximum power factor.</value>
    public SZDouble MaxPowerFactor { get; }

    /// <inheritdoc />
    public PowerFactors Clone() => new(ContinuousPowerFactor, MaxPowerFactor);

    /// <summary>
    /// Hashes the same two fields Equals compares; changing one without the other breaks dictionary
    /// and set lookups.
    /// </summary>
    public override int GetHashCode()
    {
        //always use the same number of elements as in Equals
        return HashCode.Combine(ContinuousPowerFactor,
                                MaxPowerFactor);
    }

    public override bool Equals(object? obj)
    {
        if (obj is not PowerFactors powerFactors)
        {
            return false;
        }

        // Compares through Siemens.Sizer.Significance.Compare.Double.IsEqual instead of ==, so equality and the exact-value
        // hash are not guaranteed to agree for values that are nearly but not bit-for-bit equal.
        return Siemens.Sizer.Significance.Compare.Double.IsEqual(ContinuousPowerFactor, powerFactors.ContinuousPowerFactor) &&
               Siemens.Sizer.Significance.Compare.Double.IsEqual(MaxPowerFactor, powerFactors.MaxPowerFactor);
    }
}
