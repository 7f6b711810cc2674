/*
 * Restores a saved hardware entry into an article catalog and its accessory list. A
 * ConfiguratorArticle with the same number is selected and gets the stored count. An accessory
 * article gets the count of the stored accessory with its number, or null when there is none. Min
 * and max are never overridden.
 */
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Braumat.Business.Structure.Components;

namespace Cyravex.Talnedor.Product.Braumat.Business.Data
{
  internal class SelectionRestore : ICatalogSelection, ICatalogValueSetter
  {
    private readonly Hardware _hardware;

    public SelectionRestore( Hardware hardware )
    {
      _hardware = hardware;
    }

    public bool IsSelected( Catalog catalog )
    {
      if( catalog is not ConfiguratorArticle article )
        return false;

      return article.Mlfb == _hardware.Mlfb;
    }

    public int? GetValue( Catalog catalog )
    {
      // The article check comes first, so only accessories reach the lookup below.
      if( catalog is ConfiguratorArticle article && _hardware.Mlfb == article.Mlfb )
        return _hardware.Count;

      if( catalog is not ConfiguratorAccessoryArticle accessoryArticle )
        return null;

      string mlfb = accessoryArticle.Mlfb;
      // If a number appears twice among the accessories, the first entry's count is used.
      int? count = _hardware.Accessories.FirstOrDefault( a => a.Mlfb == mlfb )?.Count;
      return count;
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
