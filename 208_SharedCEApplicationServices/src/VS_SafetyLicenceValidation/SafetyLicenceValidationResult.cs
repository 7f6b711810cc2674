/*
 * Wraps the flags produced by the safety licence check and stores a clone of the flags given to
 * the constructor. Clone goes through that constructor, and equality compares the flags with their
 * default comparer.
 */
using System;
using System.Collections.Generic;
using Shared.CE.DomainModel.Validation;
using Shared.Common.DomainModel;

namespace Shared.CE.ApplicationServices.VS_SafetyLicenceValidation;

public sealed class SafetyLicenceValidationResult : ICloneable<SafetyLicenceValidationResult>, IEquatable<SafetyLicenceValidationResult>
{
    public SafetyLicenceValidationFlags SafetyLicenceValidationFlags { get; }

    /// <summary>
    /// A null flags argument leaves the property null instead of throwing.
    /// </summary>
    public SafetyLicenceValidationResult(SafetyLicenceValidationFlags safetyLicenceValidationFlags) =>
        SafetyLicenceValidationFlags = safetyLicenceValidationFlags?.Clone();

    #region ICloneable

    public SafetyLicenceValidationResult Clone() => new(SafetyLicenceValidationFlags);

    #endregion

    #region IEquatable

    /// <summary>
    /// Objects of another type turn into null and compare unequal.
    /// </summary>
    public override bool Equals(object obj) => ReferenceEquals(this, obj) || Equals(obj as SafetyLicenceValidationResult);

    public bool Equals(SafetyLicenceValidationResult other) => other != null &&
                                                               EqualityComparer<SafetyLicenceValidationFlags>.Default.Equals(SafetyLicenceValidationFlags, other.SafetyLicenceValidationFlags);

    public override int GetHashCode() => HashCode.Combine(SafetyLicenceValidationFlags);

    #endregion
}
