/*
 * Builds a map from group name to the set of its member ids. It combines the "Groups" XML resource
 * with groups supplied by an optional data source extension, and entries whose GroupMember is
 * ignored are filtered out before grouping. When an extension is present, the finished map is kept
 * in a static field shared by every instance and guarded by a static lock. Later loads from any
 * instance return that map until Clear resets it.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services.Resources;
using Cyravex.SelectionTool.Platform.Data.DatabaseService;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches;

internal class GroupsCache : XmlDatabaseServiceCache<Dictionary<string, ISet<string>>>
{
    /// <summary>
    /// The lock is static so it covers every instance that shares _staticCache.
    /// </summary>
    private static readonly object SyncRoot = new();
    private static Dictionary<string, ISet<string>> _staticCache;
    private readonly IDataSourceExtension _dataSourceExtension;

    public GroupsCache(IXmlResourceService xmlResourceService, IDataSourceExtension dataSourceExtension, IReadOnlyCollection<string> ignoredIds)
        : base(
            xmlResourceService, ignoredIds)
    {
        _dataSourceExtension = dataSourceExtension;
    }

    public override void Clear()
    {
        // Resets the shared static map before the base state, so the next GetContent rebuilds from
        // the resources.
        _staticCache = null;
        base.Clear();
    }

    protected override Dictionary<string, ISet<string>> GetContent()
    {
        lock (SyncRoot)
        {
            // The check sits inside the lock, so concurrent callers cannot both build and assign
            // the map.
            if (_staticCache != null)
            {
                return _staticCache;
            }

            var groups = LoadXmlSchemaFile<Groups>("Groups");
            var filteredItems = FilterByIgnoredIds(groups.Group, item => item.GroupMember);

            var groupsCache = new Dictionary<string, ISet<string>>();

            foreach (var item in filteredItems)
            {
                AddToCache(groupsCache, item.GroupName, item.GroupMember);
            }

            // With no extension, the map is returned without being stored in _staticCache or
            // trimmed, so each later call rebuilds it.
            if (_dataSourceExtension == null)
            {
                return groupsCache;
            }

            // Extension pairs are merged into the same sets without passing through the ignored-id
            // filter. A member already present is not added twice because each set is a HashSet.
            foreach (var (groupName, groupMember) in _dataSourceExtension.GetGroups())
            {
                AddToCache(groupsCache, groupName, groupMember);
            }

            foreach (var v in groupsCache.Values.OfType<HashSet<string>>())
            {
                v.TrimExcess();
            }

            _staticCache = groupsCache;
            return _staticCache;
        }
    }

    /// <summary>
    /// Example: pairs ("A","x"), ("A","y"), ("B","x") yield A -&gt; {x, y} and B -&gt; {x}.
    /// Interning the name makes the dictionary key and later lookups share one string instance.
    /// </summary>
    private static void AddToCache(IDictionary<string, ISet<string>> cache, string groupName, string groupMember)
    {
        var name = GetInterned(groupName);
        var member = GetInterned(groupMember);

        if (!cache.ContainsKey(name))
        {
            cache.Add(name, new HashSet<string>());
        }

        cache[name].Add(member);
    }
}
