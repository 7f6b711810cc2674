/*
 * Maps SizerDeviceType to CloudPluginDeviceType from the factories' GetDeviceTypesFromDomain. The
 * static table is filled once by the first instance constructed, first factory winning per key,
 * and is separate from SizerDeviceTypeProvider's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.Enums;
using Shared.Common.PlugIn.Factories;

namespace Shared.Common.PlugIn.TSTServices;

public class SizerPluginDeviceTypeProvider : ISizerPluginDeviceTypeProvider, IPluginDeviceTypeProvider
{
  private static Dictionary<SizerDeviceType, CloudPluginDeviceType> _mapping;

  public SizerPluginDeviceTypeProvider(IEnumerable<IDomainDeviceTypeFactory> factories)
  {
    if (_mapping != null)
    {
      return;
    }

    _mapping = new Dictionary<SizerDeviceType, CloudPluginDeviceType>();
    foreach (var factoryDomain in factories)
    {
      // Filter runs lazily during adds, so a repeated key in any factory is skipped instead of
      // throwing.
      foreach (var mappingDomain in factoryDomain.GetDeviceTypesFromDomain().Where(kvp => !_mapping.ContainsKey(kvp.Key)))
      {
        _mapping.Add(mappingDomain.Key, mappingDomain.Value);
      }
    }
  }

  private static Dictionary<SizerDeviceType, CloudPluginDeviceType> Mapping => _mapping ?? [];

  public IEnumerable<CloudPluginDeviceType> GetDeviceTypes()
  {
    // Returns the shared dictionary's live value collection.
    return Mapping.Values;
  }

  public CloudPluginDeviceType GetCloudPluginDeviceType(string deviceTypeId)
  {
    // First value whose DeviceTypeId matches; no match throws InvalidOperationException.
    return Mapping.Values.FirstOrDefault(x => x.DeviceTypeId == deviceTypeId)
      ?? throw CreateDeviceTypeNotFoundException(deviceTypeId);
  }

  public CloudPluginDeviceType GetCloudPluginDeviceType(SizerDeviceType sizerDeviceType)
  {
    // Missing key or null value throws, naming the enum value.
    return Mapping.GetValueOrDefault(sizerDeviceType)
      ?? throw CreateDeviceTypeNotFoundException(sizerDeviceType.ToString());
  }

  private static InvalidOperationException CreateDeviceTypeNotFoundException(string deviceTypeId)
  {
    return new InvalidOperationException($"DeviceTypeId '{deviceTypeId}' not found.");
  }
}
