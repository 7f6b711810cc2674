using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.DomainServices.Interfaces.ExtraLowVoltage;

namespace Desktop.Motor.Infrastructure.Adapter.Interfaces.ExtraLowVoltage;

/// <summary>
/// Builds the power-cable information (length, cross-section) of an axis for the extra-low-voltage motor checks.
/// </summary>
public interface IPowerCableInfoProviderFactory
{
    IPowerCableInfoProvider Create(IReadOnlyAxis axis);
}
