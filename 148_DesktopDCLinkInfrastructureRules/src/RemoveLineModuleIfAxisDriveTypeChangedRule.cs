/*
 * Clears DC links whose axis has just been switched to a single or coupled single drive type. When
 * reacts to any AxisDriveType property change on an axis group. Then collects the changed axes
 * whose current drive type is one of those two, finds every DC link connected to such an axis, and
 * cleans up the links left with exactly one axis connection. The graph is read through read-only
 * groups, and a group becomes a writer only for the cleanup call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.DCLink.Infrastructure.Rules.Helpers;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.DCLink.Infrastructure.Rules;

/// <summary>
/// Removes the line module from a DCLink when the axis drive type is set to single or coupled.
/// </summary>
public class RemoveLineModuleIfAxisDriveTypeChangedRule : IGraphManipulationRule
{
    /// <inheritdoc cref="IRuleBase.Name" />
    public string Name => nameof(RemoveLineModuleIfAxisDriveTypeChangedRule);

    /// <inheritdoc cref="IGraphManipulationRule.When(Cyravex.Plugin.GraphChangeSet)" />
    public bool When(GraphChangeSet changeSet)
    {
        if (changeSet == null)
        {
            return false;
        }

        return changeSet.AreExtensibleGroupPropertiesChanged<AxisGroupType>("AxisDriveType");
    }

    /// <inheritdoc cref="IGraphManipulationRule.Then(IGraph, Cyravex.Plugin.GraphChangeSet)" />
    public void Then(IGraph graph, GraphChangeSet changeSet)
    {
        if (changeSet == null)
        {
            return;
        }

        // A null change set returns quietly, but a null graph throws because the cleanup below
        // writes through it.
        if (graph == null)
        {
            throw new ArgumentNullException(nameof(graph));
        }

        var dcLinksWhereAssignedAxisDriveTypeChangedToSingleOrCoupled = GetDcLinksWhereAssignedAxisDriveTypeChangedToSingleOrCoupled(graph, changeSet);
        var modifiedDcLinkIds = new List<string>();
        foreach (var modifiedDcLinkId in dcLinksWhereAssignedAxisDriveTypeChangedToSingleOrCoupled)
        {
            // means that only one Axis is assigned anymore. So the Line Module need to be removed
            if (modifiedDcLinkId.GetLogicalConnections().Count(x => x.ConnectionTypeId == LogicalConnectionGuids.DcLinkAxisConnection) == 1)
            {
                modifiedDcLinkIds.AddRange(DCLinkGraphHelper.CleanUpWithoutAssignment(graph, graph.GetWriter(modifiedDcLinkId)));
            }
        }
    }

    private IEnumerable<IReadOnlyExtensibleGroup> GetDcLinksWhereAssignedAxisDriveTypeChangedToSingleOrCoupled(IReadOnlyGraph graph, GraphChangeSet changeSet)
    {
        var modifiedDcLinkIds = new List<IReadOnlyExtensibleGroup>();
        IEnumerable<string> changedAxisIds = GetAxisIdsWhereAxisDriveTypeChangedToSingleOrCoupled(changeSet);
        IEnumerable<IReadOnlyExtensibleGroup> dcLinks = DcLinkRulesHelper.GetDcLinks(graph);
        foreach (IReadOnlyExtensibleGroup dcLink in dcLinks)
        {
            IEnumerable<string>? connectedAxisIds = DcLinkRulesHelper.GetConnectedAxIds(dcLink);
            // A null list of connected axis ids does not equal true, so such a link is not
            // selected.
            if (connectedAxisIds?.Any(x => changedAxisIds.Contains(x)) == true)
            {
                modifiedDcLinkIds.Add(dcLink);
            }
        }

        return modifiedDcLinkIds;
    }

    private IEnumerable<string> GetAxisIdsWhereAxisDriveTypeChangedToSingleOrCoupled(GraphChangeSet changeSet)
    {
        // The check uses the drive type stored on the group after the change. A switch between the
        // two accepted types therefore qualifies, as does a switch from another type into one of
        // them.
        return changeSet.GroupChanges.Where(x => x.PropertyName == "AxisDriveType")
            .Where(x => this.IsSingleOrCoupledAxis(x.Group)).Select(x => x.Group.Id);
    }

    private bool IsSingleOrCoupledAxis(IReadOnlyPropertyContainer axis)
    {
        // A null result counts as neither type.
        AxisDriveType? currentAxisDriveType = SerializationHelperCommons.RestoreEnum<AxisDriveType>(axis, "AxisDriveType");
        return currentAxisDriveType == AxisDriveType.SingleAxis || currentAxisDriveType == AxisDriveType.CoupledSingleAxis;
    }
}
