/*
 * Shows and edits one axis's settings: axis type, control mode, pulse frequency, performance and
 * the optional function modules. It copies these from an IAxisPropertiesController and writes user
 * choices back through it. Initialize starts the controller and subscribes to its
 * DevicePropertiesChanged event, and Deinitialize reverses both steps. The Update methods rebuild
 * option lists from the controller and write selection backing fields directly, while the public
 * setters save through the controller only when a value actually changes. Function-module view
 * models receive callbacks that write edits into the controller's AxisProperties.
 */
using System.ComponentModel;
using Desktop.CE.UI.Backend.ControlUnitControllers.ControllerInterfaces;
using Desktop.CE.UI.Frontend.ViewModels.ControlUnit.ModuleModels;
using Desktop.CE.UI.Frontend.ViewModels.ControlUnit.Safety;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Commands;
using Shared.CE.DomainModel.Enums;
using Shared.CE.DomainModel.FunctionModules;
using Shared.CE.Infrastructure.Interfaces;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Shared.CE.Infrastructure.Globalization;
using Shared.CE.DomainModel;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Microsoft.Practices.Prism.Mvvm;
using FunctionModule = Shared.CE.DomainModel.Enums.FunctionModule;

namespace Desktop.CE.UI.Frontend.ViewModels.ControlUnit;

public partial class AxisPropertiesViewModel : BindableBase, IViewModel
{
    /// <summary>
    /// Source of the state read by the Update methods and target of every save; it also raises
    /// DevicePropertiesChanged.
    /// </summary>
    readonly IAxisPropertiesController _controller;
    /// <summary>
    /// Identifies this axis to the navigation service when the portfolio selection command runs.
    /// </summary>
    readonly string _axisId;
    AxisTypeModel _selectedAxisType;
    string _selectedControlMode;
    bool _isControlModeSupported;

    /// <summary>
    /// Position in AvailablePulseFrequencies, not a frequency value; a negative index is stored but
    /// never saved.
    /// </summary>
    int _selectedPulseFrequencyIndex;
    bool _isPulseFrequencySupported;

    string _selectedPerformance;
    bool _isPerformanceSupported;

    bool _isAxisTypeSupported;

    /// <summary>
    /// Converts between control mode enum values and the UI text ids used as list entries; both
    /// directions are used.
    /// </summary>
    private readonly ControlModeEnumMapper _controlModeEnumMapper;
    private readonly IFunctionModuleContainerFactory _functionModuleContainerFactory;
    private readonly ISizerGlobalization _sizerGlobalization;

    /// <summary>
    /// Backing fields for the module properties; UpdateFunctionModules replaces them with new
    /// instances.
    /// </summary>
    SamplingModuleViewModel _basicPositioner;
    PerformanceModuleViewModel _setpointChanel;
    PerformanceModuleViewModel _extendedBrakeControl;
    PerformanceModuleViewModel _technologyController;
    PerformanceModuleViewModel _extendedMessages;

    BindingList<SafetyCategoryViewModel> _selectedSafetyCategories;
    private readonly ISizerNavigationService _navigationService;
    private readonly ISizerModuleNameResolver _moduleNameResolver;
    private bool _hasAvailablePerformances;
    private bool _hasAvailableAxisTypes;

    public ICommand NavigateToPortfolioSelectionCommand { get; }

    public AxisPropertiesViewModel(
        IAxisPropertiesController controller,
        IFunctionModuleContainerFactory functionModuleContainerFactory,
        string axisId, ISizerGlobalization sizerGlobalization,
        ISizerNavigationService navigationService, ISizerModuleNameResolver moduleNameResolver)
    {
        _axisId = axisId;
        _controller = controller;
        _controlModeEnumMapper = new ControlModeEnumMapper();
        _functionModuleContainerFactory = functionModuleContainerFactory;
        _sizerGlobalization = sizerGlobalization;
        _navigationService = navigationService;
        _moduleNameResolver = moduleNameResolver;
        // Created once here; UpdatePulseFrequency refills this same instance, while
        // UpdatePerformance swaps in a new one.
        AvailablePulseFrequencies = new BindingList<KeyValuePair<int?, string>>();
        AvailablePerformances = new BindingList<string>();
        // The command parameter is ignored by the handler.
        NavigateToPortfolioSelectionCommand = new DelegateCommand<object>(OnNavigateToPortfolioSelection);

        // These flags start true; UpdateControlMode and UpdatePulseFrequency later overwrite the
        // first two with the controller's flags.
        IsControlModeSupported = true;
        IsPulseFrequencySupported = true;
        IsAxisTypeSupported = true;
    }

