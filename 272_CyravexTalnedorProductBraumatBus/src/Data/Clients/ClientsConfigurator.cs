/*
 * Provides the clients page of the configurator. It creates one article per client article number,
 * and each article gets its own accessory configurator built from the product's device type for
 * that number. Counts are governed by the values calculator and edit count passed in, which all
 * articles share. Title and subtitle are program texts looked up by fixed keys, and the culture
 * argument is not passed on.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Braumat.Adapter;
using Cyravex.Talnedor.Product.Braumat.Business.Localization;

namespace Cyravex.Talnedor.Product.Braumat.Business.Data.Clients
{
  internal class ClientsConfigurator : CatalogConfigurator
  {
    private readonly ILocalizationService _localizationService;
    private readonly IpcProduct _product;
    private readonly IValuesCalculator _calculator;
    private readonly IpcAccessoryLoader _accessoryLoader;
    private readonly int _editCount;
    private readonly IEnumerable< string > _mlfbs;

    /// <inheritdoc />
    public ClientsConfigurator( ILocalizationService localizationService, IpcProduct product,
      IValuesCalculator calculator, IpcAccessoryLoader accessoryLoader, int editCount )
    {
      _localizationService = localizationService;
      _product = product;
      _calculator = calculator;
      _accessoryLoader = accessoryLoader;
      _editCount = editCount;
      // Materialized once, so every GetItems call walks the same list of numbers.
      _mlfbs = Mlfbs.Ipcs.Clients.ToList();
    }

    /// <inheritdoc />
    public override IEnumerable< Catalog > GetItems()
    {
      // Select is lazy, so each enumeration of the result creates fresh articles and accessory
      // configurators.
      return _mlfbs.Select( m =>
      {
        var accessoryCalculator = new ClientsAccessoryConfigurator( _accessoryLoader, _product.GetDeviceType( m ) );
        var result = new ConfiguratorArticle( m, accessoryCalculator, _product, _calculator, _editCount );
        return result;
      } );
    }

    /// <inheritdoc />
    public override string GetSubTitle( CultureInfo cultureInfo )
    {
      return _localizationService.GetProgramText( "Braumat.Configure.Clients.SubTitle" ).Text;
    }

    /// <inheritdoc />
    public override string GetTitle( CultureInfo cultureInfo )
    {
      return _localizationService.GetProgramText( "Braumat.Configure.Clients.Title" ).Text;
    }
  }
}
