/*
 * Reports a power module electronic plugged in a rack, tying the plugged module to its device.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    public sealed class PowerModuleElectronicIsPluggedInRackResult : IResult
    {
        public IBusinessObject AssociatedObject { get; }
        
        /// <summary>
        /// A public readonly field set only in the constructor, so the reference cannot be replaced
        /// after construction.
        /// </summary>
        public readonly IPluggedModule PowerModuleElectronic;
        
        
        public PowerModuleElectronicIsPluggedInRackResult(IBusinessObject device, IPluggedModule powerModuleElectronic)
        {
            PowerModuleElectronic = powerModuleElectronic;
            AssociatedObject = device;
        }
    }
}
