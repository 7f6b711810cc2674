/*
 * Creates a named ICommand from an action that takes the graph.
 */
using System;
using System.Windows.Input;

using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.Commons;

public interface ICommandProvider
{
    ICommand Create(string name, Action<IGraph> action);
}
