/*
 * Tracks running calculations per object and, when asked, holds the caller behind a modal popup
 * until they finish. Start records a (key, calculation id) pair mapped to an object id. End
 * removes the pair and signals its wait handle if one exists. WaitForPendingOperations gives each
 * recorded pair a ManualResetEvent and a long-running task that blocks on it, then passes those
 * tasks to the popup view model. Change-tracking notifications drop pairs whose object is no
 * longer in the solution graph.
 */
namespace Cyravex.Base.Prism.SelectionTool.Plugin.Tasks;

using System.Collections.Concurrent;
using Business.SelectionTool.Model;
using Cyravex.Base.Prism.SelectionTool.Plugin.Tasks.ViewModels;
using Cyravex.Base.Prism.SelectionTool.Plugin.Tasks.Views;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Transaction;
using Windows.Prism.Dialogs;
using Cyravex.Windows.Prism.Popup;

public class PendingOperationsService : IPendingOperationsService, IObserver
{
    private readonly IDialogService                                         _dialogService;
    /// <summary>
    /// Keyed by (key, calculation id), with the object id as the value. Because Start uses TryAdd,
    /// a repeated pair keeps the object id it was first given.
    /// </summary>
    private readonly ConcurrentDictionary<Tuple<string, Guid>, string>      _pending = new();
    private readonly IPopupService                                          _popupService;
    /// <summary>
    /// Maps each calculation id to its waiting task and object id. Entries are created only in
    /// WaitForPendingOperations and stay across calls until End removes them.
    /// </summary>
    private readonly Dictionary<Guid, PendingOperationEntry>                _tasks = new();
    /// <summary>
    /// Key, then calculation id, then the handle that End sets to release the matching waiting
    /// task.
    /// </summary>
    private readonly Dictionary<string, Dictionary<Guid, EventWaitHandle>>  _pendingTasksForObjects              = new();
    private readonly ISolutionGraph                                         _solutionGraph;

    public PendingOperationsService(
        IDialogService dialogService, IPopupService popupService,
        ISolutionGraph solutionGraph, IChangeTrackingService changeTracking)
    {
        _dialogService = dialogService;
        _popupService  = popupService;
        _solutionGraph = solutionGraph;

        // Attaching here makes ObserverSubjectUpdated run on every tracked change for the lifetime
        // of the service.
        changeTracking.Manager.Attach(this);
    }

    private bool HasIdentifiable(string objectId)
    {
        return _solutionGraph.GetIdentifiable<Identifiable>(objectId) != null;
    }

    private bool HasPendingOperations()
    {
        return !_pending.IsEmpty;
    }

    public void ObserverSubjectUpdated(object sender, object arg)
    {
        // Iterating over a snapshot lets entries be removed inside the loop.
        foreach (KeyValuePair<Tuple<string, Guid>, string> entry in _pending.ToArray())
        {
            if (HasIdentifiable(entry.Value) is false) _pending.TryRemove(entry.Key, out string _);
        }
    }

    public bool WaitForPendingOperations(bool allowIgnore)
    {
        if (HasPendingOperations() is false)
        {
            return true;
        }

        foreach (KeyValuePair<Tuple<string, Guid>, string> entry in _pending)
        {
            string key           = entry.Key.Item1;
            Guid   calculationId = entry.Key.Item2;
            string objectId      = entry.Value;

            if (!_pendingTasksForObjects.ContainsKey(key))
            {
                _pendingTasksForObjects.Add(key, new Dictionary<Guid, EventWaitHandle>());
            }

            // A pair that already has a task from an earlier call is skipped. Without this check,
            // the inner Add would throw on the duplicate calculation id when the wait is called
            // twice.
            if (_tasks.Any(t => t.Key.Equals(calculationId)) is false)
            {
                _pendingTasksForObjects[key].Add(calculationId, new ManualResetEvent(false));

                EventWaitHandle waitHandle = _pendingTasksForObjects[key][calculationId];
                // The task completes with true once End sets the handle. The calculation leaf in
                // the popup watches for that completion.
                Task<bool>      task       = Task.Factory.StartNew(() => waitHandle.WaitOne(), TaskCreationOptions.LongRunning);
                _tasks.Add(calculationId, new PendingOperationEntry {Task = task, Id = objectId});
            }
        }

        PendingOperationsPopupViewModel viewModel = new(_dialogService, _tasks.Values, allowIgnore);
        PopupResult?                    result    = _popupService?.ShowModal<PendingOperationsPopupView>(viewModel);
        // Returns true only when the popup closes as Closed. A Cancel result, or no popup service
        // at all, returns false.
        return result?.ResultState == PopupCloseStates.Closed;
    }

    public void End(string key, Guid calculationId)
    {
        _pending.TryRemove(Tuple.Create(key, calculationId), out string _);

        // If End arrives before any wait call created a handle, only the _pending entry is removed
        // and there is nothing to signal.
        if (_pendingTasksForObjects.TryGetValue(key, out Dictionary<Guid, EventWaitHandle> tasks) is false) return;

        if (tasks.TryGetValue(calculationId, out EventWaitHandle waitHandle) is false) return;

        waitHandle.Set();
        tasks.Remove(calculationId);
        _tasks.Remove(calculationId);

        // The empty inner dictionary is removed so a later wait rebuilds it through the
        // ContainsKey check.
        if (tasks.Count == 0)
        {
            _pendingTasksForObjects.Remove(key);
        }
    }

    public void Start(string objectId, string key, Guid calculationId)
    {
        _pending.TryAdd(Tuple.Create(key, calculationId), objectId);
    }
}
