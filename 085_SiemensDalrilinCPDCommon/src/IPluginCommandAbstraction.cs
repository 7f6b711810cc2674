using Cyravex.Plugin;
using System;

namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// A command with a parameter; the ExecuteAsNewPluginCommand overloads run it as a transaction
    /// of its own.
    /// </summary>
    public interface IParamterizedCpdPluginCommand<in TParameter>
    {
        /// <summary>
        /// Executes an <see cref="IGraphEditor" /> to modify the provided <see cref="accessor" /> at its own, creating
        /// a new instance and completes also the transaction.
        /// </summary>
        /// <param name="parameter">The parameter provided to the apply function which will be invoked on the <see cref="IGraphEditor" />.</param>
        void ExecuteAsNewPluginCommand(TParameter parameter);

        /// <summary>
        /// Also calls the given action with the graph after the change.
        /// </summary>
        void ExecuteAsNewPluginCommand(TParameter parameter, Action<IGraph> thenAction);

        /// <summary>
        /// Uses the given transaction id.
        /// </summary>
        void ExecuteAsNewPluginCommand(TParameter parameter, string transactionId);

        /// <summary>
        /// Uses the given transaction id and then calls the action.
        /// </summary>
        void ExecuteAsNewPluginCommand(TParameter parameter, string transactionId, Action<IGraph> thenAction);

        /// <summary>
        /// Executes the modification on the provided <see cref="accessor" /> (only for adhoc editing - does not create a new instance and does not complete the transaction).
        /// </summary>
        /// <param name="parameter">The parameter provided to the apply function which will be invoked on the <see cref="IGraphEditor" />.</param>
        void Execute(IGraph graph, TParameter parameter);

        /// <summary>
        /// Takes an untyped parameter, unlike Execute.
        /// </summary>
        bool CanExecute(object parameter);
    }

    /// <summary>
    /// Basic command contract; Execute is handed a writable graph and CanExecute a read-only one.
    /// </summary>
    public interface IPluginCommandAbstraction
    {
        /// <summary>
        /// Id of the transaction text.
        /// </summary>
        string TransactionTextId { get; }

        /// <summary>
        /// Checks against a read-only graph, so the check cannot change the graph.
        /// </summary>
        bool CanExecute(IReadOnlyGraph accessor, object parameter);

        /// <summary>
        /// Runs the command on the writable graph.
        /// </summary>
        void Execute(IGraph accessor, object parameter);
    }
}
