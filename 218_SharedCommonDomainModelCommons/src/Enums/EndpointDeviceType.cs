/*
 * Classifies endpoint devices by role: control unit, line, motor, sensor and terminal modules,
 * hubs and frequency converter variants; values are implicit from zero, in declaration order.
 */
namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Endpoint device type
    /// </summary>
    public enum EndpointDeviceType
    {
        None,
        ControlUnit,
        LineModule,
        MotorModule,
        Motor,
        SensorModule,
        TerminalModule,
        Hub,
        Vsm,
        Aim,
        ExternalEncoder,
        FrequencyConverterWithCua,
        UnspecifiedFrequencyConverter,
        FrequencyConverterWithCu,
        FrequencyConverterWithCim
    }
}
