/*
 * Immutable rule message that ties a text id and a message type to the business object it
 * concerns. It can also carry a parent object, an old rule id and an acknowledgement flag.
 */
using System.Diagnostics;

namespace Cyravex.Business.SelectionTool.RulePrototype;

using System.Collections.Generic;
using System.Linq;

[DebuggerDisplay("{Type} {TextId}")]
public class Message(string id, string textId, IBusinessObject associatedObject, MessageType type, IEnumerable<object> involvedObjects, string? oldRuleId = null, IBusinessObject? parentObject = null, bool canBeAcknowledged = false) : IMessage
{
    /// <summary>
    /// Overload for messages with no involved objects. It passes an empty list to the main
    /// constructor.
    /// </summary>
    public Message(string id, string textId, IBusinessObject associatedObject, MessageType type, string? oldRuleId = null, IBusinessObject? parentObject = null, bool canBeAcknowledged = false)
        : this(id, textId, associatedObject, type, new List<object>(), oldRuleId, parentObject, canBeAcknowledged)
    {
    }

    public string Id { get; } = id;

    public string TextId { get; } = textId;

    public IBusinessObject? ParentObject { get; } = parentObject;

    public IBusinessObject AssociatedObject { get; } = associatedObject;

    public bool CanBeAcknowledged { get; } = canBeAcknowledged;

    /// <summary>
    /// Involved objects are copied into a list once, so later changes to the caller's sequence do
    /// not show here. A null sequence throws.
    /// </summary>
    public IEnumerable<object> InvolvedObjects { get; } = involvedObjects.ToList();
    public MessageType Type { get; } = type;

    public string? OldRuleId { get; } = oldRuleId;
}
