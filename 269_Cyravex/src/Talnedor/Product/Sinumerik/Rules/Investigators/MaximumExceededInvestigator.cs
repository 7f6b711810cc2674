/*
 * Emits error messages for MaximumExceeded results on Sinumerik devices, with text keys of the
 * form DeviceTypeId.MaximumExceeded.Kind. Results are grouped per device, so the filter sees every
 * kind exceeded on that device. This lets it drop detailed axis limits once the overall
 * axes-and-spindles limit is exceeded. BasicScopeExceededInvestigator reads the same results to
 * suppress its own messages.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using static Cyravex.Business.SelectionTool.RulePrototype.MessageType;
using Result = Cyravex.Talnedor.Product.Sinumerik.Rules.Results.MaximumExceededResult;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules.Investigators;

internal class MaximumExceededInvestigator : IInvestigator
{

    public const string Id = "MaximumExceeded";

    public string? OldRuleId => null;

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        // Groups by the associated object's equality, so results for one device land in one group
        // however they were ordered.
        var groupedByDevice = results.Of<Result>().In<ISinumerikDevice>().GroupBy(r => r.AssociatedObject);
        foreach (var resultGroup in groupedByDevice)
        {
            // Built once per group and shared by every Show call for that group.
            List<ConfigurationLimits> allConfigurationLimits = resultGroup.Select(g => g.Kind).ToList();
            foreach (var result in resultGroup)
            {
                if (Show(result.Kind, allConfigurationLimits))
                {
                    string errorText = $"{result.DeviceTypeId}.{Id}.{result.Kind}";
                    yield return new Message(Id, errorText, result.AssociatedObject, Error);
                }
            }
        }
    }

    private static readonly ConfigurationLimits[] NonAxisLimits = [ConfigurationLimits.ModeGroups,
                                                                   ConfigurationLimits.MachiningChannels,
                                                                   ConfigurationLimits.HandlingChannels,
                                                                   ConfigurationLimits.PlcRam,
                                                                   ConfigurationLimits.CncRam];

    /// <summary>
    /// MaximumAxes, AllAxesAndSpindles and non-axis limits always show. Other axis limits show only
    /// when AllAxesAndSpindles is not in the list.
    /// </summary>
    private static bool Show(ConfigurationLimits toShow, List<ConfigurationLimits> all)
    {
        if (ConfigurationLimits.MaximumAxes == toShow || ConfigurationLimits.AllAxesAndSpindles == toShow)
        {
            return true;
        }
        if (NonAxisLimits.Contains(toShow))
        {
            return true;
        }

        // Example: a group with AllAxesAndSpindles and one other axis limit shows only
        // AllAxesAndSpindles. A group with just that other axis limit shows it.
        return !all.Contains(ConfigurationLimits.AllAxesAndSpindles);
    }
}
