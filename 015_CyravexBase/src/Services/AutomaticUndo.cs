/*
 * Runs a piece of code against a solution graph and then puts the graph back as it was. Graph
 * change notifications reach a change tracking manager through a small wrapper, and the manager's
 * transaction records them while the payload runs. A patch group built from that record is then
 * rolled back and inverted. Reset detaches the wrapper and manager from the graph.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.Transaction;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Services;

public class AutomaticUndo
{
    /// <summary>
    /// Adapts the graph's PriorityObjectChanged event to the ObjectChanged notification the manager
    /// subscribes to, and holds a handler on the graph until Reset is called.
    /// </summary>
    private class PriorityWrapper : INotifyObjectChanged
    {
        private readonly ISolutionGraph _graph;

        public PriorityWrapper(ISolutionGraph graph)
        {
            _graph = graph;
            _graph.PriorityObjectChanged += Invoke;
        }

        public event ObjectChangedEventHandler? ObjectChanged;

        public void Reset()
        {
            _graph.PriorityObjectChanged -= Invoke;
        }

        private void Invoke(object? sender, ObjectChangedEventArgs args)
        {
            ObjectChanged?.Invoke(sender!, args);
        }
    }

    private readonly ISolutionGraph _graph;
    private readonly ChangeTrackingManager<TransactionContext, IEnumerable<object>> _manager;
    private readonly PriorityWrapper _wrapper;

    public AutomaticUndo(ISolutionGraph graph)
    {
        _graph = graph;
        _wrapper = new PriorityWrapper(graph);
        _manager = new ChangeTrackingManager<TransactionContext, IEnumerable<object>>();
        var strategy = new GraphRecordingStrategy();
        _manager.Transaction = new Transaction<TransactionContext, IEnumerable<object>>
        {
            RecordingStrategy = strategy,
        };
        _manager.RegisterSubject(_wrapper);
    }

    public void ExecuteAndUndo(Action payload)
    {
        _manager.Transaction.Begin();
        try
        {
            payload();
        }
        finally
        {
            // Runs even when the payload throws, so the graph is restored before the exception
            // propagates.
            var group = new GraphPatchGroup();

            group.AddFromPatchValue(_graph);

            // Recorded changes are copied into a list before Rollback is called, so the patch
            // group works on what was recorded during the payload.
            var recordedChanges = _manager.Transaction.RecordingStrategy.RecordedObjects.ToList();
            group.AddFromRecordedObjects(recordedChanges);

            _manager.Transaction.Rollback();
            group.CallPatchInverseActions();
        }
    }

    public void Reset()
    {
        _manager.UnregisterAllSubjects();
        _wrapper.Reset();
    }
}
