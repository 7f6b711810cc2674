/*
 * Reports a module plugged on an interface slot of a device.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal sealed class ModuleOnInterfaceSlotPluggedResult : IResult
    {
        public IBusinessObject AssociatedObject { get; }
        /// <summary>
        /// A public readonly field, assigned only in the constructor together with
        /// AssociatedObject.
        /// </summary>
        public readonly IPluggedModule Module;
        
        public ModuleOnInterfaceSlotPluggedResult(IBusinessObject device, IPluggedModule module)
        {
            Module = module;
            AssociatedObject = device;
        }
    }
}
