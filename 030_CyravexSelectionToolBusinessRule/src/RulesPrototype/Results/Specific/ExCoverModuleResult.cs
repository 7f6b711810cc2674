/*
 * Result pointing at one plugged module of an IEt200SpBaseDevice. The device is stored both as the
 * base associated object and as the typed Device property.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class ExCoverModuleResult(IEt200SpBaseDevice associatedObject, IPluggedModule module) 
        : BaseResult(associatedObject)
    {
        public IPluggedModule Module { get; } = module;
        public IEt200SpBaseDevice Device { get; } = associatedObject;
    }
}
