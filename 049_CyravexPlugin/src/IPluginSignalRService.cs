using JetBrains.Annotations;

namespace Cyravex.Plugin
{
    /// <summary>
    /// Interface for plugin SignalR service.
    /// Enables plugins to send SignalR events.
    /// </summary>
    [PublicAPI]
    public interface IPluginSignalRService
    {
        /// <summary>
        /// Sends a SignalR event with the given name and data. 
        /// </summary>
        /// <typeparam name="T">The type of the SignalR event's payload.</typeparam>
        /// <param name="methodName">The name of the SignalR event. Example: OrderSubmitted</param>
        /// <param name="data">The payload of the SignalR event. Must be serializable.</param>
        /// <exception cref="ArgumentNullException">If the name is not valid.</exception>
        /// <exception cref="ArgumentException">If the name is null or empty.</exception>
        /// <exception cref="OperationCanceledException">If the token is cancelled.</exception>
        /// <exception cref="AccessDeniedException">If the token is not set.</exception>
        /// <exception cref="InvalidDataException">If the backend server returned a non-success result.</exception>
        /// <exception cref="Exception">If an internal error occured.</exception>
        /// <example>
        /// <code>
        /// await pluginSignalRService.SendAsync("OrderSubmitted", new OrderSubmittedEvent(...));
        /// </code>
        /// </example>
        public System.Threading.Tasks.Task SendAsync<T>(string methodName, T data);
    }
}
