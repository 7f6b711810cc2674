/*
 * Loads the "DeviceTypes" XML resource and wraps each DeviceType schema element in a
 * DeviceTypeValueObject, returning them as a list in file order. No ignored ids are passed to the
 * base, so nothing is filtered here.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services.Resources;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.ValueObjects;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches;

internal class DeviceTypesCache : XmlDatabaseServiceCache<List<DeviceTypeValueObject>>
{
    public DeviceTypesCache(IXmlResourceService xmlResourceService)
        : base(xmlResourceService)
    {
    }

    protected override List<DeviceTypeValueObject> GetContent()
    {
        // ToList builds every value object once, when the content is loaded, rather than on each
        // enumeration of the result.
        return LoadXmlSchemaFile<DeviceTypes>("DeviceTypes").DeviceType
            .Select(d => new DeviceTypeValueObject(d))
            .ToList();
    }
}
