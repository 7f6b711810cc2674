/*
 * A read-only view of messages; covariant in T, so a list of a derived message type can be used as
 * a list of its base type.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.Base.AppComponents.Rules.Messages;

public interface IReadOnlyMessageList<out T> where T : IMessageBase
{
    IEnumerable<T> Messages { get; }
}
