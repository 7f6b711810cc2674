/*
 * Reports the device's carrier module mode as a result. It emits exactly one result per device and
 * has no conditions.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Rules;

internal class CarrierModuleModeRule : IRule<IEt200SpHaDevice>
{
    public IEnumerable<IResult> Execute(IEt200SpHaDevice device)
    {
        yield return new CarrierModuleModeResult(device, device.CarrierModuleMode);
    }
}
