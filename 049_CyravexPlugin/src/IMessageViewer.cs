using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// Provides an interface for displaying <see cref="Message"/> objects.
/// </summary>
[PublicAPI]
public interface IMessageViewer
{
    /// <summary>
    /// Shows the specified <paramref name="messages"/> to the user.
    /// </summary>
    /// <param name="messages">The messages to show.</param>
    void Show(IEnumerable<Message> messages);
}
