/*
 * Treats two grouping infos as equal when their Ids match, with two nulls equal; the hash uses
 * only the Id, matching Equals.
 */
using System;
using System.Collections.Generic;
using Shared.CE.DomainModel.Assignment;

namespace Desktop.CE.UI.Backend.Models
{
    public class GroupingInfoComparer : IEqualityComparer<GroupingInfo>
    {
        public bool Equals(GroupingInfo? x, GroupingInfo? y)
        {
            if (x == null && y == null)
            {
                return true;
            }
            else if (x == null || y == null)
            {
                return false;
            }

            // Any other fields of the two infos are ignored.
            return x.Id == y.Id;
        }

        public int GetHashCode(GroupingInfo obj)
        {
            return HashCode.Combine(obj.Id);
        }
    }
}
