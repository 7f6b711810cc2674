using System;
using Cyravex.DesignPatterns;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    /// <summary>
    /// Raised with the observer and listener involved.
    /// </summary>
    public delegate void OnListenerRegistered(IObserver observer, IChangeTrackingListener listener);
    public delegate void OnListenerUnregistered(IObserver observer, IChangeTrackingListener listener);

    public interface IPluginChangeTracker
    {
        /// <summary>
        /// Is fired if a plugin registers himself as <see cref="IObserver"/> for a <see cref="IChangeTrackingListener"/>.
        /// </summary>
        event OnListenerRegistered ListenerRegistered;

        /// <summary>
        /// Is fired if a plugin removes his registration as <see cref="IObserver"/> for a <see cref="IChangeTrackingListener"/>.
        /// </summary>
        event OnListenerUnregistered ListenerUnregistered;
    }    
}
