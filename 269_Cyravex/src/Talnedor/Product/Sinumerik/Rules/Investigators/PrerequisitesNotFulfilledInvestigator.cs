/*
 * Emits one error message for each unmet prerequisite on a Sinumerik device, with a text key of
 * the form DeviceTypeId.PrerequisiteNotFulfilled. Each message carries the article needing the
 * prerequisite and the required article. PrerequisitesNotFulfilledRectifier uses the required
 * article to repair the device.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using static Cyravex.Business.SelectionTool.RulePrototype.MessageType;
using Result = Cyravex.Talnedor.Product.Sinumerik.Rules.Results.PrerequisitesNotFulfilledResult;


namespace Cyravex.Talnedor.Product.Sinumerik.Rules.Investigators;

internal sealed class PrerequisitesNotFulfilledInvestigator : IInvestigator
{
    public const string Id = "PrerequisiteNotFulfilled";
    public string? OldRuleId => null;

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        foreach (var result in results.Of<Result>().In<ISinumerikDevice>())
        {
            // Requires the associated object's Identifiable to be a Device, otherwise the cast
            // throws while the sequence is enumerated.
            string errorText = ((Device)result.AssociatedObject.Identifiable).DeviceTypeId + $".{Id}";
            List<object> involvedObjects = GetInvolvedObjects(result);
            yield return new Message(Id, errorText, result.AssociatedObject, Error, involvedObjects);
        }
    }

    /// <summary>
    /// Order is the dependent Article, the raw requirement Mlfb string, then an Article for the
    /// requirement. The rectifier takes the first string element, so the requirement Mlfb must stay
    /// the only string here.
    /// </summary>
    private List<object> GetInvolvedObjects(Result result)
        => [new Article(result.ArticleMlfb), result.RequirementMlfb, new Article(result.RequirementMlfb)];
}
