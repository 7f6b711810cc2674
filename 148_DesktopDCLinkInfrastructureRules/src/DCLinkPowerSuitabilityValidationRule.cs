/*
 * Reports DC-Link power suitability from stored values. A state other than Valid becomes
 * CalculationError with no message. With a Valid state, a stored result equal to Warning is
 * reported as Error with the suitability title and message. Any other stored result, or none at
 * all, gives None.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;

namespace Desktop.DCLink.Infrastructure.Rules
{
    /// <summary>
    /// Validation and message branch for suitability warnings for DCLinkPower.
    /// </summary>
    public sealed class DCLinkPowerSuitabilityValidationRule : ValidationTriggeredRuleBase
    {
        public override Guid RuleId => Guid.Parse("0D482D3F-AE1A-4BC5-B58E-45C2183B1005");
        public override string Name => GetType().Name;
        public override Guid[] DeviceorGroupTypeGuid => new[] { DcLinkGroupType.GroupTypeId };
        public override ExtensibleGroupType? ExtGroupType => null;

        public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string>
            { "DcLinkPowerSuitabilityValidationState" };

        /// <summary>
        /// Reads the single key from RelevantStoragePropertyNames; a missing entry becomes
        /// Uninitialized.
        /// </summary>
        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            if (storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault()!,
                    out int validationState))
            {
                return (ValidationState)validationState;
            }

            return ValidationState.Uninitialized;
        }

        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage,
            string businessObjectId, ValidationState validationState)
        {
            string messageTitle = string.Empty;
            string messageText = string.Empty;
            CalculationResultType calculationResultType = CalculationResultType.None;
            
            // Both the lookup and the Warning check must pass; otherwise the defaults set above
            // are returned.
            if (ValidationState.Valid != validationState)
                calculationResultType = CalculationResultType.CalculationError;
            else if (storage.TryGetValue(businessObjectId,
                         "DcLinkPowerSuitabilityValidationResult", out int validatinResult) &&
                     validatinResult == (int)ValidationResult.Warning)
                (messageTitle, messageText, calculationResultType) = ("ID_Validation_DcLinkPowerSuitability_Title",
                    "ID_Validation_DcLinkPowerSuitability_Message", CalculationResultType.Error);

            return new TstCalculationResult(messageTitle, messageText, calculationResultType);
        }
    }
}
