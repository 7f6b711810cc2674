// The catalog entries of the server and client configurators (missing from the first commit), written from their
// users (ClientsConfigurator, ServersConfigurator, the accessory configurators, SelectionRestore) after Bundle, the
// configurator entry beside them: texts by article number, limits from the area's values calculator.
using System.Globalization;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Braumat.Adapter;

namespace Cyravex.Talnedor.Product.Braumat.Business.Data
{
  /// <summary>
  /// A server or client article; its count lies between the calculator's minimum and what the area still has room for.
  /// </summary>
  internal class ConfiguratorArticle : CatalogConfiguratorItem
  {
    private readonly IValuesCalculator _calculator;
    private readonly int _editCount;
    private readonly ArticleText _text;

    public ConfiguratorArticle( string mlfb, IAccessoryConfigurator accessoryConfigurator, IpcProduct product,
      IValuesCalculator calculator, int editCount )
    {
      Mlfb = mlfb;
      AccessoryConfigurator = accessoryConfigurator;
      _calculator = calculator;
      _editCount = editCount;
      _text = new ArticleText( mlfb );
      // As a bundle shows its image id, an article shows its device type.
      Graphic = product.GetDeviceType( mlfb );
    }

    public string Mlfb { get; }

    /// <inheritdoc />
    public override IAccessoryConfigurator AccessoryConfigurator { get; }

    /// <inheritdoc />
    public override int DefaultValue => _calculator.GetDefaultCount();

    /// <inheritdoc />
    public override int Max => _calculator.GetAvailableCount( _editCount );

    /// <inheritdoc />
    public override int Min => _calculator.GetMinCount();

    /// <inheritdoc />
    public override string GetDescription( CultureInfo cultureInfo ) => _text.Description;

    /// <inheritdoc />
    public override string GetInformationUrl( CultureInfo cultureInfo ) => null;

    /// <inheritdoc />
    public override string GetSubTitle( CultureInfo cultureInfo ) => Mlfb;

    /// <inheritdoc />
    public override string GetTitle( CultureInfo cultureInfo ) => _text.Name;

    /// <inheritdoc />
    public override sealed object Graphic { get; set; }
  }

  /// <summary>
  /// An accessory of a server or client article: none by default, up to 99 as for the software articles.
  /// </summary>
  internal class ConfiguratorAccessoryArticle : CatalogConfiguratorItem
  {
    private readonly ArticleText _text;

    public ConfiguratorAccessoryArticle( string mlfb )
    {
      Mlfb = mlfb;
      _text = new ArticleText( mlfb );
    }

    public string Mlfb { get; }

    /// <inheritdoc />
    public override IAccessoryConfigurator AccessoryConfigurator { get; } = new Bundles.AccessoryConfigurator();

    /// <inheritdoc />
    public override int DefaultValue => 0;

    /// <inheritdoc />
    public override int Max => 99;

    /// <inheritdoc />
    public override int Min => 0;

    /// <inheritdoc />
    public override string GetDescription( CultureInfo cultureInfo ) => _text.Description;

    /// <inheritdoc />
    public override string GetInformationUrl( CultureInfo cultureInfo ) => null;

    /// <inheritdoc />
    public override string GetSubTitle( CultureInfo cultureInfo ) => Mlfb;

    /// <inheritdoc />
    public override string GetTitle( CultureInfo cultureInfo ) => _text.Name;
  }
}
