/*
 * Marker result saying a module other than a base unit cover follows a valve terminal.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal sealed class OtherModuleThanBaseUnitCoverAfterValveTerminalResult : BaseResult
    {
        public OtherModuleThanBaseUnitCoverAfterValveTerminalResult(IBusinessObject associatedObject) : base(associatedObject)
        { }
    }
}
