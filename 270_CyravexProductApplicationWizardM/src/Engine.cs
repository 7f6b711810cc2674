using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.ApplicationWizard.Data.EquipmentIdentifier;
using Cyravex.Plugin;
using Cyravex.Product.ApplicationWizard.Data;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator;

/// <summary>
/// The wizard's logic for one shown device: the rule manager, fed with the product data (central
/// controllers are S7-1500, distributed ones ET 200SP), and the model the view models work on.
/// </summary>
internal class Engine : IApplicationWizardData
{
    private readonly ProductService _productService;
    private readonly Manager _manager;

    public Engine(ProductService productService, IReadOnlyDevice device, IUpdateHandler updateHandler, EquipmentTagProvider equipmentTagProvider)
    {
        _productService = productService;
        _manager = new Manager(this);
        Model = new ApplicationWizardModel(updateHandler, equipmentTagProvider, _manager);
    }

    public ApplicationWizardModel Model { get; }

    /// <summary>After an edit in the wizard: the controller models follow the manager's controllers.</summary>
    public void Update()
    {
        Model.UpdateControllers();
    }

    /// <summary>After a change of the project outside the wizard: the available articles are read again.</summary>
    public void UpdatedExternally()
    {
        Model.UpdateControllers();
    }

    public IEnumerable<string> Cpus(ControllerType controllerType)
    {
        return controllerType == ControllerType.Central ? _productService.CpusS71500() : _productService.CpusEt200Sp();
    }

    public string DefaultControllerName(int index) => $"PLC_{index + 1}";

    public ControllerType DefaultControllerType() => ControllerType.Central;

    public string DefaultPowerSupplyName() => "PS";

    public IEnumerable<ControllerType> GetControllerTypes() => Enum.GetValues<ControllerType>();

    /// <summary>The memory cards of the product line the CPU belongs to.</summary>
    public IEnumerable<string> MemoryCards(string cpu)
    {
        return _productService.CpusS71500().Contains(cpu) ? _productService.MemoryCardsS71500() : _productService.MemoryCardsEt200Sp();
    }

    /// <summary>SITOP lite is single-phase only; smart and modular come for both input types.</summary>
    public IEnumerable<PowerSupplyProductLine> PowerSupplyProductLines(PowerSupplyInputVoltageType voltageType)
    {
        return voltageType == PowerSupplyInputVoltageType.OnePhaseAC
            ? [PowerSupplyProductLine.SitopSmart, PowerSupplyProductLine.SitopLite, PowerSupplyProductLine.SitopModular]
            : [PowerSupplyProductLine.SitopSmart, PowerSupplyProductLine.SitopModular];
    }
}
