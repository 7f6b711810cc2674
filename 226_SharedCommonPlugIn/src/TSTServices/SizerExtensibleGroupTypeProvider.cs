/*
 * Maps SizerGroupType to ExtensibleGroupType and finds entries by either side. The static table is
 * filled once by the first instance, first factory winning per key, and shared by all later
 * instances. Failed lookups throw InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.Enums;
using Shared.Common.PlugIn.Factories;

namespace Shared.Common.PlugIn.TSTServices;

public sealed class SizerExtensibleGroupTypeProvider : ISizerExtensibleGroupTypeProvider, IPluginExtensibleGroupTypeProvider
{
  private static Dictionary<SizerGroupType, ExtensibleGroupType> _mapping;

  public SizerExtensibleGroupTypeProvider(IEnumerable<IDomainExtensibleGroupTypeFactory> factories)
  {
    if (_mapping != null)
    {
      return;
    }

    _mapping = new Dictionary<SizerGroupType, ExtensibleGroupType>();
    foreach (var factoryDomain in factories)
    {
      foreach (var mappingDomain in factoryDomain.GetExtensibleGroupTypesFromDomain()
                 .Where(kvp => !_mapping.ContainsKey(kvp.Key)))
      {
        _mapping.Add(mappingDomain.Key, mappingDomain.Value);
      }
    }
  }

  private static Dictionary<SizerGroupType, ExtensibleGroupType> Mapping => _mapping ?? [];

  public IEnumerable<ExtensibleGroupType> GetExtensibleGroupTypes()
  {
    // Exposes the shared dictionary's live value collection.
    return Mapping.Values;
  }

  public SizerGroupType GetSizerGroupType(string groupTypeId)
  {
    // Reverse lookup by GroupTypeId returns the first matching entry's key.
    var (groupType, _) = Mapping.FirstOrDefault(x => x.Value.GroupTypeId == groupTypeId);

    // A key equal to default cannot be told apart from no match, so it throws as well.
    return groupType == default
      ? throw CreateGroupTypeNotFoundException(groupTypeId)
      : groupType;
  }

  public ExtensibleGroupType GetExtensibleGroupType(string groupTypeId)
  {
    // First value whose GroupTypeId matches, in dictionary order.
    return Mapping.Values.FirstOrDefault(x => x.GroupTypeId == groupTypeId)
      ?? throw CreateGroupTypeNotFoundException(groupTypeId);
  }

  public ExtensibleGroupType GetExtensibleGroupType(SizerGroupType sizerGroupType)
  {
    // Absent key or mapped null value both throw, using the enum name as the id text.
    return Mapping.GetValueOrDefault(sizerGroupType)
      ?? throw CreateGroupTypeNotFoundException(sizerGroupType.ToString());
  }

  private static InvalidOperationException CreateGroupTypeNotFoundException(string groupTypeId)
  {
    return new InvalidOperationException($"GroupTypeId '{groupTypeId}' not found.");
  }
}
