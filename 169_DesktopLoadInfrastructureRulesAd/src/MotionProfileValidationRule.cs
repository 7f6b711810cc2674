/*
 * Reports whether a motion-profile device's profile is usable, based on two integers in persistent
 * storage. The first is the validation state under MotionProfileValidationState, and the second,
 * read only once the state is valid, is the detailed result under MotionProfileValidationResult.
 * GetValidationState casts the first. CreateTstCalculationResult turns any state but Valid into an
 * error and otherwise maps the second through the base class's
 * GetTstCalculationResultTypeForValidationResult.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Load.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Desktop.Load.Infrastructure.Rules.AdapterRules
{
    [DebuggerDisplay("{Name}")]
    public sealed class MotionProfileValidationRule : ValidationTriggeredRuleBase
    {
        #region IRule

        public override string Name => GetType().Name;

        public override Guid[] DeviceorGroupTypeGuid => new[]
        {
            MotionProfileDeviceType.SizerDeviceTypeId
        };

        public override ExtensibleGroupType ExtGroupType => null;


        public override Guid RuleId => Guid.Parse("6c3a48cc-66f1-11e7-9598-0800200c9a66");

        public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string>()
        {
            "MotionProfileValidationState"
        };

        #endregion

        #region ValidationTriggeredRuleBase

        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            // As in the other motion-profile rules, an absent entry gives Uninitialized and a
            // present one is cast without a range check.
            if (storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault(), out int validationState))
            {
                return (ValidationState)validationState;            
            }

            return ValidationState.Uninitialized;
        }

        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
        {
            var displayMessage = "";
            var displayName = "ID_Validation_InvalidMotionProfileTitle";
            CalculationResultType calculationResult;
            // Uninitialized counts here as well, so a profile that was never validated is reported
            // as an Error with the invalid-profile message.
            if (validationState != ValidationState.Valid)
            {
                displayMessage = "ID_Validation_InvalidMotionProfileMessage";
                calculationResult = CalculationResultType.Error;
            }
            else
            {
                // When no result is stored, the enum's default value is passed to the mapping, and
                // whatever that yields is reported.
                ValidationResult validationResult = default(ValidationResult);
                if (storage.TryGetValue(businessObjectId, "MotionProfileValidationResult", out int validationResultValue))
                {
                    validationResult = (ValidationResult)validationResultValue;
                }

                calculationResult = GetTstCalculationResultTypeForValidationResult(validationResult);

                // Only Error gets a message; every other mapped type keeps the title with an empty
                // message.
                if (calculationResult == CalculationResultType.Error)
                {
                    displayMessage = "ID_Validation_InvalidMotionProfileData";
                }
            }

            return new TstCalculationResult(displayName, displayMessage, calculationResult);
        }
        #endregion
    }
}
