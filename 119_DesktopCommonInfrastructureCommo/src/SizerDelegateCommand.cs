using Cyravex.Plugin;
using System;
using System.Windows.Input;

namespace Desktop.Common.Infrastructure.Commons;

/// <summary>
/// An ICommand that delegates its execution and its availability check to the given functions.
/// </summary>
public class SizerDelegateCommand : PluginCommand
{
    private readonly Action<IGraph, object> _execute;
    private readonly Func<IReadOnlyGraph, object, bool> _canExecute;

    /// <summary>
    /// Initializes a new instance of the <see cref="SizerDelegateCommand"/> class.
    /// </summary>
    /// <param name="transactionTextId">The transaction text id.</param>
    /// <param name="execute">The action.</param>
    /// <param name="canExecute">The condition.</param>
    public SizerDelegateCommand(string transactionTextId, Action<IGraph, object> execute, Func<IReadOnlyGraph, object, bool> canExecute)
    {
        // The transaction text id labels the undoable step.
        TransactionTextId = transactionTextId;
        _execute = execute;
        _canExecute = canExecute;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SizerDelegateCommand"/> class.
    /// </summary>
    /// <param name="transactionTextId">The transaction text id.</param>
    /// <param name="execute">The action.</param>
    public SizerDelegateCommand(string transactionTextId, Action<IGraph, object> execute)
    {
        TransactionTextId = transactionTextId;
        // No condition is given, so _canExecute stays null and CanExecuteInternal treats the
        // command as always executable.
        _execute = execute;
    }

    protected override string TransactionTextId { get; }

    protected override bool CanExecuteInternal(IReadOnlyGraph accessor, object parameter)
    {
        if (_canExecute == null)
        {
            return true;
        }

        return _canExecute(accessor, parameter);
    }

    protected override void ExecuteInternal(IGraph accessor, object parameter)
    {
        // The command parameter is passed on unchanged to the delegate.
        _execute(accessor, parameter);
    }
}
