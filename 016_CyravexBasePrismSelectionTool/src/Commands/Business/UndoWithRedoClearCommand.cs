using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Messaging;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

/// <summary>
///     Command to undo the last changes in the <see cref="SolutionGraph">SolutionGraph</see>.
/// </summary>
public class UndoWithRedoClearCommand : UndoRedoCommandBase
{
    #region Fields

    /// <summary>
    /// the action message which is published after the redo has taken place
    /// </summary>
    private IMessage _inverseActionMessage;

    #endregion

    #region Overrides

    /// <summary>
    ///     Context for command transaction.
    /// </summary>
    /// <value>
    ///     The command action context.
    /// </value>
    protected override string CommandActionContext => "UndoWithRedoClear";

    /// <summary>
    ///     An optional action after the command was executed.
    /// </summary>
    protected override void ActionAfterTransactionContextAction()
    {
        // Unlike the base class, this override never reselects the project, so a selection removed
        // by the undo is left as it is.
        CommandService.RaiseContextChanged();
        Messenger.Publish(_inverseActionMessage);
    }

    /// <summary>
    ///     Define if the command can be actually executed.
    /// </summary>
    /// <returns>
    ///     True if command can be executed, otherwise false.
    /// </returns>
    protected override bool CanExecuteInternal(object? parameter) => null != SolutionGraph.GetSolution() && UndoRedoService.CanUndo;

    /// <summary>
    ///     Checks the execute parameter.
    /// </summary>
    /// <param name="parameter">The execute parameter. Raise an exception if incorrect.
    /// If not needed then no parameter should be passed.</param>
    /// <exception cref="T:Commands.Exceptions.CommandException">
    ///     Parameter is incorrect.
    /// </exception>
    protected override bool CheckExecuteParameter(object? parameter)
    {
        return true;
    }

    /// <summary>
    ///     Executes this command, performing the actions necessary that defines this command.
    /// </summary>
    /// <returns>
    ///     Returns a CommandResult if the command executes successfully, otherwise null.
    /// </returns>
    /// <exception cref="Commands.Exceptions.CommandException">When the command fails, an exception is thrown.</exception>
    protected override CommandResult ExecuteInternal(object? parameter)
    {
        // The identifiables are gathered before the undo runs, because the undo moves
        // CurrentPatchGroup and the facts must describe the group being reverted.
        var identifiables = GetIdentifiableFromPatchGroup(UndoRedoService.CurrentPatchGroup).ToList();
        var facts = ExtendsFacts(new HashSet<object>(identifiables));

        // With nothing to undo the facts are still returned, but no message is stored and nothing
        // is undone or cleared.
        if (null == UndoRedoService.CurrentPatchGroup)
        {
            return new CommandResult { Facts = facts };
        }

        // The inverse message is read here because after Undo the current patch group is a
        // different one; it is published later in ActionAfterTransactionContextAction.
        _inverseActionMessage = UndoRedoService.CurrentPatchGroup.State.InverseActionMessage;

        UndoRedoService.Undo();
        // Clearing runs after Undo, so the group just reverted cannot be redone either; the undo
        // is final.
        UndoRedoService.ClearRedoPatchGroups();

        return new CommandResult
        {
            Facts = facts
        };
    }

    #endregion
}
