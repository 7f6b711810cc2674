/*
 * Declares lookups and actions keyed by RuleConstraintViolation: text getters, acknowledgement,
 * auto-correction and deletion. The description, details and solution texts each come in an
 * overload with CultureInfo and one without. Acknowledge and DisableAcknowledged each have three
 * overloads: the violation alone, with an Identifiable, or with an IdentifiableAssociation.
 */
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Rule;

namespace Cyravex.Base.Services
{
    /// <summary>
    /// Definiert Methoden zum Übersetzen von Informationen aus Regelverletzungen.
    /// </summary>
    public interface IRuleViolationsInformationService
    {
        string GetRuleName(RuleConstraintViolation violation);
        IIdentifiable<string> GetIdentifiable(RuleConstraintViolation violation);
        string GetIdentifiableName(RuleConstraintViolation violation);
        string GetIdentifiableProductTypeText(RuleConstraintViolation violation);
        /// <summary>
        /// This overload takes no culture; the overload below lets the caller pass a CultureInfo
        /// explicitly.
        /// </summary>
        string GetRuleDescriptionText(RuleConstraintViolation violation);
        string GetRuleDescriptionText(RuleConstraintViolation violation, CultureInfo cultureInfo);
        string GetRuleDetailsText(RuleConstraintViolation violation);
        string GetRuleDetailsText(RuleConstraintViolation violation, CultureInfo cultureInfo);
        string GetRuleSolutionText(RuleConstraintViolation violation);
        string GetRuleSolutionText(RuleConstraintViolation violation, CultureInfo cultureInfo);
        string GetText(object obj);

        bool CanViolationAcknowledge(RuleConstraintViolation violation);
        /// <summary>
        /// Paired by parameter with ApplyAutoCorrection; both take only the violation.
        /// </summary>
        bool HasAutoCorrection(RuleConstraintViolation violation);
        void ApplyAutoCorrection(RuleConstraintViolation violation);
        bool CanBeDeleted(RuleConstraintViolation violation);

        bool IsAcknowledged(RuleConstraintViolation violation);
        void Acknowledge(RuleConstraintViolation violation);
        /// <summary>
        /// The Identifiable and IdentifiableAssociation overloads add a target to the call;
        /// DisableAcknowledged repeats the same three parameter shapes.
        /// </summary>
        void Acknowledge(RuleConstraintViolation violation, Identifiable identifiable);
        void Acknowledge(RuleConstraintViolation violation, IdentifiableAssociation identifiableAssociation);

        void DisableAcknowledged(RuleConstraintViolation violation);
        void DisableAcknowledged(RuleConstraintViolation violation, Identifiable identifiable);
        void DisableAcknowledged(RuleConstraintViolation violation, IdentifiableAssociation identifiableAssociation);
        /// <summary>
        /// Keyed by an Identifiable rather than by a violation, unlike the other members.
        /// </summary>
        IEnumerable<string> GetAffectedIds(Identifiable identifiable);

        /// <summary>
        /// Takes no arguments, so it can act only on state the implementation holds, not on a
        /// passed violation.
        /// </summary>
        void RevertTransaction();
        void Delete(RuleConstraintViolation violation);
    }
}
