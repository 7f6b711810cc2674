/*
 * Extends the change observer with a setup call that takes the graph change tracker, persistent
 * storage and logger, and with a way to register change-set observers.
 */
#region


using Cyravex.Plugin;

using Shared.Common.PlugIn.ChangeHandling;

using Siemens.Sizer.Logging.Interfaces;

#endregion

namespace Desktop.Common.Infrastructure.Commons.Observer;

public interface ISizerObserver : IChangeObserver
{
    void SetTstServices(IChangeTracker      graphChangeTracker,
                        IPersistentStorage  persistentStorage,
                        ISizerLogger sizerLogger);

    void RegisterChangeSetObserver(IChangeSetObserver changeSetObserver);
}
