/*
 * Collects object existence entries in a set. The constructor copies the given set, so later
 * additions leave the caller's set alone, and UnionWith skips only entries already present as the
 * same instance.
 */
namespace Shared.Common.Infrastructure.Commons.NotificationHandling;

public class ObjectExistenceInfo
{
    public HashSet<ObjectExistenceEntry> ObjectExistenceChanges { get; }

    public ObjectExistenceInfo(HashSet<ObjectExistenceEntry> objectExistenceChanges)
    {
        ObjectExistenceChanges = new HashSet<ObjectExistenceEntry>(objectExistenceChanges);
    }

    public void AddObjectExistenceEntries(HashSet<ObjectExistenceEntry> objectExistenceEntries)
    {
        ObjectExistenceChanges.UnionWith(objectExistenceEntries);
    }
}
