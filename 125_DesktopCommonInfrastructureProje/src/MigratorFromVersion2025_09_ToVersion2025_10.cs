/*
 * Migrates a project graph in two passes that share only the graph and the constant identifiers.
 * DoMigration first detaches axes that sit under a multi-axis group, are not tied to a control
 * unit and are not coupled single axes from their motion control network, dropping networks left
 * without groups. It then empties each CSM 24V consumer container that has no terminal adapter
 * connection. DoFinalizeMigration, called separately, copies the AIM order number from a line
 * module's additional configuration onto the AIM consumer articles of each 24V DC link device in
 * the same group.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Desktop.Axis.PlugIn.Types;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.ProjectMigration.V2025_09VersionObjects;
using Desktop.Common.PlugIn.Types.Extensions;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.PlugIn;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    public sealed class MigratorFromVersion2025_09_ToVersion2025_10 : IMigrationStep
    {
        private readonly Guid ControlUnitAxisConnectionGuid = new("73D121C6-2BE0-4D8F-93B8-57A99F281365");
        private const string MultiAxisGroupTypeId = "259bd743-82d6-48ea-bf87-c82d3f658af1";

        private const string DcLinkGroupTypeId = "6c3abdf5-66f1-11e7-9598-0800200c9a66";

        private const string ContainerTypeAdditionalConfiguration = "AdditionalConfiguration";
        private const string ContainerType24vAimConsumers = "Aim24V";

        private const string ContainerTypeCsm24VConsumerGroup = "Csm24VConsumerGroup";
        private const string PropertySubType = "SubType";
        private const string PropertyTerminalAdapter = "TerminalAdapter";
        private readonly Guid Csm24VConsumerConnectionGuid = new("D874ACA6-2252-4D5F-9AEE-3A80116871FD");

        private const string AxisDriveType = "AxisDriveType";

        public void DoMigration(IGraph graph)
        {
            Precondition.IsNotNull(graph, nameof(graph));
            MigrateMotionControlOnMultiAxis(graph);
            MigrateCsm24VPorts(graph);
        }

        public void DoFinalizeMigration(IGraph graph)
        {
            MigrateAim24VPorts(graph);
        }

        private void MigrateMotionControlOnMultiAxis(IGraph graph)
        {
            // The query is materialized first, so the graph is not changed by disconnects and
            // network removals while the query is still reading it.
            var multiAxes = graph.GetExtensibleGroups(Desktop.Axis.PlugIn.Types.AxisGroup.AxisGroupType.GetInstance())
                .Where(x => IsUnderMultiAxis(x) && !IsAssignedToCu(x) && !IsCoupledSingleAxis(x))
                .ToArray();
            foreach (var axis in multiAxes)
            {
                RemoveAxisFromMotionControlNetworkInTransaction(graph, axis);
            }
        }

        private void RemoveAxisFromMotionControlNetworkInTransaction(IGraph graph, IExtensibleGroup axis)
        {
            // Only the first motion control network that holds this axis is handled; an axis in no
            // such network is left as it is.
            var network = GetExistingNetworkByAxis(graph, axis.Id);
            if (network is null)
            {
                return;
            }

            network.Disconnect(axis);
            // A network that loses its last group is removed, so a network with a single axis
            // disappears, while one with two axes keeps the other.
            if (!network.GetConnectedExtensibleGroups().Any())
            {
                graph.Remove(network);
            }
        }

        private bool IsUnderMultiAxis(IExtensibleGroup axis)
        {
            var parent = axis.GetParent();
            // An axis may sit inside a DC link group; then exactly one level is skipped, and the
            // DC link's parent is checked for the multi-axis type.
            if (parent.GetProperty("GroupTypeId") == DcLinkGroupTypeId)
            {
                parent = parent.GetParent();
            }
            return parent.GetProperty("GroupTypeId") == MultiAxisGroupTypeId;
        }

        private bool IsAssignedToCu(IExtensibleGroup axis)
        {
            // Any logical connection of the control unit axis connection type counts as an
            // assignment.
            return axis.GetLogicalConnections(ControlUnitAxisConnectionGuid).FirstOrDefault() != null;
        }

        [SuppressMessage("SonarAnalyzer.CSharp", "S3218:Inner class members should not shadow outer class \"static\" or type members", Justification = "")]
        private INetwork GetExistingNetworkByAxis(IGraph graph, string itemId)
        {
            return graph.GetNetworks()
                .Where(x => x.Type is MotionControlNetworkType)
                .FirstOrDefault(x => x.GetConnectedExtensibleGroups().Any(e => itemId == e.Id));
        }

        private bool IsCoupledSingleAxis(IExtensibleGroup axis)
        {
            // When no drive type can be restored the result is null, so the axis counts as not
            // coupled and stays eligible for detachment.
            var driveType = axis.RestoreEnum<Shared.Common.DomainModel.Commons.Enums.AxisDriveType>(AxisDriveType);
            return driveType != null && driveType == Shared.Common.DomainModel.Commons.Enums.AxisDriveType.CoupledSingleAxis;
        }

        [SuppressMessage("SonarAnalyzer.CSharp", "S3218:Inner class members should not shadow outer class \"static\" or type members", Justification = "")]
        private static void MigrateAim24VPorts(IGraph graph)
        {
            var all24vDevices = graph.GetDevices().Where(x => x.IsDcLink24V()).ToArray();
            foreach (var device in all24vDevices)
            {
                // Devices without an AIM consumer container are skipped.
                var aimContainer = device.GetContainers().FirstOrDefault(x => x.ContainerType == ContainerType24vAimConsumers);
                if (aimContainer is not null)
                {
                    // The line module is searched among the devices of the 24V device's own group;
                    // a missing group or line module gives a null order number, and nothing is
                    // changed.
                    var lineModule = device.GetGroup()?.GetDevices().FirstOrDefault(x => x.IsLineModule());
                    var aimOrderNumber = GetAimOrderNumber(lineModule);
                    if (!string.IsNullOrEmpty(aimOrderNumber))
                    {
                        // The articles are copied before the loop, and every article in the
                        // container receives the same order number.
                        foreach (var article in aimContainer.GetArticles().ToArray())
                        {
                            article.Mlfb = aimOrderNumber;
                        }
                    }
                }
            }
        }

        [SuppressMessage("SonarAnalyzer.CSharp", "S3218:Inner class members should not shadow outer class \"static\" or type members", Justification = "")]
        private static string GetAimOrderNumber(IReadOnlyDevice lineModule)
        {
            // A null line module falls back to an empty array, so the method returns null instead
            // of throwing.
            var additionalConfigurationContainers = lineModule?.GetContainers().Where(x => x.ContainerType == ContainerTypeAdditionalConfiguration).ToArray() ?? [];
            foreach (var container in additionalConfigurationContainers)
            {
                // The first additional configuration container whose SubType is an AIM type
                // decides the result; its first article's order number is returned, or null if it
                // has no articles.
                var subType = container.Deserialize(PropertySubType).As<V2025_09VersionObjects.LegacyConfigItemType>();
                if (subType.HasValue && subType.Value.IsAim())
                {
                    return container.GetArticles().FirstOrDefault()?.Mlfb;
                }
            }

            return null;
        }

        private void MigrateCsm24VPorts(IGraph graph)
        {
            var csmDevices = graph.GetDevices().Where(x => x.IsCsm()).ToArray();
            foreach (var device in csmDevices)
            {
                IArticleContainer container = device.GetContainers().FirstOrDefault(x => x.ContainerType == ContainerTypeCsm24VConsumerGroup);
                if (container == null)
                {
                    continue;
                }

                // An adapter exists when at least one consumer connection has a non-null
                // TerminalAdapter property; otherwise all articles are removed, but the container
                // itself stays on the device.
                bool hasAdapter = container.GetLogicalConnections(Csm24VConsumerConnectionGuid).Any(lc => lc.GetProperty(PropertyTerminalAdapter) != null);
                if (!hasAdapter)
                {
                    IArticle[] articles = container.GetArticles().ToArray();
                    container.Remove(articles);
                }
            }
        }
    }
}
