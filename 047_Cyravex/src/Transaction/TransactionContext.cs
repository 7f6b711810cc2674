using Cyravex.Messaging;

namespace Cyravex.Transaction
{
  public class TransactionContext : IReadOnlyIdentifiable<string>
  {
    /// <summary>
    /// Pairs an id with a message that performs a change and a message that reverses it.
    /// </summary>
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
