/*
 * Defines a catalog node kind that routes visitors to their device type callback.
 */
using Cyravex.Business.SelectionTool.Model.Catalog.Visitor;

namespace Cyravex.Business.SelectionTool.Model.Catalog;

public class DeviceTypeCatalogItem : CatalogItem
{
  public DeviceTypeCatalogItem(string name, string id)
    : base(name, id)
  {
  }

  public override T Visit<T>(ICatalogVisitor<T> visitor)
  {
    return visitor.DoForDeviceTypeCatalogItem(this);
  }

  /// <summary>
  /// The clone prototype carries only Name and Id, nothing else.
  /// </summary>
  protected override ICatalogNode CreateClonePrototype()
  {
    return new DeviceTypeCatalogItem(Name, Id);
  }
}
