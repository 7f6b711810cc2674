using Cyravex.Plugin;
using System;
using System.Windows.Input;

namespace Desktop.Common.Infrastructure.Commons;

/// <summary>
/// An ICommand for Sizer.
/// </summary>
public class SizerCommand : PluginCommand
{
    #region Private Fields

    private readonly string _nameId;
    private readonly Action<IGraph> _action;

    #endregion

    #region Public Methods

    /// <summary>
    /// Runs the action at once as its own transaction, with no parameter.
    /// </summary>
    public static void CreateAndExecute(string nameId, Action<IGraph> action)
    {
        var command = new SizerCommand(nameId, action);
        command.Execute();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SizerCommand"/> class.
    /// </summary>
    /// <param name="nameId">The name identifier.</param>
    /// <param name="action">The action.</param>
    public SizerCommand(string nameId, Action<IGraph> action)
    {
        _nameId = nameId;
        _action = action;
    }

    /// <summary>
    /// Returns a value indicating whether this command can be executed based on a specified accessor.
    /// </summary>
    /// <param name="accessor">The accessor to the data to execute the command on.</param>
    /// <param name="parameter">The parameter.</param>
    /// <returns>
    ///   <c>True</c> if this <see cref="ICommand" /> can be executed; <c>false</c> otherwise.
    /// </returns>
    protected override bool CanExecuteInternal(IReadOnlyGraph accessor, object parameter)
    {
        // This command is always executable. Any guard has to sit inside the action.
        return true;
    }

    protected override void ExecuteInternal(IGraph accessor, object parameter)
    {
        _action(accessor);
    }

    /// <summary>
    /// The name is used as the text id of the undo transaction.
    /// </summary>
    protected override string TransactionTextId => _nameId;

    public void Execute()
    {
        // The base Execute is given a null parameter, and ExecuteInternal ignores it.
        base.Execute(null);
    }

    #endregion
}
