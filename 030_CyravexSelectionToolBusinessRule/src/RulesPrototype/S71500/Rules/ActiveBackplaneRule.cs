/*
 * Yields one ActiveBackplaneResult for an IS71500Device whose ActiveBackplaneBus property is
 * truthy, with the slot count taken from its device properties. Otherwise it yields nothing.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.S71500.Rules
{
    internal class ActiveBackplaneRule : IRule<IS71500Device>
    {
        public IEnumerable<IResult> Execute(IS71500Device device)
        {
            if (device.IsPropertyTrue("ActiveBackplaneBus"))
            {
                yield return new ActiveBackplaneResult(device, device.DeviceProperties.GetActiveBackplaneBusSlots());
            }
        }
    }
}
