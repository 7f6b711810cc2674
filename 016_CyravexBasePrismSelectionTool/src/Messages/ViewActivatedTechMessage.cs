/*
 * Base message with only a sender, used to signal that a view was activated; more specific
 * activation messages derive from it.
 */
using Cyravex.Messaging;

namespace Cyravex.Base.Prism.SelectionTool.Messages;

public class ViewActivatedTechMessage : Message
{
    public ViewActivatedTechMessage(object sender) : base(sender)
    { }
}
