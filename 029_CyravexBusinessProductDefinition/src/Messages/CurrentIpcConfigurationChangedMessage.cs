namespace Cyravex.Business.ProductDefinition.Messages
{
    /// <summary>
    /// This is an empty class, which tells the IPC module, that the current configuration has changed
    /// </summary>
    public class CurrentIpcConfigurationChangedMessage
    {
    }
}
