/*
 * Groups graphic property records from the "GraphicProperties" XML resource by their Id. The base
 * helper filters out records whose Id is ignored. The remaining records have their string fields
 * replaced with interned copies in place and are added to an Id-keyed dictionary. List-backed
 * groups are trimmed at the end.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services.Resources;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches;

internal class GraphicPropertyCache : XmlDatabaseServiceCache<Dictionary<string, IList<GraphicPropertiesGraphicProperty>
    >>
{
    public GraphicPropertyCache(IXmlResourceService xmlResourceService, IReadOnlyCollection<string> ignoredIds)
        : base(xmlResourceService, ignoredIds)
    {
    }

    protected override Dictionary<string
        , IList<GraphicPropertiesGraphicProperty>> GetContent()
    {
        var items = LoadXmlSchemaFile<GraphicProperties>("GraphicProperties");
        var content = new Dictionary<string, IList<GraphicPropertiesGraphicProperty>>();
        // ToArray runs the filter once, so the in-place interning and the AddToCache call below
        // see the same object instances.
        var filteredItems = FilterByIgnoredIds(items.GraphicProperty, item => item.Id).ToArray();
        // This mutates the loaded schema objects instead of copying them, so the cached entries
        // are those same instances.
        Array.ForEach(filteredItems, InternalizeStrings);
        AddToCache(content, filteredItems, g => GetInterned(g.Id));
        foreach (var v in content.Values.OfType<List<GraphicPropertiesGraphicProperty>>())
        {
            v.TrimExcess();
        }

        return content;
    }

    /// <summary>
    /// Id is interned too, so the key selector's GetInterned call below returns the instance
    /// already stored on the record.
    /// </summary>
    private static void InternalizeStrings(GraphicPropertiesGraphicProperty property)
    {
        property.Id = GetInterned(property.Id);
        property.ImageType = GetInterned(property.ImageType);
        property.Path = GetInterned(property.Path);
        property.TemplateId = GetInterned(property.TemplateId);
    }
}
