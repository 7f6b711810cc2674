/*
 * Builds the inverse of the group map, from each member id to the set of group names that contain
 * it. Pairs come first from the "Groups" XML resource, with ignored members dropped, then from the
 * optional data source extension. The result is not kept in a static field, so each load builds a
 * fresh dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services.Resources;
using Cyravex.SelectionTool.Platform.Data.DatabaseService;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches;

internal class GroupsOfMemberCache : XmlDatabaseServiceCache<Dictionary<string, ISet<string>>>
{
    private readonly IDataSourceExtension _dataSourceExtension;

    public GroupsOfMemberCache(IXmlResourceService xmlResourceService, IDataSourceExtension dataSourceExtension, IReadOnlyCollection<string> ignoredIds)
        : base(xmlResourceService, ignoredIds)
    {
        _dataSourceExtension = dataSourceExtension;
    }

    protected override Dictionary<string, ISet<string>> GetContent()
    {
        var groups = LoadXmlSchemaFile<Groups>("Groups");
        var filteredItems = FilterByIgnoredIds(groups.Group, item => item.GroupMember);

        var groupsCache = new Dictionary<string, ISet<string>>();

        foreach (var item in filteredItems)
        {
            AddToCache(groupsCache, item.GroupName, item.GroupMember);
        }

        // Without an extension, the map is returned before the trimming step.
        if (_dataSourceExtension == null)
        {
            return groupsCache;
        }

        // Extension pairs are added without the ignored-id filter and merged into any existing
        // member sets.
        foreach (var (groupName, groupMember) in _dataSourceExtension.GetGroups())
        {
            AddToCache(groupsCache, groupName, groupMember);
        }

        foreach (var v in groupsCache.Values.OfType<HashSet<string>>())
        {
            v.TrimExcess();
        }

        return groupsCache;
    }

    /// <summary>
    /// Keys by member instead of name. Example: pairs ("A","x"), ("B","x") yield x -&gt; {A, B}.
    /// Adding a repeated pair leaves the set unchanged.
    /// </summary>
    private static void AddToCache(IDictionary<string, ISet<string>> cache, string groupName, string groupMember)
    {
        var member = GetInterned(groupMember);
        var name = GetInterned(groupName);

        if (!cache.ContainsKey(member))
        {
            cache.Add(member, new HashSet<string>());
        }

        cache[member].Add(name);
    }
}
