/*
 * Maps each property id from the PropertyKeys schema file to its unit string. It loads once
 * through the base class's XML deserialization, using the default file name PropertyKeys.xml.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services.Resources;
using Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches
{
    internal class UnitsCacheByPropertyKeys : XmlDatabaseServiceCache<IDictionary<string, string>>
    {
        #region Constructors

        public UnitsCacheByPropertyKeys(IXmlResourceService xmlResourceService)
            : base(xmlResourceService)
        {
        }

        #endregion

        #region Overridden Methods

        protected override IDictionary<string, string> GetContent()
        {
            var result = LoadXmlSchemaFile<PropertyKeys>(nameof(PropertyKeys));

            // Units are interned and a null unit stays null. A repeated PropertyID makes
            // ToDictionary throw.
            var cache = result.PropertyKey.ToDictionary(pk => pk.PropertyID,
                                                        pk => GetInterned(pk.Unit));
            return cache;
        }

        #endregion
    }
}
