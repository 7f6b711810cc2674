namespace Cyravex.Business.ProductDefinition.Messages
{
    /// <summary>
    /// This is an empty class, which tells the IPC module, that a ListValue description inside Model Ipc has changed
    /// </summary>
    public class ListValueDescriptionChangedMessage
    {
    }
}
