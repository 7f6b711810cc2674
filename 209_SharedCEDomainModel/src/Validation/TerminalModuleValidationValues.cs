/*
 * Holds the set of terminal modules found not compatible. The set starts empty and can be replaced
 * through its setter. Clone builds a new set from the same elements. Equality and the hash code
 * are taken over the set's contents through shared enumerable helpers, not over the set reference.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.CE.DomainModel.Validation;

public sealed class TerminalModuleValidationValues : ICloneable<TerminalModuleValidationValues>,
                                                     IEquatable<TerminalModuleValidationValues>
{
    public HashSet<TerminalModule> NonCompatibleTerminalModules { get; set; }

    public TerminalModuleValidationValues()
    {
        NonCompatibleTerminalModules = new HashSet<TerminalModule>();
    }

    /// <summary>
    /// The identity selector passes each element through unchanged, and ToHashSet puts them into a
    /// new set. Adding to or removing from the copy does not affect this instance.
    /// </summary>
    public TerminalModuleValidationValues Clone() => new()
    {
        NonCompatibleTerminalModules = NonCompatibleTerminalModules.CloneEnumerable(x => x)?.ToHashSet()!
    };

    public override bool Equals(object? obj) => Equals(obj as TerminalModuleValidationValues);

    public bool Equals(TerminalModuleValidationValues? other)
    {
        if (ReferenceEquals(this, other)) return true;
        if (other == null) return false;
        // Two instances holding the same set object return true at once. Otherwise the contents
        // are compared by SequenceEqualSafe.
        return NonCompatibleTerminalModules.SequenceEqualSafe(other.NonCompatibleTerminalModules);
    }

    public override int GetHashCode() => HashCode.Combine(NonCompatibleTerminalModules.GetEnumerableHashCode());
}
