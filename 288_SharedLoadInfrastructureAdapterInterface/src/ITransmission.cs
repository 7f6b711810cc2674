using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;

namespace Shared.Load.Infrastructure.Adapter.Interfaces;

/// <summary>
/// A device whose transmission (gearbox) the gear controller edits: the load cycle and the mechanical system.
/// </summary>
public interface ITransmission : IReadOnlyTransmission
{
    bool TrySetTransmission(Transmission transmission);
}
