/*
 * Has three outcomes. Enabled safe kinematics on a plugged, capable CPU without accessories yields
 * the missing-accessory result. Accessories present when any of those three conditions fails
 * yields the accessory result. All other cases, including a complete and valid setup, yield
 * nothing.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Results;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Rules
{
    internal class CpuSafeKinematicsRule : IRule<IMotionControlDevice>
    {
        public IEnumerable<IResult> Execute(IMotionControlDevice input)
        {
            if (input.HasSafeKinematicsEnabled() && input.HasPluggedCpu() && input.IsCpuSafeKinematicsCapable())
            {
                if (!input.HasSafeKinematicsAccessories())
                {
                    yield return new CpuHasSafeKinematicsAccessoryMissingResult(input);
                }
            }
            else if (input.HasSafeKinematicsAccessories())
            {
                yield return new CpuHasSafeKinematicsAccessoryResult(input);
            }
        }
    }
}
