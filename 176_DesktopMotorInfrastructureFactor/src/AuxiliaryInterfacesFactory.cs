/*
 * Bundles the helper objects a motor needs for one axis into an AuxiliaryInterfaces value. The
 * injected factories are kept as read-only properties. Create asks them for a converter data
 * provider, axis data and power-cable info, keyed by the axis or its id. Whether the axis belongs
 * to a drive system decides which converter factory is asked. Every other argument is built the
 * same way in both branches.
 */
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces.ExtraLowVoltage;
using Shared.Axis.DomainServices;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.Infrastructure.Factories;

public class AuxiliaryInterfacesFactory(
    IConverterDataProviderFactory converterDataProviderFactory,
    IConverterDataProviderForDriveSystemFactory converterDataProviderForDriveSystemFactory,
    IAxisDataForMotorFactory axisDataForMotorFactory,
    IPowerCableInfoProviderFactory powerCableInfoProviderFactory,
    ISelectedPowerCableInfoProviderFactory selectedPowerCableInfoProviderFactory)
    : IAuxiliaryInterfacesFactory
{
    public IConverterDataProviderFactory ConverterDataProviderFactory { get; } = converterDataProviderFactory;

    /// <summary>
    /// Declared nullable because Create reaches it through ?., so a missing drive-system converter
    /// factory yields a null provider rather than an exception.
    /// </summary>
    public IConverterDataProviderForDriveSystemFactory? ConverterDataProviderForDriveSystemFactory { get; } = converterDataProviderForDriveSystemFactory;

    public IAxisDataForMotorFactory AxisDataForMotorFactory { get; } = axisDataForMotorFactory;

    public IPowerCableInfoProviderFactory PowerCableInfoProviderFactory { get; } = powerCableInfoProviderFactory;

    public ISelectedPowerCableInfoProviderFactory SelectedPowerCableInfoProviderFactory { get; } = selectedPowerCableInfoProviderFactory;

    public AuxiliaryInterfaces Create(Shared.Axis.Infrastructure.Adapter.Interfaces.IReadOnlyAxis axis)
    {
        // Each factory call goes through ?., so any null factory makes its argument null; both
        // branches also pass a fresh AxisValidationChecks built with null.
        return axis.IsAxis4DriveSystem()
            ? new(ConverterDataProviderForDriveSystemFactory?.CreateConverterDataProvider(axis.Id),
                new AxisValidationChecks(null),
                AxisDataForMotorFactory?.GetAxisDataForMotor(axis.Id),
                PowerCableInfoProviderFactory?.Create(axis))
            : new(ConverterDataProviderFactory?.GetConverterDataProvider(axis.Id),
                new AxisValidationChecks(null),
                AxisDataForMotorFactory?.GetAxisDataForMotor(axis.Id),
                PowerCableInfoProviderFactory?.Create(axis));
    }
}
