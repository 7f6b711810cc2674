using System.Collections.Generic;
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.ApplicationServices.Common;

/// <summary>
///     Represents the result of an assignment for a motor module.
/// </summary>
public sealed class AxisAssignmentOrderResult : EqualityComparerBase<AxisAssignmentOrderResult>, ICloneable<AxisAssignmentOrderResult>
{
    #region "Construction"
    /// <summary>
    ///     Initializes the <see cref="AxisAssignmentOrderResult" /> instance with the specified parameters.
    /// </summary>
    public AxisAssignmentOrderResult(IEnumerable<string> assignedAxisIdsOrdered)
    {
        // The sequence is stored without being materialised. A lazy query passed in here is
        // evaluated again every time the property is read.
        AssignedAxisIdsOrdered = assignedAxisIdsOrdered;
    }

    #endregion

    #region "Properties"

    /// <summary>
    ///     Unique axis IDs. Unassigned axes is at the end of the enumerable.
    /// </summary>
    public IEnumerable<string> AssignedAxisIdsOrdered { get; }

    #endregion

    #region "Methods"

    /// <summary>
    ///     Returns a deep copy of this instance.
    /// </summary>
    public AxisAssignmentOrderResult Clone()
    {
        // The IDs are strings, so copying each reference is enough to make an independent copy of
        // the sequence.
        return new AxisAssignmentOrderResult(AssignedAxisIdsOrdered.CloneEnumerable(x => x));
    }

    public override bool Equals(object? obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not AxisAssignmentOrderResult other)
        {
            return false;
        }

        // Order matters here: assigned IDs come first and unassigned IDs last, so the same IDs in
        // a different order make two results unequal.
        if (!AssignedAxisIdsOrdered.SequenceEqualSafe(other.AssignedAxisIdsOrdered))
        {
            return false;
        }
        return true;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(AssignedAxisIdsOrdered.GetEnumerableHashCode());
    }

    #endregion
}
