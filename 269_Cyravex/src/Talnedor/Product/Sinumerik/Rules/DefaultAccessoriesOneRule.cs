// Sinumerik rule (missing from the first commit): a SINUMERIK ONE carries CNC software allowed for its controller and
// variant; the default CNC software of the controller (the export default for the export variant) goes to
// DefaultAccessoryEnforcer, and the device keeps an allowed one already there or puts the default in.
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Talnedor.Product.Sinumerik.Rules.Results;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.BasicDevice;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

internal sealed class DefaultAccessoriesOneRule : IRule<ISinumerikOneDevice>
{
    public IEnumerable<IResult> Execute(ISinumerikOneDevice input)
    {
        var cpu = input.GetCpuMlfb();
        if (string.IsNullOrEmpty(cpu))
        {
            yield break;
        }

        var defaultCncSoftware = BasicDeviceTypeHelper.GetApplicableDefaultCncVariant(cpu, input.Variant);
        if (!string.IsNullOrEmpty(defaultCncSoftware))
        {
            yield return new DefaultAccessoryResult<ISinumerikDevice>(input, defaultCncSoftware);
        }
    }
}
