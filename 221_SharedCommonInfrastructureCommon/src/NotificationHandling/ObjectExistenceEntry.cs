/*
 * Holds one changed object's id and its change type. With no equality overrides, equal-looking
 * entries still count as distinct in a HashSet.
 */
namespace Shared.Common.Infrastructure.Commons.NotificationHandling;

public class ObjectExistenceEntry
{
    public string ChangedObjectId { get; private set; }
    public ObjectChangeType ChangeType { get; private set; }

    public ObjectExistenceEntry(string changedObjectId, ObjectChangeType changeType)
    {
        ChangedObjectId = changedObjectId;
        ChangeType = changeType;
    }
}
