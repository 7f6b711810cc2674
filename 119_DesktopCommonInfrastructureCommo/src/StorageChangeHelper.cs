using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;

namespace Desktop.Common.Infrastructure.Commons;

public static class StorageChangeHelper
{
    /// <summary>
    /// Tests whether <see cref="PersistentStorageChange"/>s contain <see cref="PersistentStorageChange"/>s of relevant Key.
    /// </summary>
    /// <param name="storageChanges">The storage changes.</param>
    /// <param name="relevantBusinessObjectId">Relevant business object key.</param>
    /// <param name="relevantKeys">Relevant persistent storage keys.</param>
    /// <returns>Returns if the storage changes contain any of the relevant keys.</returns>
    public static bool DoChangesContainRelevantChanges(this IEnumerable<PersistentStorageChange> storageChanges, string relevantBusinessObjectId, IReadOnlyList<string> relevantKeys)
    {
        // Returns at the first match, so a stream that is never materialised is only read as far
        // as needed.
        foreach (var storageChange in storageChanges)
        {
            if (storageChange is PersistenStorageValueChange valueChange)
            {
                // A null or empty object id matches changes for every business object.
                if (string.IsNullOrEmpty(relevantBusinessObjectId) || valueChange.BusinessObjectId == relevantBusinessObjectId)
                {
                    // Keys have to match exactly. Prefix matching is only in the set-based
                    // overload.
                    if (relevantKeys.Contains(valueChange.Key))
                    {
                        return true;
                    }
                }
            }

            // Remove changes count the same as value changes, because a deleted key is a relevant
            // change too.
            if (storageChange is PersistentStorageRemoveChange removeChange)
            {
                if (string.IsNullOrEmpty(relevantBusinessObjectId) || removeChange.BusinessObjectId == relevantBusinessObjectId)
                {
                    if (relevantKeys.Contains(removeChange.Key))
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Tests whether <see cref="PersistentStorageChange"/>s contain <see cref="PersistentStorageChange"/>s of any relevant Key which startswith a relevant key.
    /// </summary>
    /// <param name="storageChanges">The storage changes.</param>
    /// <param name="relevantKeys">Relevant persistent storage keys. Needs to startswith the key of a <see cref="PersistentStorageChange"/> object</param>
    /// <returns>Returns any relevant business object if the storage changes contain any of the relevant keys.</returns>
    public static HashSet<string> DoChangesContainRelevantChanges(PersistentStorageChange[] storageChanges, IReadOnlySet<string> relevantKeys)
    {
        var relevantBusinessObjects = new HashSet<string>();
        foreach (var storageChange in storageChanges)
        {
            if (storageChange is PersistenStorageValueChange valueChange)
            {
                // Prefix match: with the relevant key "Flag", a change to the key "FlagA" counts.
                // The check is ordinal under the current culture rules of StartsWith.
                if (relevantKeys.Any(relevantKey => valueChange.Key.StartsWith(relevantKey)))
                {
                    relevantBusinessObjects.Add(storageChange.BusinessObjectId);
                }
            }
        }

        // Removes are gathered separately and merged afterwards. The result is the same as a
        // single set, since HashSet ignores duplicates.
        var removeRelevantBusinessObjects = new HashSet<string>();
        foreach (var storageChange in storageChanges)
        {
            if (storageChange is PersistentStorageRemoveChange removeChange)
            {
                if (relevantKeys.Any(relevantKey => removeChange.Key.StartsWith(relevantKey)))
                {
                    removeRelevantBusinessObjects.Add(storageChange.BusinessObjectId);
                }
            }
        }

        relevantBusinessObjects.UnionWith(removeRelevantBusinessObjects);

        // The returned set is empty when nothing matches, never null.
        return relevantBusinessObjects;
    }

    /// <summary>
    /// Tests whether <see cref="PersistentStorageChange"/>s contain <see cref="PersistentStorageChange"/>s of relevant Key.
    /// </summary>
    /// <param name="storageChanges">The storage changes.</param>
    /// <param name="relevantBusinessObjectId">Relevant business object key.</param>
    /// <param name="relevantKey">Relevant persistent storage key.</param>
    /// <returns>Returns if the storage changes contains a relevant key.</returns>
    public static bool DoChangesContainRelevantChanges(IEnumerable<PersistentStorageChange> storageChanges, string relevantBusinessObjectId, string relevantKey)
    {
        // Wraps the single key so that the same matching rules apply.
        var relevantKeys = new List<string>(1) { relevantKey };
        return DoChangesContainRelevantChanges(storageChanges, relevantBusinessObjectId, relevantKeys);
    }

    /// <summary>
    /// Retrieves all BusinessObjectIds from <see cref="PersistentStorageChange"/>s which contain changes for one of the relevant persistent storage keys.
    /// </summary>
    /// <param name="storageChanges">The storage changes.</param>
    /// <param name="relevantKeys">Relevant persistent storage keys.</param>
    /// <returns>Returns the BusinessObjectIds of the relavant <see cref="PersistentStorageChange"/>s based on <paramref name="relevantKeys"/>.</returns>
    public static IEnumerable<string> GetRelevantBusinessObjectIds(this IEnumerable<PersistentStorageChange> storageChanges, IReadOnlyList<string> relevantKeys)
    {
        var relevantBusinessObjectIds = new HashSet<string>();
        foreach (var storageChange in storageChanges)
        {
            // Each id appears only once, even if several keys of the same object changed.
            if (storageChange is PersistenStorageValueChange valueChange && relevantKeys.Contains(valueChange.Key))
            {
                relevantBusinessObjectIds.Add(valueChange.BusinessObjectId);
            }
            else if (storageChange is PersistentStorageRemoveChange removeChange && relevantKeys.Contains(removeChange.Key))
            {
                relevantBusinessObjectIds.Add(removeChange.BusinessObjectId);
            }
        }

        return relevantBusinessObjectIds;
    }
}
