/*
 * Keeps DC-Link groups in step with double-motor-module pairings: when a DMM connection is created
 * or a group's NavigationSorting changes, each affected axis group is assigned to, removed from or
 * moved between DC-Links. Then gathers candidate connections from the base class and from the last
 * re-sorted group, resolves the DC-Link on each side, and calls AssignAxis or UnassignAxis. Both
 * helpers work on the same three logical connection types per axis, and unassigning cleans up a
 * DC-Link once it has no axis connection left. The DC-Link array is read once before the loop, and
 * the final pass strips arrangement articles from any of those DC-Links left without axes.
 */
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.PlugIn.Types;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.GraphChangeSetHelper;

namespace Desktop.DCLink.Infrastructure.Rules
{
    public class DCLinkDmmAssignmentRule : DmmAssignmentRuleBase<IExtensibleGroup>
    {
        /// <summary>
        /// Records arrangement order whenever an axis is assigned to a DC-Link.
        /// </summary>
        private readonly IDcLinkArrangementAdapter _dcLinkArrangementAdapter;

        public override string Name
        {
            get { return "DCLinkDmmAssignmentRule"; }
        }

        public DCLinkDmmAssignmentRule(IDcLinkArrangementAdapter dcLinkArrangementAdapter)
        {
            _dcLinkArrangementAdapter = dcLinkArrangementAdapter;
        }

        /// <summary>
        /// A null change set and any change during project loading never trigger the rule, so
        /// loading a saved project does not reshuffle assignments.
        /// </summary>
        public override bool When(GraphChangeSet changeSet)
        {
            if (changeSet == null)
                return false;

            return !changeSet.IsProjectLoading() &&
                   (changeSet.IsLogicalConnectionCreated(LogicalConnectionGuids.DoubleMotorModuleConnection) ||
                    changeSet.GroupChanges.Any(x => x.PropertyName == "NavigationSorting"));
        }

        /// <summary>
        /// A null change set returns quietly, but a null graph with a change set throws.
        /// </summary>
        public override void Then(IGraph graph, GraphChangeSet changeSet)
        {
            if (changeSet == null)
                return;

            if (graph == null) throw new ArgumentNullException(nameof(graph));

            List<ILogicalConnection> logicalConnections = GetCreatedLogicalConnectionsForPrimaryDmms(graph, changeSet);
            // Connections from both sources go into one list, so a pair can be handled twice;
            // AssignAxis and UnassignAxis check for existing connections, so a repeat does not
            // duplicate or fail.
            logicalConnections.AddRange(GetLogicalConnectionsForAssignedAxes(graph, changeSet));

            IExtensibleGroup[] dcLinks = graph.GetExtensibleGroups(DcLinkGroupType.GetInstance()).ToArray();
            foreach (ILogicalConnection conn in logicalConnections)
            {
                // Connections whose source or target device cannot be resolved are skipped.
                if (!TryGetSourceAndTargetDevices(graph, conn, out IDevice source, out IDevice target))
                    continue;

                IGroup dmmGroup = source.GetGroup();
                IGroup axisGroup = target.GetGroup();

                // Resolves the DC-Link holding each side's group; the pair is skipped when this
                // fails.
                if (!TryGetSourceAndTarget(dmmGroup, axisGroup, dcLinks, out IExtensibleGroup? sourceDcLink, out IExtensibleGroup? targetDcLink))
                    continue;

                // If the source DC-Link's parent lists axis infos and the axis group is not among
                // them, the pair is left alone.
                if (TryGetAxisInfosUnderGroup(sourceDcLink?.GetParent(), out IList<string> existingAxisInfos) &&
                    !existingAxisInfos.Contains(axisGroup.Id))
                    continue;

                // The axis is in no DC-Link yet, so it joins the source DC-Link, recorded next to
                // the DMM group.
                if (targetDcLink == null)
                {
                    AssignAxis(graph, sourceDcLink!, axisGroup.Id, dmmGroup.Id);
                }
                else if (sourceDcLink == null)
                {
                    // Only the target side is in a DC-Link: it is removed unless the target's
                    // parent lists axis infos that exclude the DMM group.
                    if (!TryGetAxisInfosUnderGroup(targetDcLink?.GetParent(), out IList<string> existingRelatedAxisInfos) ||
                        existingRelatedAxisInfos.Contains(dmmGroup.Id))
                    {
                        UnassignAxis(graph, targetDcLink, axisGroup.Id);
                    }
                }
                else if (sourceDcLink.Id != targetDcLink.Id)
                {
                    // The two groups sit in different DC-Links, so the axis is moved: removed from
                    // the target's DC-Link, then added to the source's.
                    UnassignAxis(graph, targetDcLink,axisGroup.Id);
                    AssignAxis(graph, sourceDcLink, axisGroup.Id, dmmGroup.Id);
                }
            }

            //Clean Up Empty DC-Links
            foreach (var dcLink in dcLinks.Where(x => !x.GetLogicalConnections(LogicalConnectionGuids.DcLinkAxisConnection).Any()))
            {
                // Runs on every DC-Link in the array taken before the loop that now has no
                // DcLinkAxisConnection.
                DcLinkArrangementAdapter.RemoveArrangementArticles(dcLink);
            }
        }

