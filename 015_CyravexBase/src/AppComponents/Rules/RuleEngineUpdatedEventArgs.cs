/*
 * Event data carrying the message list from a rules-engine update; handlers receive the writable
 * list.
 */
using System;
using Cyravex.Base.AppComponents.Rules.Messages;
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.Base.AppComponents.Rules;

public class RuleEngineUpdatedEventArgs(IMessageList<IMessage> messages) : EventArgs
{
    public IMessageList<IMessage> Messages { get; } = messages;
}