    /// <summary>
    /// As auto-properties, assigning a new list here raises no PropertyChanged of its own.
    /// </summary>
    public BindingList<AxisTypeModel> AvailableAxisTypes { get; private set; }

    /// <summary>
    /// UpdateControlMode assigns a fresh list each time it runs.
    /// </summary>
    public BindingList<string> AvailableControlModes { get; private set; }

    /// <summary>
    /// Key is the frequency value, which may be null or 0; Value is its display text from
    /// ConverterFrequencyList.
    /// </summary>
    public BindingList<KeyValuePair<int?,string>> AvailablePulseFrequencies { get; private set; }

    /// <summary>
    /// Indicates if the axis type list has available items
    /// </summary>
    public bool HasAvailableAxisTypes
    {
        get => _hasAvailableAxisTypes;
        set => SetProperty(ref _hasAvailableAxisTypes, value);
    }

    public BindingList<string> AvailablePerformances { get; private set; }

    /// <summary>
    /// Indicates if the performance list has available items
    /// </summary>
    public bool HasAvailablePerformances
    {
        get => _hasAvailablePerformances;
        set => SetProperty(ref _hasAvailablePerformances, value);
    }

    bool _hasAvailablePulseFrequencies;

    /// <summary>
    /// Indicates if the pulse frequency list has available items
    /// </summary>
    public bool HasAvailablePulseFrequencies
    {
        get => _hasAvailablePulseFrequencies;
        set => SetProperty(ref _hasAvailablePulseFrequencies, value);
    }

    public AxisTypeModel SelectedAxisType
    {
        get => _selectedAxisType;
        set
        { 
            // A null value is ignored, so the last axis type stays selected; SetProperty returns
            // true only on a real change, so re-selecting the same item saves nothing.
            if (value != null) 
            { 
                if (SetProperty(ref _selectedAxisType, value)) 
                    SaveAxisType();
            } 
        }
    }
    
    public string SelectedControlMode
    {
        get => _selectedControlMode;
        set
        {
            if (value != null)
            {
                // Control mode and performance are saved together by SaveProperties, whichever one
                // changed.
                if (SetProperty(ref _selectedControlMode, value)) 
                    SaveProperties();
            }
        }
    }

    public bool IsControlModeSupported
    {
        get => _isControlModeSupported;
        set => SetProperty(ref _isControlModeSupported, value);
    }

    public int SelectedPulseFrequencyIndex
    {
        get => _selectedPulseFrequencyIndex;
        set
        {
            // SetProperty runs first, so a negative index is still stored, but only a non-negative
            // one is saved; this keeps SaveSelectedPulseFrequency from indexing outside the list.
            if(SetProperty(ref _selectedPulseFrequencyIndex, value) && value >= 0)
                SaveSelectedPulseFrequency();
        }
    }

    public bool IsPulseFrequencySupported
    {
        get => _isPulseFrequencySupported;
        set => SetProperty(ref _isPulseFrequencySupported, value);
    }

    public string SelectedPerformance
    {
        get => _selectedPerformance;
        set
        {
            if (value != null)
            {
                if (SetProperty(ref _selectedPerformance, value)) 
                    SaveProperties();
            }
        }
    }

    public bool IsPerformanceSupported
    {
        get => _isPerformanceSupported;
        set => SetProperty(ref _isPerformanceSupported, value);
    }

    public bool IsAxisTypeSupported
    {
        get => _isAxisTypeSupported;
        set => SetProperty(ref _isAxisTypeSupported, value);
    }

    public SamplingModuleViewModel BasicPositioner
    {
        get => _basicPositioner;
        private set => SetProperty(ref _basicPositioner, value);
    }

    public PerformanceModuleViewModel ExtendedBrakeControl
    {
        get => _extendedBrakeControl;
        private set => SetProperty(ref _extendedBrakeControl, value);
    }

