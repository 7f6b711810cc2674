// A command that a plug-in offers on its group in the project tree and views (written from its implementers and callers).
using System.Windows.Input;
using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// A command that a plugin offers for one of its extensible groups; the host shows it where <see cref="Locations"/> says.
/// </summary>
[PublicAPI]
public interface IProjectTreeCommand : IProjectTreeItem
{
    /// <summary>
    /// The command run with the extensible group as its parameter.
    /// </summary>
    ICommand Command { get; }

    CommandLocations Locations { get; }

    /// <summary>
    /// A command stands in the project tree beside the devices and groups (the plug-in types add it to their sub-tree,
    /// the navigation tells it apart by this interface); it is known there by its text id.
    /// </summary>
    string IProjectTreeItem.Id => TextId;
}
