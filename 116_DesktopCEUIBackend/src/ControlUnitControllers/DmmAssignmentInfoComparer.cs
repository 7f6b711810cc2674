/*
 * Treats two axis assignment infos as equal when they link the same pair of ids in either
 * direction, and counts two nulls as equal.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Shared.CE.DomainServices.Assignment;

namespace Desktop.CE.UI.Backend.ControlUnitControllers
{
    public class DmmAssignmentInfoComparer:IEqualityComparer<ControlUnitAxisAssignmentInfo>
    {
        public bool Equals(ControlUnitAxisAssignmentInfo? x, ControlUnitAxisAssignmentInfo? y)
        {
            if (x == null && y == null)
            {
                return true;
            }

            if (x == null || y == null)
            {
                return false;
            }
            return (x.AssignedItemId == y.AssignedItemId && x.ConnectedAxisId == y.ConnectedAxisId)
                || (x.AssignedItemId == y.ConnectedAxisId && x.ConnectedAxisId == y.AssignedItemId);
        }

        public int GetHashCode([DisallowNull] ControlUnitAxisAssignmentInfo obj)
        {
            // XOR of the two separate hashes is symmetric, so (A, B) and (B, A) hash alike, which
            // keeps GetHashCode consistent with the direction-free Equals.
            return HashCode.Combine(obj.AssignedItemId) ^ HashCode.Combine(obj.ConnectedAxisId);
        }
    }
}
