using System.Collections.Generic;
using System.Globalization;
using Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;
using static Cyravex.Business.SelectionTool.Model.ValueObjects.BusinessMetaData;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

/// <summary>
/// The product service data source implementation for web plugins. Plugins
/// running in the web do not use this DataSource because plugin authors arent allowed
/// to set it (its internal), so this is the default implementation.
/// </summary>
/// <seealso cref="IProductServiceDataSource" />
public class WebPluginProductServiceDataSource : IProductServiceDataSource, IPluginProductServiceDataSource
{
  /// <inheritdoc />
  public string GetSiemensMallAvailabilityText( string mlfb, CultureInfo culture )
  {
    // Every lookup yields an empty string, an empty sequence or null; callers must handle null
    // MakerInfo and null graphics.
    return string.Empty;
  }

  /// <inheritdoc />
  public string GetArticleText( string mlfb, CultureInfo culture )
  {
    return string.Empty;
  }

  /// <inheritdoc />
  public string GetArticleTextShort( string mlfb, CultureInfo culture )
  {
    return string.Empty;
  }

  /// <inheritdoc />
  public string GetUrl( string mlfb )
  {
    return string.Empty;
  }

  /// <inheritdoc />
  public MakerInfo GetMakerInfo( string mlfb )
  {
    return null;
  }

  /// <inheritdoc />
  public string GetArticleContainterText( ArticleContainer articleContainer, CultureInfo culture )
  {
    return string.Empty;
  }

  /// <inheritdoc />
  public IEnumerable<NetworkInterface> GetNetworkInterfaces( string mlfb )
  {
    return [];
  }

  /// <inheritdoc />
  public PluginNetworkGraphicsInfo GetNetworkGraphic( Device device )
  {
    return null;
  }
}
