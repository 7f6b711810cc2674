using Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.ViewModels.Pages;

/// <summary>
/// Wizard page of one selected equipment unit, headed by the unit's identifier.
/// </summary>
internal class UnitPageViewModel : PageViewModel
{
    private readonly EquipmentTagModel _unit;

    public UnitPageViewModel(EquipmentTagModel unit)
    {
        _unit = unit;
    }

    public string UnitGuid => _unit.Guid;

    public override string Header => _unit.Identifier;

    public override string Title => _unit.Identifier;

    public override PageIcon Icon => PageIcon.Unit;

    public override void Update()
    {
        OnPropertyChanged(null);
    }
}
