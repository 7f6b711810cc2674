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
      case ControlUnitType.CX32_2:
        return EndpointDevice.CX32_ACS828D_D445;
      case ControlUnitType.CX32_3:
        return EndpointDevice.CX32_3_ACS828D_D445;
      case ControlUnitType.NX_15:
      case ControlUnitType.NX_10:
        return EndpointDevice.NX_ACS_628D;
      default:
        // Any other control unit type, including values added to the enum later, throws instead of
        // falling back to a default device.
        throw new NotSupportedException($"Control unit type: {controlUnitType} is not supported");
    }
  }
}
