using Cyravex.Rule;
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    /// <summary>
    /// Derives article statuses from the solution graph and rule results.
    /// </summary>
    public interface IStatusExtractor
    {
        /// <summary>
        /// Extracts known statuses from the solution graph and adopts the affected articles.
        /// </summary>
        StatusExtractor.UpdateResult Extract();

        /// <summary>
        /// The "UpdateRuleConstraintViolations" method is used to check the rule constraints.
        /// This is fired when the rule service has changed its state (and with that the violations and conformities).
        /// This also triggers the <see cref="StatusExtractor.RecalculateWarnings"/> method to recalculate the warning messages.
        /// </summary>
        /// <param name="violations">Collection of rule violations from the <see cref="IRuleService"/></param>
        /// <param name="conformities">Collection of rule conformities from the <see cref="IRuleService"/></param>
        /// <see cref="StatusExtractor"/>
        void UpdateRuleConstraintViolations(IEnumerable<RuleConstraintViolation> violations, IEnumerable<RuleConformity> conformities);
    }
}
