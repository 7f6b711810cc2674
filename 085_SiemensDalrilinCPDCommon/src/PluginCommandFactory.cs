// Missing type of this part, written from its callers (089's CpdDesktopPlugin and main circuit module, 092's rename of a
// load feeder): the designer's commands, each run in its own transaction of the shell's plug-in command.
using System;
using System.Windows.Input;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// Creates the designer's commands on the shell's <see cref="PluginCommand"/>: executing one opens a transaction
    /// named by its text id, runs the action on the writable graph and commits.
    /// </summary>
    public class PluginCommandFactory : IPluginCommandFactory
    {
        /// <summary>
        /// The abstraction's Execute and CanExecute are bound as delegates and its
        /// TransactionTextId is read once here, so a later change of that text id on the
        /// abstraction is not seen by the command.
        /// </summary>
        public ICommand CreateCommand(IPluginCommandAbstraction abstractedPluginCommand)
        {
            return new TransactionCommand(abstractedPluginCommand.Execute, abstractedPluginCommand.CanExecute,
                abstractedPluginCommand.TransactionTextId);
        }

        /// <summary>
        /// The void action is wrapped as a function returning null, so void and result-returning
        /// commands share one implementation with object as result type.
        /// </summary>
        public ICpdPluginCommand CreateCpdPluginCommand(Action<IGraph> action, string defaultTransactionId)
        {
            return new CpdPluginCommand<object>(graph =>
            {
                action(graph);
                return null;
            }, defaultTransactionId);
        }

        /// <summary>
        /// Nothing runs here; the function runs only when the returned command is executed.
        /// </summary>
        public ICpdPluginCommand<TResult> CreateCpdPluginCommand<TResult>(Func<IGraph, TResult> func, string defaultTransactionId)
        {
            return new CpdPluginCommand<TResult>(func, defaultTransactionId);
        }

        /// <summary>
        /// A null canExecute makes the command always executable; a null text id leaves the shell's
        /// default transaction text.
        /// </summary>
        public ICommand CreateDelegateCommand(Action<IGraph, object> execute, Func<IReadOnlyGraph, object, bool>? canExecute)
        {
            return new TransactionCommand(execute, canExecute, null);
        }

        /// <summary>
        /// The remaining overloads only fill in null for the missing check or text id.
        /// </summary>
        public ICommand CreateDelegateCommand(Action<IGraph, object> execute)
        {
            return new TransactionCommand(execute, null, null);
        }

        public ICommand CreateDelegateCommand(Action<IGraph, object> execute, Func<IReadOnlyGraph, object, bool>? canExecute,
            string transactionTextId)
        {
            return new TransactionCommand(execute, canExecute, transactionTextId);
        }

        public ICommand CreateDelegateCommand(Action<IGraph, object> execute, string transactionTextId)
        {
            return new TransactionCommand(execute, null, transactionTextId);
        }

        /// <summary>
        /// Builds a one-off command and runs it at once in a new transaction named by
        /// transactionTextId.
        /// </summary>
        public void Execute(Action<IGraph> action, string transactionTextId)
        {
            CreateCpdPluginCommand(action, transactionTextId).ExecuteAsNewPluginCommand();
        }

        /// <summary>
        /// Same, handing the function's result back out of the transaction.
        /// </summary>
        public TResult Execute<TResult>(Func<IGraph, TResult> action, string transactionTextId)
        {
            return CreateCpdPluginCommand(action, transactionTextId).ExecuteAsNewPluginCommand();
        }

        /// <summary>
        /// No check is given, so CanExecute of this command is always true.
        /// </summary>
        public IParamterizedCpdPluginCommand CreateParametrizedCpdPluginCommand(Action<IGraph, object> action, string defaultTransactionId)
        {
            return new ParameterizedCpdPluginCommand(action, null, defaultTransactionId);
        }

        /// <summary>
        /// Keeps the abstraction's check, unlike the action-only overload above.
        /// </summary>
        public IParamterizedCpdPluginCommand CreateParametrizedCpdPluginCommand(IPluginCommandAbstraction abstractedPluginCommand)
        {
            return new ParameterizedCpdPluginCommand(abstractedPluginCommand.Execute, abstractedPluginCommand.CanExecute,
                abstractedPluginCommand.TransactionTextId);
        }

        /// <summary>
        /// One shell command: its transaction carries the given text id (the shell's default without one).
        /// </summary>
        private sealed class TransactionCommand : PluginCommand
        {
            private readonly Action<IGraph, object> m_Execute;
            private readonly Func<IReadOnlyGraph, object, bool>? m_CanExecute;
            private readonly string m_TransactionTextId;

            public TransactionCommand(Action<IGraph, object> execute, Func<IReadOnlyGraph, object, bool>? canExecute,
                string transactionTextId)
            {
                // A null execute fails here at creation rather than when the command runs.
                m_Execute = execute ?? throw new ArgumentNullException(nameof(execute));
                m_CanExecute = canExecute;
                m_TransactionTextId = transactionTextId;
            }

            /// <summary>
            /// A null text id falls back to the base class's text id.
            /// </summary>
            protected override string TransactionTextId => m_TransactionTextId ?? base.TransactionTextId;

            /// <summary>
            /// The shell passes the writable graph; the parameter goes through unchanged.
            /// </summary>
            protected override void ExecuteInternal(IGraph accessor, object parameter) => m_Execute(accessor, parameter);

            /// <summary>
            /// The ?? true turns a missing check into executable, while a check returning false
            /// still blocks execution.
            /// </summary>
            protected override bool CanExecuteInternal(IReadOnlyGraph accessor, object parameter) =>
                m_CanExecute?.Invoke(accessor, parameter) ?? true;
        }

        /// <summary>
        /// Each ExecuteAsNewPluginCommand call builds a fresh TransactionCommand, so runs share
        /// only the function and the default transaction id.
        /// </summary>
        private sealed class CpdPluginCommand<TResult> : ICpdPluginCommand<TResult>
        {
            private readonly Func<IGraph, TResult> m_Func;
            private readonly string m_DefaultTransactionId;

            public CpdPluginCommand(Func<IGraph, TResult> func, string defaultTransactionId)
            {
                m_Func = func ?? throw new ArgumentNullException(nameof(func));
                m_DefaultTransactionId = defaultTransactionId;
            }

            /// <summary>
            /// The cast selects the two-argument overload; a bare null would be ambiguous between
            /// the Action&lt;IGraph&gt; and Action&lt;IGraph, TResult&gt; overloads.
            /// </summary>
            public TResult ExecuteAsNewPluginCommand() => ExecuteAsNewPluginCommand(m_DefaultTransactionId, (Action<IGraph, TResult>)null);

            public TResult ExecuteAsNewPluginCommand(Action<IGraph> thenAction) =>
                ExecuteAsNewPluginCommand(m_DefaultTransactionId, thenAction);

            public TResult ExecuteAsNewPluginCommand(Action<IGraph, TResult> thenAction) =>
                ExecuteAsNewPluginCommand(m_DefaultTransactionId, thenAction);

            public TResult ExecuteAsNewPluginCommand(string transactionId) =>
                ExecuteAsNewPluginCommand(transactionId, (Action<IGraph, TResult>)null);

            /// <summary>
            /// The one-argument follow-up is adapted to the two-argument form and ignores the
            /// result; a null thenAction becomes a no-op.
            /// </summary>
            public TResult ExecuteAsNewPluginCommand(string transactionId, Action<IGraph> thenAction) =>
                ExecuteAsNewPluginCommand(transactionId, (graph, _) => thenAction?.Invoke(graph));

            /// <summary>
            /// Core path: m_Func and then thenAction run on the same graph inside one transaction,
            /// and the result leaves through the captured local, which stays default(TResult)
            /// unless the wrapped action actually ran.
            /// </summary>
            public TResult ExecuteAsNewPluginCommand(string transactionId, Action<IGraph, TResult> thenAction)
            {
                TResult result = default;
                // No check is passed, and transactionId ?? m_DefaultTransactionId falls back to
                // the creation default; if both are null, TransactionCommand falls back to the
                // shell's default text.
                new TransactionCommand((graph, _) =>
                {
                    result = m_Func(graph);
                    thenAction?.Invoke(graph, result);
                }, null, transactionId ?? m_DefaultTransactionId).Execute(null);
                return result;
            }

            /// <summary>
            /// Runs on a graph the caller already holds, without opening a transaction; meant for
            /// use inside an existing command.
            /// </summary>
            public TResult Execute(IGraph graph) => m_Func(graph);

            /// <summary>
            /// The non-generic interface members forward to the generic ones and drop the result.
            /// </summary>
            void ICpdPluginCommand.ExecuteAsNewPluginCommand() => ExecuteAsNewPluginCommand();

            void ICpdPluginCommand.ExecuteAsNewPluginCommand(Action<IGraph> thenAction) => ExecuteAsNewPluginCommand(thenAction);

            void ICpdPluginCommand.ExecuteAsNewPluginCommand(string transactionId) => ExecuteAsNewPluginCommand(transactionId);

            void ICpdPluginCommand.ExecuteAsNewPluginCommand(string transactionId, Action<IGraph> thenAction) =>
                ExecuteAsNewPluginCommand(transactionId, thenAction);

            void ICpdPluginCommand.Execute(IGraph graph) => Execute(graph);
        }

        private sealed class ParameterizedCpdPluginCommand : IParamterizedCpdPluginCommand
        {
            private readonly Action<IGraph, object> m_Action;
            private readonly Func<IReadOnlyGraph, object, bool>? m_CanExecute;
            private readonly string m_DefaultTransactionId;

            public ParameterizedCpdPluginCommand(Action<IGraph, object> action, Func<IReadOnlyGraph, object, bool>? canExecute,
                string defaultTransactionId)
            {
                m_Action = action ?? throw new ArgumentNullException(nameof(action));
                m_CanExecute = canExecute;
                m_DefaultTransactionId = defaultTransactionId;
            }

            public void ExecuteAsNewPluginCommand(object parameter) =>
                ExecuteAsNewPluginCommand(parameter, m_DefaultTransactionId, null);

            public void ExecuteAsNewPluginCommand(object parameter, Action<IGraph> thenAction) =>
                ExecuteAsNewPluginCommand(parameter, m_DefaultTransactionId, thenAction);

            public void ExecuteAsNewPluginCommand(object parameter, string transactionId) =>
                ExecuteAsNewPluginCommand(parameter, transactionId, null);

            public void ExecuteAsNewPluginCommand(object parameter, string transactionId, Action<IGraph> thenAction)
            {
                // Unlike the generic command the check is passed on, so the shell's CanExecute
                // governs whether the action runs; thenAction follows in the same transaction.
                new TransactionCommand((graph, p) =>
                {
                    m_Action(graph, p);
                    thenAction?.Invoke(graph);
                }, m_CanExecute, transactionId ?? m_DefaultTransactionId).Execute(parameter);
            }

            /// <summary>
            /// Direct run on a caller's graph: no transaction and no check.
            /// </summary>
            public void Execute(IGraph graph, object parameter) => m_Action(graph, parameter);

            /// <summary>
            /// Asks the check (if any) on the shell's read-only graph, as the shell's command does.
            /// </summary>
            public bool CanExecute(object parameter) =>
                new TransactionCommand(m_Action, m_CanExecute, m_DefaultTransactionId).CanExecute(parameter);
        }
    }
}
