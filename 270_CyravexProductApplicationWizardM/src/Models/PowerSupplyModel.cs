/*
 * Exposes one controller's power supply settings as properties that read and write straight
 * through to the manager, keyed by the controller's id, so the model stores no setting values
 * itself. Every setter goes through Set, which writes to the manager and only then tells the
 * update handler, so whatever the handler refreshes reads the new value. The Available lists also
 * come from the manager: input voltage types and concurrency factors are asked for without the id,
 * and product lines with it.
 */
using System;
using System.Collections.Generic;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;

/// <summary>
/// The power supply of one controller, kept in the manager under the controller's id.
/// </summary>
internal class PowerSupplyModel
{
    private readonly IUpdateHandler _updateHandler;
    private readonly Manager _manager;

    public PowerSupplyModel(IUpdateHandler updateHandler, Manager manager, Guid controllerId)
    {
        _updateHandler = updateHandler;
        _manager = manager;
        ControllerId = controllerId;
    }

    /// <summary>
    /// Fixed at construction, so a model always addresses the same controller's entry in the
    /// manager.
    /// </summary>
    public Guid ControllerId { get; }

    public bool AutoCreate
    {
        get => _manager.GetPowerSupplyAutoCreate(ControllerId);
        set => Set(() => _manager.SetPowerSupplyAutoCreate(ControllerId, value));
    }

    public string Name
    {
        get => _manager.GetPowerSupplyName(ControllerId);
        set => Set(() => _manager.SetPowerSupplyName(ControllerId, value));
    }

    public IEnumerable<PowerSupplyInputVoltageType> AvailableInputVoltageTypes => _manager.GetPowerSupplyInputVoltageTypes();

    public PowerSupplyInputVoltageType InputVoltageType
    {
        get => _manager.GetSelectedPowerSupplyInputVoltageType(ControllerId);
        set => Set(() => _manager.SetPowerSupplyInputVoltageType(ControllerId, value));
    }

    public IEnumerable<PowerSupplyProductLine> AvailableProductLines => _manager.GetPowerSupplyProductLines(ControllerId);

    public PowerSupplyProductLine ProductLine
    {
        get => _manager.GetSelectedPowerSupplyProductLine(ControllerId);
        set => Set(() => _manager.SetSelectedPowerSupplyProductionLine(ControllerId, value));
    }

    public IEnumerable<int> AvailableConcurrencyFactors => _manager.GetConcurrencyFactors();

    public int ConcurrencyFactor
    {
        get => _manager.GetSelectedConcurrencyFactor(ControllerId);
        set => Set(() => _manager.SetSelectedConcurrencyFactor(ControllerId, value));
    }

    public string SelectedUnitTag
    {
        get => _manager.GetAssignedPowerSupplyUnitTag(ControllerId);
        set => Set(() => _manager.SetPowerSupplyUnitTag(ControllerId, value));
    }

    public string SelectedLocationTag
    {
        get => _manager.GetAssignedPowerSupplyLocationTag(ControllerId);
        set => Set(() => _manager.SetPowerSupplyLocationTag(ControllerId, value));
    }

    /// <summary>
    /// Order matters: the write runs before Updated, so listeners never see the old value. If the
    /// write throws, Updated is not called.
    /// </summary>
    private void Set(Action write)
    {
        write();
        _updateHandler.Updated();
    }
}
