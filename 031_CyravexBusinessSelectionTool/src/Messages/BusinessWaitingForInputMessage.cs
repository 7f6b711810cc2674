/*
 * A message that carries only its sender and signals that business input is awaited.
 */
using Cyravex.Messaging;

namespace Cyravex.Business.SelectionTool.Messages
{
    public class BusinessWaitingForInputMessage : Message
    {
        public BusinessWaitingForInputMessage(object sender) : base(sender)
        {
        }
    }
}
