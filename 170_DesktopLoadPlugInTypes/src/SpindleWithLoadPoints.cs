/*
 * Wraps a spindle device as a spindle with load points: id and name are read from the device on
 * each access, while one MechanicalSystem is built from it in the constructor and returned on
 * every GetMechanicalSystem call.
 */
using System;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.Persistence;
using Cyravex.Plugin;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Load.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.PlugIn.Types;

public sealed class SpindleWithLoadPoints : ISpindleWithLoadPoints
{
    private readonly IReadOnlyDevice _spindleDevice;
    private readonly IMechanicalSystem _mechanicalSystem;

    public SpindleWithLoadPoints(
        IReadOnlyDevice spindleDevice,
        IReadOnlyPropertyPersistence readOnlyPropertyPersistence,
        IPersistentStorage storage,
        IMechanicalSystemsLoader mechanicalSystemsLoader)
    {
        // A null device throws here, before the MechanicalSystem is constructed.
        _spindleDevice = spindleDevice ?? throw new ArgumentNullException(nameof(spindleDevice));
        _mechanicalSystem = new MechanicalSystem(spindleDevice, readOnlyPropertyPersistence, storage, mechanicalSystemsLoader);
    }

    public string Id => _spindleDevice.Id;

    public string Name => _spindleDevice.GetName();

    public IMechanicalSystem GetMechanicalSystem()
    {
        return _mechanicalSystem;
    }
}
