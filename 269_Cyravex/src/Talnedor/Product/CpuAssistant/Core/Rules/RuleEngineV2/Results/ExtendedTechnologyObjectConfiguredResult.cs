/*
 * Carries the technology name that ExtendedTechnologyObjectConfiguredRule checked and how many
 * objects of it the device has configured. That rule only creates this result when the count is
 * above zero.
 */
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Results;

internal class ExtendedTechnologyObjectConfiguredResult : IResult
{
    public ExtendedTechnologyObjectConfiguredResult(IMotionControlDevice device, string technologyName, int configuredTechnologyCount)
    {
        AssociatedObject = device;
        Device = device;
        TechnologyName = technologyName;
        ConfiguredTechnologyCount = configuredTechnologyCount;
    }

    public IBusinessObject AssociatedObject { get; }
    public IMotionControlDevice Device { get; }
    public string TechnologyName { get; }
    public int ConfiguredTechnologyCount { get; }
}
