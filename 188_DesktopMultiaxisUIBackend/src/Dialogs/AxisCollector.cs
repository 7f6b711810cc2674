/*
 * Builds the selectable rows of axis-picking dialogs as lazily yielded AxisModel objects:
 * standalone single axes of a project, the axes that share the current axis's parent, or the
 * multi-axis groups of one kind. Gantry and main/sub pairs become one row through CreateAxisModel,
 * which attaches the partner axis and group name and sets the checked state through IsInSameGroup.
 * In every row the fourth constructor argument is the negation of IsChecked, so the row of the
 * current axis, or of the pair that contains it, comes out checked.
 */
using System.Collections.Generic;
using Shared.Axis.DomainModel;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Multiaxis.UI.Backend.Dialogs;

public static class AxisCollector
{
    /// <summary>
    /// Lists only SingleAxis drive types whose parent id does not resolve to a multi-axis group,
    /// and evaluates the sequence afresh on each enumeration.
    /// </summary>
    public static IEnumerable<AxisModel> GetSingleAxesInProject(IProject project, string currentAxisId)
    {
        foreach (var axis in project.GetAxes())
        {
            var axisKind = axis.GetAxisKind();

            if (axisKind.DriveType != AxisDriveType.SingleAxis)
            {
                continue;
            }

            var (_, multiAxisId) = axis.GetFullPathAndParentId();
            var multiAxis = project.GetMultiAxis(multiAxisId);

            if (multiAxis is not null)
            {
                continue;
            }

            // Of a gantry or main/sub pair, only the member for which IsFollowingOrSubAxis is
            // false is yielded, and its row carries its partner. Example: for the pair A1/A2 with
            // current axis A2 as the sub axis, A2 is skipped and A1 is listed checked, because the
            // current id equals the connected id.
            if (axisKind.IsGantry || axisKind.IsMainSub)
            {
                if (axis.GetLoadDistributionSettings().IsFollowingOrSubAxis())
                {
                    continue;
                }

                yield return CreateAxisModel(currentAxisId, axis, axisKind.IsGantry);
            }
            else
            {
                yield return new AxisModel(axis.Name, axis.Id, null, axis.Id != currentAxisId) {IsChecked = axis.Id == currentAxisId};
            }
        }
    }

    public static IEnumerable<AxisModel> GetAxesOfMultiAxisByCurrentAxis(IProject project, string currentAxisId)
    {
        // The current axis's parent id is the filter, so every axis with the same parent id is
        // considered, including the current one.
        var (_, multiAxisId) = project.GetAxis(currentAxisId).GetFullPathAndParentId();

        foreach (var axis in project.GetAxes())
        {
            var axisKind = axis.GetAxisKind();
            var (_, axisMultiAxisId) = axis.GetFullPathAndParentId();

            if (axisMultiAxisId != multiAxisId)
            {
                continue;
            }

            if (axisKind.IsGantry || axisKind.IsMainSub)
            {
                if (axis.GetLoadDistributionSettings().IsFollowingOrSubAxis())
                {
                    continue;
                }

                yield return CreateAxisModel(currentAxisId, axis, axisKind.IsGantry);
            }
            else
            {
                yield return new AxisModel(axis.Name, axis.Id, null, axis.Id != currentAxisId) {IsChecked = axis.Id == currentAxisId};
            }
        }
    }

    public static IEnumerable<AxisModel> GetMultiAxesInProject(IProject project,
        MultiAxisGroupKind multiAxisGroupKind)
    {
        foreach (var multiAxis in project.GetMultiAxes())
        {
            if (multiAxis.GetGroupKind() != multiAxisGroupKind)
            {
                continue;
            }

            // Group rows carry no connected-axis info and are never pre-checked.
            yield return new AxisModel(multiAxis.Name, multiAxis.Id, null, true) {IsChecked = false};
        }
    }

    private static AxisModel CreateAxisModel(string currentAxisId, IAxis axis, bool isGantry)
    {
        var connectedAxisInfo = CreateAxisInfo(axis,
            isGantry ? axis.GetOtherGantryAxis() : axis.GetOtherMainSubAxis());
        return new AxisModel(axis.Name, axis.Id, connectedAxisInfo,
            !IsInSameGroup(currentAxisId, axis, connectedAxisInfo.ConnectedAxisId))
        {
            IsChecked = IsInSameGroup(currentAxisId, axis, connectedAxisInfo.ConnectedAxisId)
        };
    }

    private static ConnectedAxisInfo CreateAxisInfo(IAxis axis, IReadOnlyAxis connectedAxis)
    {
        var groupName = axis.GetLoadDistributionSettings().GetGroupName();
        return new ConnectedAxisInfo
        {
            ConnectedAxisId = connectedAxis.Id,
            ConnectedAxisName = connectedAxis.Name,
            GroupName = groupName
        };
    }

    private static bool IsInSameGroup(string currentAxisId, IReadOnlyIdentifiable axis,
        string connectedAxisId)
    {
        // True when the current axis is either member of the pair.
        return axis.Id == currentAxisId || currentAxisId == connectedAxisId;
    }
}
