/*
 * Restores a saved hardware entry into the bundle catalog. A Bundle whose id equals the hardware
 * article number is marked selected and gets the stored count. Every other catalog item gets null,
 * and min and max are never overridden.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Braumat.Business.Structure.Components;

namespace Cyravex.Talnedor.Product.Braumat.Business.Data.Bundles
{
  internal class BundlesSelectionRestorer : ICatalogSelection, ICatalogValueSetter
  {
    private readonly Hardware _hardware;

    public BundlesSelectionRestorer( Hardware hardware )
    {
      _hardware = hardware;
    }

    /// <inheritdoc />
    public bool IsSelected( Catalog catalog )
    {
      // Items that are not Bundle instances never match, even if their article number is equal.
      return catalog is Bundle bundle && _hardware.Mlfb == bundle.BundleMlfb;
    }

    /// <inheritdoc />
    public int? GetValue( Catalog catalog )
    {
      if( catalog is Bundle bundle && _hardware.Mlfb == bundle.BundleMlfb )
        return _hardware.Count;

      return null;
    }

    /// <inheritdoc />
    public int? GetMin( Catalog catalog )
    {
      return null;
    }

    /// <inheritdoc />
    public int? GetMax( Catalog catalog )
    {
      return null;
    }
  }
}
