/*
 * Groups assignment entries by their grouping info using a shared comparer. Groups with an id come
 * before those with a null or empty id, and each of these two tiers is ordered by name.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.CE.DomainModel.Assignment;

namespace Desktop.CE.UI.Backend.Models;

public static class ControlUnitAssignmentInfoExtensions
{
    private static readonly GroupingInfoComparer _groupingInfoComparer = new();

    public static IEnumerable<IGrouping<GroupingInfo, ControlUnitAssignmentInfo>> OrderByGroupingInfo(this IEnumerable<ControlUnitAssignmentInfo> assignmentInfos)
    {
        return assignmentInfos.GroupBy(info => info.GroupingInfo, _groupingInfoComparer)
            .OrderBy(group => string.IsNullOrEmpty(group.Key.Id))
            .ThenBy(group => group.Key.Name);
    }
}
