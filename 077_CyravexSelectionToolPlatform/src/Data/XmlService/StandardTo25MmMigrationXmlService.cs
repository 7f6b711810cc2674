/*
 * Runs the MigrationXmlServiceBase lookups against Other/StandardTo25MM.xml in the data directory,
 * a mapping separate from Migration.xml.
 */
using System.IO;

namespace Cyravex.SelectionTool.Platform.Data.XmlService;

public class StandardTo25MmMigrationXmlService : MigrationXmlServiceBase, IStandardTo25MmMigrationService
{
    public const string MigrationXmlFilePath =  "Other/StandardTo25MM.xml";

    protected override string GetPathToMappingXml()
    {
        return Path.Combine(
            GetDataDirectory(),
            MigrationXmlFilePath
        );
    }
}
