using System.Collections.Generic;
using System.Linq;

namespace Shared.Common.Infrastructure.Commons
{
    /// <summary>
    /// Provides extension methods for group info class
    /// </summary>
    public static class GroupInfoHelper
    {
        /// <summary>
        /// If <paramref name="rootGroupInfo"/> group is a parent of group with <paramref name="groupId"/> id,it sets previous group and returns true.
        /// Searches parent group recursivly up till end of all child items.
        /// </summary>
        /// <param name="rootGroupInfo">Root group info to start search from</param>
        /// <param name="groupId">Group id for which parent should be found</param>
        /// <param name="parentGroupInfo">Parent node if group is found</param>
        /// <returns></returns>
        public static bool TryFindParentGroup(this GroupInfo rootGroupInfo, string groupId, out GroupInfo parentGroupInfo)
        {
            // Set before the guard so the out value is null on every false return.
            parentGroupInfo = null;

            if (rootGroupInfo == null || string.IsNullOrEmpty(groupId))
            {
                return false;
            }

            // Depth first: a direct child that matches wins over any match deeper in the same
            // subtree.
            foreach (var childItem in rootGroupInfo.ChildItems)
            {
                if (childItem.GroupID == groupId)
                {
                    parentGroupInfo = rootGroupInfo;
                    break;
                }
                else
                {
                    // Recursion returns the child's own parent, not this node, so the nearest
                    // parent comes back up unchanged.
                    if (childItem.TryFindParentGroup(groupId, out var parentForChildItem))
                    {
                        parentGroupInfo = parentForChildItem;
                        break;
                    }
                }
            }
            // A root whose own id is groupId is not matched itself; only descendants are, so the
            // root never reports a parent.
            return parentGroupInfo != null;
        }

        /// <summary>
        /// If <paramref name="rootGroupInfo"/> contains any axis under current or child groups, it sets the axis ids list and returns true.
        /// Searches axes recursively up till end of all child items.
        /// </summary>
        /// <param name="rootGroupInfo">Root group info to start search from</param>
        /// <param name="axisIds">Collected axis id list</param>
        /// <returns></returns>
        public static bool TryGetAxisInfosUnderGroup(this GroupInfo rootGroupInfo, out IList<string> axisIds)
        {
            // Starts empty so callers get a usable list even when the root is null and false is
            // returned.
            axisIds = new List<string>();

            if (rootGroupInfo == null)
            {
                return false;
            }

            // Axis children are collected but never descended into, so ids under an Axis node are
            // never gathered.
            foreach (var childItem in rootGroupInfo.ChildItems)
            {
                if (childItem.Type == GroupType.Axis)
                {
                    axisIds.Add(childItem.GroupID);
                }
                else
                {
                    if (childItem.TryGetAxisInfosUnderGroup(out var childAxisIds))
                    {
                        if (childAxisIds.Count > 0)
                        {
                            // Union drops duplicates and keeps first-seen order, e.g. [a1] with
                            // child [a1, a2] gives [a1, a2].
                            axisIds = axisIds.Union(childAxisIds).ToList();
                        }
                    }
                }
            }

            // True for any non-null root, even with no axes, so callers must check axisIds.Count
            // for an empty group.
            return true;
        }

        /// <summary>
        /// Recursive check on if an axis with earlier specified id exists in the axis group structure.
        /// Returns true and sets found parameter to true if axis exists; otheriwse, returns true and found parameter is false.
        /// </summary>
        /// <param name="rootGroupInfo"></param>
        /// <param name="axisId"></param>
        /// <param name="found">if a value is found in the axis structure</param>
        /// <returns>true if the recurisve search is called normaly, false if a null or invalid object is provided</returns>
        public static bool TryGetIsAxisInfoExist(this GroupInfo rootGroupInfo, string axisId, out bool found)
        {
            found = false;

            // False here means the call was invalid; a valid search with no match returns true
            // with found false.
            if (rootGroupInfo == null || string.IsNullOrEmpty(axisId))
            {
                return false;
            }

            foreach (var childItem in rootGroupInfo.ChildItems)
            {
                // The id must belong to an Axis node; a Group with the same id does not count and
                // is searched below.
                if (childItem.Type ==  GroupType.Axis && childItem.GroupID == axisId)
                {
                    found = true;
                    break;
                }
                else
                {
                    // Both the call result and the found flag must be true, because a valid
                    // subtree search returns true even without a hit.
                    if (childItem.TryGetIsAxisInfoExist(axisId, out bool result) && result)
                    {
                        found = true;
                        break;
                    }
                }
            }
            return true;
        }
    }
}
