/*
 * Raises a warning on motion-profile devices when a stored flag says the anti-slip acceleration
 * limit is exceeded. GetValidationState reads the integer stored under
 * MotionProfileValidationState and casts it to ValidationState. CreateTstCalculationResult looks
 * at the flag only when that state is Valid.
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
    public class MotionProfileAntiSlipLimitWarning : ValidationTriggeredRuleBase
    {
        #region IRule

        public override string Name => GetType().Name;

        public override Guid[] DeviceorGroupTypeGuid => new[] { MotionProfileDeviceType.SizerDeviceTypeId };

        public override ExtensibleGroupType ExtGroupType => null;

        public override Guid RuleId => Guid.Parse("cc3a48cc-66f1-11e7-9598-0800200c9a66");

        public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string>() { "MotionProfileValidationState" };

        #endregion

        #region ValidationTriggeredRuleBase

        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            // The stored integer is cast directly, so any number read passes through as a
            // ValidationState value even if the enum names no member for it. A missing entry gives
            // Uninitialized.
            if (storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault(), out int validationState))
            {
                return (ValidationState)validationState;
            }

            return ValidationState.Uninitialized;
        }

        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
        {
            var displayMessage = string.Empty;
            var displayName = string.Empty;
            var calculationResult = CalculationResultType.None;

            // Any state other than Valid reports None with empty text, even when the flag is
            // stored as true.
            if (validationState == ValidationState.Valid)
            {
                // A missing flag counts as not exceeded. The title stays empty even when the
                // warning is raised.
                if (storage.TryGetValue(businessObjectId, "IsAntiSlipAccelerationLimitExceeded", out bool isAntiSlipAccelerationLimitExceeded) && isAntiSlipAccelerationLimitExceeded)
                {
                    displayMessage = "ID_AntiSlip_MotionProfile_AccelerationWarning";
                    calculationResult = CalculationResultType.Warning;
                }
            }

            return new TstCalculationResult(displayName, displayMessage, calculationResult);
        }

        #endregion
    }
}
