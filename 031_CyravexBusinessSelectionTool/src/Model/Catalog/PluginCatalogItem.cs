/*
 * Defines a catalog node kind that dispatches visitors to their plugin callback.
 */
using Cyravex.Business.SelectionTool.Model.Catalog.Visitor;

namespace Cyravex.Business.SelectionTool.Model.Catalog;

public class PluginCatalogItem : CatalogItem
{
  public PluginCatalogItem(string name, string id)
    : base(name, id)
  {
  }

  public override T Visit<T>(ICatalogVisitor<T> visitor)
  {
    return visitor.DoForPluginCatalogItem(this);
  }

  /// <summary>
  /// Returns a fresh plugin item carrying only Name and Id.
  /// </summary>
  protected override ICatalogNode CreateClonePrototype()
  {
    return new PluginCatalogItem(Name, Id);
  }
}
