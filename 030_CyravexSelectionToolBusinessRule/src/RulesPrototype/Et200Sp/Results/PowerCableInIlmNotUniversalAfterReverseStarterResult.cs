using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results
{
    /// <summary>
    /// Device is null when the associated object is not an ET 200SP device; Module is the reverse
    /// starter that carries the cable.
    /// </summary>
    internal class PowerCableInIlmNotUniversalAfterReverseStarterResult : BaseResult
    {
        public PowerCableInIlmNotUniversalAfterReverseStarterResult(IBusinessObject associatedObject, IModule module)
            : base(associatedObject)
        {
            Device = associatedObject as IEt200SpDevice;
            Module = module;
        }

        public IEt200SpDevice? Device { get; }
        public IModule Module { get; }
    }
}
