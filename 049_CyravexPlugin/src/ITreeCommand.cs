// A project tree item that carries a command (written from its callers: the predefined-command wrapper and the plug-in commands).
using System.Windows.Input;

namespace Cyravex.Plugin;

/// <summary>
/// An item of the project tree that runs <see cref="Command"/> with its extensible group as the parameter.
/// </summary>
public interface ITreeCommand
{
    ICommand Command { get; }
}
