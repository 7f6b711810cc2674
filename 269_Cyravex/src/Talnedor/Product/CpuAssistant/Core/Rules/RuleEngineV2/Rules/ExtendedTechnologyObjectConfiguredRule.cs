/*
 * Checks one technology type, fixed at construction, and yields a result carrying the number of
 * objects of that type the device has configured.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Results;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Rules;

internal class ExtendedTechnologyObjectConfiguredRule : IRule<IMotionControlDevice>
{
    private readonly string _technologyName;

    public ExtendedTechnologyObjectConfiguredRule(string technologyName) => _technologyName = technologyName;

    public IEnumerable<IResult> Execute(IMotionControlDevice input)
    {
        // A null or empty name yields nothing without querying the device.
        if (string.IsNullOrEmpty(_technologyName))
        {
            yield break;
        }

        var configuredCount = input.ConfiguredTechnologyCount(_technologyName);
        // A count of zero yields nothing, so a result always carries a count of one or more.
        if (configuredCount > 0)
        {
            yield return new ExtendedTechnologyObjectConfiguredResult(input, _technologyName, configuredCount);
        }
    }
}
