/*
 * Validation results handed to the rule engine, as a list that pairs each DC link product rule
 * violation with its result.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using System.Collections.Generic;

namespace Shared.DCLink.DomainModel.ProductRule
{
    public interface IValidationResultsForRuleEngine
    {
        /// <summary>
        /// A list, not a dictionary, so the same violation key can appear more than once.
        /// </summary>
        List<SerializableKeyValuePair<ProductRuleViolationForDcLink, ValidationResult>> Rules { get; set; }
    }
}
