using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;

using Cyravex.Plugin;

using Siemens.Sizer.ConfigurationEngineInterface;

using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;

using Desktop.Motor.PlugIn.Types;

namespace Desktop.Motor.Infrastructure.Rules
{
    /// <summary>
    ///     Diese Regel kennt den Status des Konfigurationsenginge. Status bedeutet an dieser Stelle nicht der verhandene ConfigurationEngine Result State.
    ///     Der am Antrieb gebildete Status ist gemeint welcher agiert, sofern die Konfigurationsengine selber diesen melden kann.
    /// 
    /// </summary> 
    public class DriveSystemConfigurationEngineStatusRule : ValidationTriggeredRuleBase
    {
        public override string Name => GetType().Name;

        public override Guid RuleId => Guid.Parse("6c3a6fe0-66f1-11e7-9598-0800200c9a66");

        public override Guid[] DeviceorGroupTypeGuid => [DriveSystemDeviceType.SizerDeviceTypeId];

        public override ExtensibleGroupType ExtGroupType => null;

        public override IReadOnlyList<string> RelevantStoragePropertyNames =>
        [
            "ValDriveSystem_VS"
        ];

        /// <summary>
        /// Reads only the first name in RelevantStoragePropertyNames, so reordering that list
        /// changes which stored state this rule reports.
        /// </summary>
        protected override ValidationState GetValidationState(IPersistentStorage storage, 
                                                              string businessObjectId)
        {
            var resultState = 0;
            var propertyName = RelevantStoragePropertyNames.FirstOrDefault();
            // The stored int is cast straight to ValidationState; a missing entry yields
            // Uninitialized rather than the default of zero.
            if (storage.TryGetValue(businessObjectId, propertyName, out resultState))
            {
                return (ValidationState)resultState;
            }
            return ValidationState.Uninitialized;
        }

        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, 
                                                                          string businessObjectId, 
                                                                          ValidationState validationState)
        {
            var tstCalcResultType = Cyravex.Plugin.CalculationResultType.Unknown;
            var messageId = string.Empty;
            // Only Done produces a populated result; every other state returns
            // Unknown with an empty message id.
            if (validationState == ValidationState.Done)
            {
                ResultState state;
                // When no configuration engine status is stored, the result falls back to
                // Ok rather than Unknown.
                if (storage.TryGetValue(businessObjectId, "ConfigurationEngineStatus", out state))
                {
                    tstCalcResultType = CommonFunctionsForConfigurationEngine.MapConfigurationResultState2CalculationResultType(state);
                } 
                else
                {
                    tstCalcResultType = CalculationResultType.Ok;
                }
                // The return value is ignored; if no message is stored, messageId may be left
                // empty or default, depending on what TryGetValue writes on failure.
                storage.TryGetValue(businessObjectId, "ConfigurationEngineStatusMessage", out messageId);
            }
            // The first argument is always empty here, unlike the other rules, which put a message
            // key in that position.
            return new TstCalculationResult(string.Empty , messageId, tstCalcResultType);
        }
    }
}
