using Cyravex.Plugin;
using System;
using System.Windows.Input;

namespace Desktop.Common.Infrastructure.Commons;

/// <summary>
/// Technology specific implementation of <c>ICommandProvider</c>.
/// </summary>
public class CommandProvider : ICommandProvider
{
    /// <summary>
    /// Implements the <see cref="ICommandProvider"/> interface.
    /// </summary>
    /// <param name="name">Name of the Command.</param>
    /// <param name="action">The Action that is to be performed.</param>
    /// <returns>Returns a <see cref="SizerCommand"/>instance that holds the transaction information, 
    /// determines if the command can be executed, and encapsulates the Action that is performed when this command is executed.</returns>
    public ICommand Create(string name, Action<IGraph> action)
    {
        // Each call builds a new command, so the name and action are bound per command and never
        // shared between callers.
        return new SizerCommand(name, action);
    }
}
