/*
 * Message store on a ConcurrentBag: Clear swaps in an empty bag with Interlocked.Exchange, and
 * Messages returns a fresh list copy on each read.
 */
using System.Collections.Concurrent;
using Cyravex.Base.AppComponents.Rules.Messages;
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Program.Solution.RulePrototype.Messages;

internal class MessageList<T> : IMessageList<T>, IReadOnlyMessageList<T>
where T : IMessageBase
{
    public void Add(T result) => _messages.Add(result);

    public void Clear() => Interlocked.Exchange(ref _messages, new ConcurrentBag<T>());

    public IEnumerable<T> Messages => _messages.ToList();
    private ConcurrentBag<T> _messages = new();
} 
