// Sinumerik rule (missing from the first commit): a SINUMERIK ONE needs one Safety Integrated licence per connected axis
// with safety functions, unless it holds the Safety Integrated multiple-axes package; with fewer licences it gets an
// IntegratedSafetyAxisResult and the rectifier adds the missing ones.
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Talnedor.Product.Sinumerik.Rules.Results;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Data;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

internal sealed class IntegratedSafetyAxisRule : IRule<ISinumerikOneDevice>
{
    private readonly ISinumerikOneDataProvider _dataProvider;

    public IntegratedSafetyAxisRule(ISinumerikOneDataProvider dataProvider)
    {
        _dataProvider = dataProvider;
    }

    public IEnumerable<IResult> Execute(ISinumerikOneDevice input)
    {
        if (input.Identifiable is not Device device)
        {
            yield break;
        }

        if (input.GetSafetyIntegratedSoftwareInfo()?.MultipleAxesAndSpindleSoftware.Count > 0)
        {
            yield break;
        }

        if (_dataProvider.GetAxesWithSafetyFlagsCount(device) > input.GetSelectedSafetyIntegratedLicensesCount())
        {
            yield return new IntegratedSafetyAxisResult(input);
        }
    }
}
