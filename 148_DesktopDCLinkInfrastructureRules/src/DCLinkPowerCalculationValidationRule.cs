/*
 * Turns the stored power-calculation state of a DC-Link group into a TstCalculationResult.
 * GetValidationState reads the state from persistent storage and falls back to Uninitialized when
 * none is stored. CreateTstCalculationResult reports CalculationError with empty texts for any
 * state other than Valid. For a Valid state it maps the stored validation result to a result type
 * and adds message ids only for Warning or Error.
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
    /// Validation and Result display for calculation errors for DCLinkPower type group.
    /// </summary>
    public class DCLinkPowerCalculationValidationRule : ValidationTriggeredRuleBase
    {
        public override string Name => GetType().Name;
        /// <summary>
        /// Applies to DC-Link groups only, with no extensible group type filter.
        /// </summary>
        public override Guid[] DeviceorGroupTypeGuid => new[] {DcLinkGroupType.GroupTypeId};
        public override ExtensibleGroupType? ExtGroupType => null;

        public override Guid RuleId => Guid.Parse("6c3a96e3-66f1-11e7-9598-0800200c9a66");

        public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string>
            {"CalculatePowerDataValidationState"};

        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            // The list holds a single name, so FirstOrDefault is that key; the stored int is cast
            // straight to ValidationState.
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
            CalculationResultType calculationResultType = CalculationResultType.None;
            string messageTitle = string.Empty;
            string messageText = string.Empty;
            
            if (ValidationState.Valid != validationState)
            {
                calculationResultType = CalculationResultType.CalculationError;
            }
            else
            {
                // When no result is stored, the type stays None and both texts stay empty.
                if (storage.TryGetValue(businessObjectId,
                        "CalculatePowerDataValidationResult",
                        out int validationResult))
                {
                    calculationResultType = GetTstCalculationResultTypeForValidationResult((ValidationResult)validationResult);
                    // Any other mapped type keeps the empty title and text.
                    switch (calculationResultType)
                    {
                        case CalculationResultType.Warning:
                            (messageTitle, messageText) =
                                ("ID_MsgAboutDCLinkPowerValidationTitle", "ID_MsgAboutDCLinkPowerValidationWarning");
                            break;
                        case CalculationResultType.Error:
                            (messageTitle, messageText) =
                                ("ID_MsgAboutDCLinkPowerValidationTitle", "ID_MsgAboutDCLinkPowerValidationError");
                            break;
                    }
                }
            }
            
            return new TstCalculationResult(messageTitle, messageText, calculationResultType);

        }
    }
}
