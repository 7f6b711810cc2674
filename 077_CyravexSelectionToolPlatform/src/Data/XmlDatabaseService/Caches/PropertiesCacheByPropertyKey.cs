/*
 * Regroups every property object held by PropertiesCacheById into lists keyed by each object's own
 * Key rather than by Mlfb. SelectMany flattens all of the id cache's lists into one sequence
 * before grouping, and the resulting lists are trimmed to their counts. The base gets null for
 * ignored ids, and no filter runs here.
 */
using Cyravex.Base.Services.Resources;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.ValueObjects;


namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches
{
    internal class PropertiesCacheByPropertyKey : XmlDatabaseServiceCache<Dictionary<string, IList<PropertyValueObject>>>
    {
        private readonly PropertiesCacheById _propertiesCacheById;

        public PropertiesCacheByPropertyKey(IXmlResourceService xmlResourceService, PropertiesCacheById propertiesCacheById)
            : base(xmlResourceService, null)
        {
            _propertiesCacheById = propertiesCacheById;
        }

        protected override Dictionary<string, IList<PropertyValueObject>> GetContent()
        {
            var result = new Dictionary<string, IList<PropertyValueObject>>();

            AddToCache(
                result,
                _propertiesCacheById.Cache.SelectMany(x => x.Value),
                x => x.Key);

            foreach (var values in result.Values.OfType<List<PropertyValueObject>>())
            {
                values.TrimExcess();
            }

            return result;
        }
    }
}
