/*
 * Supplies the accessory list for bundles, which is always empty because GetItems yields nothing.
 */
using System.Collections.Generic;
using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.Braumat.Business.Data.Bundles
{
  internal class AccessoryConfigurator : IAccessoryConfigurator
  {
    /// <inheritdoc />
    public IEnumerable< CatalogConfiguratorItem > GetItems()
    {
      yield break;
    }
  }
}
