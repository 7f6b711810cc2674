/*
 * Adapts one braking module for data binding. When the view sets the selected module, the selected
 * resistor or the name, the value is pushed to a BrakingModuleController. When the controller's
 * config result changes, it is pulled back. Results are written straight to the backing fields,
 * not through the setters, so they are not sent back to the controller; change notifications are
 * raised afterwards. Controller events are hooked in Initialize and unhooked in Deinitialize only
 * when a braking module is present, and Dispose disposes the controller.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.UI.Controls.SizerTable;
using Desktop.Common.UI.Frontend;
using Desktop.DCLink.UI.Backend.Arrangement.BrakingModule;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.ApplicationServices.SS_GetBrakingResistorConfigData;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.RegenerativePower;

public class UiBrakingResistorData : BindableBase, IViewModel, IDisposable, ISizerIndexableComposition
{
    private BrakingModuleController _moduleController;
    private readonly IBrakingModuleType _brakingModuleType;
    private string _selectedModuleId;
    private bool _isSelectedModuleValid;
    private object _selectedBrakeId;
    private string _headerName;
    private string _moduleName;
    private int _index;

    public List<SerializableKeyValuePair<object, string>> ResistorSelectorValues { get; set; }

    public IBrakingModule? BrakingModule { get; set; }

    public string SelectedModuleId
    {
        get => _selectedModuleId;
        set
        {
            // The return value of SetProperty is ignored, so the controller is called even when
            // the same id is set again. The type of construction is looked up from the id before
            // storing.
            SetProperty(ref _selectedModuleId, value);
            TypeOfConstruction typeOfConstructionId = _brakingModuleType.GetTypeOfConstruction(_selectedModuleId);
            _moduleController.StoreBrakingModule(_selectedModuleId, typeOfConstructionId);
        }
    }

    public bool IsSelectedModuleValid
    {
        get => _isSelectedModuleValid;
        set
        {
            SetProperty(ref _isSelectedModuleValid, value);
        }
    }

    public object SelectedBrakeId
    {
        get => _selectedBrakeId;
        set
        {
            SetProperty(ref _selectedBrakeId, value);
            // A null selection is not forwarded to the controller.
            if (_selectedBrakeId is not null)
            {
                _moduleController.ResistorSelectionIsChanged(_selectedBrakeId.ToString());
            }
        }
    }
    public bool EnableResistorSelection
    {
        // False when the list is null or empty; its change notification is raised in UpdateFields.
        get => ResistorSelectorValues?.Count > 0;
    }

    public string HeaderName
    {
        get => _headerName;
        set => SetProperty(ref _headerName, value);
    }

    public string ModuleName
    {
        get => _moduleName;
        set
        {
            SetProperty(ref _moduleName, value);
            _moduleController.SetName(value);
        }
    }

    public int Index
    {
        get => _index;
        set
        {
            SetProperty(ref _index, value);
        }
    }

    public UiBrakingResistorData(string headerName, IBrakingModule brakingModule, BrakingModuleController controller, IBrakingModuleType brakingModuleType)
    {
        _moduleController = controller;
        _brakingModuleType = brakingModuleType;
        BrakingModule = brakingModule;

        SetDefaultValues(headerName);
    }
    private void SetDefaultValues(string headerName)
    {
        // Fields are set directly during construction, so no change notifications are raised here.
        // Without a module, both ids fall back to empty strings.
        _headerName = headerName;

        _moduleName = _moduleController.GetName();

        _selectedModuleId = BrakingModule?.GetModuleId() ?? string.Empty;

        _selectedBrakeId = BrakingModule?.GetBrakingResistorId() ?? string.Empty;

        ResistorSelectorValues = new();

        _isSelectedModuleValid = true;
    }

    public void Initialize()
    {
        if (BrakingModule is not null)
        {
            _moduleController.GetModuleConfigResultChanged += GetModuleConfigResultChanged;
            _moduleController.Initialize();
        }
    }

    public void Deinitialize()
    {
        if (BrakingModule is not null)
        {
            _moduleController.GetModuleConfigResultChanged -= GetModuleConfigResultChanged;

            _moduleController.Deinitialize();
        }
    }

    private void GetModuleConfigResultChanged(object sender, EventArgs e)
    {
        GetBrakingResistorConfigDataResult result = _moduleController.GetModuleConfigDataResult;

        if (result is not null)
        {
            UpdateFields(result);
        }
    }

    private void UpdateFields(GetBrakingResistorConfigDataResult result)
    {
        ValidationResult validationResult = _moduleController.GetModuleValidationResult();

        // The module counts as valid unless validation reports NotAvailable. Only the field is
        // set here; the change is raised below.
        _isSelectedModuleValid = true;

        // The module is marked invalid only when validation yields Unknown; every other result
        // leaves it valid.
        if (validationResult == ValidationResult.Unknown)
        {
            _isSelectedModuleValid = false;
        }

        _selectedModuleId = result!.SelectedModuleId;

        _selectedBrakeId = result!.SelectedResistorId;

        _moduleName = _moduleController.GetName();

        // The selector list is replaced only when the result has at least one resistor; otherwise
        // the previous list stays.
        if (result.Resistors?.Count > 0)
        {

            List<SerializableKeyValuePair<object, string>> selections = new();
            foreach (KeyValuePair<object, string> item in result.Resistors)
            {
                selections.Add(new SerializableKeyValuePair<object, string>(item.Key, item.Value));
            }

            // A new list is assigned rather than editing the old one, so bindings receive a new
            // instance when ResistorSelectorValues is notified.
            ResistorSelectorValues = new(selections);
        }

        // All six notifications are raised after every field is set, including for values that did
        // not change.
        OnPropertyChanged(nameof(ResistorSelectorValues));
        OnPropertyChanged(nameof(SelectedModuleId));
        OnPropertyChanged(nameof(SelectedBrakeId));
        OnPropertyChanged(nameof(EnableResistorSelection));
        OnPropertyChanged(nameof(ModuleName));
        OnPropertyChanged(nameof(IsSelectedModuleValid));
    }

    public void Dispose()
    {
        _moduleController?.Dispose();
    }
}
