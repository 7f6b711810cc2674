/*
 * Presents one all-in-one bundle definition as a selectable catalog item. Its title and
 * description come from article texts looked up under ids built from a fixed prefix and the bundle
 * id. Default, minimum and maximum counts are delegated to the injected values calculator, and the
 * maximum passes the edit count along so the entry being edited is added back to what is
 * available.
 */
using System.Globalization;
using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.Braumat.Business.Data.Bundles
{
  internal class Bundle : CatalogConfiguratorItem
  {
    private const string TextIdPrefix = "Braumat.Bundle.";
    private const string TextDescriptionIdSuffix = "_Description";
    private readonly IValuesCalculator _calculator;
    private readonly int _editCount;
    private readonly ArticleText _text;
    private readonly ArticleText _textDescription;
    private readonly string _textDescriptionId;

    /// <inheritdoc />
    public override IAccessoryConfigurator AccessoryConfigurator { get; } = new AccessoryConfigurator();

    public Bundle( BundleDefinition definition, IValuesCalculator calculator, int editCount )
    {
      _calculator = calculator;
      _editCount = editCount;
      // Must be assigned before the text ids are built, because BundleMlfb reads Definition.
      Definition = definition;

      // Example: bundle id X gives the text id Braumat.Bundle.X and the description id
      // Braumat.Bundle.X_Description.
      string textId = TextIdPrefix + BundleMlfb;
      _text = new ArticleText( textId );
      _textDescriptionId = textId + TextDescriptionIdSuffix;
      _textDescription = new ArticleText( _textDescriptionId );
      Graphic = definition.ImageId;
    }

    public string BundleMlfb => Definition.BundleId;

    public BundleDefinition Definition { get; }

    /// <inheritdoc />
    public override int DefaultValue => _calculator.GetDefaultCount();

    /// <inheritdoc />
    public override int Max => _calculator.GetAvailableCount( _editCount );

    /// <inheritdoc />
    public override int Min => _calculator.GetMinCount();

    /// <inheritdoc />
    public override string GetDescription( CultureInfo cultureInfo )
    {
      string name = _textDescription.Name;
      // A Name equal to the id itself is treated as a missing description text, so an empty string
      // is shown instead of the raw id.
      if( name == _textDescriptionId )
        return string.Empty;

      return name;
    }

    /// <inheritdoc />
    public override string GetInformationUrl( CultureInfo cultureInfo )
    {
      return null;
    }

    /// <inheritdoc />
    public override string GetSubTitle( CultureInfo cultureInfo )
    {
      // The subtitle shows the bundle id, which ServersConfigurator fills in from the JSON
      // dictionary key.
      return BundleMlfb;
    }

    /// <inheritdoc />
    public override string GetTitle( CultureInfo cultureInfo )
    {
      return _text.Name;
    }

    /// <inheritdoc />
    public override sealed object Graphic { get; set; }
  }
}
