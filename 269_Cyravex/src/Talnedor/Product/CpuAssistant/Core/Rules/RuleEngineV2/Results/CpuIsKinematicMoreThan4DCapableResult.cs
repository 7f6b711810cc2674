/*
 * Result for a CPU reporting 4D-plus kinematic capability. Unlike its sibling results, it keeps
 * the device only as AssociatedObject and has no typed Device property.
 */
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Results
{
    internal class CpuIsKinematicMoreThan4DCapableResult : IResult
    {
        public CpuIsKinematicMoreThan4DCapableResult(IMotionControlDevice associatedObject)
        {
            AssociatedObject = associatedObject;
        }

        public IBusinessObject AssociatedObject { get; }
    }
}