    public PerformanceModuleViewModel ExtendedMessages
    {
        get => _extendedMessages;
        private set => SetProperty(ref _extendedMessages, value);
    }
    
    public PerformanceModuleViewModel SetpointChanel
    {
        get => _setpointChanel;
        private set => SetProperty(ref _setpointChanel, value);
    }

    public PerformanceModuleViewModel TechnologyController
    {
        get => _technologyController;
        private set => SetProperty(ref _technologyController, value);
    }

    public BindingList<SafetyCategoryViewModel> SelectedSafetyCategories
    {
        get => _selectedSafetyCategories;
        private set => SetProperty(ref _selectedSafetyCategories, value);
    }

    public void Deinitialize()
    {
        // The handler is detached before the controller is deinitialized, the reverse of
        // Initialize.
        _controller.DevicePropertiesChanged -= OnPropertiesChanged;
        _controller.Deinitialize();
    }
    
    public void Initialize()
    {
        // The controller is initialized before the handler is attached and run.
        _controller.Initialize();

        _controller.DevicePropertiesChanged += OnPropertiesChanged;
        // Runs the change handler once with null sender and arguments so the current state is
        // loaded, not only later changes.
        OnPropertiesChanged(null, null);
    }

    void SaveAxisType()
    {
        // A null TstAxisType is written as the default value of its type.
        _controller.SelectedAxisType.TstAxisType = SelectedAxisType.TstAxisType ?? default;
        _controller.SaveAxisType();
    }
    
    void SaveProperties()
    {
        // The list holds UI text ids, so the selection is mapped back to the enum before the
        // controller gets it.
        var selectedControlMode = _controlModeEnumMapper.GetEnumFromUITextId(SelectedControlMode);
        _controller.SelectedControlMode = selectedControlMode;

        // The performance string is parsed here; AxisProperties stores the parsed result, not the
        // text.
        var selectedPerformance = PerformanceMapper.GetPerformance(SelectedPerformance);

        if (_controller.SelectedControlMode != selectedControlMode)
        {
            _controller.AxisProperties.FunctionModules = 
                _functionModuleContainerFactory.Create(selectedControlMode, (FunctionModuleContainer)null);
        }

        _controller.AxisProperties.Performance = selectedPerformance;
        // One save call covers both the control mode and the performance.
        _controller.SaveAxisProperties();
    }

    void SaveSelectedPulseFrequency()
    {
        // The saved value is the Key, so choosing an inserted null or 0 entry saves null or 0.
        _controller.SelectedPulseFrequency = AvailablePulseFrequencies[SelectedPulseFrequencyIndex].Key;
        _controller.SaveSelectedPulseFrequency();
    }

    void UpdateControlMode()
    {
        var control_modes = new List<string>();
        // A selected mode the controller no longer offers is still added, so the current value
        // stays in the list.
        if (_controller.AvailableControlModes.Contains(_controller.SelectedControlMode) == false)
            control_modes.Add(_controlModeEnumMapper.GetUITextIdFromEnum(_controller.SelectedControlMode));

        foreach (var controlMode in _controller.AvailableControlModes)
            control_modes.Add(_controlModeEnumMapper.GetUITextIdFromEnum(controlMode));
        // Sorts by enum value by mapping each text id back; e.g. modes whose enum values are 2 and
        // 0 are listed 0 then 2.
        control_modes = control_modes.OrderBy(x => _controlModeEnumMapper.GetEnumFromUITextId(x)).ToList();
        
        AvailableControlModes = new BindingList<string>(control_modes);
        // Writing the field instead of the property skips SaveProperties, so the value just read
        // is not saved back.
        _selectedControlMode = _controlModeEnumMapper.GetUITextIdFromEnum(_controller.SelectedControlMode);
        IsControlModeSupported = _controller.IsControlModeSupported;
    }

