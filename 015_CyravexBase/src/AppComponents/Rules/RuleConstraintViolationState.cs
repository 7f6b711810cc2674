/*
 * Turns a rule constraint violation into plain, settable properties and rebuilds a violation from
 * them later. The rule object itself is not stored. Only its name, its type and three flags are
 * kept: whether it is an IRuleWrapper (with its texts), whether it is acknowledgeable and whether
 * it is correctable. ConvertToRuleConstraintViolation copies the fields back and resolves the rule
 * through GetRule. GetRule picks a text-preserving dummy wrapper, a rule of that name from the
 * rules engine, or a placeholder whose implemented interfaces match the stored flags. The
 * correction placeholders re-run the new engine to find the matching message and apply its first
 * rectifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Rules;
using Cyravex.Base.Services;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Rule;
using IRule = Cyravex.Rule.IRule;

namespace Cyravex.Base.AppComponents.Rules;

public class RuleConstraintViolationState
{
    /// <summary>
    /// Leaves every property at its default; callers fill them in through the setters.
    /// </summary>
    public RuleConstraintViolationState()
    {
    }

    /// <summary>
    /// The checks on the rule are independent, so a wrapper can also be flagged acknowledgeable or
    /// correctable.
    /// </summary>
    public RuleConstraintViolationState(RuleConstraintViolation violation)
    {
        Parent = violation.Parent;
        UnHandled = violation.UnHandled;
        InvolvedObjects = violation.InvolvedObjects;
        Object = violation.Object;
        RuleName = violation.RuleName;
        Type = violation.Type;
        RuleType = violation.RuleType;
        IsNewEngineViolation = violation.IsNewEngineViolation;

        // The wrapper's texts are copied here so that DummyRuleWrapper can reproduce them later
        // without the original rule.
        if (violation.Rule is IRuleWrapper wrapper)
        {
            IsWrapper = true;
            CalculationId = wrapper.CalculationId;
            Header = wrapper.Header;
            Description = wrapper.Description;
            Suggestion = wrapper.Suggestion;
        }

        if (violation.Rule is IAcknowledgeableRule)
        {
            IsAcknowledgeable = true;
        }

        if (violation.Rule is IRuleConstraintViolationCorrection)
        {
            IsCorrectable = true;
        }
    }

    /// <remarks>
    /// Only used by <see cref="RuleMessagesState.Messages"/> to assemble an appropriate <see cref="RuleConstraintViolation"/> object.
    /// </remarks>
    public bool IsNewEngineViolation { get; set; }

    public object Parent { get; set; }

    public bool UnHandled { get; set; }

    /// <summary>
    /// Assigned by reference from the violation, so this state and the source violation share the
    /// same array instance.
    /// </summary>
    public object[] InvolvedObjects { get; set; }

    public object Object { get; set; }

    public string RuleName { get; set; }

    public WhenResultType Type { get; set; }

    /// <summary>
    /// When true, GetRule returns a dummy wrapper and never looks the rule up in the engine.
    /// </summary>
    public bool IsWrapper { get; set; }

    public string CalculationId { get; set; }

    public string Header { get; set; }

    public string Description { get; set; }

    public string Suggestion { get; set; }

    public bool IsAcknowledgeable { get; set; }

    public bool IsCorrectable { get; set; }

    public string RuleType { get; set; }

    /// <summary>
    /// Only rulesEngine is used directly, for the name lookup; rulesManager and ruleEngineService
    /// are only handed to the correction placeholders.
    /// </summary>
    public RuleConstraintViolation ConvertToRuleConstraintViolation(IRulesEngine rulesEngine, IRulesManager rulesManager, IRuleEngineService ruleEngineService)
    {
        return new RuleConstraintViolation
        {
            Object = Object,
            InvolvedObjects = InvolvedObjects,
            Rule = GetRule(rulesEngine, rulesManager, ruleEngineService),
            UnHandled = UnHandled,
            Type = Type,
            Parent = Parent,
            RuleName = RuleName,
            RuleType = RuleType,
            IsNewEngineViolation = IsNewEngineViolation
        };
    }

    /// <summary>
    /// Resolution order: wrapper flag first, then a lookup by name, then a placeholder chosen by
    /// the flags. For example, with IsWrapper false, no engine rule named RuleName,
    /// IsAcknowledgeable true and IsCorrectable false, it returns NewAcknowledgeableRuleWrapper.
    /// </summary>
    private IRule? GetRule(IRulesEngine rulesEngine, IRulesManager rulesManager, IRuleEngineService ruleEngineService)
    {
        // On the wrapper path IsCorrectable is ignored: only the acknowledgeable flag chooses
        // between the two dummy wrappers.
        if (IsWrapper)
        {
            return !IsAcknowledgeable
                ? new DummyRuleWrapper(this)
                : new AcknowledgeableDummyRuleWrapper(this);
        }

        // A rule registered under this name always wins, so the flags below only matter when the
        // lookup returns null.
        var rule = rulesEngine.GetRule(RuleName);
        if (rule is not null)
        {
            return rule;
        }

        // The combined case must be tested before the correctable-only case, or a rule that is
        // both would lose its acknowledgeable marker.
        if (IsAcknowledgeable && IsCorrectable)
        {
            return new NewAcknowledgeableCorrectionRuleWrapper(RuleName, RuleType, rulesEngine, rulesManager, ruleEngineService);
        }

        if (IsCorrectable)
        {
            return new NewCorrectionRuleWrapper(RuleName, RuleType, rulesEngine, rulesManager, ruleEngineService);
        }

        return IsAcknowledgeable
            ? new NewAcknowledgeableRuleWrapper(RuleName, RuleType)
            : new NewRuleWrapper(RuleName, RuleType);
    }

    // dummy class to "fix" the rule (it is checked for null or downcast in multiple places)
    private class NewRuleWrapper : IRule
    {
        public NewRuleWrapper(string name, string ruleType)
        {
            Name = name;
            RuleType = ruleType;
        }

        /// <summary>
        /// Only Name and RuleType return values; every other member throws, so the placeholder
        /// carries just the rule's identity and type.
        /// </summary>
        public IList<RuleConformity> Conformities => throw new NotImplementedException();

        public IList<RuleConstraintViolation> ConstraintViolations => throw new NotImplementedException();

        public IFactLocator FactLocator { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        public string Name { get; }

        public string RuleType { get; }

        public void Clear()
        {
            throw new NotImplementedException();
        }

        public void Then()
        {
            throw new NotImplementedException();
        }

        public bool When()
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Adds only the IAcknowledgeableRule marker interface; it has no members of its own.
    /// </summary>
    private sealed class NewAcknowledgeableRuleWrapper : NewRuleWrapper, IAcknowledgeableRule
    {
        public NewAcknowledgeableRuleWrapper(string name, string ruleType)
            : base(name, ruleType)
        {
        }
    }

    /// <summary>
    /// Represents an RuleConstraintViolation that has a new type of rule and is connected to the new RuleEngine.
    /// </summary>
    private class NewCorrectionRuleWrapper : NewRuleWrapper, IRuleConstraintViolationCorrection
    {
        /// <summary>
        /// These services are held only for Correct, which needs the engine globals, a fresh rule
        /// update and the rectifiers.
        /// </summary>
        private readonly IRulesEngine _rulesEngine;
        private readonly IRulesManager _rulesManager;
        private readonly IRuleEngineService _ruleEngineService;

        public NewCorrectionRuleWrapper(string name, string ruleType, IRulesEngine rulesEngine, IRulesManager rulesManager, IRuleEngineService ruleEngineService)
            : base(name, ruleType)
        {
            _rulesEngine = rulesEngine;
            _rulesManager = rulesManager;
            _ruleEngineService = ruleEngineService;
        }

        /// <summary>
        /// The <paramref name="violation"/> has to be on the rule state used by this rule wrapper, otherwise something will break.
        /// </summary>
        /// <returns></returns>
        public bool Correct(RuleConstraintViolation violation)
        {
            // The solution graph is the first ISolutionGraph among the engine globals; without
            // one, nothing can be corrected and false is returned.
            if (_rulesEngine.Globals.OfType<ISolutionGraph>().FirstOrDefault() is not { } solutionGraph)
            {
                return false;
            }

            // re-update rules to make sure message is restored if necessary
            var foundResult = _ruleEngineService.Update(solutionGraph).Messages.FirstOrDefault(m => IsMatchingMessage(m, violation));
            // If the fresh update produces no message matching this violation, there is nothing to
            // rectify.
            if (foundResult is null)
            {
                return false;
            }

            // Only the first rectifier registered for the message is used; if there is none, false
            // is returned.
            if (_rulesManager.RectifiersFor(foundResult).FirstOrDefault() is not { } rectifier)
            {
                return false;
            }

            // The result is whatever the rectifier reports for applying its correction to the
            // solution graph.
            return rectifier.Correct(foundResult, solutionGraph);
        }

        /// <summary>
        /// Zip compares only up to the shorter sequence, so surplus involved objects on either side
        /// are not checked. A null InvolvedObjects becomes empty and always passes. For example,
        /// message objects [A, B] against violation objects [A] compare only A and match.
        /// </summary>
        private static bool IsMatchingMessage(IMessage message, RuleConstraintViolation violation)
        {
            return message.Id == violation.RuleName
                   && IsSameIdentifiable(message.AssociatedObject, violation.Object)
                   && IsSameIdentifiable(message.ParentObject, violation.Parent)
                   && message.InvolvedObjects.Zip((object[])(violation.InvolvedObjects ?? Array.Empty<object>()), IsSameIdentifiable).All(x => x);
        }

        /// <summary>
        /// The new-engine object may be an IBusinessObject, whose Identifiable id is tried first,
        /// or an IIdentifiable. The old-engine object must be an IIdentifiable. If neither side
        /// yields an id, null equals null and the pair counts as the same.
        /// </summary>
        private static bool IsSameIdentifiable(object? newEngineObject, object? oldEngineObject)
        {
            var newId = (newEngineObject is IBusinessObject newBo ? newBo.Identifiable.Id : null) ?? (newEngineObject as IIdentifiable<string>)?.Id;
            var oldId = (oldEngineObject as IIdentifiable<string>)?.Id;
            return newId == oldId;
        }
    }

    /// <summary>
    /// Implements both IRuleConstraintViolationCorrection and IAcknowledgeableRule, for states
    /// flagged with both.
    /// </summary>
    private sealed class NewAcknowledgeableCorrectionRuleWrapper : NewCorrectionRuleWrapper, IAcknowledgeableRule
    {
        public NewAcknowledgeableCorrectionRuleWrapper(string name, string ruleType, IRulesEngine rulesEngine, IRulesManager rulesManager, IRuleEngineService ruleEngineService)
            : base(name, ruleType, rulesEngine, rulesManager, ruleEngineService)
        {
        }
    }

    /// <summary>
    /// Preserves the formatted values of a rule wrapper in the old rules engine, so the rule can be reused for the new rule engine.
    /// </summary>
    private class DummyRuleWrapper : Rule.Rule, IConformityRule, IRuleWrapper
    {
        /// <summary>
        /// Name is rebuilt from a fixed prefix plus CalculationId, not from the stored RuleName, so
        /// the two can differ.
        /// </summary>
        public DummyRuleWrapper(RuleConstraintViolationState state)
        {
            CalculationId = state.CalculationId;
            Header = state.Header;
            Description = state.Description;
            Suggestion = state.Suggestion;
            RuleType = state.RuleType;

            Name = "Cyravex.SelectionTool.Business." + CalculationId;
        }

        public string CalculationId { get; }

        public string Header { get; }

        public string Description { get; }

        public string Suggestion { get; }
    }

    /// <summary>
    /// The acknowledgeable variant; nothing else differs from DummyRuleWrapper.
    /// </summary>
    private sealed class AcknowledgeableDummyRuleWrapper : DummyRuleWrapper, IAcknowledgeableRule
    {
        public AcknowledgeableDummyRuleWrapper(RuleConstraintViolationState state)
            : base(state)
        {
        }
    }
}
