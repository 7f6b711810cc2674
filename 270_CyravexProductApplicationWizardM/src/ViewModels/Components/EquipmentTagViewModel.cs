using Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;
using Cyravex.Product.ApplicationWizard.Mvvm;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.ViewModels.Components;

/// <summary>An equipment tag shown for choice or for (de)selection as a unit of the plant.</summary>
internal class EquipmentTagViewModel : ViewModelBase
{
    public EquipmentTagViewModel(EquipmentTagModel tag)
    {
        Tag = tag;
    }

    public EquipmentTagModel Tag { get; }

    public string Guid => Tag.Guid;

    public string Identifier => Tag.Identifier;

    public bool IsSelected
    {
        get => Tag.IsSelected;
        set
        {
            Tag.IsSelected = value;
            OnPropertyChanged();
        }
    }

    public override string ToString() => Identifier;
}
