/*
 * Signals that the solution was closed, carrying only its sender.
 */
namespace Cyravex.Business.SelectionTool.Messages
{
    using Cyravex.Messaging;

    public class SolutionClosedMessage : Message
    {
        public SolutionClosedMessage(object sender)
            : base(sender)
        {
        }
    }
}
