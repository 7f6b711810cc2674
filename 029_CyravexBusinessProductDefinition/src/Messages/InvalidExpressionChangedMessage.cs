namespace Cyravex.Business.ProductDefinition.Messages
{
    /// <summary>
    /// This is an empty class, which tells the invalid addon, that an invalid expression has changed 
    /// (meaning removed, added, changed content)
    /// For performance reasons whoever sends the message should bulk the messages, because this message triggers a reevaluation of all elements that are in the addon group that does show (active count > 0).
    /// </summary>
    public class InvalidExpressionChangedMessage
    {
    }
}
