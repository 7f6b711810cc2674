/*
 * Holds the editable state of one gear row in a sizer table. The state is a name, header text, an
 * enabled flag and four nullable pinable numbers with fixed ranges. The selected gear type drives
 * the rest. Choosing None disables the row and clears every input. Switching to any other type
 * enables the row and fills only the empty inputs with defaults. The index is stored one higher
 * internally, and the default name uses that raw value.
 */
using Desktop.Common.UI.Controls.SizerTable;
using Desktop.Common.UI.Frontend.ViewModels;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;

namespace Desktop.Load.UI.Frontend.MechanicalSystems;

/// <inheritdoc cref="BindableBase" />
public class GearViewModel : BindableBase, ISizerIndexableComposition
{
    #region Private Members

    private string _name;
    private NullablePinableDoubleViewModel _inputOutputRatio;
    private NullablePinableDoubleViewModel _efficiency;
    private NullablePinableDoubleViewModel _inertia;
    private NullablePinableDoubleViewModel _frictionTorque;
    private bool _isEnabled;
    private string _headerText;
    /// <summary>
    /// Holds Index plus one; the default name reads this raw value directly.
    /// </summary>
    private int _index;
    private TransmissionTypes _selectedGearType;

    #endregion

    #region Public Properties

    /// <summary>
    /// The gear type
    /// </summary>
    public TransmissionTypes SelectedGearType
    {
        get => _selectedGearType;
        set
        {
            // Runs before SetProperty so that _selectedGearType still holds the old type. The
            // change check inside depends on this order: swapping the two lines would make old and
            // new always equal, and defaults would never be applied.
            SelectedGearTypeChanged(value);
            SetProperty(ref _selectedGearType, value);
        }
    }

    /// <summary>
    /// Choosing None clears the inputs every time, even if the type was already None. Choosing a
    /// non-None type only acts when it differs from the current type; reselecting the same type
    /// changes nothing except IsEnabled.
    /// </summary>
    private void SelectedGearTypeChanged(TransmissionTypes newValue)
    {
        // Set control enabled state based on selected type
        IsEnabled = newValue != TransmissionTypes.None;

        if (newValue == TransmissionTypes.None)
        {
            // Clear all inputs if selected NONE type
            Name = string.Empty;
            InputOutputRatio.Value = null;
            Efficiency.Value = null;
            Inertia.Value = null;
            FrictionTorque.Value = null;
        }
        else if (newValue != _selectedGearType)
        {
            // Set default values if undefined when type is changed
            if (string.IsNullOrWhiteSpace(Name))
            {
                // Uses the stored 1-based value, so a gear whose Index is 0 gets "Name1".
                Name = $"Name{_index}";
            }
            
            // Only null values are replaced, so numbers entered before a type change survive it.
            // Ratio and efficiency default to 1, inertia and friction torque to 0.
            var value = InputOutputRatio.Value;
            if (!value.HasValue)
            {
                InputOutputRatio.Value = 1;
            }

            value = Efficiency.Value;
            if (!value.HasValue)
            {
                Efficiency.Value = 1;
            }

            value = Inertia.Value;
            if (!value.HasValue)
            {
                Inertia.Value = 0;
            }
            
            value = FrictionTorque.Value;
            if (!value.HasValue)
            {
                FrictionTorque.Value = 0;
            }
        }
    }

    /// <summary>
    /// Gear name
    /// </summary>
    public string Name
    {
        get => _name;
        set => SetProperty(ref _name, value);
    }
    
    /// <summary>
    /// Header text
    /// </summary>
    public string HeaderText
    {
        get => _headerText;
        set => SetProperty(ref _headerText, value);
    }


    /// <summary>
    /// The input output ratio
    /// </summary>
    public NullablePinableDoubleViewModel InputOutputRatio
    {
        get => _inputOutputRatio;
        set => SetProperty(ref _inputOutputRatio, value);
    }

    /// <summary>
    /// The efficiency
    /// </summary>
    public NullablePinableDoubleViewModel Efficiency
    {
        get => _efficiency;
        set => SetProperty(ref _efficiency, value);
    }

    /// <summary>
    /// The inertia
    /// </summary>
    public NullablePinableDoubleViewModel Inertia
    {
        get => _inertia;
        set => SetProperty(ref _inertia, value);
    }

    /// <summary>
    /// The friction torque
    /// </summary>
    public NullablePinableDoubleViewModel FrictionTorque
    {
        get => _frictionTorque;
        set => SetProperty(ref _frictionTorque, value);
    }
    
    /// <summary>
    /// Is ui element enabled
    /// </summary>
    public bool IsEnabled
    {
        get => _isEnabled;
        set => SetProperty(ref _isEnabled, value);
    }

    /// <summary>
    /// Gets or sets the index.
    /// </summary>
    public int Index
    {
        // Example: setting Index to 2 stores 3 and reading returns 2. Before any set, the getter
        // returns -1.
        get => _index - 1;
        set => SetProperty(ref _index, value + 1);
    }

    #endregion

    #region Constructor / Destructor

    public GearViewModel()
    {
        Name = string.Empty;
        // The four numeric view models must exist before SetMinMax and before any gear type
        // change, since both dereference them without null checks.
        InputOutputRatio = new(null, true, false);
        Efficiency = new(null, true, false);
        Inertia = new(null, true, false);
        FrictionTorque = new(null, true, false);

        SetMinMax();
    }

    #endregion

    #region Public Functions 

    /// <summary>
    /// Sets the minimum and maximum value for each property
    /// </summary>
    public void SetMinMax()
    {
        // Ratio and efficiency must be at least 0.01, and efficiency is capped at 1. Inertia and
        // friction torque may be zero.
        InputOutputRatio.MinValue = 0.01;
        InputOutputRatio.MaxValue = 999999;

        Efficiency.MinValue = 0.01;
        Efficiency.MaxValue = 1;

        Inertia.MinValue = 0;
        Inertia.MaxValue = 999999;

        FrictionTorque.MinValue = 0;
        FrictionTorque.MaxValue = 999999;
    }

    #endregion
}
