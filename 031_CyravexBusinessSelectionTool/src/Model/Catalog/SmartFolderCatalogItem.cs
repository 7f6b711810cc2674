using Cyravex.Business.SelectionTool.Model.Catalog.Visitor;

namespace Cyravex.Business.SelectionTool.Model.Catalog;

/// <summary>
/// Cloning a smart folder produces a plain FolderCatalogItem, because this class inherits
/// CreateClonePrototype without overriding it.
/// </summary>
public class SmartFolderCatalogItem : FolderCatalogItem
{
  public SmartFolderCatalogItem(string name, string id)
    : base(name, id)
  {
  }

  /// <summary>
  /// This overrides the folder dispatch so visitors can tell smart folders apart from ordinary
  /// folders.
  /// </summary>
  public override T Visit<T>(ICatalogVisitor<T> visitor)
  {
    return visitor.DoForSmartFolderCatalogItem(this);
  }
}
