// A command that a plug-in offers on its group in the project tree and views (written from its implementers and callers).
using System.Windows.Input;
using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// A command that a plugin offers for one of its extensible groups; the host shows it where <see cref="Locations"/> says.
/// </summary>
[PublicAPI]
public interface IProjectTreeCommand
{
    /// <summary>
    /// The command run with the extensible group as its parameter.
    /// </summary>
    ICommand Command { get; }

    CommandLocations Locations { get; }

    string TextId { get; }

    object Icon { get; }

    object LargeIcon { get; }

    bool IsVisible(IReadOnlyExtensibleGroup group);
}
