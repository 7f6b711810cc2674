/*
 * Reports a module on a device where two bus adapters with three ports were found.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class TwoBusAdapterThreePortsResult : BaseResult
    {
        /// <summary>
        /// The module the condition concerns, set once in the constructor.
        /// </summary>
        public IModule Module { get; }

        public TwoBusAdapterThreePortsResult(IBusinessObject associatedObject, IModule module) : base(associatedObject)
        {
            Module = module;
        }
    }
}
