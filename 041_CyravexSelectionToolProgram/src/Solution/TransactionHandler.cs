/*
 * Wraps a change-tracking transaction with undo support. Begin snapshots the violation receiver's
 * serialized state and opens the transaction. When the transaction completes or is rolled back,
 * that snapshot is handed to the undo service, together with the graph and the transaction, as one
 * undo step. Begin must come before completion or rollback for a snapshot to be recorded;
 * otherwise null is passed.
 */
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.Transaction;

namespace Cyravex.SelectionTool.Program.Solution;

internal class TransactionHandler
{
    private readonly ChangeTrackingManager<TransactionContext, IEnumerable<object>> _change;
    private readonly ISolutionGraph _graph;
    private readonly IUndoRedoService _undo;
    private readonly IStateSerializable? _violation;
    private string _violationsStateBefore;

    public TransactionHandler(
        IUndoRedoService undoRedoService,
        ChangeTrackingManager<TransactionContext, IEnumerable<object>> changeTrackingManager,
        ISolutionGraph solutionGraph,
        IStateSerializable? violationReceiver)
    {
        _change = changeTrackingManager;
        _graph = solutionGraph;
        _undo = undoRedoService;
        _violation = violationReceiver;
    }

    public void Begin(string context)
    {
        // Null when there is no violation receiver.
        _violationsStateBefore = _violation?.SerializeState();
        _change.Transaction.Begin(context);
    }

    public void Clear()
    {
        _change.HasSubjectChanged = false;
        _undo.Clear();
    }

    public void Commit(TransactionContext context)
    {
        _change.Commit(context);
    }

    public void Commit()
    {
        _change.Commit();
    }

    private void AddUndoStep(Transaction<TransactionContext, IEnumerable<object>> transaction)
    {
        _undo.AddUndoStep(_graph, transaction, _violationsStateBefore);
        // Clearing the snapshot keeps it from being reused by a later step that had no Begin.
        _violationsStateBefore = null;
    }

    public void OnTransactionCompleted()
    {
        // Completing without a context or without recorded objects adds no undo step.
        if (_change.Transaction.Context == null || _change.Transaction.RecordingStrategy.RecordedObjects == null)
            return;
        AddUndoStep(_change.Transaction);
    }

    public void Record(object sender, object? arg)
    {
        _change.Transaction.RecordingStrategy.AddObject(sender, arg);
    }

    public IEnumerable<Edge> RecordedEdges()
    {
        // Takes the first element of each record and keeps only Edge instances.
        return _change.Transaction.RecordingStrategy.RecordedObjects.Select(record => record.First()).OfType<Edge>();
    }

    public void Rollback()
    {
        _change.Transaction.Rollback();
        AddUndoStep(_change.Transaction);
        new UndoWithRedoClearCommand().Execute(null);
    }
}
