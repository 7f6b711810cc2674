/*
 * Carries the input of the safety licence check: the axes assigned to a control unit, the
 * configuration engine input and the internal id of the selected control unit. The constructor
 * stores what CloneEnumerable and Clone return instead of the caller's references. Equality and
 * hashing are value-based over all three members.
 */
using System;
using System.Collections.Generic;
using Shared.CE.DomainServices;
using Shared.Common.DomainModel;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;

namespace Shared.CE.ApplicationServices.VS_SafetyLicenceValidation;

public sealed class SafetyLicenceValidationInput : ICloneable<SafetyLicenceValidationInput>, IEquatable<SafetyLicenceValidationInput>
{
    public IEnumerable<ExtendedAxisPropertyContainer> AssignedAxes { get; }

    public ConfigurationEngineServiceInput ConfigurationEngineServiceInput { get; }

    public int SelectedCuInternalId { get; }

    public SafetyLicenceValidationInput(IEnumerable<ExtendedAxisPropertyContainer> assignedAxes, ConfigurationEngineServiceInput configurationEngineServiceInput, int selectedCu)
    {
        // Null arguments stay null through the null-conditional calls rather than failing here.
        AssignedAxes = assignedAxes?.CloneEnumerable();
        ConfigurationEngineServiceInput = configurationEngineServiceInput?.Clone();
        SelectedCuInternalId = selectedCu;
    }

    #region ICloneable

    /// <summary>
    /// Goes through the constructor, so the members are cloned there again rather than shared with
    /// this instance.
    /// </summary>
    public SafetyLicenceValidationInput Clone() => new(AssignedAxes, ConfigurationEngineServiceInput, SelectedCuInternalId);

    #endregion ICloneable

    #region IEquatable

    /// <summary>
    /// The reference check short-circuits identical instances; an object of another type becomes
    /// null for the typed overload, which returns false.
    /// </summary>
    public override bool Equals(object obj) => ReferenceEquals(this, obj) || Equals(obj as SafetyLicenceValidationInput);

    public bool Equals(SafetyLicenceValidationInput other) => other != null &&
                                                              AssignedAxes.SequenceEqualSafe(other.AssignedAxes) &&
                                                              EqualityComparer<ConfigurationEngineServiceInput>.Default.Equals(ConfigurationEngineServiceInput, other.ConfigurationEngineServiceInput) &&
                                                              SelectedCuInternalId == other.SelectedCuInternalId;

    public override int GetHashCode() => HashCode.Combine(AssignedAxes.GetEnumerableHashCode(), ConfigurationEngineServiceInput, SelectedCuInternalId);

    #endregion IEquatable
}
