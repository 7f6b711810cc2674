/*
 * Declares undo and redo over GraphPatchGroup values. AddUndoStep records a solution-graph
 * transaction with a state string, and CurrentPatchGroupChanged hands its handlers the new current
 * group.
 */
using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Transaction;

namespace Cyravex.Base.Services
{
    public interface IUndoRedoService
    {
        bool CanRedo { get; }
        bool CanUndo { get; }
        GraphPatchGroup CurrentPatchGroup { get; }
        GraphPatchGroup NextPatchGroup { get; }

        void AddUndoStep(ISolutionGraph graph,
            Transaction<TransactionContext, IEnumerable<object>> transaction, string state);
        void Clear();
        void ClearRedoPatchGroups();
        void Redo();
        void Undo();

        event Action<GraphPatchGroup> CurrentPatchGroupChanged;
    }
}
