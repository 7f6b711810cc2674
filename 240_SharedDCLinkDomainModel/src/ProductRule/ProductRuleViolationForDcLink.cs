/*
 * DC link product rules that can be violated. These values are the keys of the rule engine's
 * result list in IValidationResultsForRuleEngine.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.DCLink.DomainModel.ProductRule
{
    public enum ProductRuleViolationForDcLink
    {
        FreqConvNotSelected,
        FreqConvBaseTypeMismatch,
        DCLinkFrameSizeMismatch,
        AssignedProductLimitationMismatch,
        DCLinkLogicalGroupMismatch,
        DMMPairOutOfScope
    }
}
