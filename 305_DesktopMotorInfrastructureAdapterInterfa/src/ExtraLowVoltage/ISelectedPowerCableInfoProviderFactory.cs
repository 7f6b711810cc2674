using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.Infrastructure.Adapter.Interfaces.ExtraLowVoltage;

/// <summary>
/// Builds the provider of the power cable stored at an axis.
/// </summary>
public interface ISelectedPowerCableInfoProviderFactory
{
    ISelectedPowerCableInfoProvider Create(IReadOnlyAxis axis);
}
