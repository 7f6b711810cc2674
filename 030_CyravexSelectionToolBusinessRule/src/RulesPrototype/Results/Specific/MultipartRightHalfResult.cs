/*
 * Reports the right-half module of a multipart module found on a device.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal sealed class MultipartRightHalfResult : IResult
    {
        public MultipartRightHalfResult(IBusinessObject device, IModule rightHalfModule)
        {
            AssociatedObject = device;
            RightHalfModule = rightHalfModule;
        }

        /// <summary>
        /// Typed as IModule, not IPluggedModule, so it does not carry the plugged position.
        /// </summary>
        public IModule RightHalfModule { get; }

        public IBusinessObject AssociatedObject { get; }
    }
}
