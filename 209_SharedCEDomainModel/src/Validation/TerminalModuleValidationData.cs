/*
 * Combines terminal module validation flags with validation values. New instances start with empty
 * parts. Clone copies each part through CloneSafe, so a copy does not share either part with its
 * source. Equality and the hash code take in both parts.
 */
using Shared.Common.DomainModel;

namespace Shared.CE.DomainModel.Validation;

public sealed class TerminalModuleValidationData : ICloneable<TerminalModuleValidationData>, IEquatable<TerminalModuleValidationData>
{
    public TerminalModuleValidationFlags Flags { get; init; }

    public TerminalModuleValidationValues Values { get; init; }

    public TerminalModuleValidationData()
    {
        Flags = new TerminalModuleValidationFlags();
        Values = new TerminalModuleValidationValues();
    }

    public TerminalModuleValidationData Clone() => new()
    {
        Flags = Flags.CloneSafe(),
        Values = Values.CloneSafe()
    };

    public override bool Equals(object? obj) => Equals(obj as TerminalModuleValidationData);

    public bool Equals(TerminalModuleValidationData? other)
    {
        if (ReferenceEquals(this, other))
            return true;
        if (other == null)
            return false;
        // EqualityComparer.Default handles a null member on either side. Otherwise it uses each
        // part's own Equals, so both parts must match.
        return EqualityComparer<TerminalModuleValidationFlags>.Default.Equals(Flags, other.Flags) && EqualityComparer<TerminalModuleValidationValues>.Default.Equals(Values, other.Values);
    }

    public override int GetHashCode() => HashCode.Combine(Flags, Values);
}
