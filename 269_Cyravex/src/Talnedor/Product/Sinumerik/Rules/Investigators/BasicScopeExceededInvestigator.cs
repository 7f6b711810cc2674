/*
 * Turns BasicScopeExceeded results on Sinumerik devices into error messages. It suppresses those
 * already covered by a MaximumExceeded result on the same device. For each result it gathers the
 * kinds of maximum-exceeded results on the same associated object and lets Show decide. The text
 * key has the form DeviceTypeId.BasicScopeExceeded.Kind. The kind travels as the single involved
 * object, which BasicScopeExceededRectifier reads back as its first element.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using static Cyravex.Business.SelectionTool.RulePrototype.MessageType;
using Result = Cyravex.Talnedor.Product.Sinumerik.Rules.Results.BasicScopeExceededResult;


namespace Cyravex.Talnedor.Product.Sinumerik.Rules.Investigators;

internal sealed class BasicScopeExceededInvestigator : IInvestigator
{
    public const string Id = "BasicScopeExceeded";

    public string? OldRuleId => null;

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        var maximumExceededResults = results.Of<Results.MaximumExceededResult>().In<ISinumerikDevice>();
        foreach (var result in results.Of<Result>().In<ISinumerikDevice>())
        {
            // The query is lazy, so the maximum-exceeded results are filtered again for each
            // basic-scope result, matched by Equals on the associated object.
            var maxExceededForSameDevice = maximumExceededResults.Where(r => r.AssociatedObject.Equals(result.AssociatedObject));
            if (Show(result.Kind, maxExceededForSameDevice.Select(r => r.Kind).ToList()))
            {
                string errorText = $"{result.DeviceTypeId}.{Id}.{result.Kind}";
                yield return new Message(Id, errorText, result.AssociatedObject, Error, [result.Kind]);
            }
        }
    }

    private static readonly ConfigurationLimits[] NonAxisLimits = [ConfigurationLimits.ModeGroups,
                                                                   ConfigurationLimits.MachiningChannels,
                                                                   ConfigurationLimits.HandlingChannels,
                                                                   ConfigurationLimits.PlcRam,
                                                                   ConfigurationLimits.CncRam];


    /// <summary>
    /// Hides a kind that also exceeds its maximum, always shows non-axis limits, and hides other
    /// axis limits when all axes and spindles exceed their maximum. Example: toShow PlcRam with all
    /// [AllAxesAndSpindles] passes the first check and is shown as a non-axis limit. toShow
    /// MaximumAxes with the same list is hidden by the last check.
    /// </summary>
    private static bool Show(ConfigurationLimits toShow, List<ConfigurationLimits> all)
    {
        if (all.Contains(toShow))
        {
            return false;
        }

        if (NonAxisLimits.Contains(toShow))
        {
            return true;
        }

        return !all.Contains(ConfigurationLimits.AllAxesAndSpindles);
    }
}
