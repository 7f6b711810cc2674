/*
 * Builds commands that run actions on an IGraph, and can also run such actions directly. Each
 * command or direct run is tied to a transaction text id. In delegate commands, the execute action
 * takes a command parameter, and the optional canExecute check sees only a read-only graph, so
 * that check cannot change the graph.
 */
using System;
using System.Windows.Input;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Common
{
    public interface IPluginCommandFactory
    {
        ICommand CreateCommand(IPluginCommandAbstraction abstractedPluginCommand);
        ICpdPluginCommand CreateCpdPluginCommand(Action<IGraph> action, string defaultTransactionId);
        /// <summary>
        /// Same as the overload above, but the command yields the function's result.
        /// </summary>
        ICpdPluginCommand<TResult> CreateCpdPluginCommand<TResult>(Func<IGraph, TResult> func, string defaultTransactionId);
        ICommand CreateDelegateCommand(Action<IGraph, object> execute, Func<IReadOnlyGraph, object, bool>? canExecute);
        ICommand CreateDelegateCommand(Action<IGraph, object> execute);
        ICommand CreateDelegateCommand(Action<IGraph, object> execute, Func<IReadOnlyGraph, object, bool>? canExecute, string transactionTextId);
        ICommand CreateDelegateCommand(Action<IGraph, object> execute, string transactionTextId);
        void Execute(Action<IGraph> action, string transactionTextId);
        /// <summary>
        /// Runs the function at once and returns what it yields from the graph.
        /// </summary>
        TResult Execute<TResult>(Func<IGraph, TResult> action, string transactionTextId);
        IParamterizedCpdPluginCommand CreateParametrizedCpdPluginCommand(Action<IGraph, object> action, string defaultTransactionId);
        /// <summary>
        /// Wraps an existing command abstraction instead of a delegate.
        /// </summary>
        IParamterizedCpdPluginCommand CreateParametrizedCpdPluginCommand(IPluginCommandAbstraction abstractedPluginCommand);
    }
}
