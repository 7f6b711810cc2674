/*
 * Turns the stored DC-Link product-rule validation into a TstCalculationResult. With a Valid state
 * and a stored result, it deserializes the validated axes, merges their per-rule verdicts in
 * GetResultantRules, and picks a message. Any non-Ok verdict for a listed violation gives the
 * assignment error text, while an empty merged set gives the empty-DC-Link text. The result type
 * always comes from the stored overall result, not from the merged verdicts.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainModel.ProductRule;

namespace Desktop.DCLink.Infrastructure.Rules
{
    /// <summary>
    /// DC-Link related product rule validation.
    /// </summary>
    public class DCLinkProductValidationRule : ValidationTriggeredRuleBase
    {
        public override Guid RuleId => Guid.Parse("6c3a96e0-66f1-11e7-9598-0800200c9a66");
        public override string Name => GetType().Name;

        public override Guid[] DeviceorGroupTypeGuid => new[] { DcLinkGroupType.GroupTypeId };

        public override ExtensibleGroupType? ExtGroupType => null;

        /// <summary>
        /// The single name here is both the trigger property and the key GetValidationState reads.
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string>(1)
            { "DCLinkValidationState" };

        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            if (storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault()!,
                    out int validationState))
            {
                return (ValidationState)validationState;
            }

            return ValidationState.Uninitialized;
        }

        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
        {
            string messageTitle = string.Empty;
            string messageText = string.Empty;
            CalculationResultType calculationResultType = CalculationResultType.None;
            // A state other than Valid skips the stored result and reports CalculationError with
            // empty texts.
            if (ValidationState.Valid != validationState)
            {
                calculationResultType = CalculationResultType.CalculationError;
            }
            else if (storage.TryGetValue(businessObjectId, "DCLinkValidationResult",
                         out int validationResult))
            {
                ValidationResult dcLinkValidationResult = (ValidationResult)validationResult;
                // The title is set whenever a result is stored, even if no message text is chosen
                // below.
                messageTitle = "ID_DcLink_AssignmentMessageTitle";
                // The return value is ignored, so a missing entry still reaches deserialization.
                storage.TryGetValue(businessObjectId, "DCLinkValidatedAxes",
                    out string validatedAxes);
                IEnumerable<ConnectedAxes> axes =
                    SerializationHelperCommons.DeserializeData<List<ConnectedAxes>>(validatedAxes);

                Dictionary<ProductRuleViolationForDcLink, ValidationResult> rules = GetResultantRules(axes);

                // The merged set is empty when no axes were stored or none of them carried rules.
                if (rules.Any())
                {
                    foreach (var validationVoilation in rules)
                    {
                        // Only non-Ok verdicts count; every listed violation sets the same text,
                        // and unlisted ones leave the text empty.
                        if (validationVoilation.Value != ValidationResult.Ok)
                        {
                            switch (validationVoilation.Key)
                            {
                                // The violations that 239's ProductRuleValidationForDcLink reports.
                                case ProductRuleViolationForDcLink.FreqConvNotSelected:
                                case ProductRuleViolationForDcLink.FreqConvBaseTypeMismatch:
                                case ProductRuleViolationForDcLink.DCLinkFrameSizeMismatch:
                                case ProductRuleViolationForDcLink.AssignedProductLimitationMismatch:
                                case ProductRuleViolationForDcLink.DCLinkLogicalGroupMismatch:
                                case ProductRuleViolationForDcLink.DMMPairOutOfScope:
                                    messageText = "ID_DcLink_AssignmentValidationError_Message";
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    messageText = "Sizer_ID_ValidationOfEmptyDcLink_Rule_Message";
                }

                // Severity follows the overall stored result even when no listed violation set a
                // text.
                calculationResultType = GetTstCalculationResultTypeForValidationResult(dcLinkValidationResult);
            }

            return new TstCalculationResult(messageTitle, messageText, calculationResultType);
        }

        /// <summary>
        /// Collates the rule validation result of axis to the DC Link in derived DC Link Product
        /// </summary>
        /// <param name="axes">List of axis</param>
        /// <returns>DC Link assginment rules along with its severity level</returns>
        private Dictionary<ProductRuleViolationForDcLink, ValidationResult> GetResultantRules(IEnumerable<ConnectedAxes> axes)
        {
            //Rule packet which can have validationverdict among  Ok/warning/error
            Dictionary<ProductRuleViolationForDcLink, ValidationResult> rulesVeridict = new Dictionary<ProductRuleViolationForDcLink, ValidationResult>();
            // The first axis with any rules sets the baseline keys; later axes only update keys
            // already present. For example, axis 1 {A: Ok, B: Warning} and axis 2 {A: Error, C:
            // Error} give A combined by GetSumState and B unchanged, while C is dropped.
            foreach (var axis in axes.SelectMany(ca => ca.Axes))
            {
                if (rulesVeridict.Any())
                {
                    foreach (var item in axis.Rules)
                    {
                        if (rulesVeridict.ContainsKey(item.Key))
                        {
                            rulesVeridict[item.Key] = SumStateCalculator.GetSumState(new[]
                                {item.Value, rulesVeridict[item.Key]});
                        }
                    }
                }
                else
                {
                    rulesVeridict = axis.Rules.ToDictionary(k => k.Key, v => v.Value);
                }
            }

            return rulesVeridict;
        }
    }
}
