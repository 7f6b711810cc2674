/*
 * Emits one error message for each IntegratedSafetyAxisResult on a Sinumerik device. The text key
 * has the form DeviceTypeId.IntegratedSafety, and the message carries no involved objects.
 * IntegratedSafetyAxisRectifier picks it up by Id.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using static Cyravex.Business.SelectionTool.RulePrototype.MessageType;
using Result = Cyravex.Talnedor.Product.Sinumerik.Rules.Results.IntegratedSafetyAxisResult;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules.Investigators;

internal sealed class IntegratedSafetyAxisInvestigator : IInvestigator
{
    public const string Id = "IntegratedSafety";

    public string? OldRuleId => null;

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        foreach (var result in results.Of<Result>().In<ISinumerikDevice>())
        {
            // The device type comes from the result's Device, not from its associated object.
            string errorText = result.Device.DeviceTypeId + $".{Id}";
            yield return new Message(Id, errorText, result.AssociatedObject, Error);
        }
    }
}
