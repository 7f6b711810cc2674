using Cyravex.Business.SelectionTool.Model.Catalog.Visitor;

namespace Cyravex.Business.SelectionTool.Model.Catalog;

/// <summary>
/// A folder node that visitors handle through their own smart folder callback.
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

  /// <summary>
  /// The clone prototype carries only Name and Id, and base cloning builds on it.
  /// </summary>
  protected override ICatalogNode CreateClonePrototype()
  {
    return new SmartFolderCatalogItem(Name, Id);
  }
}
