/*
 * A writable message list that adds single messages and can be emptied.
 */
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.Base.AppComponents.Rules.Messages;

public interface IMessageList<T> : IReadOnlyMessageList<T>
    where T : IMessageBase
{
    void Add(T result);
    
    void Clear();
}
