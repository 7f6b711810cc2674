/*
 * Holds ten independent connection-check flags, each a settable boolean, and offers a quick test
 * for whether an error applies. Copying and comparison are member-wise: Clone moves every flag
 * into a new instance, Equals compares all ten, and GetHashCode feeds the same ten into HashCode,
 * so equal instances hash equally and can act as dictionary keys. No flag depends on another, and
 * no call order is required.
 */
using System;
using Shared.Common.DomainModel;

namespace Shared.DQ.DomainModel;

public sealed class ConnectionValidationFlags : ICloneable<ConnectionValidationFlags>, IEquatable<ConnectionValidationFlags>
{
    public bool SocketTypeMismatch { get; set; }

    public bool MissingEndpoint { get; set; }

    public bool MissingPort { get; set; }

    public bool NoCable { get; set; }

    public bool WrongCuiNxPorts { get; set; }

    public bool ShortCable { get; set; }

    public bool WrongVsmTarget { get; set; }

    public bool LongEffectiveCableLength { get; set; }

    public bool WrongChassisLineModuleTarget { get; set; }

    public bool ConflictWithPredefined { get; set; }

    /// <summary>
    /// Ors nine of the ten flags; NoCable is not part of the test, so an instance with only NoCable
    /// set returns false, while one with only ShortCable set returns true.
    /// </summary>
    public bool HasActiveErrorFlag()
    {
        return SocketTypeMismatch || MissingEndpoint || MissingPort ||
               WrongCuiNxPorts || ShortCable || WrongVsmTarget ||
               LongEffectiveCableLength || WrongChassisLineModuleTarget || ConflictWithPredefined;
    }

    public ConnectionValidationFlags Clone()
    {
        return new ConnectionValidationFlags
        {
            SocketTypeMismatch = SocketTypeMismatch,
            MissingEndpoint = MissingEndpoint,
            MissingPort = MissingPort,
            NoCable = NoCable,
            WrongCuiNxPorts = WrongCuiNxPorts,
            ShortCable = ShortCable,
            WrongVsmTarget = WrongVsmTarget,
            LongEffectiveCableLength = LongEffectiveCableLength,
            WrongChassisLineModuleTarget = WrongChassisLineModuleTarget,
            ConflictWithPredefined = ConflictWithPredefined
        };
    }

    public override bool Equals(object obj)
    {
        // The as cast turns null or an object of any other type into null, which the typed
        // overload then rejects.
        return Equals(obj as ConnectionValidationFlags);
    }

    public bool Equals(ConnectionValidationFlags other)
    {
        // The same instance short-cuts to true before the member-wise walk.
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return other != null &&
               SocketTypeMismatch == other.SocketTypeMismatch &&
               MissingEndpoint == other.MissingEndpoint &&
               MissingPort == other.MissingPort &&
               NoCable == other.NoCable &&
               WrongCuiNxPorts == other.WrongCuiNxPorts &&
               ShortCable == other.ShortCable &&
               WrongVsmTarget == other.WrongVsmTarget &&
               LongEffectiveCableLength == other.LongEffectiveCableLength &&
               WrongChassisLineModuleTarget == other.WrongChassisLineModuleTarget &&
               ConflictWithPredefined == other.ConflictWithPredefined;
    }

    public override int GetHashCode()
    {
        var hash = new HashCode();
        // A new flag has to be added here as well as in Equals and Clone, or copies and hashes
        // would leave it out.
        hash.Add(SocketTypeMismatch);
        hash.Add(MissingEndpoint);
        hash.Add(MissingPort);
        hash.Add(NoCable);
        hash.Add(WrongCuiNxPorts);
        hash.Add(ShortCable);
        hash.Add(WrongVsmTarget);
        hash.Add(LongEffectiveCableLength);
        hash.Add(WrongChassisLineModuleTarget);
        hash.Add(ConflictWithPredefined);

        return hash.ToHashCode();
    }
}
