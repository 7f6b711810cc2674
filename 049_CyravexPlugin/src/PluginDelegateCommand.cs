using Cyravex.Messaging;
using Cyravex.Text;
using Cyravex.Transaction;
using JetBrains.Annotations;
using Input = System.Windows.Input;

namespace Cyravex.Plugin
{
    /// <summary>
    /// A delegate command for use with plugins
    /// </summary>
    [PublicAPI]
    public sealed class PluginDelegateCommand : PluginCommand
    {
        /// <summary>
        /// Null when no canExecute delegate was supplied, in which case the command can always
        /// execute.
        /// </summary>
        private readonly Func<IReadOnlyGraph, object, bool> _canExecute;
        private readonly Action<IGraph, object> _execute;

        /// <summary>
        /// Creates a new PluginDelegateCommand
        /// </summary>
        /// <param name="execute">The action to execute when the command is triggered.</param>
        /// <param name="canExecute">Determines if the command can execute.</param>
        /// <exception cref="ArgumentNullException">If the given execute or canExecute delegate is null.</exception>
        public PluginDelegateCommand(Action<IGraph, object> execute, Func<IReadOnlyGraph, object, bool> canExecute)
        {
            // Rejects null delegates at construction time, so a missing delegate fails here rather
            // than when the command is first executed.
            ArgumentNullException.ThrowIfNull(execute, nameof(execute));
            ArgumentNullException.ThrowIfNull(canExecute, nameof(canExecute));

            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// Used with injected dependencies instead of ServiceLocator. It applies the same null
        /// checks as the public constructor.
        /// </summary>
        internal PluginDelegateCommand(Action<IGraph, object> execute, Func<IReadOnlyGraph, object, bool> canExecute, IGraphTransactionAccessor transactionAccessor, IReadOnlyGraph readOnlyGraph, IGraph graph
            , Cyravex.Business.SelectionTool.Model.ISolutionGraph solutionGraph, ITextProvider<string> textProvider, IPluginTextProvider pluginTextProvider) 
            : base(transactionAccessor, readOnlyGraph, graph, solutionGraph, textProvider, pluginTextProvider)
        {
            ArgumentNullException.ThrowIfNull(execute, nameof(execute));
            ArgumentNullException.ThrowIfNull(canExecute, nameof(canExecute));

            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// Creates a new PluginDelegateCommand
        /// </summary>
        /// <param name="execute">
        /// The action to execute when the command is triggered.
        /// </param>
        /// <exception cref="ArgumentNullException">Given execute delegate is null.</exception>
        public PluginDelegateCommand(Action<IGraph, object> execute)
        {
            // With no canExecute delegate given, CanExecuteInternal always returns true.
            ArgumentNullException.ThrowIfNull(execute, nameof(execute));

            _execute = execute;
        }

        internal PluginDelegateCommand(Action<IGraph, object> execute, IGraphTransactionAccessor transactionAccessor, IReadOnlyGraph readOnlyGraph, IGraph graph
            , Cyravex.Business.SelectionTool.Model.ISolutionGraph solutionGraph, ITextProvider<string> textProvider, IPluginTextProvider pluginTextProvider) 
            : base(transactionAccessor, readOnlyGraph, graph, solutionGraph, textProvider, pluginTextProvider)
        {
            ArgumentNullException.ThrowIfNull(execute, nameof(execute));

            _execute = execute;
        }

        protected override bool CanExecuteInternal(IReadOnlyGraph accessor, object parameter)
        {
            // A missing predicate means the command is always enabled.
            if (_canExecute == null) { return true; }
            return _canExecute.Invoke(accessor, parameter);
        }

        protected override void ExecuteInternal(IGraph accessor, object parameter) => _execute.Invoke(accessor, parameter);
    }
}
