/*
 * Keeps a control unit's stored axis data in step when an axis is assigned through a combi
 * assignment connection. When decides from the change set whether the rule applies. Then walks
 * each newly created combi connection, resolves its target axis and the control unit connected to
 * that axis, and rebuilds the axis's function modules from its control mode. It then writes the
 * whole axis property container as JSON onto the control unit's axis connection. A connection is
 * skipped without error when its axis, control unit or property container cannot be found.
 */
using System.Linq;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Cyravex.Plugin;
using Desktop.Axis.PlugIn.Types;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Newtonsoft.Json;
using Shared.CE.Infrastructure.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn.GraphChangeSetHelper;
using Shared.CE.DomainModel;
using Shared.Common.DomainServices.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using System.Collections.Generic;
using System;

namespace Desktop.CE.Infrastructure.Rules
{
    public sealed class CombiAssignmentRule : IGraphManipulationRule
    {
        /// <summary>
        /// Source of the per-control-unit axis property containers that Then changes before
        /// persisting them.
        /// </summary>
        private readonly IProject _project;
        private readonly IAxisDataForCuFactory _axisDataForCuFactory;
        private readonly IFunctionModuleContainerFactory _functionModuleContainerFactory;

        public string Name => nameof(CombiAssignmentRule);

        public CombiAssignmentRule(IProject project, IAxisDataForCuFactory axisDataForCuFactory,
            IFunctionModuleContainerFactory functionModuleContainerFactory)
        {
            _project = project;
            _axisDataForCuFactory = axisDataForCuFactory;
            _functionModuleContainerFactory = functionModuleContainerFactory;
        }

        /// <summary>
        /// The rule fires outside project loading only, so Then does not rewrite axis data while a
        /// project is being loaded. It also needs at least one combi assignment connection created
        /// in this change set.
        /// </summary>
        public bool When(GraphChangeSet changeSet)
        {
            if (changeSet == null)
                return false;

            return !changeSet.IsProjectLoading()
                   && changeSet.IsLogicalConnectionCreated(LogicalConnectionGuids.LineModuleCombiAxisAssignmentConnection);
        }

        public void Then(IGraph graph, GraphChangeSet changeSet)
        {
            var createdLogicalConnections = GetCreatedLogicalConnections(changeSet);
            // Control unit devices are gathered once, before the loop, and reused for every
            // created connection.
            var cus = graph.GetDevices().Where(d => d.DeviceType.Equals(ControlUnitDeviceType.GetInstance())).ToArray();

            foreach (var lc in createdLogicalConnections)
            {
                // A failing lookup skips only the current connection; the remaining connections
                // are still processed.
                if (!TryGetAxis(graph, lc, out var axis)) continue;
                if (!TryGetControlUnit(axis, cus, out var cu)) continue;

                // The container is matched by ItemId against the axis id. If the control unit
                // holds none for this axis, nothing is written for it.
                var axisPropertyContainer = _project.ControlElectronics.GetControlUnit(cu.Id)
                    .GetAxisPropertyContainers().FirstOrDefault(x => x.ItemId == axis.Id);

                if (axisPropertyContainer == null) continue;

                var axisDataForCu = _axisDataForCuFactory.GetAxisDataForControlUnit(axis.Id);
                // Replaces the function modules with a fresh set built for the axis's current
                // control mode, before the container is serialised.
                axisPropertyContainer.FunctionModules = _functionModuleContainerFactory.Create(axisDataForCu.ControlMode);
                // The write goes through the control unit's axis connection, not through the combi
                // connection that triggered the rule.
                var container = new LogicalConnectionWrapper(cu, LogicalConnectionGuids.ControlUnitAxisConnection);
                UpdateAxisPropertyContainer(container, axisPropertyContainer);
            }
        }

        private List<ILogicalConnection> GetCreatedLogicalConnections(GraphChangeSet changeSet)
        {
            return changeSet.CreatedLogicalConnections
                .Where(x => x.ConnectionTypeId == LogicalConnectionGuids.LineModuleCombiAxisAssignmentConnection)
                .ToList();
        }

        /// <summary>
        /// Resolves the axis as the target of the connection. A null connection, a null target, or
        /// a null or empty target id returns false with axis left null, as does an id the graph
        /// does not resolve.
        /// </summary>
        private bool TryGetAxis(IGraph graph, ILogicalConnection? connection, out IExtensibleGroup? axis)
        {
            axis = null;

            var axisId = connection?.Target?.Id;

            if (string.IsNullOrEmpty(axisId))
                return false;

            axis = graph.GetExtensibleGroup(axisId);

            if (axis == null)
                return false;

            return true;
        }

        /// <summary>
        /// Picks a control unit that has any logical connection, of any connection type, targeting
        /// the axis. The loop does not stop at the first hit, so if several control units connect
        /// to the axis, the last one in the array wins.
        /// </summary>
        private bool TryGetControlUnit(IGroup? targetAxis, IReadOnlyDevice[]? cus, out IReadOnlyDevice? cu)
        {
            cu = null;

            if (cus == null)
                return false;

            foreach (var controlUnit in cus)
            {
                if (controlUnit.GetLogicalConnections().Any(x => x?.Target?.Id == targetAxis.Id))
                    cu = controlUnit;
            }

            if (cu == null)
                return false;

            return true;
        }

        /// <summary>
        /// Serialises the entire container with Json.NET and stores the string under the
        /// AxisProperties name on the entry that WriteInto selects by the container's ItemId, which
        /// is the axis id.
        /// </summary>
        private void UpdateAxisPropertyContainer(LogicalConnectionWrapper container,
            AxisPropertyContainer propertyContainer)
        {
            container.WriteInto(propertyContainer.ItemId, lc =>
            {
                var serializedData = JsonConvert.SerializeObject(propertyContainer);
                lc.StoreString(Shared.Common.Infrastructure.PropertyNames.ControlUnit.ControlUnitGraphPropertyNames.AxisProperties, serializedData);
            });
        }
    }
}