    void UpdatePulseFrequency()
    {
        // A null or empty controller list clears the flag and returns, leaving the previous
        // entries, index and IsPulseFrequencySupported as they were.
        if (_controller.AvailablePulseFrequencies?.Any() != true)
        {
            HasAvailablePulseFrequencies = false;
            return;
        }

        HasAvailablePulseFrequencies = true;

        var sorted_pulse_frequencies = new BindingList<KeyValuePair<int?,string>>();
        foreach (var availablePulseFrequency in _controller.AvailablePulseFrequencies)
            sorted_pulse_frequencies.Add(new KeyValuePair<int?, string>(availablePulseFrequency, ConverterFrequencyList.GetValue(availablePulseFrequency)));

        var pulseFreq = _controller.SelectedPulseFrequency;
        // The next branches make sure the currently selected frequency appears in the list; a
        // missing 0 goes first.
        if (pulseFreq == 0 && sorted_pulse_frequencies.All(x => x.Key != 0))
            sorted_pulse_frequencies.Insert(0, new KeyValuePair<int?, string>(0, ConverterFrequencyList.GetValue(0)));
        else if (pulseFreq == null && sorted_pulse_frequencies.All(x => x.Key != null))
        { 
            // The controller list is non-empty at this point, so a missing null entry goes at
            // index 1, right after the first offered frequency.
            if (sorted_pulse_frequencies.Any())
                sorted_pulse_frequencies.Insert(1, new KeyValuePair<int?, string>(null, ConverterFrequencyList.GetValue(null)));
            else
                sorted_pulse_frequencies.Add(new KeyValuePair<int?, string>(null, ConverterFrequencyList.GetValue(null)));
        }
        else if (pulseFreq != null && pulseFreq != 0 && sorted_pulse_frequencies.All(p => p.Key != pulseFreq))
        {
            // Finds the first larger frequency so the missing value is inserted in order; with
            // keys 2, 4, 8 and a selection of 6, it is inserted before 8 to give 2, 4, 6, 8.
            // Entries with a null key never compare as larger.
            var foundPulseFreq = sorted_pulse_frequencies.FirstOrDefault(p => p.Key > pulseFreq);

            // FirstOrDefault returns the default pair (null key, null text) when nothing is
            // larger, e.g. selection 10 with keys 2, 4, 8, so the value is appended.
            if (foundPulseFreq.Equals(default(KeyValuePair<int?, string>)))
            {
                sorted_pulse_frequencies.Add(new KeyValuePair<int?, string>(pulseFreq.Value,
                    ConverterFrequencyList.GetValue(pulseFreq.Value)));
            }
            else
            {
                var index = sorted_pulse_frequencies.IndexOf(foundPulseFreq);
                sorted_pulse_frequencies.Insert(index, new KeyValuePair<int?, string>(pulseFreq.Value, ConverterFrequencyList.GetValue(pulseFreq.Value)));
            }
               
        }

        // The property raises no change notification, so the existing instance is cleared and
        // refilled and its list events reach bindings.
        AvailablePulseFrequencies.Clear();
        foreach(var pair in sorted_pulse_frequencies)
            AvailablePulseFrequencies.Add(pair);
        // When no key matches, FirstOrDefault's default pair is usually not in the list, IndexOf
        // gives -1, and the previous index is kept; the field is written directly so nothing is
        // saved.
        var index_in_control_item =
            AvailablePulseFrequencies.IndexOf(AvailablePulseFrequencies.FirstOrDefault(p => p.Key == pulseFreq));
        if (index_in_control_item >= 0)
            _selectedPulseFrequencyIndex = index_in_control_item;
        IsPulseFrequencySupported = _controller.IsPulseFrequencySupported;
    }

    void UpdatePerformance()
    {
        var performances = new List<string>(_controller.AvailablePerformances);

        // Adds the selected performance if it is missing. Only in that case is the list re-sorted,
        // by level from highest to lowest and then by first sampling from lowest to highest;
        // otherwise the controller's order is kept.
        if (!performances.Contains(_controller.SelectedPerformance))
        {
            performances.Add(_controller.SelectedPerformance);
            performances = performances
                .OrderByDescending(x => PerformanceMapper.GetPerformance(x).Level)
                .ThenBy(x => PerformanceMapper.GetPerformance(x).FirstSampling)
                .ToList();
        }

        AvailablePerformances = new BindingList<string>(performances);
        // The backing field is set directly so SaveProperties is not triggered by this refresh.
        _selectedPerformance = _controller.SelectedPerformance;
        IsPerformanceSupported = _controller.IsPerformanceSupported;
    }

    private void OnNavigateToPortfolioSelection(object obj)
    {
        // Navigates for this axis to the portfolio-selection module, using the full name from the
        // resolver.
        _navigationService.Navigate(_axisId, _moduleNameResolver.ResolveFullName(SizerModule.AxisPortfolioSelection));
    }

