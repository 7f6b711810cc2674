/*
 * Bundles the 24 V DC link consumers, SMEs and motor data into one value object with content-based
 * equality, where each instance stores its own clone of the motor data and shares the immutable
 * arrays.
 */
using System.Collections.Immutable;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DcLink24V;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainServices.Interfaces;

namespace Shared.DCLink.DomainServices.DcLink24V;

public sealed class ConsumersData : ICloneable<ConsumersData>, IEquatable<ConsumersData>
{
    private IMotorDataFor24v _motorData;

    public required ImmutableArray<DcLink24VConsumer> Consumers { get; init; }

    public required ImmutableArray<SmeForDcLink24V> Smes { get; init; }

    public required IMotorDataFor24v MotorData
    {
        get => _motorData;
        // Stores a clone, so later changes to the object the caller passed in are not seen through
        // this instance.
        init => _motorData = value.Clone();
    }

    /// <summary>
    /// The immutable arrays are reused as-is, while the MotorData initializer clones the motor data
    /// again.
    /// </summary>
    public ConsumersData Clone()
    {
        return new ConsumersData
        {
            Consumers = Consumers,
            Smes = Smes,
            MotorData = MotorData
        };
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as ConsumersData);
    }

    public bool Equals(ConsumersData? other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        if (other is null)
        {
            return false;
        }

        // Compares element by element, since ImmutableArray's own equality only checks whether
        // both wrap the same underlying array.
        return Consumers.SequenceEqual(other.Consumers) &&
               Smes.SequenceEqual(other.Smes) &&
               MotorData.Equals(other.MotorData);
    }

    public override int GetHashCode()
    {
        var hash = new HashCode();

        hash.Add(MotorData);
        // Hashes the array contents so that equal instances hash alike under the element-wise
        // Equals.
        hash.Add(Consumers.GetEnumerableHashCode());
        hash.Add(Smes.GetEnumerableHashCode());

        return hash.ToHashCode();
    }
}
