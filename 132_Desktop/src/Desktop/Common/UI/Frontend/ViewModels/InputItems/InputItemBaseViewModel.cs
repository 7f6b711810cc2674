/*
 * Holds the state shared by input item view models: name and unit text ids, tooltip text and
 * visibility, and a validity flag. Every settable property raises change notifications through
 * BindableBase.
 */
using Desktop.Common.Infrastructure.Globalization;
using Microsoft.Practices.Prism.Mvvm;

namespace Desktop.Common.UI.Frontend.ViewModels.InputItems;

public class InputItemBaseViewModel : BindableBase
{
    public InputItemBaseViewModel(string nameTextId, string unitTextId)
    {
        NameTextId = nameTextId;
        UnitTextId = unitTextId;
    }
    
    private string _nameTextId = string.Empty;
    public string NameTextId
    {
        get => _nameTextId;
        set => SetProperty(ref _nameTextId, value);
    }

    public void UpdateNameTextId(string value)
    {
        NameTextId = value;
    }
    
    /// <summary>
    /// Fixed at construction, unlike NameTextId, which UpdateNameTextId can replace later.
    /// </summary>
    public string UnitTextId { get; }

    private bool _showTooltip;
    public bool ShowTooltip
    {
        get => _showTooltip;
        set => SetProperty(ref _showTooltip, value);
    }

    private string _tooltip = string.Empty;
    public string Tooltip 
    {
        get => _tooltip;
        set => SetProperty(ref _tooltip, value);
    }

    public void SetDescription(string? value)
    {
        Tooltip = value;
        // A null or empty description hides the tooltip, and any other text shows it.
        ShowTooltip = string.IsNullOrEmpty(value) == false;
    }

    private bool _isValid;
    public bool IsValid
    {
        get => _isValid;
        set => SetProperty(ref _isValid, value);
    }
}
