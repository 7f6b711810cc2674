/*
 * Wraps an IApplicationWizardData source so the rules can look up CPUs, memory cards, power supply
 * product lines and default names and types. It also hands out controller ids that stay fixed for
 * each sorting position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic;

internal class RuleData
{
    private readonly IApplicationWizardData _data;

    public RuleData(IApplicationWizardData data)
    {
        _data = data;
    }

    public IEnumerable<string> Cpus(ControllerType controllerType)
    {
        return _data.Cpus(controllerType);
    }

    public List<Guid> ControllerIds { get; set; } = new();

    public string DefaultControllerName(int index)
    {
        return _data.DefaultControllerName(index);
    }

    public ControllerType DefaultControllerType()
    {
        return _data.DefaultControllerType();
    }

    public string DefaultPowerSupplyName()
    {
        return _data.DefaultPowerSupplyName();
    }

    /// <summary>
    /// Extends ControllerIds with new Guids until it has sorting + 1 entries, then returns the
    /// entry at sorting, so a position keeps its id across calls. Example: with 2 ids and sorting
    /// 4, Range yields 0..4, Skip(2) leaves 3 items, the list grows to 5 and index 4 is returned. A
    /// negative sorting throws.
    /// </summary>
    public Guid GetControllerId(int sorting)
    {
        var newIds = Enumerable.Range(0, sorting + 1)
            .Skip(ControllerIds.Count)
            .Select(_ => Guid.NewGuid());

        ControllerIds.AddRange(newIds);

        return ControllerIds[sorting];
    }

    public IEnumerable<ControllerType> GetControllerTypes()
    {
        return _data.GetControllerTypes();
    }

    public IEnumerable<string> MemoryCards(string cpu)
    {
        return _data.MemoryCards(cpu);
    }

    public IEnumerable<PowerSupplyProductLine> PowerSupplyProductLines(PowerSupplyInputVoltageType voltageType)
    {
        return _data.PowerSupplyProductLines(voltageType);
    }
}
