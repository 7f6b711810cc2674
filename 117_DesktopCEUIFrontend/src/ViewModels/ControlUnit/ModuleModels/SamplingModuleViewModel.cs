using System;
using System.Collections.ObjectModel;
using Desktop.CE.UI.Backend.ControlUnitControllers.ControllerInterfaces;
using Shared.CE.DomainModel.Enums;
using Shared.CE.DomainModel.FunctionModules;
using Shared.CE.Infrastructure.Globalization;

namespace Desktop.CE.UI.Frontend.ViewModels.ControlUnit.ModuleModels;

/// <summary>
/// Represents the ViewModel for a sampling function module.
/// </summary>
public class SamplingModuleViewModel : ModuleViewModelBase
{
    /// <summary>
    /// Arguments are the enabled flag, the basic positioner sampling and the position control
    /// sampling, in that order.
    /// </summary>
    private readonly Action<bool, Sampling, Sampling> _onSave;
    private readonly SamplingEnumMapper _mapper;

    /// <summary>
    /// Creates the ViewModel instance by delegating to the internal constructor that creates the actual instance.
    /// </summary>
    /// <param name="controller">The controller handling all necessary interaction with the DataModel.</param>
    /// <param name="samplingModule">The data to use for initialization.</param>
    /// <param name="availableBasicPositionerSamplings">The available samplings for the <see cref="SamplingModule.BasicPositioner"/> property.</param>
    /// <param name="availableControlPositionSamplings">The available samplings for the <see cref="SamplingModule.PositionControl"/> property.</param>
    /// <param name="onSave">The action to use for saving the changes made to the instance.</param>
    /// <returns></returns>
    public static SamplingModuleViewModel Create(
        IAxisPropertiesController controller,
        SamplingModule samplingModule,
        Sampling[] availableBasicPositionerSamplings,
        Sampling[] availableControlPositionSamplings,
        Action<bool, Sampling, Sampling> onSave)
    {
        // No sampling module means no view model; callers get null and must hide the control.
        if (samplingModule == null)
        {
            return null;
        }

        return new SamplingModuleViewModel(controller, samplingModule, availableBasicPositionerSamplings, availableControlPositionSamplings, onSave);
    }

    private SamplingModuleViewModel(
        IAxisPropertiesController controller,
        SamplingModule samplingModule,
        Sampling[] availableBasicPositionerSamplings,
        Sampling[] availableControlPositionSamplings,
        Action<bool, Sampling, Sampling> onSave)
        : base(controller, samplingModule)
    {
        _mapper = new SamplingEnumMapper();

        // The selections are set through the fields, not the properties, so building the view
        // model does not trigger a save.
        _selectedPositionControl = _mapper.GetUITextIdFromEnum(samplingModule.PositionControl);
        _selectedBasicPositioner = _mapper.GetUITextIdFromEnum(samplingModule.BasicPositioner);

        _onSave = onSave;

        // The position control list is filled from the control position samplings and the basic
        // positioner list from the basic positioner samplings; swapping the arrays would offer the
        // wrong choices.
        PositionControlSamplings = new ObservableCollection<string>(Fill(availableControlPositionSamplings, _mapper));
        BasicPositionerSamplings = new ObservableCollection<string>(Fill(availableBasicPositionerSamplings, _mapper));
    }

    private string _selectedPositionControl;

    /// <summary>
    /// Gets or sets the currently selected position control sampling.
    /// </summary>
    public string SelectedPositionControl
    {
        get => _selectedPositionControl;
        set
        {
            _selectedPositionControl = value;

            // Any single selection change saves both samplings together with the enabled flag.
            SaveProperties();
        }
    }

    private string _selectedBasicPositioner;

    /// <summary>
    /// Gets or sets the currently selected basic positioner sampling.
    /// </summary>
    public string SelectedBasicPositioner
    {
        get => _selectedBasicPositioner;
        set
        {
            _selectedBasicPositioner = value;

            SaveProperties();
        }
    }

    /// <summary>
    /// Gets the collection of possible position control samplings.
    /// </summary>
    public ObservableCollection<string> PositionControlSamplings { get; private set; }

    /// <summary>
    /// Gets the collection of possible basic positioner samplings.
    /// </summary>
    public ObservableCollection<string> BasicPositionerSamplings { get; private set; }

    /// <summary>
    /// Saves the properties.
    /// </summary>
    protected override void SaveProperties()
    {
        // The order here must match the onSave signature: basic positioner first, then position
        // control.
        _onSave(IsModuleEnabled, _mapper.GetEnumFromUITextId(SelectedBasicPositioner), _mapper.GetEnumFromUITextId(SelectedPositionControl));
        _controller.SaveAxisProperties();
    }
}
