/*
 * Maps device type id strings to SizerDeviceType. The table is static and filled only by the first
 * instance constructed, from every factory it receives; later instances reuse it and ignore their
 * own factories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.Infrastructure.Commons.Enums;
using Shared.Common.PlugIn.Factories;

namespace Shared.Common.PlugIn.TSTServices;

public sealed class SizerDeviceTypeProvider : ISizerDeviceTypeProvider
{
  private static Dictionary<string, SizerDeviceType> _mapping;

  public SizerDeviceTypeProvider(IEnumerable<IDomainDeviceTypeFactory> factories)
  {
    if (_mapping != null)
    {
      return;
    }

    _mapping = new Dictionary<string, SizerDeviceType>();
    foreach (var factoryDomain in factories)
    {
      foreach (var mappingDomain in factoryDomain.GetSizerDeviceTypesFromDomain()
                 .Where(kvp => !_mapping.ContainsKey(kvp.Key)))
      {
        _mapping.Add(mappingDomain.Key, mappingDomain.Value);
      }
    }
  }

  private static Dictionary<string, SizerDeviceType> Mapping => _mapping ?? [];

  public SizerDeviceType GetSizerDeviceType(string deviceTypeId)
  {
    // Linear scan by key; a missing id yields the default pair.
    var (deviceTypeIdentifier, value) = Mapping.FirstOrDefault(x => x.Key == deviceTypeId);

    // A mapped value equal to default is reported as not found too.
    return value == default
      ? throw CreateDeviceTypeNotFoundException(deviceTypeId)
      : value;
  }

  private static InvalidOperationException CreateDeviceTypeNotFoundException(string deviceTypeId)
  {
    return new InvalidOperationException($"DeviceTypeId '{deviceTypeId}' not found.");
  }
}
