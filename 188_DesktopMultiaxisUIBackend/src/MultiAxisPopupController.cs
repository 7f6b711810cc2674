/*
 * Applies group edits that come from the multi-axis popup. Each operation first has the axis
 * transform controller compute AxisTransformResult entries for the given axis ids, then hands
 * those results to an existing group or to the project for a new group, so the transform always
 * runs before the model changes. When a group id or DC link lookup finds nothing, the call ends
 * without any change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Axis.Infrastructure.Adapter.Interfaces;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Multiaxis.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Multiaxis.UI.Backend;

public sealed partial class MultiAxisPopupController : IController
{
    private readonly ICommonAxisTransformController _axisTransformController;
    private readonly IProject _project;

    public MultiAxisPopupController(IProject project, ICommonAxisTransformController axisTransformController)
    {
        _project = project;
        _axisTransformController = axisTransformController;
    }

    public void Deinitialize()
    {
    }

    public void Initialize()
    {
    }

    public void AddAxesToMultiAxisGroup(string targetGroupId, IEnumerable<string> axisIds)
    {
        ArgumentException.ThrowIfNullOrEmpty(targetGroupId);
        var multiAxis = _project.GetMultiAxis(targetGroupId);
        if (multiAxis is null)
        {
            return;
        }

        // The group's default DC link supplies the reference axis for the transform: its first
        // assigned axis, or the default value when it has none.
        var dcLink = _project.GetDCLinkById(multiAxis.GetDefaultDcLinkId());
        if (dcLink is null)
        {
            return;
        }

        var dcLinkAxisId = dcLink.GetAssignedAxes().FirstOrDefault();

        IReadOnlyList<AxisTransformResult> transformationResult;
        // Only MultiAxis and CoupledSingleAxis groups can take axes; any other kind throws
        // NotImplementedException before the group is touched.
        switch (multiAxis.GetGroupKind())
        {
            case MultiAxisGroupKind.MultiAxis:
                transformationResult = _axisTransformController.TransformToMulti(axisIds, dcLinkAxisId);
                break;
            case MultiAxisGroupKind.CoupledSingleAxis:
                transformationResult = _axisTransformController.TransformToCoupledSingle(axisIds, dcLinkAxisId);
                break;
            default:
                throw new NotImplementedException($"Handling of {multiAxis.GetGroupKind()} is not implemented");
        }

        multiAxis.AddAxes(transformationResult);
    }

    public void TransformToSingleAxis(string multiAxisGroupId, IEnumerable<string> axisIds)
    {
        ArgumentException.ThrowIfNullOrEmpty(multiAxisGroupId);
        ArgumentNullException.ThrowIfNull(axisIds);

        var multiAxis = _project.GetMultiAxis(multiAxisGroupId);
        if (multiAxis is null)
        {
            return;
        }

        // Unlike the ExtraLowVoltage variant below, this uses the plain single-axis transform, and
        // both send their results to the same TransformToSingleAxes call.
        var transformationResult = _axisTransformController.TransformToSingle(axisIds);
        multiAxis.TransformToSingleAxes(transformationResult);
    }

    public void TransformToExtraLowVoltageSingleAxis(string multiAxisGroupId, IEnumerable<string> axisIds)
    {
        ArgumentException.ThrowIfNullOrEmpty(multiAxisGroupId);
        ArgumentNullException.ThrowIfNull(axisIds);

        var multiAxis = _project.GetMultiAxis(multiAxisGroupId);
        if (multiAxis is null)
        {
            return;
        }

        var transformationResult = _axisTransformController.TransformToExtraLowVoltageSingle(axisIds);
        multiAxis.TransformToSingleAxes(transformationResult);
    }

    public void CreateNewMultiAxisGroup(IReadOnlyList<string> axisIds, string name)
    {
        ArgumentNullException.ThrowIfNull(axisIds);
        // At least one axis id is required because the group's placement is taken from the first
        // axis, and a new group passes no reference axis to the transform.
        ArgumentOutOfRangeException.ThrowIfLessThan(axisIds.Count, 1);

        var topLevelParentId = GetTopLevelParentId(axisIds);
        var transformationResult = _axisTransformController.TransformToMulti(axisIds, null);
        _project.CreateMultiAxisInGroup(topLevelParentId, axisIds, name, MultiAxisGroupKind.MultiAxis,
            transformationResult);
    }

    public void CreateCoupledSingleAxisGroup(IReadOnlyList<string> axisIds, string name)
    {
        ArgumentNullException.ThrowIfNull(axisIds);
        ArgumentOutOfRangeException.ThrowIfLessThan(axisIds.Count, 1);

        var topLevelParentId = GetTopLevelParentId(axisIds);
        // Follows the same flow as CreateNewMultiAxisGroup and differs only in the coupled-single
        // transform and the group kind it records.
        var transformationResult = _axisTransformController.TransformToCoupledSingle(axisIds, null);
        _project.CreateMultiAxisInGroup(topLevelParentId, axisIds, name, MultiAxisGroupKind.CoupledSingleAxis,
            transformationResult);
    }

    /// <summary>
    /// The new group is created where the first of the axes sits now (its top-level parent).
    /// </summary>
    private string GetTopLevelParentId(IReadOnlyList<string> axisIds)
    {
        return GetFullPathAndTopLevelParentId(_project.GetAxis(axisIds[0])).Item2;
    }

    private (string[] Item1, string Item2) GetFullPathAndTopLevelParentId(Shared.Axis.Infrastructure.Adapter.Interfaces.IReadOnlyAxis axis)
    {
        // Item1 is the full path and Item2 the parent id, both as reported by the axis itself.
        var basePath = axis.GetFullPathAndParentId();

        // For a gantry or main/sub axis, the parent id is replaced by what GetParentOfGroup
        // returns for the axis's ParentId, so the location is the parent of the pair's group
        // rather than the group itself, while the path in Item1 stays unchanged.
        if (axis.GetLoadDistributionSettings().IsGantry() || axis.GetLoadDistributionSettings().IsMainSub())
        {
            var parentOfGroup = _project.GetParentOfGroup(axis.ParentId);
            basePath.Item2 = parentOfGroup;
        }

        return basePath;
    }
}
