/*
 * Keeps the assigned property containers of motor modules in step with their axes when a project
 * loads, when a double motor module connection is created, or when a group's NavigationSorting
 * changes. When decides whether the rule runs. Then takes double motor module connections from two
 * sources: the created-connection lookup for primary DMMs and
 * GetLogicalConnectionsForAssignedAxes. For each connection, TryGetSourceAndTarget resolves a
 * primary and a secondary device, and the axis of the target group is then assigned, unassigned or
 * moved between them. Assigning builds a default AxisPropertyContainer from the injected factories
 * and the performance provider. Both assigning and unassigning go through the project's control
 * electronics against the graph being changed.
 */
using Desktop.Common.Infrastructure.Commons.Attributes;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.CE.PlugIn.Types;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Cyravex.Plugin;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.CE.Infrastructure.Interfaces;
using Shared.CE.DomainModel;
using Shared.CE.DomainModel.Performances;
using Shared.CE.DomainServices.Interfaces;
using Shared.Common.PlugIn.GraphChangeSetHelper;
using Shared.Common.Infrastructure.Commons;
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.CE.Infrastructure.Rules
{
    /// <summary>
    /// This rule sets the assign property container of motor modules as required on axis or control unit assignment
    /// </summary>
    [UsesTranslation]
    public sealed class MotorModuleAssignmentRule : DmmAssignmentRuleBase<IReadOnlyDevice>
    {
        #region Fields
        /// <summary>
        /// Project whose control electronics apply every assignment and unassignment, and which
        /// supplies the motion control for an axis.
        /// </summary>
        private readonly IProject _project;
        private readonly IAxisDataForCuFactory _axisDataForCuFactory;
        private readonly IFunctionModuleContainerFactory _functionModuleContainerFactory;
        private readonly IConverterForControlUnitFactory _converterForControlUnitFactory;
        /// <summary>
        /// Not passed to the constructor; it is created there and used only to pick default
        /// performance values for new containers.
        /// </summary>
        private readonly AxisPerformanceProvider _axisPerformanceProvider;
        #endregion

        #region Properties
        /// <inheritdoc />
        public override string Name => nameof(MotorModuleAssignmentRule);
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public MotorModuleAssignmentRule(IProject project, IAxisDataForCuFactory axisDataForCuFactory, IFunctionModuleContainerFactory functionModuleContainerFactory, IConverterForControlUnitFactory converterForControlUnitFactory)
        {
            _project = project;
            _axisDataForCuFactory = axisDataForCuFactory;
            _functionModuleContainerFactory = functionModuleContainerFactory;
            _converterForControlUnitFactory = converterForControlUnitFactory;
            _axisPerformanceProvider = new AxisPerformanceProvider();
        }
        #endregion

        #region public methods

        /// <summary>
        /// This method sets the condition, when the rule should be called
        /// </summary>
        /// <returns>
        /// true, if rule should be called. Otherwise false.
        /// </returns>
        /// <param name="changeSet">The change set, which contain the infos about the change</param>
        public override bool When(GraphChangeSet changeSet)
        {
            if (changeSet == null)
                return false;

            // A project load or a newly created double motor module connection always triggers the
            // rule; otherwise only a NavigationSorting change on some group does.
            if (changeSet.IsProjectLoading() || changeSet.IsLogicalConnectionCreated(LogicalConnectionGuids.DoubleMotorModuleConnection))
                return true;

            return changeSet.GroupChanges.Any(x => x.PropertyName == "NavigationSorting");
        }

        /// <summary>
        /// This method contains the rule to manipulate<see cref="IGraph"/> when the condition is true <see cref="When"/>
        /// </summary>
        /// <param name="graph">The graph where the change take place</param>
        /// <param name="changeSet">The change set, which contain the infos about the change</param>
        public override void Then(IGraph graph, GraphChangeSet changeSet)
        {
            // The returned list is extended with AddRange. Connections found for created primary
            // DMMs come first, and those found through a sorting change follow.
            var logicalConnectionsForAssignedCus = GetCreatedLogicalConnectionsForPrimaryDmms(graph, changeSet);
            logicalConnectionsForAssignedCus.AddRange(GetLogicalConnectionsForAssignedAxes(graph, changeSet));

            // Control unit devices are read once, before the loop, and handed to
            // TryGetSourceAndTarget for every connection.
            var controlUnits = graph.GetDevices().Where(d => d.DeviceType.Equals(ControlUnitDeviceType.GetInstance())).ToArray();

            foreach (var logicalConnection in logicalConnectionsForAssignedCus)
            {
                // Connections whose endpoints cannot be resolved to devices are skipped.
                if (TryGetSourceAndTargetDevices(graph, logicalConnection, out var source, out var target) == false)
                    continue;
                
                var sourceGroup = source.GetGroup();
                var targetGroup = target.GetGroup();
                
                // The connection is skipped when no primary and secondary can be decided from the
                // two groups and the control units.
                if (this.TryGetSourceAndTarget(sourceGroup, targetGroup, controlUnits, out var primary, out var secondary) == false)
                    continue;

                // If group under group selected is null, execute the rule for all axes. Else we execute the changes only if axis under the group is selected
                bool hasGroup = TryGetAxisInfosUnderGroup(graph.GetProject(), out var axes);
                // When a group selection exists, only connections whose target group is one of its
                // axes are processed; with no selection every connection goes through.
                if (hasGroup && !axes.Contains(targetGroup.Id)) continue;

                // Motion control is looked up from the source group's axis and is used only when
                // assigning.
                var motionControl = _project.GetMotionControlFromAxis(sourceGroup.Id);
                // With no secondary, the container for the target group's axis is simply assigned
                // to the primary device.
                if (secondary == null)
                {
                    this.AssignAxis(graph, primary, motionControl, targetGroup.Id);
                }
                else
                {
                    // With only a secondary, the axis is removed from it, again subject to the
                    // group selection, but this time checked against the source group's id.
                    if (primary == null)
                    {
                        bool groupSelected = TryGetAxisInfosUnderGroup(graph.GetProject(), out var axisInfos);
                        if ((groupSelected && axisInfos.Contains(sourceGroup.Id)) || !groupSelected)
                         this.UnassignAxis(graph, secondary, targetGroup.Id);
                    }
                    else
                    {
                        // When both exist and differ, the axis moves: it is unassigned from the
                        // secondary before being assigned to the primary. If both are the same
                        // device, nothing changes.
                        if (primary.Id != secondary.Id)
                        {
                            this.UnassignAxis(graph, secondary, targetGroup.Id);
                            this.AssignAxis(graph, primary, motionControl, targetGroup.Id);
                        }
                    }
                }
            }
        }

        private void AssignAxis(IGraph graph, IReadOnlyDevice source, MotionControlInfo motionControl, string axisId)
        {
            var motorModule = source;

            // The container is built for the axis id and passed as a single-element array keyed on
            // the motor module's id.
            var propertyContainer = this.CreateDefaultPropertyContainer(axisId);

            _project.ControlElectronics.AssignPropertyContainerInRule(graph, motorModule.Id, motionControl, new[] { propertyContainer });
        }

        private AxisPropertyContainer CreateDefaultPropertyContainer(string itemId)
        {
            var axisDataForCu = _axisDataForCuFactory.GetAxisDataForControlUnit(itemId);
            // Without axis data for the item there is no container: null is returned before the
            // converter or function module factories are asked.
            if (axisDataForCu == null)
            {
                return null;
            }

            var converterProvider = _converterForControlUnitFactory.GetConverterDataForControlUnit(itemId);

            // Missing converter data falls back to the default TypeOfConstruction and a null frame
            // size, and a missing combi slot type counts as not an expansion.
            var performance = _axisPerformanceProvider.GetDefault(
                axisDataForCu.ControlMode,
                axisDataForCu.StandardSupplySystem,
                converterProvider?.GetTypeOfConstruction() ?? default(TypeOfConstruction),
                converterProvider?.GetFrameSizeOfSelectedConverter(),
                axisDataForCu.CombiSlotType?.IsExpansion() ?? false);

            // Function modules depend only on the control mode.
            var functionModules = _functionModuleContainerFactory.Create(axisDataForCu.ControlMode);

            var propertyContainer = new AxisPropertyContainer
            {
                ItemId = itemId,
                Performance = performance,
                FunctionModules = functionModules
            };

            return propertyContainer;
        }

        private void UnassignAxis(IGraph graph, IReadOnlyDevice source, string axisId)
        {
            var motorModule = source;

            // Only this one axis id is unassigned from the motor module.
            _project.ControlElectronics.UnassignPropertyContainerInRule(graph, motorModule.Id, new[] { axisId });
        }
        #endregion

        #region Protected
        /// <inheritdoc />
        protected override List<ILogicalConnection> GetLogicalConnectionsForAssignedAxes(IGraph graph, GraphChangeSet changeSet)
        {
            var logicalConnectionsForAssignedAxes = new List<ILogicalConnection>();
            // Only the last group with a NavigationSorting change is used. For example, if groups
            // A and then B were re-sorted in one change set, only B is examined; with no such
            // change the group is null.
            var lastSortedGroup = changeSet
                .GroupChanges
                .Where(x => x.PropertyName == "NavigationSorting")
                .Select(x => x.Group)
                .LastOrDefault();
                
            // If no fully connected DMMs are found under that group, the empty list is returned.
            bool dmmConnectedToSortedGroup = TryGetFullyConnectedDmmsUnderGroup(lastSortedGroup, out List<string> dmmAxisPairs);
            if(!dmmConnectedToSortedGroup) return logicalConnectionsForAssignedAxes;

            // Ids are de-duplicated so that each motor module's connections are added only once.
            foreach (var dmmId in dmmAxisPairs.Distinct())
            {
                var motorModule = graph.GetDevice(dmmId);
                // Only motor modules whose group already has a control-unit-axis connection
                // contribute their double motor module connections.
                if (IsAxisAssignedToControlUnit(motorModule.GetGroup()))
                {
                    logicalConnectionsForAssignedAxes.AddRange(motorModule.GetLogicalConnections(LogicalConnectionGuids.DoubleMotorModuleConnection));
                }
            }
            return logicalConnectionsForAssignedAxes;
        }

        #endregion
        #region Private
        private static bool IsAxisAssignedToControlUnit(IReadOnlyGroup axis)
        {
            // A device without a group counts as not assigned.
            if (axis == null)
                return false;

            return axis.GetLogicalConnections(LogicalConnectionGuids.ControlUnitAxisConnection).Any();
        }
        #endregion
    }
}
