using System;
using Desktop.Common.UI.Backend.Controller;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.UI.SelectorBackend;

public class LoadSelectorController : IController
{
    private readonly ILoadAdapter _loadAdapter;

    public LoadSelectorController(ILoadAdapter loadAdapter)
    {
        _loadAdapter = loadAdapter;
    }

    public void CreateDevice(Guid deviceTypeId, MechanicalSystemDefinition definition, bool hasTraversingProfile)
    {
        // Without a traversing profile the adapter is told to create the mechanics only; a
        // traversing profile makes it create the mechanics together with the motion profile.
        var createDeviceOptions = CreateDeviceOptions.MechanicsOnly;
        if (hasTraversingProfile)
        {
            createDeviceOptions = CreateDeviceOptions.MechanicsAndTraversing;
        }
        _loadAdapter.CreateOrDeleteLoadDevice(deviceTypeId, definition, createDeviceOptions);
    }

    /// <summary>
    /// Initialize and Deinitialize are intentionally empty lifecycle hooks required by IController.
    /// </summary>
    public void Initialize()
    {
    }

    public void Deinitialize()
    {
    }
}
