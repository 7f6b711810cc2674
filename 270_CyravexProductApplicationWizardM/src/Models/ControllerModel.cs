using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;

/// <summary>
/// One controller of the wizard. Reads and writes go to the manager under the controller's id; every write
/// is followed by an update of the whole wizard.
/// </summary>
internal class ControllerModel
{
    private readonly IUpdateHandler _updateHandler;
    private readonly Manager _manager;

    public ControllerModel(IUpdateHandler updateHandler, Manager manager, Guid controllerId)
    {
        _updateHandler = updateHandler;
        _manager = manager;
        Id = controllerId;
        PowerSupply = new PowerSupplyModel(updateHandler, manager, controllerId);
        UpdateMlfbs();
    }

    public Guid Id { get; }

    public PowerSupplyModel PowerSupply { get; }

    public IEnumerable<ControllerType> AvailableTypes => _manager.GetAvailableControllerTypes();

    /// <summary>The CPUs and memory cards available after the last <see cref="UpdateMlfbs"/>.</summary>
    public IEnumerable<string> AvailableCpus { get; private set; }

    public IEnumerable<string> AvailableMemoryCards { get; private set; }

    public string Name
    {
        get => _manager.GetControllerName(Id);
        set => Set(() => _manager.SetControllerName(Id, value));
    }

    public ControllerType Type
    {
        get => _manager.GetControllerType(Id);
        set => Set(() => _manager.SetControllerType(Id, value));
    }

    public string Cpu
    {
        get => _manager.GetCpu(Id);
        set => Set(() => _manager.SetCpu(Id, value));
    }

    public string MemoryCard
    {
        get => _manager.GetMemoryCard(Id);
        set => Set(() => _manager.SetMemoryCard(Id, value));
    }

    /// <summary>Guid of the unit tag assigned to the controller.</summary>
    public string SelectedUnitTag
    {
        get => _manager.GetAssignedControllerUnitTag(Id);
        set => Set(() => _manager.SetControllerUnitTag(Id, value));
    }

    public string SelectedLocationTag
    {
        get => _manager.GetAssignedControllerLocationTag(Id);
        set => Set(() => _manager.SetControllerLocationTag(Id, value));
    }

    /// <summary>Reads the order numbers the rules allow now (they follow the type and the CPU).</summary>
    public void UpdateMlfbs()
    {
        AvailableCpus = _manager.GetAvailableCpus(Id).ToList();
        AvailableMemoryCards = _manager.GetAvailableMemoryCards(Id).ToList();
    }

    private void Set(Action write)
    {
        write();
        _updateHandler.Updated();
    }
}