    void UpdateFunctionModules()
    {
        // Without AxisProperties nothing is rebuilt, and the module view models keep their
        // previous instances.
        if (_controller.AxisProperties == null)
            return;

        // Uses the UI selection mapped back to an enum, so it matches the controller only after
        // UpdateControlMode or the setter has set it.
        var current_control_mode = _controlModeEnumMapper.GetEnumFromUITextId(SelectedControlMode);
        // When BasicPositioner is null, both sampling arguments are passed as null.
        var available_performances = _functionModuleContainerFactory.CreateAvailable(current_control_mode,
            _controller.AxisProperties.FunctionModules.BasicPositioner?.BasicPositioner,
            _controller.AxisProperties.FunctionModules.BasicPositioner?.PositionControl);

        // Each callback reads _controller.AxisProperties when it runs, not when it is created, so
        // edits go into whatever container the controller holds at that time. Backing fields are
        // assigned directly, so no PropertyChanged is raised for these modules here.
        _setpointChanel = PerformanceModuleViewModel.Create(_controller,
            _controller.AxisProperties.FunctionModules.SetpointChanel,
            available_performances.SetpointChanelPerformances,
            (enabled, performance) =>
            {
                _controller.AxisProperties.FunctionModules.SetpointChanel.IsEnabled = enabled;
                _controller.AxisProperties.FunctionModules.SetpointChanel.Performance = performance;
            }, _sizerGlobalization, FunctionModule.SetpointChanel, current_control_mode);

        _extendedBrakeControl = PerformanceModuleViewModel.Create(_controller,
            _controller.AxisProperties.FunctionModules.ExtendedBrakeControl,
            available_performances.ExtendedBrakeControlPerformances,
            (enabled, performance) =>
            {
                _controller.AxisProperties.FunctionModules.ExtendedBrakeControl.IsEnabled = enabled;
                _controller.AxisProperties.FunctionModules.ExtendedBrakeControl.Performance = performance;
            }, _sizerGlobalization, FunctionModule.ExtendedBrakeControl, current_control_mode);

        _technologyController = PerformanceModuleViewModel.Create(_controller,
            _controller.AxisProperties.FunctionModules.TechnologyController,
            available_performances.TechnologyControllerPerformances,
            (enabled, performance) =>
            {
                _controller.AxisProperties.FunctionModules.TechnologyController.IsEnabled = enabled;
                _controller.AxisProperties.FunctionModules.TechnologyController.Performance = performance;
            }, _sizerGlobalization, FunctionModule.TechnologyController, current_control_mode);

        _extendedMessages = PerformanceModuleViewModel.Create(_controller,
            _controller.AxisProperties.FunctionModules.ExtendedMessages,
            available_performances.ExtendedMessagesPerformances,
            (enabled, performance) =>
            {
                _controller.AxisProperties.FunctionModules.ExtendedMessages.IsEnabled = enabled;
                _controller.AxisProperties.FunctionModules.ExtendedMessages.Performance = performance;
            }, _sizerGlobalization, FunctionModule.ExtendedMessages, current_control_mode);

        // The basic positioner gets two sampling lists, and its callback writes the enabled flag
        // and both sampling values back.
        _basicPositioner = SamplingModuleViewModel.Create(_controller,
            _controller.AxisProperties.FunctionModules.BasicPositioner,
            available_performances.AvailableBasicPositionerSamplings,
            available_performances.AvailablePositionControlSamplings,
            (enabled, basicPositioner, positionControl) =>
            {
                _controller.AxisProperties.FunctionModules.BasicPositioner.IsEnabled = enabled;
                _controller.AxisProperties.FunctionModules.BasicPositioner.BasicPositioner = basicPositioner;
                _controller.AxisProperties.FunctionModules.BasicPositioner.PositionControl = positionControl;
            });
    }

    SafetyCategoryViewModel CreateSafetyCategory(SafetyCategory c)
    {
        // Pairs the category with the controller's SafetyFunctions as they are when this is
        // called.
        return SafetyCategoryViewModel.Create(
            c,
            _controller.SafetyFunctions,
            _sizerGlobalization);
    }
}
