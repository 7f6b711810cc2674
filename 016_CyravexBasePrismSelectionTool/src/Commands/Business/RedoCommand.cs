/*
 * Re-applies the last undone change; it is enabled only while a solution exists and the undo-redo
 * service reports a redo step, and it accepts any parameter.
 */
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

public class RedoCommand : UndoRedoCommandBase
{
    protected override string CommandActionContext => "Redo";

    protected override bool CanExecuteInternal(object parameter)
    {
        return null != SolutionGraph.GetSolution() && UndoRedoService.CanRedo;
    }

    protected override bool CheckExecuteParameter(object parameter)
    {
        return true;
    }

    protected override CommandResult ExecuteInternal(object parameter)
    {
        UndoRedoService.Redo();
        return GetCommandResult();
    }
}
