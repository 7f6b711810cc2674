/*
 * Bundles the three safety choices into one immutable value. The constructor fixes them, and Clone
 * builds a fresh instance from the same three values. Equality and the hash both use all three, so
 * two instances with the same choices act as the same key.
 */
using System;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Common.DomainModel.Commons;

/// <summary>
/// The safety choices of an axis' portfolio settings (safety functions, actual value sensing and
/// SIL), handed to the motor and cable checks as one value.
/// </summary>
public sealed class SelectedSafetyPortfolioSettings : IEquatable<SelectedSafetyPortfolioSettings>, ICloneable<SelectedSafetyPortfolioSettings>
{
    public SelectedSafetyPortfolioSettings(SafetyFunctions safetyFunctions, SafetyActualValueSensing safetyActualValueSensing, SILLevel safetyIntegrityLevel)
    {
        SafetyFunctions = safetyFunctions;
        SafetyActualValueSensing = safetyActualValueSensing;
        SafetyIntegrityLevel = safetyIntegrityLevel;
    }

    public SafetyFunctions SafetyFunctions { get; }
    public SafetyActualValueSensing SafetyActualValueSensing { get; }
    public SILLevel SafetyIntegrityLevel { get; }

    public SelectedSafetyPortfolioSettings Clone() => new(SafetyFunctions, SafetyActualValueSensing, SafetyIntegrityLevel);

    /// <summary>
    /// The != null test is a plain reference check, since the class defines no operator. A null
    /// argument therefore gives false instead of throwing.
    /// </summary>
    public bool Equals(SelectedSafetyPortfolioSettings other) =>
        other != null && SafetyFunctions == other.SafetyFunctions && SafetyActualValueSensing == other.SafetyActualValueSensing &&
        SafetyIntegrityLevel == other.SafetyIntegrityLevel;

    /// <summary>
    /// Any object that is not of this type becomes null through as, so the typed overload returns
    /// false for it.
    /// </summary>
    public override bool Equals(object obj) => Equals(obj as SelectedSafetyPortfolioSettings);

    public override int GetHashCode() => HashCode.Combine(SafetyFunctions, SafetyActualValueSensing, SafetyIntegrityLevel);
}
