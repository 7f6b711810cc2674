using Cyravex.Business.SelectionTool.Model.Catalog.Visitor;

namespace Cyravex.Business.SelectionTool.Model.Catalog;

/// <summary>
///   Provides all available items of a CyravexSelectionTool catalog
/// </summary>
public class Catalog : CatalogItem
{
  /// <summary>
  /// Initializes a new instance of the <see cref="Catalog" /> class
  /// </summary>
  public Catalog(string name, string id)
    : base(name, id)
  {
  }

  /// <summary>
  /// The clone prototype keeps the concrete Catalog type so copies still dispatch to DoForCatalog.
  /// </summary>
  protected override ICatalogNode CreateClonePrototype()
  {
    return new Catalog(Name, Id);
  }

  public override T Visit<T>(ICatalogVisitor<T> visitor)
  {
    return visitor.DoForCatalog(this);
  }
}
