/*
 * Event data carrying a list of object existence changes, exposed read-only; the caller's list is
 * stored by reference, not copied.
 */
using Shared.Common.Infrastructure.Commons.NotificationHandling;

namespace Shared.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;

public class ObjectExistenceEventArgs : EventArgs
{
    private List<ObjectExistenceEntry> _changes;
    public IReadOnlyList<ObjectExistenceEntry> Changes => _changes;

    public ObjectExistenceEventArgs(List<ObjectExistenceEntry> changes)
    {
        _changes = changes;
    }
}
