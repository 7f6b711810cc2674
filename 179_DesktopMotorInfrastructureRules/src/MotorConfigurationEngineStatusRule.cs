using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;

namespace Desktop.Motor.Infrastructure.Rules
{
    /// <summary>
    ///  Shows the configuration engine state of the selected motor/drive object in the status view.
    /// </summary>
    public class MotorConfigurationEngineStatusRule : ValidationTriggeredRuleBase
    {
        public override string Name => GetType().Name;

        public override Guid RuleId => System.Guid.Parse("6c3a6fd6-66f1-11e7-9598-0800200c9a66");

        public override Guid[] DeviceorGroupTypeGuid => new[] { RotaryMotorDeviceType.SizerDeviceTypeId, DriveSystemDeviceType.SizerDeviceTypeId };

        public override ExtensibleGroupType ExtGroupType => null;

        public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string>(1)
        {
            "ValMotor_VS",
        };

        /// <summary>
        /// A missing ValMotor_VS entry counts as Uninitialized, so no result is set
        /// until validation has stored a state.
        /// </summary>
        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            if (storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault(), out int validationStateAsInt))
            {
                return (ValidationState)validationStateAsInt;
            }

            // Initial state is missing motor.
            return ValidationState.Uninitialized;
        }

        protected override TstCalculationResult CreateTstCalculationResult(
          IPersistentStorage storage, string businessObjectId, ValidationState validationState)
        {
            // Any state other than Ok reports CalculationError with an empty description.
            var calculationResultType = CalculationResultType.CalculationError;
            var description = string.Empty;
            if (validationState == ValidationState.Done)
            {
                if (storage.TryGetValue(businessObjectId, "ConfigurationEngineStatus", out ResultState configurationResultState))
                {
                    // When validation is Ok, the stored engine result is mapped to a status; with
                    // no stored result the status is None.
                    calculationResultType = CommonFunctionsForConfigurationEngine.MapConfigurationResultState2CalculationResultType(configurationResultState);
                }
                else
                {
                    calculationResultType = CalculationResultType.None;
                }

                // A failed lookup is ignored; then description holds the default of the out
                // parameter rather than the empty string set above.
                storage.TryGetValue(businessObjectId, "ConfigurationEngineStatusMessage", out description);
            }

            // The title is always empty; only the description and status carry information.
            return new TstCalculationResult(string.Empty, description, calculationResultType);
        }
    }
}
