/*
 * Holds a performance level with two optional sampling values and defines its own equality: the
 * level must match exactly, while the samplings go through Compare.Double.IsEqual. Cloning returns
 * a copy made with a record with-expression.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using JetBrains.Annotations;
using Newtonsoft.Json;
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Diagnostics.CodeAnalysis;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Common.DomainModel.Commons;

public sealed record Performance : ICloneable<Performance>
{
    public Performance()
    {
    }

    /// <summary>
    /// Newtonsoft.Json uses this constructor when deserializing and maps JSON properties to
    /// parameters by name.
    /// </summary>
    [JsonConstructor]
    public Performance([CanBeNull] PerformanceLevel level, double? firstSampling, double? secondSampling)
    {
        this.Level = level;
        this.FirstSampling = firstSampling;
        this.SecondSampling = secondSampling;
    }

    public PerformanceLevel Level { get; init; }

    public double? FirstSampling { get; init; }

    public double? SecondSampling { get; init; }

    Performance ICloneable<Performance>.Clone()
    {
        return this with { };
    }

    /// <summary>
    /// Replaces the record's generated member-wise equality. The same reference is equal at once,
    /// and null is never equal, so the hash must not depend on the samplings.
    /// </summary>
    public bool Equals(Performance? other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return other is not null &&
               this.Level == other.Level &&
               Compare.Double.IsEqual(this.FirstSampling, other.FirstSampling) &&
               Compare.Double.IsEqual(this.SecondSampling, other.SecondSampling);
    }

    public override int GetHashCode()
    {
        // Samplings are compared with a tolerance, so only the level can take part in the hash.
        return HashCode.Combine(this.Level);
    }
}
