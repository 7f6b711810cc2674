using System.Collections.Specialized;
using System.ComponentModel;

namespace Cyravex.Plugin;

/// <summary>
///   Gets notified when a property instance changes
/// </summary>
[PublicAPI]
public class PropertyWatch
{
    /// <summary>
    /// One handler method is attached to every watched source, so Unregister detaches it with the
    /// same delegate. The sender tells subscribers which instance changed. Registering the same
    /// source twice attaches the handler twice, so each change fires twice and needs two Unregister
    /// calls. With no subscriber, changes are dropped.
    /// </summary>
    private void InvokeEvent(object sender, EventArgs e) => EventHandler?.Invoke(sender, e);

    /// <summary>
    ///   Registers a watcher to an <see cref="INotifyPropertyChanged"/> instance
    /// </summary>
    /// <param name="notifyPropertyChanged">The instance to watch</param>
    public void Register(INotifyPropertyChanged notifyPropertyChanged) => notifyPropertyChanged.PropertyChanged += InvokeEvent;

    /// <summary>
    ///   Registers a watcher to an <see cref="INotifyCollectionChanged"/> instance
    /// </summary>
    /// <param name="notifyCollectionChanged">The instance to watch</param>
    public void Register(INotifyCollectionChanged notifyCollectionChanged) => notifyCollectionChanged.CollectionChanged += InvokeEvent;

    /// <summary>
    ///   Unregisters a watcher from an <see cref="INotifyPropertyChanged"/> instance
    /// </summary>
    /// <param name="notifyPropertyChanged">The instance to unregister the watch from</param>
    public void Unregister(INotifyPropertyChanged notifyPropertyChanged) => notifyPropertyChanged.PropertyChanged -= InvokeEvent;

    /// <summary>
    ///   Unregisters a watcher from an <see cref="INotifyCollectionChanged"/> instance
    /// </summary>
    /// <param name="notifyCollectionChanged">The instance to unregister the watch from</param>
    public void Unregister(INotifyCollectionChanged notifyCollectionChanged) => notifyCollectionChanged.CollectionChanged -= InvokeEvent;

    /// <summary>
    ///   The event handler that gets called when the instance is changed
    /// </summary>
    public event EventHandler EventHandler;
}
