using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;

namespace Shared.Load.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read access to the transmission (gearbox) of a device: the load cycle and the mechanical system.
/// </summary>
public interface IReadOnlyTransmission : IReadOnlyIdentifiable
{
    bool TryGetTransmission(out Transmission transmission);
}
