/*
 * Points the shared migration lookups of MigrationXmlServiceBase at Other/Migration.xml under the
 * data directory.
 */
using System.IO;

namespace Cyravex.SelectionTool.Platform.Data.XmlService;

public class MigrationXmlService : MigrationXmlServiceBase, IDeviceMigrationService
{
    public const string MigrationXmlFilePath = "Other/Migration.xml";

    protected override string GetPathToMappingXml()
    {
        return Path.Combine(
            GetDataDirectory(),
            MigrationXmlFilePath
        );
    }
}
