/*
 * Turns a PowerSupplyModel into the bindable parts of a controller page. The constructor builds
 * each selector from the model's current list and selection, with a callback that writes a choice
 * back into the model, which then notifies its update handler. The selectors keep their own item
 * lists, so Update must be called after the model changes elsewhere: it rebuilds every selector's
 * items from fresh model data and then raises a change for all properties. AutoCreate and Name
 * hold no state here and pass straight through.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;
using Cyravex.Product.ApplicationWizard.Mvvm;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.ViewModels.Components;

/// <summary>
/// The power supply part of a controller page: whether to create one, its name, input voltage, product line,
/// concurrency factor and equipment tags; choices go straight into the model.
/// </summary>
internal class PowerSupplySelectorViewModel : ViewModelBase
{
    /// <summary>
    /// Enum texts are looked up as the prefix, a dot and the value, so each enum member needs a
    /// text under this prefix.
    /// </summary>
    private const string InputVoltagePrefix = "ApplicationWizard.Controller.PowerSupply.InputVoltage";
    private const string ProductLinePrefix = "ApplicationWizard.Controller.PowerSupply.ProductLine";

    private readonly PowerSupplyModel _powerSupply;
    private readonly ApplicationWizardModel _model;
    private readonly SelectorLogic _selectorLogic;

    public PowerSupplySelectorViewModel(PowerSupplyModel powerSupply, ApplicationWizardModel model, ITranslatorFactory translator)
    {
        _powerSupply = powerSupply;
        _model = model;
        // Each view model gets its own SelectorLogic over the same wizard model and translator.
        _selectorLogic = new SelectorLogic(model, translator);

        InputVoltageTypes = _selectorLogic.CreateEnumSelector(powerSupply.AvailableInputVoltageTypes, powerSupply.InputVoltageType, v => powerSupply.InputVoltageType = v, InputVoltagePrefix);
        ProductLines = _selectorLogic.CreateEnumSelector(powerSupply.AvailableProductLines, powerSupply.ProductLine, p => powerSupply.ProductLine = p, ProductLinePrefix);
        var factors = ConcurrencyFactorViewModels();
        // FirstOrDefault gives null when the stored factor is not in the list: with factors 80 and
        // 100 and a stored 90, the selector starts with nothing selected.
        ConcurrencyFactors = new Selector<EnumViewModel<int>>(factors, factors.FirstOrDefault(f => f.Value == powerSupply.ConcurrencyFactor), f => powerSupply.ConcurrencyFactor = f.Value);
        EquipmentUnits = _selectorLogic.CreateEquipmentUnits(powerSupply.SelectedUnitTag, t => powerSupply.SelectedUnitTag = t);
        EquipmentLocations = _selectorLogic.CreateEquipmentLocations(powerSupply.SelectedLocationTag, t => powerSupply.SelectedLocationTag = t);
    }

    public bool AutoCreate
    {
        get => _powerSupply.AutoCreate;
        set => _powerSupply.AutoCreate = value;
    }

    public string Name
    {
        get => _powerSupply.Name;
        set => _powerSupply.Name = value;
    }

    public Selector<EnumViewModel<PowerSupplyInputVoltageType>> InputVoltageTypes { get; }

    public Selector<EnumViewModel<PowerSupplyProductLine>> ProductLines { get; }

    public Selector<EnumViewModel<int>> ConcurrencyFactors { get; }

    public Selector<EquipmentTagViewModel> EquipmentUnits { get; }

    public Selector<EquipmentTagViewModel> EquipmentLocations { get; }

    /// <summary>Concurrency factors are percentages and shown as such ("80 %").</summary>
    private List<EnumViewModel<int>> ConcurrencyFactorViewModels()
    {
        return _powerSupply.AvailableConcurrencyFactors.Select(f => new EnumViewModel<int>(f, $"{f} %")).ToList();
    }

    public void Update()
    {
        _selectorLogic.UpdateEnumSelector(InputVoltageTypes, _powerSupply.AvailableInputVoltageTypes, _powerSupply.InputVoltageType, InputVoltagePrefix);
        _selectorLogic.UpdateEnumSelector(ProductLines, _powerSupply.AvailableProductLines, _powerSupply.ProductLine, ProductLinePrefix);
        var factors = ConcurrencyFactorViewModels();
        ConcurrencyFactors.Update(factors, factors.FirstOrDefault(f => f.Value == _powerSupply.ConcurrencyFactor));
        // The tag lists come from the wizard model, while the selected guid comes from this power
        // supply.
        _selectorLogic.UpdateEquipmentTagSelector(EquipmentUnits, _model.GetEquipmentUnits(), _powerSupply.SelectedUnitTag);
        _selectorLogic.UpdateEquipmentTagSelector(EquipmentLocations, _model.GetEquipmentLocations(), _powerSupply.SelectedLocationTag);
        // A null property name is the usual signal that all properties changed, so bindings to
        // AutoCreate and Name refresh as well.
        OnPropertyChanged(null);
    }
}
