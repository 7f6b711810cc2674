/*
 * Mirrors a boolean held by a SingleInputItem<bool> for binding. Update pulls availability,
 * enabled state and value from the provider, and a changed Value set from the view is written back
 * with Store. Initialize runs Update once, and IsIncomplete always reports false because a boolean
 * always has a value.
 */
using Desktop.Common.UI.Backend.Controller.InputItems;
using Desktop.Common.UI.Backend.Interfaces;

namespace Desktop.Common.UI.Frontend.ViewModels.InputItems;

public class BoolInputItemViewModel : InputItemBaseViewModel, IInputItemViewModel
{
    private SingleInputItem<bool> DataProvider { get; }
    
    public BoolInputItemViewModel(string nameTextId, string unitTextId, SingleInputItem<bool> dataProvider)
        : base(nameTextId, unitTextId)
    {
        DataProvider = dataProvider;
    }
    
    private bool _isAvailable;
    public bool IsAvailable
    {
        get => _isAvailable;
        set => SetProperty(ref _isAvailable, value);
    }
    
    private bool _value;
    public bool Value
    {
        get => _value;
        set
        {
            if (SetProperty(ref _value, value))
            {
                // Store is skipped when the value already matches the provider, as it does when
                // Update copies it in, so pulling data never writes the same value back.
                if (DataProvider.Value != value)
                {
                    DataProvider.Store(value);
                }
            }            
        }
    }

    private bool _isEnabled;
    public bool IsEnabled
    {
        get => _isEnabled;
        set => SetProperty(ref _isEnabled, value);
    }
    
    public void Initialize()
    {
        Update();
    }

    public bool IsIncomplete() => false;

    public void Update()
    {
        IsAvailable = DataProvider.IsAvailable;
        IsEnabled = DataProvider.IsEnabled;
        Value = DataProvider.Value;
    }
}
