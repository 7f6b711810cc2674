/*
 * Marker result with no data of its own. Its type alone signals the finding for the associated
 * object.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal sealed class AmbiguousTerminalModuleResult(IBusinessObject associatedObject) : BaseResult(associatedObject)
    {
    }
}
