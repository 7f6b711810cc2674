using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Cyravex.Plugin;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons;

namespace Desktop.Converter.Infrastructure.Rules.MotorModule
{
    /// <summary>
    /// Represents a config engine rule regarding the valuation of a <see cref="IReadOnlyDevice">motormodule</see> device.
    /// </summary>
    public class ConfigurationEngineStatusRule : ValidationTriggeredRuleBase
    {
        /// <summary>
        /// Gets the name of this rule. For debugging and logging purpose.
        /// </summary>
        public override string Name => GetType().Name;

        /// <summary>
        /// The rule id.
        /// </summary>
        public override Guid RuleId
        {
            // The id is parsed on every read; the string must stay the same, because results are
            // stored under this id.
            get { return Guid.Parse("77B9938F-5D5E-4EEC-8743-D929FE6FA751"); }
        }

        /// <summary>
        /// Defines for which device type this rule may apply.
        /// </summary>
        public override Guid[] DeviceorGroupTypeGuid
        {
            // The rule applies only to motor module devices; with a null extensible group type it
            // is not tied to a group.
            get { return new[] {MotorModuleDeviceType.SizerDeviceTypeId}; }
        }

        /// <summary>
        /// Defines for which extensible grouptype this rule may apply.
        /// </summary>
        public override ExtensibleGroupType ExtGroupType
        {
            get { return null; }
        }

        /// <summary>
        /// Defines the Storage properties that may contain data necessary to identify changes relevant for this rule.
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string> { "ValidationState_MoMo" };

        /// <summary>
        /// Determine the status of the extensible graph element related to this rule.
        /// </summary>
        /// <param name="storage">A persistent storage containing the current calculation results.</param>
        /// <param name="businessObjectId">The numeric id of the business object.</param>
        /// <returns>ValidationState enumerator containing the current status from the persistent store.</returns>
        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            int validationState;
            // A missing "ValidationState_MoMo" entry counts as Valid, so a device with no stored
            // state reports nothing. The stored int is cast to the enum without a range check.
            return storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault(), out validationState) ? (ValidationState)validationState : ValidationState.Valid;
        }

        /// <summary>
        /// Generates an updated result to be forwarded to the client.
        /// </summary>
        /// <param name="storage">A persistent storage containing the current calculation results.</param>
        /// <param name="businessObjectId">The numeric id of the business object.</param>
        /// <param name="validationState">ValidationState enumerator containing the current status from the persistent store.</param>
        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
        {
            // With any state other than Error, the result stays NotSet with an empty message,
            // which leaves nothing to show.
            CalculationResultType resultState = CalculationResultType.None;
            string resultMessage = string.Empty;
            if (validationState == ValidationState.Failed)
            {
                ResultState state;
                if (storage.TryGetValue(businessObjectId, "ConfigurationEngineStatus", out state))
                {
                    resultState = CommonFunctionsForConfigurationEngine.MapConfigurationResultState2CalculationResultType(state);
                }
                else
                {
                    // An Error state with no stored engine status maps to Ok, so the validation
                    // state alone does not raise an error.
                    resultState = CalculationResultType.Ok;
                }
                // If there is no stored message, TryGetValue leaves resultMessage at its default
                // (null for a string out parameter), not at the empty string set above.
                storage.TryGetValue(businessObjectId, "ConfigurationEngineStatusMessage", out resultMessage);
            }
            // The title is always empty; only the message and the result type carry information.
            return new(string.Empty, resultMessage, resultState);
        }
    }
}
