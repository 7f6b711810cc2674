/*
 * Immutable description of a motor encoder: its type, ports, connector, Safety Integrated level
 * and single or double encoder flags. As with the endpoint record, equality and hashing are
 * written by hand so that a Ports array with equal content counts as equal.
 */
namespace Shared.Common.DomainModel.Commons.DriveCliq;

using Enums;

public sealed record MotorEncoderData : ICloneable<MotorEncoderData>
{
    public EncoderType EncoderType { get; init; }

    public Port[]? Ports { get; init; }

    public DriveCliqConnector Connector { get; init; }

    public SILLevel SafetyIntegratedLevel { get; init; }

    public bool IsSingleEncoderSystem { get; init; }

    public bool IsDoubleEncoderSystem { get; init; }

    /// <summary>
    /// The identity selector copies each port into a new array, so the clone never shares an array
    /// instance with the original.
    /// </summary>
    MotorEncoderData ICloneable<MotorEncoderData>.Clone() => new()
    {
        EncoderType = this.EncoderType,
        Ports = Ports?.CloneEnumerable(x => x).ToArray(),
        Connector = Connector,
        SafetyIntegratedLevel = SafetyIntegratedLevel,
        IsSingleEncoderSystem = IsSingleEncoderSystem,
        IsDoubleEncoderSystem = IsDoubleEncoderSystem
    };

    /// <summary>
    /// Replaces the synthesized record equality so that Ports is compared element by element
    /// instead of by reference.
    /// </summary>
    public bool Equals(MotorEncoderData? other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return other is not null && EncoderType == other.EncoderType && Ports.SequenceEqualSafe(other.Ports) &&
               Connector == other.Connector && SafetyIntegratedLevel == other.SafetyIntegratedLevel &&
               IsSingleEncoderSystem == other.IsSingleEncoderSystem &&
               IsDoubleEncoderSystem == other.IsDoubleEncoderSystem;
    }

    public override int GetHashCode()
    {
        // The fields are combined in a different order than Equals checks them; that order changes
        // only the hash value, not whether equal instances hash alike.
        return HashCode.Combine(EncoderType, Connector, Ports.GetEnumerableHashCode(), SafetyIntegratedLevel,
            IsSingleEncoderSystem, IsDoubleEncoderSystem);
    }
}
