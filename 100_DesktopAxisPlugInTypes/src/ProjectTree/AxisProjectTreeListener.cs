/*
 * Reacts to project tree clipboard and move events for axis groups. Copy, cut, move and paste
 * check the items with SizerVersionHelper, which may throw. Copying an axis group serialises the
 * source axis id. Pasting that group outside an axis group uses the state to dispatch a change
 * that copies the original motor module into the new group. Pasting into an axis group instead
 * replaces existing devices or load container groups of the same type. For non-linear rotary
 * motors, it also refreshes article quantities and drive train networks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.SizerVersionHelper;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Load.PlugIn.Types.ProjectTree;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using Newtonsoft.Json;
using Shared.Base.GuidPool;
using Shared.Plugin;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;

namespace Desktop.Axis.PlugIn.Types.ProjectTree
{
    public class AxisProjectTreeListener : IProjectTreeListener
    {
        private readonly IGraphChangeDispatcher _graphChangeDispatcher;
        private readonly INameService _nameService;

        public AxisProjectTreeListener(IGraphChangeDispatcher graphChangeDispatcher, INameService nameService)
        {
            _graphChangeDispatcher = graphChangeDispatcher;
            _nameService = nameService;
        }

        /// <summary>
        /// Returns the clipboard state for a copy: a JSON string with the copied group's id when
        /// the first item is an axis group, otherwise null. Null or empty input also yields null.
        /// </summary>
        public object OnCopy(IEnumerable<IProjectTreeItem> items)
        {
            if (items == null)
            {
                return null;
            }

            if (!items.Any())
            {
                return null;
            }

            SizerVersionHelper.ThrowExceptionIfVersionNotFits(items);

            // Only the first item is examined; further selected items do not affect the state.
            if (items.FirstOrDefault() is ProjectTreeGroup projectTreeGroup &&
                projectTreeGroup.Group.GetProperty("GroupTypeId") ==
                Guids4Plugin.AxisGroupTypeId.ToString())
            {
                // OnPasted later finds this string among the states and deserialises it in
                // GetOriginalMotorModuleCopyInfo.
                return JsonConvert.SerializeObject(new OriginalMotorModuleCopyInfo(projectTreeGroup.Group.Id));
            }

            return null;
        }

        /// <summary>
        /// Cut only validates the version and returns no state, so a cut axis group carries no copy
        /// info into the paste path.
        /// </summary>
        public object OnCut(IEnumerable<IProjectTreeItem> items)
        {
            if (items == null)
            {
                return null;
            }

            if (!items.Any())
            {
                return null;
            }

            SizerVersionHelper.ThrowExceptionIfVersionNotFits(items);

            return null;
        }

        /// <summary>
        /// Moves need no graph changes here; non-empty item lists are only version-checked.
        /// </summary>
        public void OnMoved(IGraph graph, IEnumerable<IProjectTreeItem> items, IProjectTreeGroup source, IProjectTreeGroup target)
        {
            if (items == null)
            {
                return;
            }

            if (!items.Any())
            {
                return;
            }

            SizerVersionHelper.ThrowExceptionIfVersionNotFits(items);
        }

        public void OnPasted(IGraph graph, IEnumerable<IProjectTreeItem> items, IProjectTreeGroup target, IEnumerable<object> states)
        {
            // The version check runs before the null checks below, so it receives items even when
            // they are null.
            SizerVersionHelper.ThrowExceptionIfVersionNotFits(items);

            if (target == null)
            {
                throw new ArgumentNullException(nameof(target));
            }

            if (items == null)
            {
                return;
            }

            if (!items.Any())
            {
                return;
            }

            IProjectTreeItem firstPastedElement = items.FirstOrDefault();

            // When the target is not an axis group, the only case handled is an axis group pasted
            // elsewhere, which triggers the motor module copy.
            if (target.Group.GetProperty("GroupTypeId") != Guids4Plugin.AxisGroupTypeId.ToString())
            {
                if (firstPastedElement is ProjectTreeGroup projectTreeGroup &&
                    projectTreeGroup.Group.GetProperty("GroupTypeId") ==
                    Guids4Plugin.AxisGroupTypeId.ToString())
                {
                    // The pasted group's id is the destination for the copied motor module; the
                    // source axis id comes from the copy state.
                    string pasteTargetGroupId = projectTreeGroup.Group.Id;
                    OriginalMotorModuleCopyInfo copyInfo = GetOriginalMotorModuleCopyInfo(states);
                    // No copy info is found after a cut or when no state holds matching JSON, and
                    // then nothing is dispatched.
                    if (copyInfo != null)
                    {
                        _graphChangeDispatcher.Dispatch(new CopyOriginalMotorModuleChange(graph, copyInfo.axisId, pasteTargetGroupId));
                    }
                }

                return;
            }

            if (firstPastedElement is ProjectTreeDevice projectTreeDevice)
            {
                // Wir sind in einer Axis-/Coupled-Axis-Group gelandet.

                string pastedDeviceTypeId = projectTreeDevice.Device.DeviceType.DeviceTypeId;
                // Guid.Parse throws if the device type id is not a GUID string. Load devices are
                // placed into a load container instead of replacing sibling devices.
                if (Guids4Plugin.LoadDeviceIds.Contains(Guid.Parse(pastedDeviceTypeId)))
                {
                    LoadProjectTreeHelpers.EnsureLoadDevicePlacedInLoadContainer(_nameService, graph, projectTreeDevice.Device, target.Group);
                    return;
                }

                // Existing devices of the pasted type in the target group are removed, leaving the
                // pasted one as the only device of that type.
                RemoveReplacedDevices(graph, target, pastedDeviceTypeId, projectTreeDevice);

                RestoreArticlesAndDriveTrainNetwork(graph, pastedDeviceTypeId, projectTreeDevice.Device);

                return;
            }

            // A pasted load container group replaces any load container already inside the axis
            // group; other pasted groups get no handling.
            if (firstPastedElement is ProjectTreeGroup group &&
                group.Group.GetProperty("GroupTypeId") == Guids4Plugin.LoadContainerGroupTypeId.ToString()) 
            {
                RemoveReplacedGroups(graph, target, group);
            }
        }

        private void RemoveReplacedDevices(IGraph graph, IProjectTreeGroup target, string pastedDeviceTypeId,
            ProjectTreeDevice pastedDevice)
        {
            var devicesInsideGroup = target.Group.GetDevices();
            // Devices are matched by device type id string, and the pasted device is excluded by
            // id. The list is materialised before removal, so the graph is not changed while the
            // query is enumerated.
            List<IReadOnlyDevice> devicesToRemove = devicesInsideGroup.Where(device =>
                device.DeviceType.DeviceTypeId.Equals(pastedDeviceTypeId) &&
                !device.Id.Equals(pastedDevice.Device.Id)).ToList();
            foreach (IReadOnlyDevice deviceToRemove in devicesToRemove)
            {
                graph.Remove(deviceToRemove);
            }
        }

        private void RemoveReplacedGroups(IGraph graph, IProjectTreeGroup target, ProjectTreeGroup pastedGroup)
        {
            var groupsInsideGroup = target.Group.GetGroups();
            // ToList snapshots the groups so removal from the graph does not disturb the loop. A
            // group is removed when its GroupTypeId matches the pasted group's and its id differs.
            foreach (var groupInsideGroup in groupsInsideGroup.ToList())
            {
                if (groupInsideGroup.GetProperty("GroupTypeId") ==
                    pastedGroup.Group.GetProperty("GroupTypeId") &&
                    groupInsideGroup.Id != pastedGroup.Group.Id)
                {
                    graph.Remove(groupInsideGroup);
                }
            }
        }

        /// <summary>
        /// Only rotary motor devices are updated, and those whose group has a linear motor solution
        /// are skipped.
        /// </summary>
        private void RestoreArticlesAndDriveTrainNetwork(IGraph graph, string pastedDeviceTypeId, IReadOnlyDevice pastedDevice)
        {
            if (pastedDeviceTypeId != RotaryMotorDeviceType.SizerDeviceTypeId.ToString())
            {
                return;
            }

            IReadOnlyGroup pastedMotorDeviceGroup = pastedDevice.GetGroup();
            // MotorSolution is read from the group owning the pasted motor device; a missing value
            // counts as non-linear.
            var motorSolution = pastedMotorDeviceGroup.RestoreEnum<Shared.Common.DomainModel.Commons.Enums.MotorSolution>("MotorSolution");
            var isLinearMotor = motorSolution != null && motorSolution == Shared.Common.DomainModel.Commons.Enums.MotorSolution.Linear;

            if (isLinearMotor)
            {
                return;
            }

            // Drive train state and ATEX label are read from the pasted device and handed to
            // UpdateDriveTrainNetworks together with the motor count.
            bool pastedDeviceHasDriveTrainNetwork = DriveTrainNetworkHelper.IsDriveTrainConfigured(pastedDevice);
            string deviceConfigAtexLabel = DriveTrainNetworkHelper.GetAtexLabelFromConfiguration(pastedDevice);
            IDevice pastedDeviceForUpdate = graph.GetWriter(pastedDevice);
            // A group without NumberOfMotors is treated as one motor. For example, a missing value
            // gives motorCount 1, and article quantities are set for a single motor.
            int motorCount = pastedMotorDeviceGroup.RestoreInt("NumberOfMotors") ?? 1;

            MotorInGroupDriveArticleUpdater.UpdateArticleQuantities(pastedDeviceForUpdate, motorCount);

            DriveTrainNetworkHelper.UpdateDriveTrainNetworks(graph, pastedDeviceForUpdate, pastedDeviceHasDriveTrainNetwork, deviceConfigAtexLabel, motorCount);
        }

        /// <param name="states">SerialisedStates from copy phase. An arbitrary number of DTO models, that are to be deserialized and restored.</param>
        /// <returns>Deserialized OriginalMotorModuleCopyInfo, if found in states, null otherwise.</returns>
        private OriginalMotorModuleCopyInfo GetOriginalMotorModuleCopyInfo(IEnumerable<object> states)
        {
            // Returns the first string state that deserialises to OriginalMotorModuleCopyInfo;
            // non-string states and strings of other shapes are skipped.
            foreach (object state in states)
            {
                if (state is string serializedState &&
                    serializedState.TryDeserializeJson(out OriginalMotorModuleCopyInfo copyInfo))
                {
                    return copyInfo;
                }
            }

            return null;
        }

        /// <summary>
        /// Removal needs no handling; the method returns without changes for every input.
        /// </summary>
        public void OnRemoved(IEnumerable<IProjectTreeItem> items)
        {
            if (items == null)
            {
                return;
            }

            if (!items.Any())
            {
                return;
            }
        }
    }
}
