/*
 * Reports an error on motion-profile devices whose stored data says the first and last points of
 * the profile have different speeds. It uses the same MotionProfileValidationState lookup as the
 * other motion-profile rules, but CreateTstCalculationResult decides from the stored boolean
 * alone.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Load.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Desktop.Load.Infrastructure.Rules.AdapterRules
{
    [DebuggerDisplay("{Name}")]
    public sealed class MotionProfileSpeedValidationRule : ValidationTriggeredRuleBase
    {
        #region IRuleBase

        public override string Name => GetType().Name;

        public override Guid[] DeviceorGroupTypeGuid => new[] { MotionProfileDeviceType.SizerDeviceTypeId };

        public override ExtensibleGroupType ExtGroupType => null;

        public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string>() { "MotionProfileValidationState" };

        public override Guid RuleId => Guid.Parse("6C3AE50B-66F1-11E7-9598-0800200C9A66");

        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            // A missing entry yields Uninitialized, and a stored integer is cast to
            // ValidationState without a range check.
            if (storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault(), out int validationState))
            {
                return (ValidationState)validationState;
            }

            return ValidationState.Uninitialized;
        }

        /// <summary>
        /// The validationState argument is not read, so the speed check applies whatever state
        /// GetValidationState returned.
        /// </summary>
        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
        {
            var displayMessage = "";
            // The title is set up front, so even a None result carries it.
            var displayName = "ID_Validation_InvalidMotionProfileTitle";
            var calculationResult = CalculationResultType.None;

            // Only a stored false gives Error. A stored true or a missing entry leaves None with
            // an empty message.
            if (storage.TryGetValue(businessObjectId, "AreTheFirstAndLastPointsSpeedIdentical", out bool areTheFirstAndLastPointsSpeedIdentical))
            {
                if (!areTheFirstAndLastPointsSpeedIdentical)
                {
                    displayMessage = "ID_MotionProfile_SpeedValidation_ErrorMessage";
                    calculationResult = CalculationResultType.Error;
                }
            }

            return new TstCalculationResult(displayName, displayMessage, calculationResult);
        }
        #endregion IRuleBase
    }
}
