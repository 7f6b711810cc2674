/*
 * Reports that an interface module is plugged in a rack, tying the plugged module to its device.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal sealed class InterfaceModuleIsPluggedInRackResult : IResult
    {
        public IBusinessObject AssociatedObject { get; }
        /// <summary>
        /// Typed as IPluggedModule rather than IModule, so it carries the plugged placement.
        /// </summary>
        public readonly IPluggedModule InterfaceModule;
        
        public InterfaceModuleIsPluggedInRackResult(IBusinessObject device, IPluggedModule iM)
        {
            InterfaceModule = iM;
            AssociatedObject = device;
        }
    }
}
