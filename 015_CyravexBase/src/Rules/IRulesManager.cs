/*
 * Registers rule providers and rule factories, adds them to a rules engine, and hands out
 * enforcers, investigators, catalog-filter investigators, rules for a solution graph and
 * rectifiers for a message. IRule here is the prototype rule type.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using IRule = Cyravex.Business.SelectionTool.RulePrototype.IRule;

namespace Cyravex.Base.Rules;

public interface IRulesManager
{
    void Add(IRulesProvider provider);

    void AddToRulesEngine(IRulesEngine rulesEngine);

    void Add(IRuleFactory factory);

    IEnumerable<IEnforcer> Enforcers();

    IEnumerable<IInvestigator> Investigators();

    IEnumerable<IInvestigatorCatalogFilter> CatalogFilterInvestigators();

    IEnumerable<IRule> Rules(ISolutionGraph graph);

    /// <summary>
    /// The correction placeholder in RuleConstraintViolationState uses only the first rectifier
    /// returned.
    /// </summary>
    IEnumerable<IRectifier> RectifiersFor(IMessage message);
}
