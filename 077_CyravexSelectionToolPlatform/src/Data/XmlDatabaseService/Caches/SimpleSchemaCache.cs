/*
 * Caches one schema file, named at construction and loaded as TContainer. The content is neither
 * filtered nor reshaped, and the base is built without ignored ids.
 */
using Cyravex.Base.Services.Resources;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Caches
{
    internal class SimpleSchemaCache<TContainer> : XmlDatabaseServiceCache<TContainer>
    {
        private readonly string _schemaName;

        public SimpleSchemaCache(IXmlResourceService xmlResourceService, string schemaName) : base(xmlResourceService)
        {
            _schemaName = schemaName.InternOrNull()!;
        }

        protected override TContainer GetContent()
        {
            return LoadXmlSchemaFile<TContainer>(_schemaName);
        }
    }
}
