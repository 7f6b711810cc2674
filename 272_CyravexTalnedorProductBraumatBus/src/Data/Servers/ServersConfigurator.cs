/*
 * Provides the servers page of the configurator. Each server article number becomes an article
 * with its own accessory configurator for that number's device type. When the server kind is Lean,
 * these are followed by all-in-one bundles read from an embedded JSON resource, minus those listed
 * as excluded for Lean. Articles and bundles share one values calculator and edit count. Title and
 * subtitle are program texts found by fixed keys.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Braumat.Adapter;
using Cyravex.Talnedor.Product.Braumat.Business.Data.Bundles;
using Cyravex.Talnedor.Product.Braumat.Business.Localization;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;
using Newtonsoft.Json;

namespace Cyravex.Talnedor.Product.Braumat.Business.Data.Servers
{
  internal class ServersConfigurator : CatalogConfigurator
  {
    private readonly ILocalizationService _localizationService;
    private readonly IpcProduct _product;
    private readonly IValuesCalculator _calculator;
    private readonly IpcAccessoryLoader _accessoryLoader;
    private readonly int _editCount;
    private readonly ServerKind _serverKind;
    private readonly IEnumerable< string > _mlfbs;
    /// <summary>
    /// Manifest resource name of the embedded JSON, which maps each bundle id to its definition.
    /// </summary>
    private const string AllInOneBundlesFilePath =
      "Cyravex.Talnedor.Product.Braumat.Business.Data.AllInOneBundles.json";

    /// <inheritdoc />
    public ServersConfigurator( ILocalizationService localizationService, IpcProduct product,
      IValuesCalculator calculator, IpcAccessoryLoader accessoryLoader, int editCount, ServerKind serverKind )
    {
      _localizationService = localizationService;
      _product = product;
      _calculator = calculator;
      _accessoryLoader = accessoryLoader;
      _editCount = editCount;
      _serverKind = serverKind;
      _mlfbs = Mlfbs.Ipcs.Servers.ToList();
    }

    /// <inheritdoc />
    public override IEnumerable< Catalog > GetItems()
    {
      // The iterator runs lazily, so articles and bundles, including the resource read, are
      // rebuilt on every enumeration.
      foreach( string mlfb in _mlfbs )
      {
        var accessoryCalculator = new ServersAccessoryConfigurator( _accessoryLoader, _product.GetDeviceType( mlfb ) );
        yield return new ConfiguratorArticle( mlfb, accessoryCalculator, _product, _calculator, _editCount );
      }

      // Bundles are offered only for Lean. Other server kinds see articles alone.
      if( _serverKind == ServerKind.Lean )
      {
        foreach( Bundle bundle in ReadBundles( AllInOneBundlesFilePath ).Where( t =>
                  !Mlfbs.Ipcs.ServersExcludedForLean.Contains( t.BundleMlfb ) ) )
        {
          yield return bundle;
        }
      }
    }

    /// <inheritdoc />
    public override string GetSubTitle( CultureInfo cultureInfo )
    {
      return _localizationService.GetProgramText( "Braumat.Configure.Servers.SubTitle" ).Text;
    }

    /// <inheritdoc />
    public override string GetTitle( CultureInfo cultureInfo )
    {
      return _localizationService.GetProgramText( "Braumat.Configure.Servers.Title" ).Text;
    }

    /// <summary>
    /// Reads and parses the resource when first enumerated. A missing resource gives a null stream,
    /// which the StreamReader constructor rejects with an exception.
    /// </summary>
    private IEnumerable< Bundle > ReadBundles( string filePath )
    {
      using Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream( filePath )!;

      using var reader = new StreamReader( stream );
      Dictionary< string, BundleDefinition >? items =
        JsonConvert.DeserializeObject< Dictionary< string, BundleDefinition > >( reader.ReadToEnd() );

      foreach( var item in items! )
      {
        // The key becomes BundleId before the Bundle is built, because the Bundle constructor
        // derives its text ids from it.
        item.Value.BundleId = item.Key;
        yield return new Bundle( item.Value, _calculator, _editCount );
      }
    }
  }
}
