/*
 * Base class that turns solution graph changes into statistics events for one business object type
 * T. The constructor subscribes to application-state changes and attaches the handler, together
 * with Filter, to the change-tracking manager, with the solution graph as the subject. Each
 * notification carries pairs of [object, collection action]. An Add marks the object's id so that
 * undo and redo of the same object are not recorded again. Add and Remove reach the subclass only
 * while its current application state is to be processed. Subclasses choose which modules enable
 * recording and what each event contains.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Services;
using Cyravex.Business;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.ServiceLocation;
using Cyravex.State;
using Cyravex.Transaction;

namespace Cyravex.Base.SelectionTool.EventTracking
{
  public abstract class AbstractEventHandler<T> : IObserver where T : class, IBusinessObject
  {
    private readonly IChangeTrackingService _changeTracking;

    // A set to avoid double recording of adding articles and then removing articles with undo and redo operations
    private readonly HashSet<string> _redoIgnoreSet;

    /// <summary>
    /// Public so subclasses can look up related objects, as ArticleEventHandler does to find an
    /// article's parent device.
    /// </summary>
    public readonly ISolutionGraph SolutionGraph;
    private readonly IStateMachineClientApplication _applicationStateClient;
    private readonly IStatisticsService _statisticsService;

    protected abstract bool CurrentApplicationStateShouldBeProcessed();

    protected abstract void OnApplicationStateChangedInternal(ApplicationModuleSelectedState applicationState);

    protected abstract void ProcessAdd(IStatisticsService statisticsService, T businessObject, string source);

    protected abstract void ProcessRemove(IStatisticsService statisticsService, T businessObject, string source);

    protected AbstractEventHandler(IChangeTrackingService changeTracking, ISolutionGraph solutionGraph, IStateMachineClientApplication applicationStateClient, IStatisticsService statisticsService)
    {
      _changeTracking = changeTracking;
      _applicationStateClient = applicationStateClient;
      _statisticsService = statisticsService;
      SolutionGraph = solutionGraph;
      // The set lives as long as the handler; once an id is in it, later Add and Remove pairs for
      // that object are skipped.
      _redoIgnoreSet = new HashSet<string>();

      // Cleared first so that RegisterForStateMachineApplication goes ahead. State subscription
      // then happens before the change-tracking registration.
      IsSubscribedForApplicationState = false;
      RegisterForStateMachineApplication(_applicationStateClient);
      RegisterInChangeTrackingManager();
    }

    private bool IsSubscribedForApplicationState { get; set; }

    private void ExecuteStatisticsRecording(IStatisticsService statisticsService, IEnumerable<IEnumerable<object>> updatedSubjects, string source,
      bool currentApplicationStateShouldBeProcessed)
    {
      // Null entries, which Filter yields for malformed input, are skipped.
      foreach (var subject in updatedSubjects.Where(subject => subject != null))
      {
        var action = GetActionToBeExecuted(subject);
        // Null covers a pair of the wrong size, a first element that is not a T, an id already
        // recorded, or a second element that is not an action.
        if (action?.Item1 == null)
        {
          continue;
        }

        switch (action.Item1)
        {
          case NotifyCollectionChangedAction.Add:
            // The id is stored even when the state is not processed, so an object added while
            // recording is off is never counted later, not even after a redo in an enabled module.
            if (!_redoIgnoreSet.Contains(action.Item2.Id))
            {
              _redoIgnoreSet.Add(action.Item2.Id);
            }
            if (!currentApplicationStateShouldBeProcessed)
            {
              continue;
            }
            ProcessAdd(statisticsService, action.Item2, source);
            // Both continue and break move on to the next subject, because the switch is the last
            // statement in the loop.
            continue;
          case NotifyCollectionChangedAction.Remove:
            if (!currentApplicationStateShouldBeProcessed)
            {
              continue;
            }
            ProcessRemove(statisticsService, action.Item2, source);
            break;
        }
      }
    }

    /// <summary>
    /// Keeps only pairs whose first element is a T and whose second is a
    /// NotifyCollectionChangedAction. A subject that is not a sequence of sequences yields a single
    /// null. The first inner sequence without exactly two elements yields null and ends
    /// enumeration, so later pairs are dropped. Example with T = Article: [[article, Add], [device,
    /// Add]] yields only the first pair.
    /// </summary>
    protected virtual IEnumerable<IEnumerable<object>> Filter(object o, object o1)
    {
      if (o is IEnumerable<IEnumerable<object>> updatedSubjects)
      {
        foreach (var updatedSubject in updatedSubjects)
        {
          // Materialised once, so Count and indexing do not enumerate the source again.
          var lst = updatedSubject.ToList();
          if (lst.Count != 2)
          {
            yield return null;
            break;
          }

          if (lst[0] is T && lst[1] is NotifyCollectionChangedAction)
          {
            yield return lst;
          }
        }
      }
      else
      {
        yield return null;
      }
    }

    private Tuple<NotifyCollectionChangedAction?, T> GetActionToBeExecuted(IEnumerable<object> updatedSubject)
    {
      // Reuses the sequence when it already is a list, as the lists yielded by Filter are.
      var lst = updatedSubject as IList<object> ?? updatedSubject.ToList();
      if (lst.Count != 2)
      {
        return null;
      }

      if (!(lst[0] is T article))
      {
        return null;
      }

      if (_redoIgnoreSet.Contains(article.Id))
      {
        return null;
      }

      // The as-cast gives a null action for a non-action second element, and the caller then skips
      // the pair.
      return Tuple.Create(lst[1] as NotifyCollectionChangedAction?, article);
    }

    private string GetExecutingAppModule(ApplicationModuleSelectedState currentApplicationState)
    {
      return currentApplicationState?.AppModule;
    }

    private string GetSource(IStateMachineClient stateClient)
    {
      // A null client, or a state that is not an ApplicationModuleSelectedState, gives a null
      // source.
      var currentApplicationState = stateClient?.GetCurrentState() as ApplicationModuleSelectedState;
      return GetExecutingAppModule(currentApplicationState);
    }

    public void ObserverSubjectUpdated(object sender, object arg)
    {
      // The subjects come from sender, not arg; any other sender is ignored.
      var updatedSubjects = sender as IEnumerable<IEnumerable<object>>;
      if (updatedSubjects == null)
      {
        return;
      }

      // Source and the processing decision are read once per notification, so every pair in it is
      // handled under the same state.
      var source = GetSource(_applicationStateClient);
      var currentApplicationStateShouldBeProcessed = CurrentApplicationStateShouldBeProcessed();
      ExecuteStatisticsRecording(_statisticsService, updatedSubjects, source, currentApplicationStateShouldBeProcessed);
    }

    private void OnApplicationStateChanged(object state)
    {
      // Only ApplicationModuleSelectedState instances reach the subclass; other states are
      // dropped.
      if (null == state as ApplicationModuleSelectedState)
      {
        return;
      }

      var applicationState = (ApplicationModuleSelectedState)state;
      OnApplicationStateChangedInternal(applicationState);
    }

    /// <summary>
    ///   Register for the application state machine, unless it is not present or already subscribed to
    /// </summary>
    private void RegisterForStateMachineApplication(IStateMachineClientApplication stateMachineClientApplication)
    {
      if (IsSubscribedForApplicationState || stateMachineClientApplication == null)
      {
        return;
      }

      // All four state types share one callback, which filters by type itself.
      stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>(OnApplicationStateChanged);
      stateMachineClientApplication.Subscribe<ModuleInDialogSelectedState>(OnApplicationStateChanged);
      stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>(OnApplicationStateChanged);
      stateMachineClientApplication.Subscribe<ApplicationState>(OnApplicationStateChanged);

      // Set last, so a repeated call returns early instead of subscribing twice.
      IsSubscribedForApplicationState = true;
    }

    private void RegisterInChangeTrackingManager()
    {
      // Filter is attached together with this observer; ObserverSubjectUpdated still checks the
      // sender's shape itself.
      _changeTracking.Manager.Attach(this, Filter);
      _changeTracking.Manager.RegisterSubject(SolutionGraph);
    }
  }
}
