/*
 * Checks each load container group that is touched by a created or removed load-related device.
 * When skips a null change set. Then gathers the ids of the affected containers from created
 * devices and removal records, removes duplicates, and skips containers that are missing from the
 * graph or were removed in the same change set. It writes an Ok or warning result for each
 * remaining group.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Base.GuidPool;

namespace Desktop.Load.Infrastructure.Rules.AdapterRules
{
    /// <summary>
    /// Checks whether a load is assigned to each load container device.
    /// </summary>
    public class WarnMissingDeviceInLoadContainerRule : IGraphTriggeredRule
    {
        public System.Guid RuleId { get; } = System.Guid.Parse("6c3a6fd4-66f1-11e7-9598-0800200c9a66");

        public WarnMissingDeviceInLoadContainerRule()
        {
            Name = GetType().Name;
        }

        public string Name { get; }

        public bool When(GraphChangeSet changeSet)
        {
            if (changeSet is null)
            {
                return false;
            }

            // Changes to existing devices are not considered; only creations and removals of
            // load-related devices trigger the rule.
            return GetCreatedLoadDevices(changeSet).Any() || GetLoadDeviceRemovals(changeSet).Any();
        }

        public void Then(IStatusCalculationService statusCalculationService, IReadOnlyGraph graph, GraphChangeSet changeSet)
        {
            // Created devices without a group yield null ids, which are filtered out.
            var loadContainerIdsToCheck = GetCreatedLoadDevices(changeSet)
                .Select(d => d.GetGroup()?.Id)
                .Where(x => x is not null)
                .ToList();
            // Removed devices take their container id from the removal record, because the device
            // is no longer in the graph.
            loadContainerIdsToCheck.AddRange(GetLoadDeviceRemovals(changeSet).Select(r => r.Group.Id));
            // This is a lazy sequence, so each Contains call below enumerates RemovedGroups again.
            var removedGroupIds = GetRemovedGroups(changeSet);
            // Distinct makes sure a container touched by several changes is validated once.
            foreach (var loadContainerGroupId in loadContainerIdsToCheck.Distinct())
            {
                var loadContainerGroup = graph.GetExtensibleGroup(loadContainerGroupId);
                if (loadContainerGroup is null)
                {
                    continue;
                }

                // A group deleted in this same change set gets no result written.
                if (removedGroupIds.Contains(loadContainerGroup?.Id))
                {
                    continue;
                }

                var result = ValidateLoadDevices(loadContainerGroup)
                    ? new TstCalculationResult(string.Empty, string.Empty, CalculationResultType.Ok)
                    : new TstCalculationResult(string.Empty, "ID_LoadContainer_MissingDevice",
                        CalculationResultType.Warning);

                statusCalculationService.UpdateResult(loadContainerGroup.Id, RuleId, result);
            }
        }

        private IEnumerable<IReadOnlyDevice> GetCreatedLoadDevices(GraphChangeSet changeSet)
        {
            return changeSet.CreatedDevices.Where(IsLoadRelatedDevice);
        }

        private IEnumerable<string> GetRemovedGroups(GraphChangeSet changeSet)
        {
            return changeSet.RemovedGroups.Select(r => r.Group.Id);
        }

        private IEnumerable<DeviceRemoval> GetLoadDeviceRemovals(GraphChangeSet changeSet)
        {
            return changeSet.RemovedDevices.Where(c => IsLoadRelatedDevice(c.Device));
        }

        /// <summary>
        /// Returns whether this Device is a Load or not.
        /// </summary>
        /// <param name="device">The graph device.</param>
        /// <returns>True if the <paramref name="device"/> is a load related device, False otherwise</returns>
        private bool IsLoadRelatedDevice(IReadOnlyDevice device)
        {
            // TryParse makes a malformed type id count as not load-related instead of throwing.
            return
                System.Guid.TryParse(device.DeviceType.DeviceTypeId, out var typeId) &&
                Guids4Plugin.LoadDeviceIds.Contains(typeId);
        }

        private bool ValidateLoadDevices(IReadOnlyExtensibleGroup loadContainerGroup)
        {
            // Unlike IsLoadRelatedDevice, Guid.Parse throws if any device in the container has a
            // type id that is not a GUID.
            var loadDeviceTypeIds = loadContainerGroup.GetDevices().Select(d => System.Guid.Parse(d.DeviceType.DeviceTypeId)).ToList();

            var hasCorrectLoadDevice = loadDeviceTypeIds.Any(t =>
                t == Guids4Plugin.LoadCycleDeviceTypeId ||
                t == Guids4Plugin.LoadCycleImportDeviceTypeId ||
                t == Guids4Plugin.SpindleWithLoadPointsDeviceTypeId ||
                t == Guids4Plugin.ConstantLoadDeviceTypeId ||
                t == Guids4Plugin.LoadCharacteristicDeviceTypeId);
            var hasMechanicalSystemDevice = loadDeviceTypeIds.Any(t => t == Guids4Plugin.MechanicalSystemDeviceTypeId);
            var hasMotionProfileDevice = loadDeviceTypeIds.Any(t => t == Guids4Plugin.MotionProfileDeviceTypeId);

            // For example, a container holding only a mechanical system and a motion profile is
            // valid; a mechanical system alone, with no listed load type, produces the warning.
            return hasCorrectLoadDevice || (hasMechanicalSystemDevice && hasMotionProfileDevice);
        }
    }
}
