/*
 * Defines a catalog node kind that dispatches visitors to their accessory callback.
 */
using Cyravex.Business.SelectionTool.Model.Catalog.Visitor;

namespace Cyravex.Business.SelectionTool.Model.Catalog;

public class AccessoryCatalogItem : CatalogItem
{
  public AccessoryCatalogItem(string name, string id)
    : base(name, id)
  {
  }

  public override T Visit<T>(ICatalogVisitor<T> visitor)
  {
    return visitor.DoForAccessoryCatalogItem(this);
  }

  /// <summary>
  /// The clone prototype is a new accessory item with only this Name and Id.
  /// </summary>
  protected override ICatalogNode CreateClonePrototype()
  {
    return new AccessoryCatalogItem(Name, Id);
  }
}
