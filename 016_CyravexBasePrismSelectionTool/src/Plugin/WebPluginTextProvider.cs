using System;
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Logging;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

/// <summary>
/// The text provider for web plugins.
/// </summary>
/// <seealso cref="IPluginTextProvider" />
internal class WebPluginTextProvider : IPluginTextProvider
{
  /// <summary>
  /// Initializes a new instance of the <see cref="WebPluginTextProvider"/> class.
  /// </summary>
  /// <param name="providers">The providers.</param>
  public WebPluginTextProvider( IEnumerable<IApplicationTextProvider> providers )
  {
    _providers = providers;
  }

  /// <inheritdoc/>
  public string GetText( string textId, CultureInfo culture )
  {
    // Providers are asked in enumeration order; the first non-null answer wins, even an empty
    // string.
    foreach ( IApplicationTextProvider provider in _providers )
    {
      try
      {
        string result = provider.Translate( textId, culture );
        if ( result != null )
        {
          return result;
        }
      }
      catch ( Exception ex )
      {
        // A throwing provider is only warned about, and the next one is tried.
        GLog.Warning( this, ex );
      }
    }

    // Null means no provider knows the id, including when there are no providers at all.
    return null;
  }

  #region Fields
  private readonly IEnumerable<IApplicationTextProvider> _providers;

  #endregion
}
