using System;

namespace Cyravex.Undo
{
    /// <summary>
    /// Describes am manager which serves as an undo and redo-handler that calls patches that are then affecting the overall application state.
    /// </summary>
    public interface IUndoRedoManager<TPatchGroup> where TPatchGroup : IPatchGroup
    {
        /// <summary>
        /// Occurs when a new current patch group has been set i.e. when an action was performed (undo or redo) or a new patch group has been added..
        /// </summary>
        event Action<TPatchGroup> CurrentPatchGroupChanged;


        /// <summary>
        /// Adds a patch action group to the undo stack and invokes the patch group operations triggered by the <see cref="IPatchGroup.CallPatchActions"/> notifying <see cref="CurrentPatchGroupChanged"/>.
        /// </summary>
        /// <param name="patchGroup"></param>
        void AddPatchGroup(TPatchGroup patchGroup);


        /// <summary>
        /// Gets a value that indicates if the inverse operations (redo) of the undo-patch-actions can be performed.
        /// </summary>
        bool CanRedo { get; }


        /// <summary>
        /// Gets a value that indicates if the patch actions (undo) can be performed.
        /// </summary>
        bool CanUndo { get; }


        /// <summary>
        /// Gets the current undo action.
        /// </summary>
        TPatchGroup CurrentPatchGroup { get; }


        /// <summary>
        /// Gets or sets the amount of possible undo operations.
        /// </summary>
        int MaxPatchGroupCount { get; set; }


        /// <summary>
        /// Clears undo and redo stack.
        /// </summary>
        void Clear();


        /// <summary>
        /// Clears the redo stack.
        /// </summary>
        void ClearRedoPatchGroups();


        /// <summary>
        /// Calls the redo action from the current undo action and then decreases its internal current undo index.
        /// </summary>
        void Redo();


        /// <summary>
        /// Calls the next undo action and then increases its internal current undo index.
        /// </summary>
        void Undo();
    }
}
