using Cyravex.Messaging;

namespace Cyravex.Transaction
{
  public class TransactionContext : IReadOnlyIdentifiable<string>
  {
    /// <summary>
    /// Pairs an id with a message that performs a change and a message that reverses it.
    /// </summary>
    /// <summary>
    /// A transaction that only names its action (no message to replay or to undo with).
    /// </summary>
    public TransactionContext(string textId)
      : this(textId, null, null)
    {
    }

    /// <summary>
    /// A transaction whose action message has no inverse message.
    /// </summary>
    public TransactionContext(string textId, IMessage action)
      : this(textId, action, null)
    {
    }

    public TransactionContext(string textId, IMessage action, IMessage inverseAction)
    {
      Id = textId;
      Action = action;
      InverseAction = inverseAction;
    }
    public IMessage Action { get; private set; }
    public string Id { get; private set; }
    public IMessage InverseAction { get; private set; }
  }
}
