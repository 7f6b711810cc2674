/*
 * Marker result saying a module other than an Ex module follows a valve terminal that has a base
 * unit cover.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal sealed class OtherModuleThanExModuleAfterValveTerminalWithBaseUnitCoverResult : BaseResult
    {
        public OtherModuleThanExModuleAfterValveTerminalWithBaseUnitCoverResult(IBusinessObject associatedObject) : base(associatedObject)
        { }
    }
}
