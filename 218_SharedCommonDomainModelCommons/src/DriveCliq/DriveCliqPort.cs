namespace Shared.Common.DomainModel.Commons.DriveCliq;

using System.Diagnostics;
using Enums;

/// <summary>
/// Represents a DRIVE-CLiQ port for a drive or control unit. It's indented to represent a generic drive or control unit
/// port, not a specific port on a specific device. For example "Port X202" is device agnostic, but "Port X202 (inbound)"
///  or "Port X202 (outbound)" would be device specific.
/// </summary>
[DebuggerDisplay("{" + nameof(Port) + "}")]
public sealed class DriveCliqPort : ICloneable<DriveCliqPort>, IEquatable<DriveCliqPort>
{
    public Port Port { get; init; }

    public DriveCliqConnector Connector { get; init; }

    /// <summary>
    /// Megabit applies only when the parameterless constructor or an initializer leaves Speed
    /// unset; the three-argument constructor always overwrites it.
    /// </summary>
    public Speed Speed { get; init; } = Speed.Megabit;

    /// <summary>
    /// Because this type is implemented as a class instead of as a struct due to being mutable, but it needs parameterless
    /// constructor for being flexible.
    /// </summary>
    public DriveCliqPort()
    {
    }

    public DriveCliqPort(Port port, DriveCliqConnector connector, Speed speed)
    {
        Port = port;
        Connector = connector;
        Speed = speed;
    }

    public DriveCliqPort Clone()
    {
        return new DriveCliqPort(Port, Connector, Speed);
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as DriveCliqPort);
    }

    /// <summary>
    /// Value equality over Port, Connector and Speed. GetHashCode combines exactly these, so a new
    /// member must go into both to keep hashed collections consistent.
    /// </summary>
    public bool Equals(DriveCliqPort? other)
    {
        return other is not null && Port == other.Port && Connector == other.Connector &&
               Speed == other.Speed;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(Port, Connector, Speed);
    }
}
