/*
 * Rules engine contract. Rules, groups and globals are registered and removed, facts are asserted
 * and retracted, and FireAllRules runs the rules. Constraint violations and conformities are
 * exposed as sequences, and rules can be looked up by name or by type. The engine is disposable.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Cyravex.Rule
{
    public interface IRulesEngine : IDisposable
    {
        void AddGlobal(object global);

        void AddGroup(IRulesGroup group);

        void AddRule(IRule rule);

        void Assert(params object[] facts);

        IEnumerable<RuleConstraintViolation> ConstraintViolations { get; }

        IEnumerable<RuleConformity> Conformities { get; }

        IEnumerable<object> Facts { get; }

        void FireAllRules();

        /// <summary>
        /// This overload takes initial, regular and final groups as three separate sequences.
        /// </summary>
        void FireAllRules(IEnumerable<IRulesGroup> initialRuleGroups, IEnumerable<IRulesGroup> groups, IEnumerable<IRulesGroup> finalRuleGroups);

        IRule GetRule(string name);

        IRule GetRule(Type type);

        IEnumerable<object> Globals { get; }

        IEnumerable<IRulesGroup> Groups { get; }

        void RemoveAllGlobals();

        void RemoveAllGroups();

        void RemoveAllRules();

        bool RemoveGroup(IRulesGroup group);

        bool RemoveRule(IRule rule);

        void Retract(object fact);

        void RetractAll();

        IEnumerable<IRule> Rules { get; }
    }
}
