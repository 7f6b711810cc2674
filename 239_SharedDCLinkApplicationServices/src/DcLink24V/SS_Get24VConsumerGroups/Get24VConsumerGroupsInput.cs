/*
 * Carries the consumers, the motor data and the SMEs needed to compute 24 V consumer groups.
 * MotorData is stored through Clone on init, while the two arrays are kept as given. Equality and
 * hashing cover all three members.
 */
using Shared.DCLink.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DcLink24V;
using Shared.DCLink.DomainModel.DcLink24V;
using System.Collections.Immutable;

namespace Shared.DCLink.ApplicationServices.DcLink24V.SS_Get24VConsumerGroups;

public sealed class Get24VConsumerGroupsInput : ICloneable<Get24VConsumerGroupsInput>, IEquatable<Get24VConsumerGroupsInput>
{
    private IMotorDataFor24v _motorData;
    
    public required ImmutableArray<DcLink24VConsumer> Consumers { get; init; }

    public required IMotorDataFor24v MotorData
    {
        get => _motorData;
        // The setter keeps value.Clone() rather than the passed object, so value must be non-null.
        init => _motorData  = value.Clone();
    }

    public required ImmutableArray<SmeForDcLink24V> Smes { get; init; }

    public Get24VConsumerGroupsInput Clone()
    {
        return new Get24VConsumerGroupsInput
        {
            Consumers = Consumers,
            MotorData = MotorData.Clone(),
            Smes = Smes
        };
    }

    public override bool Equals(object obj) => Equals(obj as Get24VConsumerGroupsInput);

    /// <summary>
    /// There is no reference check, so comparing an instance with itself still walks both sequences
    /// and calls MotorData.Equals.
    /// </summary>
    public bool Equals(Get24VConsumerGroupsInput other) => 
        other != null && 
        Consumers.SequenceEqual(other.Consumers) &&
        Smes.SequenceEqual(other.Smes) &&
        MotorData.Equals(other.MotorData);

    public override int GetHashCode()
    {
        var hashCode = new HashCode();

        hashCode.Add(Consumers.GetEnumerableHashCode());
        hashCode.Add(Smes.GetEnumerableHashCode());
        hashCode.Add(MotorData);

        return hashCode.ToHashCode();
    }
}
