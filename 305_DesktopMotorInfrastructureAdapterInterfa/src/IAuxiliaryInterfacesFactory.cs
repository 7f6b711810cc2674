using Desktop.Motor.Infrastructure.Adapter.Interfaces.ExtraLowVoltage;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Bundles the per-axis helper services of a motor selection (converter data, axis data, power cable).
/// </summary>
public interface IAuxiliaryInterfacesFactory
{
    IConverterDataProviderFactory ConverterDataProviderFactory { get; }

    IConverterDataProviderForDriveSystemFactory ConverterDataProviderForDriveSystemFactory { get; }

    IAxisDataForMotorFactory AxisDataForMotorFactory { get; }

    ISelectedPowerCableInfoProviderFactory SelectedPowerCableInfoProviderFactory { get; }

    AuxiliaryInterfaces Create(IReadOnlyAxis axis);
}
