/*
 * Mirrors the feature selections held by an ISelectedFeaturesController into bindable properties,
 * writes user changes back to that controller, and builds and refreshes two child view models for
 * motor data and application requirements. Initialize first pulls the controller state and then
 * creates both children. Update pulls the controller state again and then refreshes the children.
 * Each selection setter reaches the controller only when its value changed and differs from what
 * the controller reports, so a refresh that copies controller values in does not write them back.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Desktop.Common.UI.Frontend;
using Desktop.Motor.Infrastructure.Globalization.Properties.AlienMotor;
using Desktop.Motor.UI.Backend.Interfaces.Alien;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.DomainModel.Enums.AlienMotor;

namespace Desktop.Motor.UI.Frontend.Alien.ViewModels;

public class InputDataViewModel : BindableBase, IViewModel
{
    /// <summary>
    /// Position in TechnologyList of the current technology; becomes -1 when the controller reports
    /// a technology missing from that list, because List.IndexOf returns -1.
    /// </summary>
    private int _selectedTechnologyIndex;

    public ISelectedFeaturesController SelectedFeaturesController { get; }

    public IMotorDataProvider MotorDataProvider { get; }

    public IApplicationRequirementsProvider ApplicationRequirementsProvider { get; }

    public ISizerGlobalization Globalization { get; }

    /// <summary>
    /// The order here defines what each SelectedTechnologyIndex value means, and TechnologyTextList
    /// is filled in this same order, so the two lists must keep matching positions.
    /// </summary>
    private List<Shared.Motor.DomainModel.Enums.AlienMotor.Technology> TechnologyList = new List<Shared.Motor.DomainModel.Enums.AlienMotor.Technology>
    {
        Shared.Motor.DomainModel.Enums.AlienMotor.Technology.RotaryAsynchronous,
        Shared.Motor.DomainModel.Enums.AlienMotor.Technology.RotarySynchronous,
        Shared.Motor.DomainModel.Enums.AlienMotor.Technology.LinearSynchronous,
    };

    /// <summary>
    /// Filled once by the constructor, with one text id per entry of TechnologyList at the same
    /// position.
    /// </summary>
    public ObservableCollection<string> TechnologyTextList { get; } = new();

    /// <summary>
    /// These flags start as true and hold those defaults until the first UpdateSelectedFeatures
    /// call replaces them with controller values.
    /// </summary>
    private bool _isSelectedOutputPulseFrequency = true;

    private string _speedLimitMaxInducedVoltageName;
    private bool _isSelectedSpeedLimitMaxInducedVoltage = true;
    private bool _isVisibleSpeedLimitMaxInducedVoltage = true;

    private bool _isSelectedPowerConn = true;
    private bool _isVisiblePowerConn = true;

    private bool _isSelectedSignalConn = true;
    private bool _isVisibleSignalConn = true;

    public InputDataViewModel(ISelectedFeaturesController selectedFeaturesController, IMotorDataProvider motorDataProvider, IApplicationRequirementsProvider applicationRequirementsProvider, ISizerGlobalization globalization)
    {
        SelectedFeaturesController = selectedFeaturesController;
        MotorDataProvider = motorDataProvider;
        ApplicationRequirementsProvider = applicationRequirementsProvider;
        Globalization = globalization;

        foreach (var technology in TechnologyList)
        {
            TechnologyTextList.Add(technology.GetTextId());
        }
    }

    public int SelectedTechnologyIndex
    {
        get => _selectedTechnologyIndex;
        set
        {
            // SetProperty returns true only when the value actually changes, and it raises the
            // change notification. A negative index is stored but never sent to the controller,
            // since indexing TechnologyList with it would throw.
            if (SetProperty(ref _selectedTechnologyIndex, value) && value >= 0)
            {
                // Example: a refresh reads RotarySynchronous and sets index 1; IndexOf also gives
                // 1, so SetTechnology is skipped. A user choosing index 2 differs and sends
                // LinearSynchronous. This is the only setter here that checks the controller for
                // null.
                if (SelectedFeaturesController != null && TechnologyList.IndexOf(SelectedFeaturesController.GetTechnology()) != value)
                {
                    SelectedFeaturesController.SetTechnology(TechnologyList[_selectedTechnologyIndex]);
                }
            }
        }
    }

    public bool IsSelectedOutputPulseFrequency
    {
        get => _isSelectedOutputPulseFrequency;
        set
        {
            // Same pattern as the technology index: the value is pushed to the controller only
            // when it changed here and disagrees with the controller.
            if (SetProperty(ref _isSelectedOutputPulseFrequency, value) && SelectedFeaturesController.GetOutputPulseFrequencyIsSelected() != value)
            {
                SelectedFeaturesController.SetOutputPulseFrequencyIsSelected(value);
            }
        }
    }

    public bool IsSelectedSpeedLimitMaxInducedVoltage
    {
        get => _isSelectedSpeedLimitMaxInducedVoltage;
        set
        {
            if (SetProperty(ref _isSelectedSpeedLimitMaxInducedVoltage, value))
            {
                if (SelectedFeaturesController.GetSpeedLimitMaxInducedVoltageIsSelected() != value)
                {
                    SelectedFeaturesController.SetSpeedLimitMaxInducedVoltageIsSelected(value);
                }
            }
        }
    }

    /// <summary>
    /// The visibility flags are only read from the controller's availability methods and are never
    /// written back to it.
    /// </summary>
    public bool IsVisibleSpeedLimitMaxInducedVoltage
    {
        get => _isVisibleSpeedLimitMaxInducedVoltage;
        set => SetProperty(ref _isVisibleSpeedLimitMaxInducedVoltage, value);
    }

    /// <summary>
    /// Holds a resource key rather than display text; UpdateSelectedFeatures chooses the key from
    /// the current technology.
    /// </summary>
    public string SpeedLimitMaxInducedVoltageName
    {
        get => _speedLimitMaxInducedVoltageName;
        set => SetProperty(ref _speedLimitMaxInducedVoltageName, value);
    }

    public bool IsSelectedPowerConn
    {
        get => _isSelectedPowerConn;
        set
        {
            if (SetProperty(ref _isSelectedPowerConn, value))
            {
                if (SelectedFeaturesController.GetPowerConnIsSelected() != value)
                {
                    SelectedFeaturesController.SetPowerConnIsSelected(value);
                }
            }
        }
    }

    public bool IsVisiblePowerConn
    {
        get => _isVisiblePowerConn;
        set => SetProperty(ref _isVisiblePowerConn, value);
    }

    public bool IsSelectedSignalConn
    {
        get => _isSelectedSignalConn;
        set
        {
            if (SetProperty(ref _isSelectedSignalConn, value))
            {
                if (SelectedFeaturesController.GetSignalConnIsSelected() != value)
                {
                    SelectedFeaturesController.SetSignalConnIsSelected(value);
                }
            }
        }
    }

    public bool IsVisibleSignalConn
    {
        get => _isVisibleSignalConn;
        set => SetProperty(ref _isVisibleSignalConn, value);
    }

    private MotorDataViewModel _motorData;
    public MotorDataViewModel MotorData
    {
        get => _motorData;
        set => SetProperty(ref _motorData, value);
    }

    private ApplicationRequirementsViewModel _applicationRequirements;
    public ApplicationRequirementsViewModel ApplicationRequirements
    {
        get => _applicationRequirements;
        set => SetProperty(ref _applicationRequirements, value);
    }

    /// <summary>
    /// Must run before Update, because Update calls into MotorData and ApplicationRequirements, and
    /// both stay null until this method creates them.
    /// </summary>
    public void Initialize()
    {
        UpdateSelectedFeatures();

        MotorData = new MotorDataViewModel(MotorDataProvider, Globalization);
        MotorData.Initialize();
        ApplicationRequirements = new ApplicationRequirementsViewModel(ApplicationRequirementsProvider);
        ApplicationRequirements.Initialize();
    }

    public void Deinitialize()
    {
    }

    public void Update()
    {
        UpdateSelectedFeatures();

        ApplicationRequirements.Update();
        MotorData.Update();
    }

    /// <summary>
    /// Each value is assigned through its public setter so that bindings get change notifications.
    /// Since every value was just read from the controller, each setter's comparison with the
    /// controller blocks a write-back.
    /// </summary>
    private void UpdateSelectedFeatures()
    {
        SelectedTechnologyIndex = TechnologyList.IndexOf(SelectedFeaturesController.GetTechnology());
        IsSelectedOutputPulseFrequency = SelectedFeaturesController.GetOutputPulseFrequencyIsSelected();
        IsSelectedSpeedLimitMaxInducedVoltage = SelectedFeaturesController.GetSpeedLimitMaxInducedVoltageIsSelected();
        IsVisibleSpeedLimitMaxInducedVoltage = SelectedFeaturesController.GetSpeedLimitMaxInducedVoltageIsAvailable();
        // Linear motors get the velocity wording; rotary technologies get the speed wording.
        SpeedLimitMaxInducedVoltageName = SelectedFeaturesController.GetTechnology() == Shared.Motor.DomainModel.Enums.AlienMotor.Technology.LinearSynchronous ? "Sizer_ID_VelocityLimitMaxInducedVoltage" : "Sizer_ID_SpeedLimitMaxInducedVoltage";
        IsSelectedPowerConn = SelectedFeaturesController.GetPowerConnIsSelected();
        IsVisiblePowerConn = SelectedFeaturesController.GetPowerConnIsAvailable();
        IsSelectedSignalConn = SelectedFeaturesController.GetSignalConnIsSelected();
        IsVisibleSignalConn = SelectedFeaturesController.GetSignalConnIsAvailable();
    }

}
