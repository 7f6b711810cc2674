/*
 * Reports whether the saved data of each load characteristic device is empty. When asks for a run
 * if any created or changed device is a load characteristic, or if the change set or either of its
 * lists is null. Then collects the affected devices. With a null change set it scans the whole
 * graph; otherwise it reads only the created and changed devices. It then reads each device's
 * stored JSON and writes a Warning or Ok result, keyed by the device id and RuleId, to the status
 * service.
 */
using System.Diagnostics;
using System.Linq;

using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;

using Cyravex.Plugin;

using Shared.Base.GuidPool;
using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;

using JsonConvert = Newtonsoft.Json.JsonConvert;

namespace Desktop.Load.Infrastructure.Rules.AdapterRules
{
    [DebuggerDisplay("{Name}")]
    public class WarnEmptyLoadCharacteristic : IGraphTriggeredRule
    {
        public string Name => GetType().Name;

        public System.Guid RuleId { get => System.Guid.Parse("6c3a6fd9-66f1-11e7-9598-0800200c9a66"); }

        public bool When(GraphChangeSet changeSet)
        {
            // The `?? true` fallbacks make a null change set count as a trigger, so Then runs with
            // null and CollectAffectedDevices takes its whole-graph branch.
            return (changeSet?.CreatedDevices?.Any(IsDeviceLoadCharacteristic) ?? true)
                || (changeSet?.DeviceChanges?.Any(x => IsDeviceLoadCharacteristic(x.Device)) ?? true);
        }

        public void Then(IStatusCalculationService statusCalculationService, IReadOnlyGraph graph, GraphChangeSet changeSet)
        {
            CollectAffectedDevices(graph, changeSet, out var deviceList);
            UpdateDeviceStatus(deviceList, statusCalculationService);
        }

        private bool IsDeviceLoadCharacteristic(IReadOnlyDevice device)
        {
            // This is an exact string match against Guid.ToString(), which is the lowercase
            // hyphenated form, so the stored DeviceTypeId must use that same form.
            return device.DeviceType.DeviceTypeId == Guids4Plugin.LoadCharacteristicDeviceTypeId.ToString();
        }

        private void CollectAffectedDevices(IReadOnlyGraph graph, GraphChangeSet changeSet, out System.Collections.Generic.ICollection<IReadOnlyDevice> deviceList)
        {
            // The HashSet holds each device once, even when it is both created and changed in the
            // same change set, so it gets only one status update.
            deviceList = new System.Collections.Generic.HashSet<IReadOnlyDevice>();

            if (changeSet is null)
            {
                // Update all devices
                foreach (var device in graph.GetDevices())
                {
                    if (IsDeviceLoadCharacteristic(device))
                    {
                        deviceList.Add(device);
                    }
                }

                return;
            }

            foreach (var device in changeSet.CreatedDevices)
            {
                if (IsDeviceLoadCharacteristic(device))
                {
                    deviceList.Add(device);
                }
            }

            foreach (var change in changeSet.DeviceChanges)
            {
                if (IsDeviceLoadCharacteristic(change.Device))
                {
                    deviceList.Add(change.Device);
                }
            }
        }

        private LoadCharacteristicData RetrieveSavedLoadCharacteristicData(IReadOnlyDevice loadCharacteristicDevice)
        {
            // A device without this property returns null and is skipped by UpdateDeviceStatus, so
            // no result is written for it.
            var materialData = loadCharacteristicDevice.GetProperty("MechSystemEditorLoadCharacteristic");

            return materialData is null
                ? null
                : JsonConvert.DeserializeObject<LoadCharacteristicData>(materialData);
        }

        private void UpdateDeviceStatus(System.Collections.Generic.ICollection<IReadOnlyDevice> deviceList, IStatusCalculationService statusCalculationService)
        {
            var noMessage = string.Empty;

            foreach (var device in deviceList)
            {
                var loadCharacteristicDialogData = RetrieveSavedLoadCharacteristicData(device);
                if (loadCharacteristicDialogData is null)
                {
                    continue;
                }

                // An empty characteristic gives the warning key with Warning; otherwise the
                // message is empty and the result is Ok, which replaces an earlier warning for
                // that device.
                var message = loadCharacteristicDialogData.IsEmpty ? "ID_LoadCharacteristic_Empty_Warning" : string.Empty;
                var result = loadCharacteristicDialogData.IsEmpty ? CalculationResultType.Warning : CalculationResultType.Ok;
                // The first argument is always the empty noMessage, and the second carries the
                // message key.
                statusCalculationService.UpdateResult(device.Id, this.RuleId, new TstCalculationResult(noMessage, message, result));
            }
        }
    }
}
