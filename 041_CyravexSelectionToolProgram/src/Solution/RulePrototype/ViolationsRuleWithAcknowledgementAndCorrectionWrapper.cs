/*
 * Presents a rule-prototype message as an engine rule that is both acknowledgeable and
 * correctable. Correct ignores the violation passed in. Instead it asks the stored rectifier to
 * correct the stored message against the stored solution graph, returning false when no rectifier
 * was given.
 */
using Cyravex.Rule;
using Cyravex.Business.Rules;

// ReSharper disable once CheckNamespace

namespace Cyravex.SelectionTool.Program.Solution.RulePrototype;

internal class ViolationsRuleWithAcknowledgementAndCorrectionWrapper : ViolationsRuleWrapper,
    IRuleConstraintViolationCorrection, IAcknowledgeableRule
{
    /// <summary>
    /// Optional; when null, every Correct call returns false.
    /// </summary>
    private readonly Cyravex.Business.SelectionTool.RulePrototype.IRectifier? _rectifier;
    private readonly Cyravex.Business.SelectionTool.RulePrototype.IMessage _message;
    private readonly Cyravex.Business.SelectionTool.Model.ISolutionGraph _solutionGraph;

    public ViolationsRuleWithAcknowledgementAndCorrectionWrapper(Cyravex.Business.SelectionTool.RulePrototype.IMessage message,
        Cyravex.Business.SelectionTool.RulePrototype.IRectifier? rectifier, Cyravex.Business.SelectionTool.Model.ISolutionGraph solutionGraph) : base(message)
    {
            _rectifier = rectifier;
            _solutionGraph = solutionGraph;
            _message = message;
        }

    public bool Correct(RuleConstraintViolation violation)
    {
            return _rectifier?.Correct(_message, _solutionGraph) ?? false;
        }
}
