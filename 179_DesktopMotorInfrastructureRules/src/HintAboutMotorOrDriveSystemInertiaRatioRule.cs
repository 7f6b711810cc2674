/*
 * Shows an inertia ratio warning on rotary motors and drive systems when their stored dimensioning
 * status marks the mass inertia ratio as Warning. When fires on storage changes to ValMotor_VS or
 * ValDriveSystem_VS, and also on a null change set. Then turns the changed business object ids
 * into graph devices of the two supported types and sets a Warning or an empty None result for
 * each under this rule's id. A null change set passes When but makes Then return at once, so no
 * result is set on that pass.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;

namespace Desktop.Motor.Infrastructure.Rules
{
    /// <summary>
    /// Show Hint to user if the Motor or the DriveSystem has an unsafe mass inertia ratio combination.
    /// </summary>
    public sealed class HintAboutMotorOrDriveSystemInertiaRatioRule : IStorageTriggeredRule
    {
        public string Name => GetType().Name;

        /// <summary>
        /// Device types this rule applies to: rotary motors and drive systems.
        /// </summary>
        public Guid[] DeviceorGroupTypeGuid => new[]
        {
            RotaryMotorDeviceType.SizerDeviceTypeId,
            DriveSystemDeviceType.SizerDeviceTypeId
        };

        public Guid RuleId => System.Guid.Parse("6c3a96e5-66f1-11e7-9598-0800200c9a66");

        public Cyravex.Plugin.ExtensibleGroupType ExtGroupType => null;

        /// <summary>
        /// A change to either validation state property makes the rule relevant.
        /// </summary>
        public IReadOnlyList<string> RelevantStoragePropertyNames => new List<string>(1)
        {
            "ValMotor_VS",
            "ValDriveSystem_VS"
        };

        public bool When(IEnumerable<PersistentStorageChange> changeSet)
        {
            // null is used during initialization
            if (changeSet == null)
            {
                return true;
            }

            // Passes null as the second argument and only the property name list to decide
            // relevance.
            return StorageChangeHelper.DoChangesContainRelevantChanges(changeSet, null, RelevantStoragePropertyNames);
        }

        public void Then(IStatusCalculationService statusCalculationService, IPersistentStorage storage,
          IReadOnlyGraph graph, IEnumerable<PersistentStorageChange> changeSet)
        {
            // Created once before the loop, so each pass over an id rechecks every device gathered
            // so far as well.
            ISet<IReadOnlyDevice> deviceList = new HashSet<IReadOnlyDevice>();
            if (changeSet == null)
            {
                return;
            }

            // Ids of business objects whose relevant properties changed.
            var businessObjectIds = StorageChangeHelper.GetRelevantBusinessObjectIds(changeSet, RelevantStoragePropertyNames);
            foreach (var relevantMotorId in businessObjectIds)
            {
                // These argument checks run inside the loop, so they only throw when at least one
                // relevant id exists.
                if (statusCalculationService == null)
                {
                    throw new ArgumentNullException(nameof(statusCalculationService));
                }

                if (string.IsNullOrEmpty(relevantMotorId))
                {
                    throw new ArgumentException($"An object ID is needed for {nameof(relevantMotorId)}");
                }

                if (storage == null)
                {
                    throw new ArgumentException("Setting an validation state to TST without a storage is not possible");
                }

                // Ids that are not graph devices give null and are skipped.
                var device = graph.GetDevice(relevantMotorId);
                if (device != null)
                {
                    if (device.DeviceType.DeviceTypeId == RotaryMotorDeviceType.GetInstance().DeviceTypeId || 
                        device.DeviceType.DeviceTypeId == DriveSystemDeviceType.GetInstance().DeviceTypeId)
                    {
                        deviceList.Add(device);
                    }
                }

                foreach (var sizerDevice in deviceList)
                {
                    var status = CalculationResultType.None;
                    // A missing or null dimensioning status leaves None, which clears any
                    // earlier hint for the device.
                    if (storage.TryGetValue(sizerDevice.Id, "DimensioningStatusLoadMotor", out MotorDimensioningStatusLoadMotor motorDimensioningStatusLoadMotor) && motorDimensioningStatusLoadMotor != null)
                    {
                        // Mass Inertia Ratio check.
                        status = motorDimensioningStatusLoadMotor.Ok_Mot_Mass_Inertia_Ratio == ValidationResult.Warning
                            ? CalculationResultType.Warning
                            : CalculationResultType.None;
                    }

                    // Only Warning gets a title and message; other results clear the hint with
                    // empty texts.
                    if (status == CalculationResultType.Warning)
                    {
                        var title = "ID_InertiaRatio";
                        var message = "ID_MsgMotorInertiaMismatch";
                        statusCalculationService.UpdateResult(sizerDevice.Id, RuleId, new TstCalculationResult(title, message, status));
                    }
                    else
                    {
                        statusCalculationService.UpdateResult(sizerDevice.Id, RuleId, new TstCalculationResult(string.Empty, string.Empty, status));
                    }
                }
            }
        }
    }
}
