// Missing from the first commit: the migration of articles to their successors (Other\Migration.xml); MigrationXmlService implements it.
namespace Cyravex.SelectionTool.Platform.Data.XmlService;

public interface IDeviceMigrationService : IMigrationService
{
}