        /// <summary>
        /// Each of the three connections is created only if missing, so calling this again for an
        /// assigned axis only repeats the arrangement-order call.
        /// </summary>
        private void AssignAxis(IGraph graph, IExtensibleGroup source, string axisId, string connectedAxisId)
        {
            IExtensibleGroup destination = source;
            var dcLinkAxisConnection = new LogicalConnectionWrapper(destination, LogicalConnectionGuids.DcLinkAxisConnection);
            var dclinkContPowerSelectionConnection = new LogicalConnectionWrapper(destination, LogicalConnectionGuids.DcLinkContPowerSelection);
            var dclinkMaxPowerSelectionConnection = new LogicalConnectionWrapper(destination, LogicalConnectionGuids.DcLinkMaxPowerSelection);

            if (!dcLinkAxisConnection.IsExists(axisId))
            {
                // A new axis connection starts with power group 0 and an Unknown construction type
                // in its storage.
                dcLinkAxisConnection.Connect(graph, axisId, temporaryStorage =>
                {
                    temporaryStorage.StoreInt("AxisAssignmentPowerGroupId", 0);
                    temporaryStorage.StoreEnum("DCLinkTypeOfConstruction", TypeOfConstruction.Unknown);
                });
            }
            
            if(!dclinkContPowerSelectionConnection.IsExists(axisId))
            {
                dclinkContPowerSelectionConnection.Connect(graph, axisId);
            }
            
            if(!dclinkMaxPowerSelectionConnection.IsExists(axisId))
            {
                dclinkMaxPowerSelectionConnection.Connect(graph, axisId);
            }

            _dcLinkArrangementAdapter.AddArrangementOrderInformation(source, axisId, connectedAxisId);
        }
        
        private void UnassignAxis(IGraph graph, IExtensibleGroup source, string axisId)
        {
            IExtensibleGroup destination = source;
            var dcLinkAxisConnection = new LogicalConnectionWrapper(destination, LogicalConnectionGuids.DcLinkAxisConnection);
            var dclinkContPowerSelectionConnection = new LogicalConnectionWrapper(destination, LogicalConnectionGuids.DcLinkContPowerSelection);
            var dclinkMaxPowerSelectionConnection = new LogicalConnectionWrapper(destination, LogicalConnectionGuids.DcLinkMaxPowerSelection);

            if (dcLinkAxisConnection.IsExists(axisId))
            {
                dcLinkAxisConnection.Disconnect(axisId);
            }
            
            if(dclinkContPowerSelectionConnection.IsExists(axisId))
            {
                dclinkContPowerSelectionConnection.Disconnect(axisId);
            }
            
            if(dclinkMaxPowerSelectionConnection.IsExists(axisId))
            {
                dclinkMaxPowerSelectionConnection.Disconnect(axisId);
            }

            // Once the last axis connection is gone, the DC-Link itself is cleaned up through
            // DCLinkGraphHelper.
            if (!dcLinkAxisConnection.GetConnections().Any())
            {
                DCLinkGraphHelper.CleanUp(graph, destination);
            }
        }

        protected override List<ILogicalConnection> GetLogicalConnectionsForAssignedAxes(IGraph graph, GraphChangeSet changeSet)
        {
            var logicalConnections = new List<ILogicalConnection>();
            // Only the last NavigationSorting change counts: if groups A and then B were
            // re-sorted, only B is examined.
            IReadOnlyGroup? lastTransferredGroup = changeSet.GroupChanges
                .Where(x => x.PropertyName == "NavigationSorting")
                .Select(x => x.Group)
                .LastOrDefault();

            if (lastTransferredGroup == null)
                return logicalConnections;

            if (!TryGetFullyConnectedDmmsUnderGroup(lastTransferredGroup, out List<string> fullyConnectedDmms))
                return logicalConnections;
            
            IList<string> activeAffectedAxes = new List<string>();
            // Each DMM device id maps to its owning group id; two DMMs in one group add that group
            // twice.
            foreach (string dmm in fullyConnectedDmms.Distinct())
            {
                activeAffectedAxes.Add(graph.GetDevice(dmm).GetGroup().Id);
            }
            
            // Expands the affected axes to every axis sharing a DC-Link with them, then collects
            // the DMM connections of their motor-module devices.
            foreach (string activeAffectedAxis in FilterAssignedAffectedAxesFromSource(graph, activeAffectedAxes))
            {
                foreach (IDevice motorModule in graph.GetGroup(activeAffectedAxis).GetDevices().Where(x => x.DeviceType.DeviceTypeId == Guids4Plugin.MotorModuleDeviceTypeId.ToString()))
                {
                    logicalConnections.AddRange(motorModule.GetLogicalConnections(LogicalConnectionGuids.DoubleMotorModuleConnection));
                }
            }

            return logicalConnections;
        }
        
        /// <summary>
        /// Takes every DC-Link with any logical connection, of any type, that targets an affected
        /// axis, and returns all targets of those DC-Links. For example, if DC-Link D connects axes
        /// X and Y and X is affected, the result is X and Y.
        /// </summary>
        private List<string> FilterAssignedAffectedAxesFromSource(IGraph graph, IList<string> affectedAxes)
        {
            IList<IReadOnlyGroup> dcLinksToBeChecked = new List<IReadOnlyGroup>();
            foreach ( var extensibleGroup in graph.GetExtensibleGroups(DcLinkGroupType.GetInstance()))
            {
                if(extensibleGroup.GetLogicalConnections().Any(x => affectedAxes.Contains(x.Target.Id)))
                    dcLinksToBeChecked.Add(extensibleGroup);
            }

            List<string> assignedAxesUnderDcLinks = new List<string>();
            foreach (var assignedAxes in dcLinksToBeChecked.Distinct())
            {
                // Duplicates are dropped within one DC-Link only; an axis reached through two
                // DC-Links appears twice.
                assignedAxesUnderDcLinks.AddRange(assignedAxes.GetLogicalConnections().Select(x => x?.Target?.Id)
                    .Distinct());
            }

            return assignedAxesUnderDcLinks;
        }
    }
}
