using System;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;

namespace Shared.Load.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read and write access to the loads of one axis.
/// </summary>
public interface ILoadAdapter : IReadOnlyLoadAdapter
{
    new ILoadGroup GetLoadGroup();

    /// <summary>
    /// Creates the load device of the given device type in the axis' load container (creating the
    /// container when needed); <paramref name="options"/> says whether devices already there are deleted first.
    /// </summary>
    void CreateOrDeleteLoadDevice(Guid definitionDeviceTypeId, MechanicalSystemDefinition definition, CreateDeviceOptions options);
}
