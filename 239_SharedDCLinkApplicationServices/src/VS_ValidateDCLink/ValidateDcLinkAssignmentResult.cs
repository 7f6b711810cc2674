using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.DomainModel;

namespace Shared.DCLink.ApplicationServices.VS_ValidateDCLink;

/// <summary>
/// Represents result of the class <c>VS_ValidateDcLinkAssignmen</c>.
/// </summary>
public class ValidateDcLinkAssignmentResult: EqualityComparerBase<ValidateDcLinkAssignmentResult>,ICloneable<ValidateDcLinkAssignmentResult>
{
    /// <summary>
    /// Gets connected axes.
    /// </summary>
    public IEnumerable<ConnectedAxes> AssignedAxes { get; set; }
    /// <summary>
    /// Gets the result of validation.
    /// </summary>
    public ValidationResult ValidationResult { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="ValidateDcLinkAssignmentResult"/> class.
    /// </summary>
    /// <param name="assignedAxes">Assigned axes to DcLink.</param>
    /// <param name="validationResult">Validation state.</param>
    public ValidateDcLinkAssignmentResult(IEnumerable<ConnectedAxes> assignedAxes, ValidationResult validationResult)
    {
        AssignedAxes = assignedAxes;
        ValidationResult = validationResult;
    }

    /// <inheritdoc/>
    public override int GetHashCode() => HashCode.Combine(AssignedAxes.GetEnumerableHashCode(),ValidationResult);

    /// <summary>
    /// Equality compares the assigned axis groups in order together with the overall validation
    /// state.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj is not ValidateDcLinkAssignmentResult other) return false;

        return AssignedAxes.SequenceEqualSafe(other.AssignedAxes) && 
               ValidationResult.Equals(other.ValidationResult);
    }

    public ValidateDcLinkAssignmentResult Clone()
    {
        // The validation state is an enum, so it is copied by value alongside the cloned axis
        // list.
        return new ValidateDcLinkAssignmentResult(AssignedAxes.CloneEnumerable(), ValidationResult);
    }
}
