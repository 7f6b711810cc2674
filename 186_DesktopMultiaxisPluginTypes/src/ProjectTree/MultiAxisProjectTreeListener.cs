/*
 * Reacts to project tree copy, cut, move and paste of axes and two-axis structures. Copy and cut
 * return null, and removal does nothing. For move and paste, only the first item is examined. An
 * axis is transformed to fit the target; a gantry or main-sub group is split into its primary and
 * secondary axes, and each of those is transformed. Transform results go out through the graph
 * change dispatcher, followed by DC link component changes that name the axes removed from a
 * source DC link or added to a target DC link.
 */
using Desktop.Axis.Infrastructure.Adapter.Interfaces;
using Desktop.Common.Infrastructure.Commons.SizerVersionHelper;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Extensions;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Plugin.GraphChanges;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Multiaxis.Plugin.Types.ProjectTree
{
    /// <summary>
    /// Listens to project tree changes and sends notification about drag and drop structure
    /// </summary>
    public sealed class MultiAxisProjectTreeListener : IProjectTreeListener
    {
        private readonly ICommonAxisTransformController _axisTransformController;
        /// <summary>
        /// Receives both the axis transform results and the DC link component changes, in the order
        /// this class dispatches them.
        /// </summary>
        private readonly Shared.Plugin.Mediator.IGraphChangeDispatcher _graphChangeDispatcher;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="axisTransformController">The controller that handles transform axes requests.</param>
        /// <param name="graphChangeDispatcher">The event dispatcher that dispatches graph change events.</param>
        public MultiAxisProjectTreeListener(ICommonAxisTransformController axisTransformController, Shared.Plugin.Mediator.IGraphChangeDispatcher graphChangeDispatcher)
        {
            _axisTransformController = axisTransformController;
            _graphChangeDispatcher = graphChangeDispatcher;
        }

        /// <summary>
        /// Called when item is copied
        /// </summary>
        public object? OnCopy(IEnumerable<IProjectTreeItem> items)
        {
            // A Multi-Axis should never be able to be copied.
            return null;
        }

        /// <summary>
        /// Called when item is cut
        /// </summary>
        public object? OnCut(IEnumerable<IProjectTreeItem> items)
        {
            // A Multi-Axis should never be able to be cut.
            return null;
        }

        /// <summary>
        /// Called when item is moved
        /// </summary>
        public void OnMoved(IGraph graph, IEnumerable<IProjectTreeItem> items, IProjectTreeGroup source, IProjectTreeGroup target)
        {
            // The version check on the items runs before source and target are checked for null.
            SizerVersionHelper.ThrowExceptionIfVersionNotFits(items);

            ArgumentNullException.ThrowIfNull(source);
            ArgumentNullException.ThrowIfNull(target);

            // The axis case takes precedence over the gantry and main-sub cases. Each lookup
            // returns null unless the first item is of the matching kind, so an empty selection
            // falls through all three and nothing happens.
            IReadOnlyExtensibleGroup? axis = GetAxis(items);
            if (axis is not null)
            {
                TransformAxis(graph, axis, target.Group);

                // Source and target are checked separately. Moving an axis between two DC links
                // therefore dispatches a removal for the source and then an addition for the
                // target, each listing only this axis.
                if (source.IsDcLink())
                {
                    _graphChangeDispatcher.Dispatch(new DcLinkComponentChange(graph, source.Group.Id) { RemovedAxes = [axis.Id] });
                }
                if (target.IsDcLink())
                {
                    _graphChangeDispatcher.Dispatch(new DcLinkComponentChange(graph, target.Group.Id) { AddedAxes = [axis.Id] });
                }

                return;
            }

            IReadOnlyExtensibleGroup? gantry = GetGantryGroup(items);
            if (gantry is not null)
            {
                (IReadOnlyGroup primaryAxis, IReadOnlyGroup secondaryAxis) = gantry.GetGantryAxes();
                OnStructureMoved(graph, source, target, primaryAxis, secondaryAxis);
                return;
            }

            IReadOnlyExtensibleGroup? mainSub = GetMainSubGroup(items);
            if (mainSub is not null)
            {
                (IReadOnlyGroup primaryAxis, IReadOnlyGroup secondaryAxis) = mainSub.GetMainSubAxes();
                OnStructureMoved(graph, source, target, primaryAxis, secondaryAxis);
                return;
            }
        }

        /// <summary>
        /// Called when item is pasted
        /// </summary>
        public void OnPasted(IGraph graph, IEnumerable<IProjectTreeItem> items, IProjectTreeGroup target, IEnumerable<object?> states)
        {
            SizerVersionHelper.ThrowExceptionIfVersionNotFits(items);

            ArgumentNullException.ThrowIfNull(target);

            IReadOnlyExtensibleGroup? axis = GetAxis(items);
            if (axis is not null)
            {
                TransformAxis(graph, axis, target.Group);

                // A paste has no source group, so only the addition to a target DC link is
                // reported.
                if (target.IsDcLink())
                {
                    _graphChangeDispatcher.Dispatch(new DcLinkComponentChange(graph, target.Group.Id) { AddedAxes = [axis.Id] });
                }

                return;
            }

            IReadOnlyExtensibleGroup? gantry = GetGantryGroup(items);
            if (gantry is not null)
            {
                (IReadOnlyGroup primaryAxis, IReadOnlyGroup secondaryAxis) = gantry.GetGantryAxes();
                OnStructurePasted(graph, target, primaryAxis, secondaryAxis);
                return;
            }

            IReadOnlyExtensibleGroup? mainSub = GetMainSubGroup(items);
            if (mainSub is not null)
            {
                (IReadOnlyGroup primaryAxis, IReadOnlyGroup secondaryAxis) = mainSub.GetMainSubAxes();
                OnStructurePasted(graph, target, primaryAxis, secondaryAxis);
                return;
            }
        }

        /// <summary>
        /// Called when item is removed
        /// </summary>
        public void OnRemoved(IEnumerable<IProjectTreeItem> items)
        {
        }

        /// <summary>
        /// Handles AxisTransformEvents and sends notification about the transform results
        /// </summary>
        private void OnStructureMoved(IGraph graph, IProjectTreeGroup source, IProjectTreeGroup target, IReadOnlyGroup primaryAxis, IReadOnlyGroup secondaryAxis)
        {
            // Both transforms are dispatched before any DC link change, so listeners see the
            // transform results first.
            TransformAxis(graph, primaryAxis, target.Group);
            TransformAxis(graph, secondaryAxis, target.Group);

            // For structures, a coupled single-axis DC link also counts as a DC link, on both the
            // source and the target side. Both axis ids are reported in one change.
            if (source.IsDcLink() || source.IsCoupledSingleAxisDcLink())
            {
                _graphChangeDispatcher.Dispatch(new DcLinkComponentChange(graph, source.Group.Id) { RemovedAxes = [primaryAxis.Id, secondaryAxis.Id] });
            }

            if (target.IsDcLink() || target.IsCoupledSingleAxisDcLink())
            {
                _graphChangeDispatcher.Dispatch(new DcLinkComponentChange(graph, target.Group.Id) { AddedAxes = [primaryAxis.Id, secondaryAxis.Id] });
            }
        }

        /// <summary>
        /// Handles AxisTransformEvents and sends notification about the transform results
        /// </summary>
        private void OnStructurePasted(IGraph graph, IProjectTreeGroup target, IReadOnlyGroup primaryAxis, IReadOnlyGroup secondaryAxis)
        {
            TransformAxis(graph, primaryAxis, target.Group);
            TransformAxis(graph, secondaryAxis, target.Group);

            if (target.IsDcLink() || target.IsCoupledSingleAxisDcLink())
            {
                _graphChangeDispatcher.Dispatch(new DcLinkComponentChange(graph, target.Group.Id) { AddedAxes = [primaryAxis.Id, secondaryAxis.Id] });
            }
        }

        /// <summary>
        /// These three lookups each examine only the first item. A null sequence, an empty
        /// sequence, or a null from AsExtensibleGroup yields null.
        /// </summary>
        private static IReadOnlyExtensibleGroup? GetAxis(IEnumerable<IProjectTreeItem> items)
        {
            IReadOnlyExtensibleGroup? group = items?.FirstOrDefault()?.AsExtensibleGroup();
            return (group is not null && group.IsAxis()) ? group : null;
        }

        private static IReadOnlyExtensibleGroup? GetGantryGroup(IEnumerable<IProjectTreeItem> items)
        {
            IReadOnlyExtensibleGroup? group = items?.FirstOrDefault()?.AsExtensibleGroup();
            return (group is not null && group.IsGantryGroup()) ? group : null;
        }

        private static IReadOnlyExtensibleGroup? GetMainSubGroup(IEnumerable<IProjectTreeItem> items)
        {
            IReadOnlyExtensibleGroup? group = items?.FirstOrDefault()?.AsExtensibleGroup();
            return (group is not null && group.IsMainSubGroup()) ? group : null;
        }

        /// <summary>
        /// Example: an axis with drive type DriveControlLink dropped into a regular group is
        /// transformed to a single axis, while an axis with any other drive type is left as it is.
        /// Otherwise, a DC link target triggers the multi-axis transform, and any other target
        /// leaves the axis untouched.
        /// </summary>
        private void TransformAxis(IGraph graph, IReadOnlyGroup axis, IReadOnlyGroup target)
        {
            if (target.IsRegularGroup())
            {
                AxisDriveType driveType = AxisHelper.GetDriveType(axis);
                if (driveType is AxisDriveType.DriveControlLink or AxisDriveType.DriveControlSingleLink)
                {
                    TransformToSingleAxis(graph, axis.Id);
                }
            }
            else if (target.IsDcLink())
            {
                TransformToMultiAxis(graph, axis.Id, target);
            }
        }

        private void TransformToSingleAxis(IGraph graph, string axisId)
        {
            IReadOnlyList<Shared.Common.DomainModel.Commons.Axis.AxisTransformResult> results = _axisTransformController.TransformToSingle([axisId]);
            _graphChangeDispatcher.Dispatch(new AxisTransformChange(graph, results));
        }

        private void TransformToMultiAxis(IGraph graph, string axisId, IReadOnlyGroup dcLink)
        {
            // The partner axis is the first axis child of the DC link other than the one being
            // transformed. It is null when the DC link holds no other axis, and that null is
            // passed on to the controller.
            string? otherAxisId = dcLink.GetGroups().FirstOrDefault(g => g.Id != axisId && g.IsAxis())?.Id;

            IReadOnlyList<Shared.Common.DomainModel.Commons.Axis.AxisTransformResult> results;
            // Among DC link targets, a coupled single-axis DC link gets the coupled-single
            // transform, and every other DC link gets the plain multi-axis transform.
            if (dcLink.IsCoupledSingleAxisDcLink())
            {
                results = _axisTransformController.TransformToCoupledSingle([axisId], otherAxisId);
            }
            else
            {
                results = _axisTransformController.TransformToMulti([axisId], otherAxisId);
            }

            _graphChangeDispatcher.Dispatch(new AxisTransformChange(graph, results));
        }
    }
}
