/*
 * Contract that inspects graph change sets and persistent storage changes, and reports the
 * notifications that occurred as a read-only set for each kind of input.
 */
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.ChangeListener;

namespace Shared.Common.PlugIn.ChangeHandling;

public interface IChangeSetObserver
{
    IReadOnlySet<OccurredNotifications> CheckGraphChanges(GraphChangeSet changeSet);

    IReadOnlySet<OccurredNotifications> CheckStorageChanges(PersistentStorageChange[] changes);
}
