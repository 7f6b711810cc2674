/*
 * Declares a factory that returns encoder providers for a nullable list of axis ids.
 */
using Shared.CE.DomainServices.Interfaces;

namespace Shared.CE.Infrastructure.Factories.Interfaces;

public interface IEncoderDataForControlUnitFactory
{
    IReadOnlyList<IEncoderProviderForCu> GetEncoderProviders(IReadOnlyList<string>? axesIds);
}
