/*
 * Builds a lookup from device key to the catalog entries for that device, read from the "Catalogs"
 * XML resource. Each schema entry is copied into a Catalogs value object with interned strings.
 * Entries whose item id or device is in the ignored ids are dropped. The rest are grouped by
 * device through the base AddToCache helper, and list-backed groups are then trimmed.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services.Resources;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.ValueObjects;
using Catalogs = Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.ValueObjects.Catalogs;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches;

internal class CatalogCache : XmlDatabaseServiceCache<Dictionary<string, IList<Catalogs>>>
{
    public CatalogCache(IXmlResourceService xmlResourceService, IReadOnlyCollection<string> ignoredIds)
        : base(
            xmlResourceService,
            ignoredIds)
    {
    }

    protected override Dictionary<string, IList<Catalogs>> GetContent()
    {
        // The filter runs after CreateCatalogsItem, so it compares the interned copies. An entry
        // is removed if either its CatalogItemID or its Device is ignored. The query is deferred
        // and runs only when AddToCache enumerates it.
        var catalogsItems = LoadXmlSchemaFile<Schemas.Catalogs>("Catalogs").Catalog
            .Select(CreateCatalogsItem)
            .Where(item => !IgnoredIds.Contains(item.CatalogItemID) && !IgnoredIds.Contains(item.Device));

        var catalogsCache = new Dictionary<string, IList<Catalogs>>();
        AddToCache(catalogsCache, catalogsItems, c => GetInterned(c.Device));

        // Only values whose runtime type is List<Catalogs> are trimmed; OfType skips any other
        // IList implementation.
        foreach (var v in catalogsCache.Values.OfType<List<Catalogs>>())
        {
            v.TrimExcess();
        }

        return catalogsCache;
    }

    /// <summary>
    /// Interns all four string fields, so repeated device and position values share one instance
    /// across the cache.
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
