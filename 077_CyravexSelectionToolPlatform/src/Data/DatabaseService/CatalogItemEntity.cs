// Missing from the first commit: one flat entry of a catalog as the product database reads it (XmlDatabaseService writes it, CatalogService builds the tree from it).
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Platform.Data.DatabaseService;

public class CatalogItemEntity
{
    public string Id { get; set; }

    public string Text { get; set; }

    /// <summary>DeviceType, Folder, Article or Command.</summary>
    public string ItemType { get; set; }

    /// <summary>The dotted position in the catalog tree, such as "0.1.3".</summary>
    public string Position { get; set; }

    public ICollection<CatalogItemEntity> Children { get; } = new List<CatalogItemEntity>();
}
