/*
 * Wraps the given axis in a new SelectedPowerCableInfoProvider on each call. The axis is not
 * checked for null here, so a null axis only fails later, when the provider reads its cable.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Converter.Infrastructure.Factories.Interfaces;

namespace Desktop.Cable.Infrastructure.Factories
{
    public class SelectedPowerCableInfoProviderFactory : Desktop.Motor.Infrastructure.Adapter.Interfaces.ExtraLowVoltage.ISelectedPowerCableInfoProviderFactory
    {
        public Desktop.Motor.Infrastructure.Adapter.Interfaces.ExtraLowVoltage.ISelectedPowerCableInfoProvider Create(IReadOnlyAxis axis)
        {
            return new SelectedPowerCableInfoProvider(axis);
        }
    }
}
