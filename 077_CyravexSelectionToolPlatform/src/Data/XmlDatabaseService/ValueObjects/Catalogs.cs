// Missing from the first commit: one catalog entry as CatalogCache keeps it per device type.
namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.ValueObjects;

public class Catalogs
{
    public string CatalogItemID { get; set; }

    public string CatalogPosition { get; set; }

    public string CatalogItemType { get; set; }

    public string Device { get; set; }
}
