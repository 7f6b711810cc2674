/*
 * Base for a list of motor base types with a single selection, together with the flags a view
 * binds to. Setting SelectedMotorBaseType raises MotorSelectionChanged only when the value
 * actually changes. UpdateFlags derives the selection, simple-selection, empty-list and
 * migrate-button flags from the current selection, the list and the derived class's abstract
 * properties. These flags are not recomputed automatically on selection or list changes;
 * Initialize calls UpdateFlags, and derived classes can override or call it.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Motor.UI.Frontend.Common.ViewModels;

public abstract class SelectedBaseTypeListViewModelBase<TBaseTypeListItemViewModel> : BindableBase, IViewModel where TBaseTypeListItemViewModel : class
{
    private bool _baseTypeListIsBusy;
    private bool _errorOccurred;
    private bool _isMigrateProductButtonVisible;
    private bool _isMotorSelected;
    private bool _isPending;
    private bool _motorListIsEmpty;
    private TBaseTypeListItemViewModel _selectedMotorBaseType;
    private bool _showSimpleSelectionFactors;

    /// <summary>
    /// Supplied by the derived class; UpdateFlags reads these to decide whether simple selection
    /// factors and the migrate button are shown.
    /// </summary>
    protected abstract bool IsMotorSimpleSelection { get; }
    protected abstract bool HasSuccessorProduct { get; set; }
    protected ISizerGlobalization Globalization { get; }
    protected IFeatureToggleState FeatureToggleState { get; }
    protected ISizerLogger Logger { get; }

    protected SelectedBaseTypeListViewModelBase(ISizerGlobalization globalization, IFeatureToggleState featureToggleState, ISizerLogger logger)
    {
        Globalization = globalization;
        FeatureToggleState = featureToggleState;
        Logger = logger;
    }

    /// <summary>
    /// Carries MotorSelectionChangedEventArgs with the new item on a selection, and EventArgs.Empty
    /// when the selection is cleared, so handlers must check the argument type.
    /// </summary>
    public event EventHandler MotorSelectionChanged;

    public bool IsPending
    {
        get => _isPending;
        set => SetProperty(ref _isPending, value);
    }

    public bool ErrorOccurred
    {
        get => _errorOccurred;
        set => SetProperty(ref _errorOccurred, value);
    }

    public bool BaseTypeListIsBusy
    {
        get => _baseTypeListIsBusy;
        set => SetProperty(ref _baseTypeListIsBusy, value);
    }

    public bool ShowSimpleSelectionFactors
    {
        get => _showSimpleSelectionFactors;
        set => SetProperty(ref _showSimpleSelectionFactors, value);
    }

    public bool IsMotorSelected
    {
        get => _isMotorSelected;
        set => SetProperty(ref _isMotorSelected, value);
    }

    public TBaseTypeListItemViewModel SelectedMotorBaseType
    {
        get => _selectedMotorBaseType;
        set
        {
            // SetProperty returns false when the same item is assigned again, so reselecting an
            // item raises no event.
            if (SetProperty(ref _selectedMotorBaseType, value))
            {
                MotorSelectionChanged?.Invoke(this, _selectedMotorBaseType != null ? new MotorSelectionChangedEventArgs<TBaseTypeListItemViewModel>(_selectedMotorBaseType) : EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Starts as an empty collection so that UpdateFlags can call Any() on it during Initialize.
    /// </summary>
    private ObservableCollection<TBaseTypeListItemViewModel> _motorBaseTypes = new();

    public ObservableCollection<TBaseTypeListItemViewModel> MotorBaseTypes
    {
        get => _motorBaseTypes;
        set => SetProperty(ref _motorBaseTypes, value);
    }

    public bool MotorListIsEmpty
    {
        get => _motorListIsEmpty;
        set => SetProperty(ref _motorListIsEmpty, value);
    }

    public bool IsMigrateProductButtonVisible
    {
        get => _isMigrateProductButtonVisible;
        set => SetProperty(ref _isMigrateProductButtonVisible, value);
    }

    /// <summary>
    /// For the class constraint, default is null. If something was selected, this raises
    /// MotorSelectionChanged with EventArgs.Empty.
    /// </summary>
    public void ClearMotorSelection4Ui()
    {
        SelectedMotorBaseType = default;
    }

    public virtual void Initialize()
    {
        IsPending = false;
        ErrorOccurred = false;
        UpdateFlags();
    }


    public virtual void Deinitialize()
    {
    }

    protected virtual void UpdateFlags()
    {
        IsMotorSelected = SelectedMotorBaseType != null;
        // Simple selection factors appear only when a motor is selected and the derived class
        // reports simple selection.
        ShowSimpleSelectionFactors = IsMotorSelected && IsMotorSimpleSelection;
        MotorListIsEmpty = !MotorBaseTypes.Any();
        IsMigrateProductButtonVisible = HasSuccessorProduct;
    }
}
