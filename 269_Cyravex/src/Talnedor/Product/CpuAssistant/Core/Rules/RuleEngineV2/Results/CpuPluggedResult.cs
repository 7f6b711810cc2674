/*
 * CpuPluggedRule yields this when the device has a plugged CPU. The same device fills both
 * AssociatedObject and the typed Device property.
 */
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Results
{
    internal class CpuPluggedResult : IResult
    {
        public CpuPluggedResult(IMotionControlDevice device)
        {
            AssociatedObject = device;
            Device = device;
        }

        public IBusinessObject AssociatedObject { get; }
        public IMotionControlDevice Device { get; }
    }
}
