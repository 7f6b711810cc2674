/*
 * Reports a Profinet interface module found on a device, tying the device and that module
 * together.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.General
{
    internal class ProfinetInterfaceModuleResult : BaseResult
    {
        /// <summary>
        /// The associated object goes to BaseResult, while the module is kept here for the rule's
        /// consumers.
        /// </summary>
        public ProfinetInterfaceModuleResult(IBusinessObject associatedObject, IModule interfaceModule) : base(associatedObject)
        {
            InterfaceModule = interfaceModule;
        }

        public IModule InterfaceModule { get; }
    }
}
