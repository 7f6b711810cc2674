/*
 * Builds a PowerCableDefaultInfoProvider for the given axis. A null axis makes the provider's
 * constructor throw ArgumentNullException.
 */
using Desktop.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.PlugIn.Types.ExtraLowVoltage
{
    public class PowerCableDefaultInfoProviderFactory : IPowerCableDefaultInfoProviderFactory
    {
        public IPowerCableDefaultInfoProvider Create(IReadOnlyAxis axis)
        {
            return new PowerCableDefaultInfoProvider(axis);
        }
    }
}
