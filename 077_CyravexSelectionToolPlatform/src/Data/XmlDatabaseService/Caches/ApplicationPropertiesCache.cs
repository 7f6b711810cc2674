// Missing from the first commit: caches ApplicationProperties.xml as a list of id, key and value entries (XmlDatabaseService filters it).
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services.Resources;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches;

internal class ApplicationPropertiesCache : XmlDatabaseServiceCache<List<ApplicationPropertiesApplicationProperty>>
{
    public ApplicationPropertiesCache(IXmlResourceService xmlResourceService)
        : base(xmlResourceService)
    {
    }

    protected override List<ApplicationPropertiesApplicationProperty> GetContent()
    {
        return LoadXmlSchemaFile<ApplicationProperties>(XmlSchemas.ApplicationProperties).ApplicationProperty.ToList();
    }
}
