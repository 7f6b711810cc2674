/*
 * Turns each NoOrderableDeviceTypeResult into a warning message. Id and the text id share one
 * value.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Business.ValueObjects;
using Cyravex.Collections;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.Investigator;

internal class NoOrderableDeviceTypeInvestigator : IInvestigator
{
    private const string TextShort = "TextShort";

    public static string Id => TextId;

    private const string TextId = "GeneralDevice.NoOrderableDeviceType";

    /// <inheritdoc />
    public string? OldRuleId { get; } = null;

    /// <inheritdoc />
    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        // The only involved object is a product-description TextId keyed by the device type id
        // plus ".TextShort"; for example, device type "X" gives "X.TextShort".
        return results.Of<NoOrderableDeviceTypeResult>().Select(result => new Message(Id, TextId, result.AssociatedObject, MessageType.Warning, new TextId(result.DeviceTypeId + "." + TextShort, TextTypes.ProductDescription).Yield<object>()));
    }
}
