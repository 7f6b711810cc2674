using System;
using Cyravex.Base.AppComponents.Rules;
using Cyravex.Base.ValueObjects.PatchGroups;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Transaction;
using Cyravex.Undo;
using Cyravex.Rule;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Services
{
    /// <summary>
    /// Keeps at most ten undo steps, each storing the violation state before and after the change
    /// so undo and redo can restore it.
    /// </summary>
    public class UndoRedoService : IUndoRedoService
    {

        public UndoRedoService(IViolationReceiver violation)
        {
            _violation = violation;
            // Subscribed for the whole life of the service; nothing unsubscribes.
            _violation.RuleStateChanged += OnStateChanged;

            _manager.CurrentPatchGroupChanged += RaiseChanged;
        }

        private void OnStateChanged(object sender, RuleStateChangedEventArgs e)
        {
            // Work around for the corner case where the rules event are raised after recordings has ended
            PatchGroupState? state = CurrentPatchGroup?.State;
            // Only fills the after-state once, so the first rule event after recording fixes it
            // and later events do not overwrite it.
            if (state?.ViolationsStateAfter == null)
            {
                if (state != null)
                    state.ViolationsStateAfter = (_violation as IStateSerializable)?.SerializeState();
            }
        }


        private void RaiseChanged(GraphPatchGroup patchGroup) => CurrentPatchGroupChanged?.Invoke(patchGroup);

        private readonly IViolationReceiver _violation;
        private readonly UndoRedoManager<GraphPatchGroup> _manager = new UndoRedoManager<GraphPatchGroup>(10);

        /// <summary>
        /// Gets called with the new current PatchGroup after this instance raised a change.
        /// </summary>
        public event Action<GraphPatchGroup> CurrentPatchGroupChanged;

        /// <summary>
        /// Revert the state of <see cref="IViolationReceiver"/> if the state is set
        /// </summary>
        /// <param name="state">The state to revert</param>
        private void RestoreViolationsState(string? state)
        {
            // A null state leaves the current violations untouched; a receiver that is not
            // IStateSerializable is never restored.
            if (state != null)
                (_violation as IStateSerializable)?.DeserializeState(state);
        }

        public void Clear()
        {
            _manager.Clear();
        }

        public void ClearRedoPatchGroups()
        {
            _manager.ClearRedoPatchGroups();
        }

        /// <summary>
        /// Gets the next applicable patch group
        /// </summary>
        public GraphPatchGroup NextPatchGroup => _manager.NextPatchGroup;

        /// <summary>
        /// Gets whether actions can be redone (see <see cref="Redo"/>).
        /// </summary>
        public bool CanRedo => _manager.CanRedo;

        /// <summary>
        /// Gets whether actions can be undone (see <see cref="Undo"/>).
        /// </summary>
        public bool CanUndo => _manager.CanUndo;

        /// <summary>
        /// Gets the currently active <see cref="GraphPatchGroup"/>.
        /// </summary>
        public GraphPatchGroup CurrentPatchGroup => _manager.CurrentPatchGroup;

        /// <summary>
        /// Adds a new undo step.
        /// All changes recorded by the <see cref="ITransactionRecordingStrategy"/> in the transaction and all changes in the graph itself are added to the current <see cref="GraphPatchGroup"/>.
        /// </summary>
        public void AddUndoStep(ISolutionGraph graph, Transaction<TransactionContext, IEnumerable<object>> transaction, string? state)
        {
            // The after-state starts as null and is filled later by OnStateChanged once the rules
            // report their new state.
            var patchGroup = new GraphPatchGroup();
            patchGroup.State.TextId = transaction.Context?.Id;
            patchGroup.State.InverseActionMessage = transaction.Context?.InverseAction;
            patchGroup.State.ViolationsStateBefore = state;
            patchGroup.State.ViolationsStateAfter = null;

            // The value object order is important
            // Add current changes of the item to undo.
            patchGroup.AddFromPatchValue(graph);


            // Add changes from the transaction recording which is done by the user (re-changing items etc).
            var objectsInfo = transaction.RecordingStrategy.RecordedObjects.ToList();
            // The recorded objects are copied to a list before being added, so later recording
            // does not change this step.
            patchGroup.AddFromRecordedObjects(objectsInfo);
            
            _manager.AddPatchGroup(patchGroup);
        }

        /// <summary>
        /// Redoes the last action.
        /// </summary>
        public void Redo()
        {
            _manager.Redo();
            // Falls back to the before-state when no rule event arrived after the step was
            // recorded.
            var state = CurrentPatchGroup.State.ViolationsStateAfter ?? CurrentPatchGroup.State.ViolationsStateBefore;
            RestoreViolationsState(state);
        }

        /// <summary>
        /// Undoes the last action.
        /// </summary>
        public void Undo()
        {
            // Memorize the state if before changing the states to undo
            string? state = CurrentPatchGroup.State.ViolationsStateBefore;

            _manager.Undo();

            RestoreViolationsState(state);
        }
    }
}
