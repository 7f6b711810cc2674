/*
 * Reports a module plugged in an ET 200SP HA device whose multipart right half is missing, keeping
 * the device and that plugged module.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal sealed class MissingMultipartRightHalfResult : IResult
    {
        public MissingMultipartRightHalfResult(IEt200SpHaDevice device, IPluggedModule moduleWithoutRightHalf)
        {
            Device = device;
            ModuleWithoutRightHalf = moduleWithoutRightHalf;
        }

        public IEt200SpHaDevice Device { get; }
        
        public IPluggedModule ModuleWithoutRightHalf { get; }
        
        /// <summary>
        /// Has no backing field and returns Device, so the device passed to the constructor is
        /// always the object the result is tied to.
        /// </summary>
        public IBusinessObject AssociatedObject
        {
            get => Device;
        }
    }
}
