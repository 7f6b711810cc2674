/*
 * Relays graph change notifications from the change tracking manager to registered listeners. The
 * constructor attaches the instance as an observer to the manager. Each update builds a change set
 * from the sender and the current transaction's context name and hands it to every listener.
 * Listeners arrive through RegisterListener or, via InitializeWithProvidedListeners, from the
 * optional service provider. Registering and unregistering raise matching events, and Dispose
 * detaches from the manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Logging;
using Cyravex.Plugin;
using Microsoft.Extensions.DependencyInjection;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

internal sealed class PluginChangeTracker : IPluginChangeTracker, IChangeTracker, IObserver, IDisposable
{
    private readonly List<IChangeTrackingListener> _listeners = [];
    private readonly IChangeTrackingService _changeTracking;
    private readonly IServiceProvider _serviceProvider;

    public PluginChangeTracker(IChangeTrackingService changeTrackingService, IServiceProvider? serviceProvider = null)
    {
        _serviceProvider = serviceProvider;
        _changeTracking = changeTrackingService;
        _changeTracking.Manager.Attach(this);
    }

    /// <summary>
    /// Does nothing without a service provider; the listener list does not reject duplicates, so a
    /// second call adds the resolved listeners again.
    /// </summary>
    public void InitializeWithProvidedListeners()
    {
        if (_serviceProvider == null)
        {
            return;
        }
        var listeners = _serviceProvider.GetServices<IChangeTrackingListener>();
        foreach (var listener in listeners)
        {
            RegisterListener(listener);
        }
    }

    public event OnListenerRegistered? ListenerRegistered;
    public event OnListenerUnregistered? ListenerUnregistered;

    #region IObserver

    public void ObserverSubjectUpdated(object sender, object? arg)
    {
        // The context is null when no transaction is open.
        var context = _changeTracking.Manager.Transaction?.ContextName;

        var changeSet = GraphChangeSetHelper.GetChangeSet(sender, context);
        // Missing or empty change sets reach no listener.
        if (changeSet is null || !changeSet.HasChanges) return;

        // Iterates a copy so listeners may register or unregister during OnChange; a listener that
        // throws is logged and the remaining listeners still run.
        foreach (var listener in _listeners.ToList())
        {
            try
            {
                listener.OnChange(changeSet);
            }
            catch (Exception e)
            {
                GLog.Error(e, "Exception in " + listener.GetType().AssemblyQualifiedName + " during OnChange()");
            }
        }
    }

    #endregion

    #region IPluginManager

    public void RegisterListener(IChangeTrackingListener listener)
    {
        ArgumentNullException.ThrowIfNull(listener, nameof(listener));
        _listeners.Add(listener);
        ListenerRegistered?.Invoke(this, listener);
    }

    public void UnregisterListener(IChangeTrackingListener listener)
    {
        ArgumentNullException.ThrowIfNull(listener, nameof(listener));
        _listeners.Remove(listener);
        ListenerUnregistered?.Invoke(this, listener);
    }

    /// <summary>
    /// Listeners are unregistered, raising ListenerUnregistered for each, only when a service
    /// provider was supplied; detaching from the manager happens in both cases.
    /// </summary>
    public void Dispose()
    {
        if (_serviceProvider != null)
        {
            foreach (var listener in _listeners.ToList())
            {
                UnregisterListener(listener);
            }
        }
        _changeTracking.Manager.Detach(this);
    }

    #endregion
}
