/*
 * Flags mechanical, load-cycle, load-cycle import and constant-load devices whose stored
 * radial-force JSON fails validation while marked available. When decides whether a graph change
 * should run the rule: a null change set triggers it, and so does a created device of those types
 * or a change to the radial-force property on one. Then gathers the devices to check, deserializes
 * each one's property, asks RadialForceValidator for a verdict and pushes one result per device to
 * the status service, keyed by the device id and RuleId.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Load.DomainModel.MechanicalSystems.ExtendedChecks;
using Shared.Load.DomainServices.MechanicalSystems.ExtendedChecks;
using System;
using System.Linq;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Desktop.Load.Infrastructure.Rules.AdapterRules
{
    public class ErrorInvalidRadialForceDataRule : IGraphTriggeredRule
    {
        #region IRuleBase

        public string Name => GetType().Name;
        /// <summary>
        /// Parsed on every access; the same value is passed to UpdateResult for every checked
        /// device.
        /// </summary>
        public Guid RuleId => Guid.Parse("4E04B4C3-044A-45EA-B658-3301A5D1D7B6");

        #endregion

        #region Private Members

        private string ErrorMessage => "ID_RadialForce_Invalid_Values";

        #endregion

        #region Private Methods

        /// <summary>
        /// Type ids are compared as strings against Guid.ToString(), which gives the lowercase
        /// hyphenated form, and == is ordinal, so an id stored in another case or format does not
        /// match.
        /// </summary>
        private static bool IsDeviceAnyMechanic(IReadOnlyDevice device)
        {
            return device.DeviceType.DeviceTypeId == Guids4Plugin.MechanicalSystemDeviceTypeId.ToString() ||
                   device.DeviceType.DeviceTypeId == Guids4Plugin.LoadCycleDeviceTypeId.ToString() ||
                   device.DeviceType.DeviceTypeId == Guids4Plugin.LoadCycleImportDeviceTypeId.ToString() ||
                   device.DeviceType.DeviceTypeId == Guids4Plugin.ConstantLoadDeviceTypeId.ToString();
        }

        #endregion

        #region Public Methods

        public bool When(GraphChangeSet changeSet)
        {
            if (changeSet == null)
            {
                // A null change set stands for a full re-evaluation, so the rule always runs; Then
                // handles the same case by scanning the whole graph.
                return true;
            }

            var newDevice = changeSet.CreatedDevices.Any(change => IsDeviceAnyMechanic(change));

            return changeSet.DeviceChanges.Any(change => IsDeviceAnyMechanic(change.Device) && change.PropertyName == "ExtendedCheckRadialforceData") || newDevice;
        }

        public void Then(IStatusCalculationService statusCalculationService, IReadOnlyGraph graph, GraphChangeSet changeSet)
        {
            HashSet<IReadOnlyDevice> DevicesTochek;
            if (changeSet == null)
            {
                DevicesTochek = new HashSet<IReadOnlyDevice>(graph.GetDevices().Where(device => IsDeviceAnyMechanic(device)));
            }
            else
            {
                var newDevice = changeSet.CreatedDevices.Where(createdDevice => IsDeviceAnyMechanic(createdDevice));
                var devices = changeSet.DeviceChanges
                    .Where(change => IsDeviceAnyMechanic(change.Device) && change.PropertyName == "ExtendedCheckRadialforceData")
                    .Select(c => c.Device);
                // Union and the set drop repeats, so a device that is both created and edited in
                // one change set is checked once.
                DevicesTochek = new HashSet<IReadOnlyDevice>(newDevice.Union(devices));
            }
            foreach (var device in DevicesTochek)
            {
                // These defaults mean every checked device gets a result: empty title and message
                // with None unless the error case below applies.
                string displayName = string.Empty;
                string displayMessage = string.Empty;
                CalculationResultType calculationResult = CalculationResultType.None;
                var radialForception = device.GetProperty("ExtendedCheckRadialforceData");
                ExternalRadialForceData deserializedExternalRadialForceData = null;
                if (radialForception != null)
                {
                    deserializedExternalRadialForceData = JsonConvert.DeserializeObject<ExternalRadialForceData>(radialForception);
                }

                // The validator is called even when the property is absent, and then it receives
                // null. Its verdict only counts when data exists and IsAvailable is true, so
                // missing or unavailable data never yields an error.
                var result = RadialForceValidator.ValidateRadialForce(deserializedExternalRadialForceData);
                if (deserializedExternalRadialForceData != null && !result && deserializedExternalRadialForceData.IsAvailable)
                {
                    displayMessage = ErrorMessage;
                    calculationResult = CalculationResultType.Error;
                    displayName = "ID_Validation_ExternalRadialForceTitle";
                }
                statusCalculationService.UpdateResult(device.Id, RuleId, new TstCalculationResult(displayName, displayMessage, calculationResult));
            }
        }

        #endregion
    }
}
