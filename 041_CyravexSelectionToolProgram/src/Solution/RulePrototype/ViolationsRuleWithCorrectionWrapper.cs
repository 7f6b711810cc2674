/*
 * Presents a rule-prototype message as a correctable engine rule, without the acknowledgeable
 * marker. Correct disregards its violation argument and delegates to the rectifier with the
 * message and solution graph kept from construction, returning false when the rectifier is null.
 */
using Cyravex.Rule;

// ReSharper disable once CheckNamespace

namespace Cyravex.SelectionTool.Program.Solution.RulePrototype;

internal class ViolationsRuleWithCorrectionWrapper : ViolationsRuleWrapper,
    IRuleConstraintViolationCorrection
{
    /// <summary>
    /// May be null; Correct then reports no correction.
    /// </summary>
    private readonly Cyravex.Business.SelectionTool.RulePrototype.IRectifier? _rectifier;
    private readonly Cyravex.Business.SelectionTool.RulePrototype.IMessage _message;
    private readonly Cyravex.Business.SelectionTool.Model.ISolutionGraph _solutionGraph;

    public ViolationsRuleWithCorrectionWrapper(Cyravex.Business.SelectionTool.RulePrototype.IMessage message, Cyravex.Business.SelectionTool.RulePrototype.IRectifier? rectifier,
        Cyravex.Business.SelectionTool.Model.ISolutionGraph solutionGraph) : base(message)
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
