/*
 * Defines a folder node kind that sends visitors to their folder callback.
 */
using Cyravex.Business.SelectionTool.Model.Catalog.Visitor;

namespace Cyravex.Business.SelectionTool.Model.Catalog;

public class FolderCatalogItem : CatalogItem
{
  public FolderCatalogItem(string name, string id)
    : base(name, id)
  {
  }

  public override T Visit<T>(ICatalogVisitor<T> visitor)
  {
    return visitor.DoForFolderCatalogItem(this);
  }

  /// <summary>
  /// Builds a new folder item holding only this Name and Id.
  /// </summary>
  protected override ICatalogNode CreateClonePrototype()
  {
    return new FolderCatalogItem(Name, Id);
  }
}
