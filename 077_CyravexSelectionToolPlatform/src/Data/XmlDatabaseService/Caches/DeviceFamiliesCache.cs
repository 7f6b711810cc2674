/*
 * Builds the same device-keyed lookup of catalog entries as the full catalog cache, but only from
 * "Catalogs" entries whose CatalogItemType is exactly "DeviceFamily". The constructor passes no
 * ignored ids to the base, and GetContent applies no ignored-id filter. Matching entries become
 * Catalogs value objects with interned strings and are grouped by their Device through AddToCache.
 * List-backed groups are trimmed afterward.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services.Resources;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.ValueObjects;
using Catalogs = Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.ValueObjects.Catalogs;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches;

internal class DeviceFamiliesCache : XmlDatabaseServiceCache<Dictionary<string, IList<Catalogs>>>
{
    public DeviceFamiliesCache(IXmlResourceService xmlResourceService)
        : base(xmlResourceService)
    {
    }

    protected override Dictionary<string, IList<Catalogs>> GetContent()
    {
        // string.Equals here is ordinal and case-sensitive, so a type written as "devicefamily" is
        // not selected.
        var deviceFamilies = LoadXmlSchemaFile<Schemas.Catalogs>("Catalogs").Catalog
            .Where(type => type.CatalogItemType.Equals("DeviceFamily"));

        var deviceFamiliesCache = new Dictionary<string, IList<Catalogs>>();
        AddToCache(deviceFamiliesCache, deviceFamilies.Select(CreateCatalogsItem), c => GetInterned(c.Device));

        // Trimming releases spare list capacity left over from grouping, because the dictionary is
        // kept for the life of the cache.
        foreach (var v in deviceFamiliesCache.Values.OfType<List<Catalogs>>())
        {
            v.TrimExcess();
        }

        return deviceFamiliesCache;
    }

    /// <summary>
    /// Copies the schema entry rather than caching it, interning each field so equal strings are
    /// stored once.
    /// </summary>
    private static Catalogs CreateCatalogsItem(CatalogsCatalog item)
    {
        return new Catalogs
        {
            CatalogItemID = GetInterned(item.CatalogItemID),
            CatalogPosition = GetInterned(item.CatalogPosition),
            CatalogItemType = GetInterned(item.CatalogItemType),
            Device = GetInterned(item.Device)
        };
    }
}
