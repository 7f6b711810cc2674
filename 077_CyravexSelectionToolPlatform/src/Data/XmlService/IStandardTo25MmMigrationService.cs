// Missing from the first commit: the migration of standard articles to their 25 mm variants (Other\StandardTo25MM.xml); StandardTo25MmMigrationXmlService implements it.
namespace Cyravex.SelectionTool.Platform.Data.XmlService;

public interface IStandardTo25MmMigrationService : IMigrationService
{
}
