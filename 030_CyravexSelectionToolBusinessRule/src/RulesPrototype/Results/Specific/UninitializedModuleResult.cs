/*
 * Reports an ET 200SP HA interface module that is not initialized on its associated object.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class UninitializedModuleResult(IBusinessObject associatedObject,IEt200SpHaInterfaceModule uninitializedModule) : IResult
    {
        public IBusinessObject AssociatedObject { get; } = associatedObject;
        /// <summary>
        /// Initialized from the primary constructor argument; it has no separate Device property.
        /// </summary>
        public IEt200SpHaInterfaceModule UninitializedModule { get; } = uninitializedModule;
    }
}
