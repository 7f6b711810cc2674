namespace Shared.CE.DomainModel.Validation;

using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Validation;

/// <summary>
/// Represents the validation flags for terminal module (site level) validation logic.
/// </summary>
/// <seealso cref="Shared.Common.DomainModel.Commons.Validation.ValidationFlagsBase" />
/// <seealso cref="Shared.Common.DomainModel.ICloneable{T}"/>
/// <seealso cref="IEquatable{T}"/>
public sealed class TerminalModuleValidationFlags : ValidationFlagsBase, ICloneable<TerminalModuleValidationFlags>, IEquatable<TerminalModuleValidationFlags>
{
    /// <summary>
    /// Gets or sets a value indicating whether TerminalModule is invalid ie. without TB30 or CU320.
    /// </summary>
    /// <value>
    ///   <c>true</c> if TerminalModule is unplugged; otherwise, <c>false</c>.
    /// </value>
    public bool InvalidTerminalModuleError { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether Project has unsupported combination (Terminal board 828d v1.x and v2.1.x and 4.x)
    /// </summary>
    /// <value>
    ///   <c>true</c> if TerminalModule has unsupported 828d combination [v1.x, v2.1.x and 4.x]; otherwise, <c>false</c>.
    /// </value>
    public bool Unsupported828dCombiTerminalModuleError { get; set; }

    /// <summary>
    /// Creates a copy of this terminal module validation flag instance.
    /// </summary>
    /// <returns>
    /// A copy of this terminal module validation flag object.
    /// </returns>
    public TerminalModuleValidationFlags Clone()
    {
        // Both flags are bool, so copying them yields an independent instance; the clone shares no
        // mutable state with this one for these two fields.
        return new TerminalModuleValidationFlags
        {
            InvalidTerminalModuleError = this.InvalidTerminalModuleError,
            Unsupported828dCombiTerminalModuleError = this.Unsupported828dCombiTerminalModuleError
        };
    }

    /// <summary>
    /// Determines whether the specified object is equal to this instance.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    /// <returns><c>true</c> if the specified object is equal to this instance; otherwise, <c>false</c>.</returns>
    public override bool Equals(object? obj)
    {
        // Same instance short-circuits to true before any cast or field comparison.
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // A null or differently typed obj becomes null through the "as" cast, and the typed
        // overload then returns false.
        return this.Equals(other: obj as TerminalModuleValidationFlags);
    }

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <param name="other">An object to compare with this object.</param>
    /// <returns>
    ///   <c>true</c> if the current object is equal to the <paramref name="other"/> parameter; otherwise, <c>false</c>.
    /// </returns>
    public bool Equals(TerminalModuleValidationFlags? other)
    {
        // Only the two flags declared here are compared; state held by ValidationFlagsBase plays
        // no part, so two instances differing only in base state count as equal.
        return other is not null &&
               this.InvalidTerminalModuleError.Equals(other.InvalidTerminalModuleError) &&
               this.Unsupported828dCombiTerminalModuleError == other.Unsupported828dCombiTerminalModuleError;
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>
    /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
    /// </returns>
    public override int GetHashCode()
    {
        // Combines exactly the two fields compared in Equals, so equal instances always hash
        // alike; a flag added to one method must be added to the other.
        return HashCode.Combine(this.InvalidTerminalModuleError, this.Unsupported828dCombiTerminalModuleError);
    }
}
