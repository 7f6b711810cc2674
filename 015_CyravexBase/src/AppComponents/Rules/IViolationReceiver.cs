using System;
using System.Collections.Generic;
using Cyravex.Rule;

namespace Cyravex.Base.AppComponents.Rules;

/// <summary>
/// Holds the rule constraint violations for facts and modules and notifies listeners when they
/// change.
/// </summary>
public interface IViolationReceiver
{
    /// <summary>
    /// Fired when violations are first made available and updated.
    /// </summary>
    event Action<IEnumerable<RuleConstraintViolation>> RuleConstraintViolationsRaised;

    /// <summary>
    /// Add/Replace a violations range.
    /// This method do not fire RuleConstraintViolationsRaised event.
    /// </summary>
    /// <param name="facts">That represent the target facts (One was Module)</param>
    /// <param name="ruleConstraintViolations">Added violations for facts.</param>
    /// <param name="conformities">Conformities that fixed something, it could remove existing conformities.</param>
    /// <returns>Violations that changed thanks to the conformities parameter. Null if none.</returns>
    IEnumerable<RuleConstraintViolation> UpdateRuleConstraintViolations(IEnumerable<IIdentifiable<string>> facts,
        IEnumerable<RuleConstraintViolation> ruleConstraintViolations, IEnumerable<RuleConformity> conformities);

    /// <summary>
    /// Fires the RuleConstraintViolationsRaised event, notifying subscribers that all violations have been updated.
    /// </summary>
    /// <param name="facts"></param>
    void RaiseRuleConstraintViolationsChanged(params IIdentifiable<string>[] facts);

    /// <summary>
    /// Convenience getter.
    /// </summary>
    IEnumerable<RuleConstraintViolation> RuleConstraintViolations { get; }

    /// <summary>
    /// Remove all violations the component have - not violations of the rule engine itself.
    /// </summary>
    void Clear();

    /// <summary>
    /// Returns violations related the module or null if none.
    /// </summary>
    /// <param name="identifiable">That represent the target fact</param>
    /// <returns>Violations of the target fact or an empty array if there are no constraints for the input.</returns>
    IEnumerable<RuleConstraintViolation> GetRuleConstraintViolations(IIdentifiable<string> identifiable);

    /// <summary>
    /// Returns the corresponding string for a checkstate. A mix of the involved
    /// facts and rule constraint violations.
    /// </summary>
    /// <param name="identifiable">The identifiable including its corresponding module.</param>
    /// <returns>The corresponding string for the module checkstate.</returns>
    string GetIdentifiableCheckState(IIdentifiable<string> identifiable);

    /// <summary>
    /// Filters the given constraints instead of the stored ones, limited to the identifiable inside
    /// the module.
    /// </summary>
    IEnumerable<RuleConstraintViolation> GetRuleConstraintViolations(IIdentifiable<string> identifiable, IIdentifiable<string> module, IEnumerable<RuleConstraintViolation> constraints);

    /// <summary>
    /// Returns violations related the identifiable and has a parent.
    /// </summary>
    /// <param name="identifiable">That represent the target fact</param>
    /// <param name="module">That represents the module</param>
    /// <returns>Violations of the target fact or an empty array if there are no constraints for the input.</returns>
    IEnumerable<RuleConstraintViolation> GetRuleConstraintViolations(IIdentifiable<string> identifiable,
        IIdentifiable<string> module);

    /// <summary>
    /// Filters the given constraints for the identifiable, with no module scope.
    /// </summary>
    IEnumerable<RuleConstraintViolation> GetRuleConstraintViolations(IIdentifiable<string> identifiable,
        IEnumerable<RuleConstraintViolation> constraints);

    /// <summary>
    /// Returns the corresponding string for a checkstate. A mix of the involved
    /// facts and rule constraint violations.
    /// </summary>
    /// <param name="identifiable">The identifiable including its corresponding module.</param>
    /// <param name="module">That represents the module</param>
    /// <returns>The corresponding string for the module checkstate.</returns>
    string GetIdentifiableCheckState(IIdentifiable<string> identifiable, IIdentifiable<string> module);

    /// <summary>
    /// Fires if the violations has changed
    /// </summary>
    event EventHandler<RuleStateChangedEventArgs> RuleStateChanged;
}
