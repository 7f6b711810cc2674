/*
 * Builds a supported-control-modes provider for one axis; T only constrains the factory, since
 * Create returns the interface.
 */
using Shared.Motor.Infrastructure.Interfaces;
using Shared.Axis.Infrastructure.Interfaces.Navigators;

namespace Shared.Axis.Infrastructure.Interfaces.Factories;

public interface ISupportedControlModesProviderFactory<T> where T : ISupportedControlModesProvider
{
    public ISupportedControlModesProvider Create(SizerAxis axis);
}
