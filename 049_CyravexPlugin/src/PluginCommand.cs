using Cyravex.Graph.Algorithms;
using Cyravex.Messaging;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Transaction;
using JetBrains.Annotations;
using System.Windows.Input;

namespace Cyravex.Plugin
{
    /// <summary>
    /// Base class for commands used within a client plugin. 
    /// </summary>
    [PublicAPI]
    public abstract class PluginCommand : ICommand
    {
        /// <summary>
        /// The write accessor handed to ExecuteInternal. Changes made through it are recorded
        /// within the open transaction.
        /// </summary>
        private readonly IGraph _graphAccessor;
        private readonly IPluginTextProvider _pluginTextProvider;
        private readonly IReadOnlyGraph _readOnlyGraph;
        private readonly Cyravex.Business.SelectionTool.Model.ISolutionGraph _solutionGraph;
        private readonly IGraphTransactionAccessor _transactionAccessor;
        private readonly ITextProvider<string> _textProvider;

        /// <summary>
        /// Serves two purposes: it is the text id of the transaction title, and it is part of the
        /// logger and transaction context name.
        /// </summary>
        protected virtual string TransactionTextId { get; } = "PluginCommand.Change";

        /// <summary>
        /// Creates a new PluginCommand
        /// </summary>
        protected PluginCommand()
        {
            // Resolves its dependencies through the global ServiceLocator, so the host container
            // must be running before any command is constructed.
            _transactionAccessor = ServiceLocator.Current.GetInstance<IGraphTransactionAccessor>();
            var accessorFactory = ServiceLocator.Current.GetInstance<IGraphAccessorFactory>();
            _solutionGraph = ServiceLocator.Current.GetInstance<Cyravex.Business.SelectionTool.Model.ISolutionGraph>();
            _textProvider = ServiceLocator.Current.GetInstance<ITextProvider<string>>();
            _pluginTextProvider = ServiceLocator.Current.GetInstance<IPluginTextProvider>();

            var accessorServices = ServiceLocator.Current.GetInstance<IGraphAccessorServices>();
            _graphAccessor = accessorFactory.CreateWriteAccessor(accessorServices);
            _readOnlyGraph = accessorFactory.CreateReadAccessor(accessorServices);

            // Reading CommandContext here calls the virtual TransactionTextId before the subclass
            // constructor has run. An override that depends on subclass state will see that state
            // uninitialized.
            Logger = LogManager.GetLogger(CommandContext);
        }
        
        /// <summary>
        /// Takes its dependencies directly instead of through ServiceLocator. Logger is not set
        /// here and stays null, which is why the calls below use Logger?.
        /// </summary>
        internal PluginCommand(IGraphTransactionAccessor transactionAccessor, IReadOnlyGraph readOnlyGraph, IGraph graph, 
            Cyravex.Business.SelectionTool.Model.ISolutionGraph solutionGraph, ITextProvider<string> textProvider, IPluginTextProvider pluginTextProvider)
        {
            _transactionAccessor = transactionAccessor;
            _readOnlyGraph = readOnlyGraph;
            _graphAccessor = graph;
            _solutionGraph = solutionGraph;
            _textProvider = textProvider;
            _pluginTextProvider = pluginTextProvider;
        }

        /// <summary>
        /// For example, "My.Cmd, MyAsm, ... PluginCommand.Change". This string names both the
        /// logger and the transaction.
        /// </summary>
        private string CommandContext => GetType().AssemblyQualifiedName + " " + TransactionTextId;

        protected PluginLogger Logger { get; }

        /// <summary>
        /// A new context is built on each read, so the title is translated into the culture in
        /// effect at commit time.
        /// </summary>
        private TransactionContext TransactionsContext => new(_pluginTextProvider.GetText(TransactionTextId, _textProvider.CurrentCulture), null, null);

        /// <summary>
        /// Raises the <see cref="CanExecuteChanged"/> event.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Implement this method to execute your command in the context of the document you passed to TriggeredCommand constructor.
        /// Changes made in that method will be subjects for transaction.
        /// </summary>
        /// <param name="accessor">A document context to execute your command in.</param>
        /// <param name="parameter">Custom data.</param>
        protected abstract void ExecuteInternal(IGraph accessor, object parameter);

        /// <summary>
        /// Implement this method to decide if your command can be executed in the context of the given document. 
        /// You can inspect the document here to decide if your command can be applied to it.
        /// </summary>
        /// <param name="accessor">A document context to perform checks.</param>
        /// <param name="parameter">Custom data.</param>
        /// <returns><c>true</c> if the command can be executed, otherwise <c>false.</c></returns>
        protected abstract bool CanExecuteInternal(IReadOnlyGraph accessor, object parameter);

