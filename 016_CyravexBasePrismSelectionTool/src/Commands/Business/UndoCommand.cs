using System.Collections.Generic;
using Cyravex.Messaging;
using Cyravex.Transaction;


namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    /// <summary>
    /// Undos the last Command of the UndoRedoStack
    /// </summary>
    public class UndoCommand : UndoRedoCommandBase
    {
        /// <summary>
        /// Transaction context of one command
        /// </summary>
        protected override string CommandActionContext
        {
            get { return "Undo"; }
        }

        /// <summary>
        /// Determines if we can revert anything to reverse 
        /// </summary>
        /// <param name="parameter">param is not used here</param>
        /// <returns>true if executable false if not</returns>
        protected override bool CanExecuteInternal(object parameter)
        {
            // Undo needs an open solution as well as something on the undo stack.
            return null != SolutionGraph.GetSolution() && UndoRedoService.CanUndo;
        }

        /// <summary>
        /// The parameter is not checked
        /// </summary>
        /// <param name="parameter">not used</param>
        /// <returns>always true</returns>
        protected override bool CheckExecuteParameter(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Executes the command
        /// </summary>
        /// <param name="parameter">Not used</param>
        /// <returns>List of changed objects</returns>
        protected override CommandResult ExecuteInternal(object parameter)
        {
            // The result is built before undoing, so it reflects the patch group being reverted.
            CommandResult result = GetCommandResult();
            UndoRedoService.Undo();
            return
                result;
        }
    }
}
