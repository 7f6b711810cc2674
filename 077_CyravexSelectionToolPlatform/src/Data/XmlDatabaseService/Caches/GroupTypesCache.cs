/*
 * Maps each group type id from the "GroupTypes" XML resource to its text id, interning both
 * strings.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services.Resources;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches;

internal class GroupTypesCache : XmlDatabaseServiceCache<Dictionary<string, string>>
{
    public GroupTypesCache(IXmlResourceService xmlResourceService)
        : base(xmlResourceService)
    {
    }

    protected override Dictionary<string, string> GetContent()
    {
        // ToDictionary throws ArgumentException if two entries share a GroupTypeId and throws on a
        // null key, so ids in the resource must be unique and non-null.
        return LoadXmlSchemaFile<GroupTypes>("GroupTypes").GroupType.ToDictionary(item => GetInterned(item.GroupTypeId), item => GetInterned(item.TextId));
    }
}
