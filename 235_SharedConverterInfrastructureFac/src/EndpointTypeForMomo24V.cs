/*
 * Two-valued enum that marks an endpoint as a motor module or as other.
 */
namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public enum EndpointTypeForMomo24V
{
    MotorModule,
    Other
}
