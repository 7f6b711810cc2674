/*
 * Result pairing an associated object with a carrier module mode string stored as given. The base
 * result keeps the object.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class CarrierModuleModeResult(IBusinessObject associatedObject, string carrierModuleMode) : BaseResult(associatedObject)
    {
        public string CarrierModuleMode { get; } = carrierModuleMode;
    }
}
