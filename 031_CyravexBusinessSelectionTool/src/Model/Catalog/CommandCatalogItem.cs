/*
 * Defines a catalog node kind that sends visitors to their command callback.
 */
using Cyravex.Business.SelectionTool.Model.Catalog.Visitor;

namespace Cyravex.Business.SelectionTool.Model.Catalog;

public class CommandCatalogItem : CatalogItem
{
  public CommandCatalogItem(string name, string id)
    : base(name, id)
  {
  }

  public override T Visit<T>(ICatalogVisitor<T> visitor)
  {
    return visitor.DoForCommandCatalogItem(this);
  }

  /// <summary>
  /// Copies only Name and Id into a fresh command item.
  /// </summary>
  protected override ICatalogNode CreateClonePrototype()
  {
    return new CommandCatalogItem(Name, Id);
  }
}
