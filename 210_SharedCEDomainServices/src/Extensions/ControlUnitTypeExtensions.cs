using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.CE.DomainServices.Extensions;

/// <summary>
/// Extensions for <see cref="ControlUnitType"/> enum.
/// </summary>
public static class ControlUnitTypeExtensions
{
  /// <summary>
  /// Converts the type of the series of the control unit to available series type in converter DB.
  /// </summary>
  /// <param name="controlUnitType">Type of the control unit.</param>
  /// <returns>Converter DB series type.</returns>
  public static EndpointDevice ToEndpointDevice(this ControlUnitType controlUnitType)
  {
    // Both NX variants map to the same endpoint device.
    switch (controlUnitType)
    {
      case ControlUnitType.Integrated:
        return EndpointDevice.Integrated;
      case ControlUnitType.NX15:
      case ControlUnitType.NX10:
        return EndpointDevice.NX;
      default:
        // Any other control unit type, including values added to the enum later, throws instead of
        // falling back to a default device.
        throw new NotSupportedException($"Control unit type: {controlUnitType} is not supported");
    }
  }
}
