/*
 * Builds the accessory list offered for a client PC of one device type. Three fixed article
 * numbers come first. A tower article follows when the device type has one in the lookup, and then
 * the loader's flattened accessory tree for that type is appended. Entries with a repeated article
 * number are dropped, keeping the first one seen.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Braumat.Adapter;

namespace Cyravex.Talnedor.Product.Braumat.Business.Data.Clients
{
  internal class ClientsAccessoryConfigurator : IAccessoryConfigurator
  {
    private readonly IpcAccessoryLoader _accessoryLoader;
    private readonly string _deviceTypeId;
    /// <summary>
    /// Only these two device types get a tower article. Any other type skips that step.
    /// </summary>
    private readonly Dictionary< string, string > _articleTower = new()
    {
      { "RackIpc547G", "6ES7648-1AA01-0XC0" }, { "RackIpc547D", "6ES7648-1AA00-0XC0" }
    };

    public ClientsAccessoryConfigurator( IpcAccessoryLoader accessoryLoader, string deviceTypeId )
    {
      _accessoryLoader = accessoryLoader;
      _deviceTypeId = deviceTypeId;
    }

    /// <inheritdoc />
    public IEnumerable< CatalogConfiguratorItem > GetItems()
    {
      List< ConfiguratorAccessoryArticle > articles = new()
      {
        new ConfiguratorAccessoryArticle( "6AV6881-0AU14-0AA0" ),
        new ConfiguratorAccessoryArticle( "6AV2181-8AT00-0AX0" ),
        new ConfiguratorAccessoryArticle("6ES7648-3AF00-0XA0")
      };

      if( _articleTower.TryGetValue( _deviceTypeId, out string? towerMlfb ) )
      {
        articles.Add( new ConfiguratorAccessoryArticle( towerMlfb ) );
      }

      // The loader is asked again on every call, so the result reflects its current data.
      var root = _accessoryLoader.GetAccessories( _deviceTypeId );
      var result = _accessoryLoader.GetCatalogArticlesFlat( root ).ToList();

      articles.AddRange( result.Select( a => new ConfiguratorAccessoryArticle( a.Mlfb ) ) );

      // GroupBy keeps keys in first-seen order, so a fixed or tower article wins over a loader
      // entry with the same number.
      return articles.GroupBy( i => i.Mlfb ).Select( i => i.First() );
    }
  }
}
