using Shared.CE.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.CE.DomainServices.Extensions;

/// <summary>
/// Extensions for <see cref="PropertyContainer"/>.
/// </summary>
public static class PropertyContainerExtensions
{
  /// <summary>
  /// Gets if container is combi device.
  /// </summary>
  /// <param name="container">PropertyContainer.</param>
  /// <returns>Returnsif if axes or linemodule are combi else false.</returns>
  public static bool IsCombi(this PropertyContainer container) =>
      container switch
      {
        LineModulePropertyContainer lmPropertyContainer => lmPropertyContainer.TypeOfConstruction.IsCombi(),
        ExtendedAxisPropertyContainer axisPropertyContainer => axisPropertyContainer.CombiSlotType is not null and not CombiSlotType.UNKNOWN,
        _ => false
      };

  /// <summary>
  /// Gets the combi id of the given container.
  /// </summary>
  /// <param name="container">PropertyContainer.</param>
  /// <returns>Returns combiId if container is combi else null.</returns>
  public static string? GetCombiId(this PropertyContainer? container)
  {
    if (container is null || !container.IsCombi())
    {
      return null;
    }

    // A line module is its own combi, so its ItemId is the combi id. An axis belongs to its
    // assigned line module's combi.
    return container switch
    {
      LineModulePropertyContainer lineModPropertyContainer => lineModPropertyContainer.ItemId,
      ExtendedAxisPropertyContainer axisPropertyContainer => axisPropertyContainer.AssignedLineModuleId,
      _ => null
    };
  }
}