        /// <summary>
        /// Any object type that is not listed is silently ignored. An object that matches several
        /// types gets each of them stamped.
        /// </summary>
        private void UpdateLastWriteTime(Cyravex.Business.SelectionTool.Model.Identifiable obj)
        {
            if (obj is null)
            {
                return;
            }

            var assocSolution = obj as Cyravex.Business.SelectionTool.Model.Solution;
            var assocDevice = obj as Cyravex.Business.SelectionTool.Model.Device;
            var assocProject = obj as Cyravex.Business.SelectionTool.Model.Project;

            if (assocSolution is not null)
            {
                assocSolution.LastWriteTime = DateTime.Now;
            }

            if (assocProject is not null)
            {
                assocProject.LastWriteTime = DateTime.Now;
            }

            if (assocDevice is not null)
            {
                assocDevice.LastWriteTime = DateTime.Now;
            }
        }

        /// <summary>
        /// Stamps each changed object, its project, and every node that reaches it through incoming
        /// edges. The HashSet makes sure each one is touched only once.
        /// </summary>
        private void UpdateLastWriteTimes(object[] facts)
        {
            var affectedObjects = new HashSet<Cyravex.Business.SelectionTool.Model.Identifiable>();

            foreach (var o in facts.OfType<Cyravex.Business.SelectionTool.Model.Identifiable>())
            {
                // GetProject may return null. UpdateLastWriteTime skips that entry.
                affectedObjects.Add(_solutionGraph.GetProject(o));
                affectedObjects.Add(o);

                foreach (var i in Search<Cyravex.Graph.IGraph, Cyravex.Graph.INode,
                    Cyravex.Graph.IEdge>.BreathFirst.IncomingNodes(_solutionGraph, o).OfType<Cyravex.Business.SelectionTool.Model.Identifiable>()) { affectedObjects.Add(i); }
            }

            foreach (var i in affectedObjects)
            {
                UpdateLastWriteTime(i);
            }
        }

        /// <summary>
        /// Determines if the command can execute.
        /// </summary>
        /// <param name="parameter">Custom data.</param>
        /// <returns>Returns <c>true</c> if the command can execute, otherwise <c>false</c>.</returns>
        public bool CanExecute(object parameter)
        {
            // Always checked against the read-only accessor, so CanExecuteInternal cannot change
            // the graph.
            return CanExecuteInternal(_readOnlyGraph, parameter);
        }

        /// <summary>
        /// Executes the command within a new transaction.
        /// </summary>
        /// <param name="parameter">Custom data.</param>
        public void Execute(object parameter)
        {
            // Execute checks CanExecute again, so a stale UI state cannot run a command that is no
            // longer allowed.
            if (!CanExecute(parameter))
            {
                return;
            }

            _transactionAccessor.OpenTransaction(CommandContext);

            try
            {
                object[] facts;
                // The listener must be disposed before the facts are used, so that all changes
                // from ExecuteInternal have been collected.
                using (var changes = new ChangeTrackingListener(_solutionGraph))
                {
                    ExecuteInternal(_graphAccessor, parameter);
                    facts = changes.GetFacts();
                }

                // The write times are stamped before the rules fire, so these timestamp changes
                // are part of the same transaction and can be rolled back with it.
                UpdateLastWriteTimes(facts);

                // If a rule fails, the whole transaction is discarded. Execute then returns
                // normally, without throwing.
                if (!_transactionAccessor.TryFireAllRules(facts))
                {
                    Logger?.Error($"FireAllRules failed");
                    _transactionAccessor.RollbackTransaction();
                    return;
                }

                // The graph object itself is not counted. If nothing else changed, the transaction
                // is rolled back rather than committing an empty change.
                var affectedSelectables = facts.Except(facts.OfType<Cyravex.Business.SelectionTool.Model.ISolutionGraph>()).ToList();
                if (affectedSelectables.Any())
                {
                    _transactionAccessor.CommitTransaction(TransactionsContext, affectedSelectables);
                }
                else
                {
                    _transactionAccessor.RollbackTransaction();
                }
            }
            catch (Exception e)
            {
                Logger?.Error(e, "Transaction rollback.");
                _transactionAccessor.RollbackTransaction();
                // The transaction is rolled back first and then the exception is rethrown, so the
                // caller still sees the failure.
                throw;
            }
        }

        /// <summary>
        /// Raises when the command execution status changes.
        /// </summary>
        public event EventHandler CanExecuteChanged;
    }
}
