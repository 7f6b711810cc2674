using Shared.Common.DomainModel.Commons;

namespace Shared.CE.DomainServices.Extensions;

/// <summary>
/// Extensions for <see cref="ExtendedAxisPropertyContainer"/>.
/// </summary>
public static class ExtendedAxisPropertyContainerExtensions
{
  /// <summary>
  /// Determines whether current instance is assigned to the other instance.
  /// </summary>
  /// <param name="x">ExtendedAxisPropertyContainer.</param>
  /// <param name="y">ExtendedAxisPropertyContainer.</param>
  /// <returns>Returns true if current objects id is matched with other's connected axis id and also vice versa else false.</returns>
  public static bool IsPair(this ExtendedAxisPropertyContainer x, ExtendedAxisPropertyContainer y)
  {
    // The link must hold in both directions. An axis whose ConnectedAxisId points to the other
    // axis is not a pair unless the other axis points back.
    return x.ItemId == y.ConnectedAxisId && x.ConnectedAxisId == y.ItemId;
  }
}
