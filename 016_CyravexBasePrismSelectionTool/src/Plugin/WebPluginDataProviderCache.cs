using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Logging;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

/// <summary>
/// A class that caches the results from plugins which only need be called once.
/// </summary>
public class WebPluginDataProviderCache : IPluginDataProviderCache
{
  /// <summary>
  /// Initializes a new instance of the <see cref="WebPluginDataProviderCache"/> class.
  /// </summary>
  /// <param name="catalogDataProviders">All our catalog data providers.</param>
  /// <param name="deviceTypeProviders">All our device type providers.</param>
  public WebPluginDataProviderCache(
    IEnumerable<IPluginCatalogDataProvider> catalogDataProviders,
    IEnumerable<IPluginDeviceTypeProvider> deviceTypeProviders
  )
  {
    // Both lists are built once here; later calls return the same instances, so providers are
    // never queried again.
    _catalogItems = InitCatalogItems( catalogDataProviders );
    _deviceTypes = InitDeviceTypes( deviceTypeProviders );
  }

  /// <summary>
  /// Gets all available catalog entries.
  /// </summary>
  /// <returns>
  /// All available catalog entries.
  /// Never null.
  /// </returns>
  public List<PluginCatalogEntry> GetPluginCatalogEntries()
  {
    return _catalogItems;
  }

  /// <summary>
  /// Gets all available device types.
  /// </summary>
  /// <returns>
  /// All available device types.
  /// (Never null).
  /// </returns>
  public IEnumerable<CloudPluginDeviceType> GetPluginDeviceTypes()
  {
    return _deviceTypes;
  }

  /// <summary>
  /// Gets the catalog entries from all the providers.
  /// </summary>
  /// <returns>
  /// All catalog entries.
  /// (Never null).
  /// </returns>
  private List<PluginCatalogEntry> InitCatalogItems( IEnumerable<IPluginCatalogDataProvider> pluginCatalogDataProviders )
  {
    var catalogItems = new List<PluginCatalogEntry>();

    foreach ( IPluginCatalogDataProvider provider in pluginCatalogDataProviders )
    {
      string providerName = provider.GetType().AssemblyQualifiedName;
      try
      {
        // Materialized first so a provider that throws midway adds nothing, and the null check
        // below does not enumerate twice.
        var entries = provider.GetCatalogEntries().ToList();
        catalogItems.AddRange( entries );

        // Null entries are logged but kept, so consumers of the returned list may still meet
        // nulls.
        if ( entries.Any( x => x == null ) )
        {
          GLog.Error( this, new NullReferenceException(), "An item in GetCatalogEntries() was null in plugin " + providerName );
        }
      }
      catch ( Exception ex )
      {
        // A failing provider is skipped and the rest still load; an empty provider set yields an
        // empty list, never null.
        GLog.Error( ex );
      }
    }

    return catalogItems;
  }

  /// <summary>
  /// Gets the device types from all providers.
  /// </summary>
  /// <returns>
  /// All device types from all the plugins.
  /// </returns>
  private List<CloudPluginDeviceType> InitDeviceTypes( IEnumerable<IPluginDeviceTypeProvider> pluginDeviceTypes )
  {
    var deviceTypes = new List<CloudPluginDeviceType>();

    foreach ( IPluginDeviceTypeProvider provider in pluginDeviceTypes )
    {
      try
      {
        var types = provider.GetDeviceTypes().ToList();
        deviceTypes.AddRange( types.Where( x => x != null ) );

        if ( types.Any( x => x == null ) )
        {
          // Null device types are logged but left out of the list before deduplication below.
          string providerName = provider.GetType().AssemblyQualifiedName;
          GLog.Error( this, new NullReferenceException(), "An item in GetDeviceTypes() was null in plugin " + providerName );
        }
      }
      catch ( Exception ex )
      {
        GLog.Error( ex );
      }
    }

    // The first type per DeviceTypeId wins, in provider order. For example two providers both
    // supplying "X" keep only the first. Null elements were left out above, so the lambda never
    // meets one.
    return deviceTypes.GroupBy( x => x.DeviceTypeId ).Select( x => x.First() ).ToList();
  }

  #region Fields
  private readonly List<PluginCatalogEntry> _catalogItems;
  private readonly List<CloudPluginDeviceType> _deviceTypes;

  #endregion
}
