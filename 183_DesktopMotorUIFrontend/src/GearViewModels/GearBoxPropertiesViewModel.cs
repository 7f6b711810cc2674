/*
 * Backs a gearbox properties dialog for a motor on an axis by mirroring the state of a
 * GearBoxPropertiesController into bindable properties. Initialize creates the controller, copies
 * its daily-time and mounting-position lists and subscribes to its change event. Each time that
 * event fires, UpdateGearboxProperties reloads everything from the controller. Selection and
 * override setters then ask the controller to recalculate the values that depend on them. OK
 * writes the current selections back through the controller, and Deinitialize must follow
 * Initialize because the controller is null until then.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Frontend;
using Desktop.Load.UI.Backend.Controller;
using Desktop.Motor.Infrastructure.Globalization;
using Desktop.Motor.UI.Backend.GearedMotor;
using Desktop.Motor.UI.Frontend.Common;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_UpdateArticles;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Globalization;
using Shared.Load.ApplicationServices.LoadCycle.SS_CreateLoadCycle4Dimensioning;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Siemens.Sizer.UnitHandling.Ids;
namespace Desktop.Motor.UI.Frontend.GearViewModels;

public partial class GearBoxPropertiesViewModel : BindableBase, IViewModel {
    private ObservableCollection<KeyValuePair<GearboxType, string>> _gearboxTypeList = new();
    private NumericOutputValue _switchOperationPerDayValue;
    /// <summary>
    /// Each key is a daily operating time value and the string is its display text; OK passes the
    /// selected key to the controller.
    /// </summary>
    private ObservableCollection<KeyValuePair<int, string>> _dailyOperatingTime = new();
    /// <summary>
    /// Index into GearboxTypeList, or -1 when a lookup finds no entry.
    /// </summary>
    private int _selectedGearboxTypeIndex;
    private int _selectedDailyOperationTimeIndex;
    private bool _isElectrifiedMonorail;
    private bool _designAccordingtoVDI;
    private string _gearboxTypeIconId = string.Empty;
    private readonly IMotor _motor;
    private readonly IAxis _axis;
    private readonly ISizerGlobalization _globalization;
    private readonly IChangeObserver _changeObserver;
    private readonly IServiceBase<CreateLoadCycle4DimensioningInput, CreateLoadCycle4DimensioningResult> _createLoadCycleService;
    private readonly ICreateLoadCycle4DimensioningControllerStrategyFactory _createLoadCycleStateControllerStrategyFactory;
    private readonly ISizerLogger _logger;
    /// <summary>
    /// Null until Initialize runs; every later use dereferences it with the null-forgiving
    /// operator.
    /// </summary>
    private GearBoxPropertiesController? _gearBoxPropertiesController;

    private bool HasBeenCanceled { get; set; }

    private IUpdateArticleModal Modal { get; }

    /// <summary>
    /// Articles from the update-article step that OK forwards; the modal's cancel event resets this
    /// to null.
    /// </summary>
    public UpdateArticlesResult? Result { get; set; }

    private int _selectedMountingPosition;
    private string _mountingPositionPictureId = string.Empty;
    private ObservableCollection<MountingPositions> _mountingPositionsList = new();
    private ObservableCollection<KeyValuePair<OutputSide, string>> _outputSidesList = new();
    private int _selectedOutputSide;
    private bool _isRightAngleGearbox;
    private NumericInputValue? _operationFrequency;
    private NumericInputValue? _serviceFactor;
    /// <summary>
    /// Override flags are forwarded to the controller's recalculations and stored by OK.
    /// </summary>
    private bool _operatingFrequencyOverride;
    private bool _serviceFactorOverride;
    private bool _isPending;

    public bool IsPending {
        get => _isPending;
        set => SetProperty(ref _isPending, value);
    }

    public ObservableCollection<KeyValuePair<GearboxType, string>> GearboxTypeList {
        get => _gearboxTypeList;
        set => SetProperty(ref _gearboxTypeList, value);
    }

    public NumericOutputValue SwitchOperationPerDayValue {
        get => _switchOperationPerDayValue;
        set => SetProperty(ref _switchOperationPerDayValue, value);
    }

    public ObservableCollection<KeyValuePair<int, string>> DailyOperatingTime {
        get => _dailyOperatingTime;
        set => SetProperty(ref _dailyOperatingTime, value);
    }

    public int SelectedGearboxTypeIndex {
        get => _selectedGearboxTypeIndex;
        set {
            // SetProperty returns true only on a change, and the non-negative check keeps the -1
            // that IndexOf gives for a missing entry from being used as an index into the type
            // list.
            if (SetProperty(ref _selectedGearboxTypeIndex, value) && (value >= 0)) {
                UpdateGearboxTypeRelatedProperties();
            }
        }
    }

    public int SelectedDailyOperationTimeIndex {
        get => _selectedDailyOperationTimeIndex;
        set {
            if (SetProperty(ref _selectedDailyOperationTimeIndex, value)) {
                UpdateSwitchingOperationsPerDay();
            }
        }
    }

    public bool IsElectrifiedMonorail
    {
        get => _isElectrifiedMonorail;
        set => SetProperty(ref _isElectrifiedMonorail, value);
    }

    public bool DesignAccordingtoVDI {
        get => _designAccordingtoVDI;
        set => SetProperty(ref _designAccordingtoVDI, value);
    }

    public string GearboxTypeIconId {
        get => _gearboxTypeIconId;
        set => SetProperty(ref _gearboxTypeIconId, value);
    }

    public NumericInputValue? OperationFrequency {
        get => _operationFrequency;
        set {
            // Any new frequency changes the switching operations per day, so they are recomputed
            // here.
            if (SetProperty(ref _operationFrequency, value)) {
                UpdateSwitchingOperationsPerDay();
            }
        }
    }

    public NumericInputValue? ServiceFactor {
        get => _serviceFactor;
        set => SetProperty(ref _serviceFactor, value);
    }

    public bool ServiceFactorOverride
    {
        get => _serviceFactorOverride;
        set {
            if (SetProperty(ref _serviceFactorOverride, value)) {
                // The controller gets the new override flag together with the current factor and
                // returns the factor to show.
                UpdateServiceFactor(ServiceFactorOverride);
            }
        }
    }

    public bool OperatingFrequencyOverride {
        get => _operatingFrequencyOverride;
        set {
            // The explicit recompute after UpdateOperatingFrequency still runs when the new
            // frequency compares equal and its setter does not fire.
            if (SetProperty(ref _operatingFrequencyOverride, value)) {
                UpdateOperatingFrequency();
                UpdateSwitchingOperationsPerDay();
            }
        }
    }

    public string MountingPositionPictureId
    {
        get => _mountingPositionPictureId;
        set => SetProperty(ref _mountingPositionPictureId, value);
    }

    public ObservableCollection<MountingPositions> MountingPositionsList {
        get => _mountingPositionsList;
        set => SetProperty(ref _mountingPositionsList, value);
    }

    public ObservableCollection<KeyValuePair<OutputSide, string>> OutputSidesList {
        get => _outputSidesList;
        set => SetProperty(ref _outputSidesList, value);
    }

    public int SelectedMountingPosition {
        get => _selectedMountingPosition;
        set => SetProperty(ref _selectedMountingPosition, value);
    }

    public int SelectedOutputSide {
        get => _selectedOutputSide;
        set => SetProperty(ref _selectedOutputSide, value);
    }

    public bool IsRightAngleGearbox {
        get => _isRightAngleGearbox;
        set => SetProperty(ref _isRightAngleGearbox, value);
    }

    /// <summary>
    /// Only dependencies and commands are set up here; the controller and the lists come from
    /// Initialize.
    /// </summary>
    public GearBoxPropertiesViewModel(IMotor motor, IAxis axis, ISizerGlobalization globalization, IUpdateArticleModal modal, IChangeObserver changeObserver,
        IServiceBase<CreateLoadCycle4DimensioningInput, CreateLoadCycle4DimensioningResult> createLoadCycleService, ICreateLoadCycle4DimensioningControllerStrategyFactory createLoadCycleStateControllerStrategyFactory,
        ISizerLogger logger) {
        OkCommand = new DelegateCommand(OnOkExecute, OnOkCanExecute);
        CancelCommand = new DelegateCommand(OnCancelExecute, OnCancelCanExecute);
        _motor = motor;
        _axis = axis;
        _globalization = globalization;
        _selectedMountingPosition = 0;
        _selectedOutputSide = 0;
        Modal = modal;
        _changeObserver = changeObserver;
        _createLoadCycleService = createLoadCycleService;
        _createLoadCycleStateControllerStrategyFactory = createLoadCycleStateControllerStrategyFactory;
        _logger = logger;
    }

    /// <summary>
    /// Undoes Initialize in reverse order; calling it before Initialize throws because the
    /// controller is still null.
    /// </summary>
    public void Deinitialize() {
        _gearBoxPropertiesController!.GearBoxPropertiesInformationChanged -= OnGearBoxPropertiesInformationChanged;
        _gearBoxPropertiesController.Deinitialize();
        Modal.CancelEventHandler -= ModalContentOnCancelChange;
        Modal.Deinitialize();
    }

    public void Initialize() {
        // The lists are copied and the handler subscribed before the controller initializes, so
        // any change event raised during that call already finds DailyOperatingTime and the
        // mounting positions filled.
        _gearBoxPropertiesController = new GearBoxPropertiesController(_motor, _axis, _createLoadCycleService, _createLoadCycleStateControllerStrategyFactory, _logger);
        DailyOperatingTime = _gearBoxPropertiesController.DailyOperatingTime;
        MountingPositionsList = _gearBoxPropertiesController.MountingPositions;
        _gearBoxPropertiesController.GearBoxPropertiesInformationChanged += OnGearBoxPropertiesInformationChanged;
        _gearBoxPropertiesController.Initialize();
        Modal.CancelEventHandler += ModalContentOnCancelChange;
        Modal.Initialize(_axis, _globalization.GetCurrentCulture(), false, false);
    }

    /// <summary>
    /// Every controller change reloads the whole dialog state instead of single values.
    /// </summary>
    private void OnGearBoxPropertiesInformationChanged(object? sender, EventArgs e) {
        UpdateGearboxProperties();
    }

    private void UpdateGearboxProperties() {
        IsPending = _gearBoxPropertiesController!.GearBoxPropertiesInformation.Pending;
        // The backing fields are written directly so that the setters do not start recalculations
        // halfway through the reload; the frequency bounds of 1 to double.MaxValue match
        // UpdateOperatingFrequency.
        _operatingFrequencyOverride = _gearBoxPropertiesController.GearBoxPropertiesInformation.CheckOverridenOperationFrequency;
        _operationFrequency = new NumericInputValue(_gearBoxPropertiesController.GearBoxPropertiesInformation.OperatingFrequency, UnitGroupId.Unspecified, minValue: 1, maxValue: double.MaxValue);
        // The index is set after the frequency fields because its setter recomputes switching
        // operations from them. If no key matches, FirstOrDefault returns a default pair and the
        // index usually becomes -1.
        SelectedDailyOperationTimeIndex = DailyOperatingTime.IndexOf(DailyOperatingTime.FirstOrDefault(a =>
            a.Key == _gearBoxPropertiesController.GearBoxPropertiesInformation.SelectedDailyOperationTime));
        // The controller's own count then replaces whatever the index setter computed.
        SwitchOperationPerDayValue = new NumericOutputValue(_gearBoxPropertiesController.SwitchingOperationsPerDay);

        // The field is written directly so that the override setter does not call
        // UpdateServiceFactor a second time.
        _serviceFactorOverride = _gearBoxPropertiesController.GearBoxPropertiesInformation.CheckOverridenServiceFactor;
        if (!ServiceFactorOverride) {
            ServiceFactor = _gearBoxPropertiesController.UpdateServiceFactor(ServiceFactorOverride, ServiceFactor);
        }

        // A stored service factor with a domain value wins over the one just computed.
        if (_gearBoxPropertiesController.GearBoxPropertiesInformation.ServiceFactor?.DomainValue != null) {
            ServiceFactor = _gearBoxPropertiesController.GearBoxPropertiesInformation.ServiceFactor;
        }

        // Empties the collection that is bound now before a new collection replaces it.
        _gearboxTypeList.Clear();
        var accessibleGearboxTypes = new ObservableCollection<KeyValuePair<GearboxType, string>>();
        // The offered types depend on the gearbox category of the axis portfolio's gearbox.
        var gearboxTypes = GearBoxPropertiesController.GetGearboxTypes(_axis.GetPortfolioSettings().GetGearBoxForPortfolio().GearboxCategory);

        foreach (var gearboxType in gearboxTypes) {
            accessibleGearboxTypes.Add(new KeyValuePair<GearboxType, string>(gearboxType, gearboxType.GetTextId()));
        }

        GearboxTypeList = new ObservableCollection<KeyValuePair<GearboxType, string>>(accessibleGearboxTypes);

        var restoredGearboxType = _gearBoxPropertiesController.GearBoxPropertiesInformation.RequiredGearboxType;
        if (restoredGearboxType != null && _gearboxTypeList.Any(a => a.Key == restoredGearboxType.Value)) {
            // VDI is restored before the index because selecting a type other than electrified
            // monorail clears it again.
            DesignAccordingtoVDI = _gearBoxPropertiesController.GearBoxPropertiesInformation.DesignAccordingtoVDI;
            SelectedGearboxTypeIndex = _gearboxTypeList.IndexOf(_gearboxTypeList.FirstOrDefault(a => a.Key == restoredGearboxType.Value));
        }

        // This runs whenever the index lies within the list because the index setter only updates
        // when the value changes and is non-negative. Restoring the same index, or finding no
        // restored type, would otherwise leave the icons and output sides stale.
        if (SelectedGearboxTypeIndex >= 0 && SelectedGearboxTypeIndex < _gearboxTypeList.Count) {
            UpdateGearboxTypeRelatedProperties();
        }
    }

    public ICommand OkCommand { get; }
    public ICommand CancelCommand { get; }

    /// <summary>
    /// OK stores the dialog's gearbox properties on the motor through the controller, with the articles
    /// of the update-article result (none when no update was needed).
    /// </summary>
    private void OnOkExecute() {
        // Precondition: the gearbox type, daily time, mounting position and output side indices
        // must all point inside their lists, or the indexers throw. Frequency and service factor
        // go as null when unset.
        _gearBoxPropertiesController!.SetGearboxProperties(
            _gearboxTypeList[SelectedGearboxTypeIndex].Key,
            DesignAccordingtoVDI,
            GetSelectedDailyOperationTime(DailyOperatingTime),
            OperationFrequency?.DomainValue,
            ServiceFactor?.DomainValue,
            OperatingFrequencyOverride,
            ServiceFactorOverride,
            MountingPositionsList[SelectedMountingPosition],
            OutputSidesList[SelectedOutputSide].Key,
            (IEnumerable<UpdatedDeviceArticles>?)Result?.UpdatedArticles ?? new List<UpdatedDeviceArticles>());
    }

    /// <summary>
    /// Both commands are always enabled, so the bound buttons are never disabled by CanExecute.
    /// </summary>
    private static bool OnOkCanExecute() {
        return true;
    }

    /// <summary>
    /// Dropping Result means a following OK sends an empty article list.
    /// </summary>
    private void ModalContentOnCancelChange(object? sender, EventArgs e) {
        HasBeenCanceled = true;
        Result = null;
    }

    /// <summary>
    /// Throws if SelectedDailyOperationTimeIndex is outside the list, for example -1.
    /// </summary>
    private int GetSelectedDailyOperationTime(ObservableCollection<KeyValuePair<int, string>> dailyOperatingTime) {
        return dailyOperatingTime[SelectedDailyOperationTimeIndex].Key;
    }

    /// <summary>
    /// The controller derives the count from the daily time list and index, the hourly frequency
    /// and the override flag.
    /// </summary>
    private void UpdateSwitchingOperationsPerDay() {
        SwitchOperationPerDayValue = _gearBoxPropertiesController!.UpdateSwitchOperationPerDayValue(DailyOperatingTime, SelectedDailyOperationTimeIndex, OperationFrequency, OperatingFrequencyOverride);
    }

    private void UpdateOperatingFrequency() {
        // The new value is wrapped with the same bounds as in UpdateGearboxProperties. Assigning
        // it through the property also triggers a switching recompute when it differs.
        var operatingFrequency = _gearBoxPropertiesController!.UpdateOperatingFrequencyPerHour();
        OperationFrequency = new NumericInputValue(new Siemens.Sizer.Significance.SZDouble(operatingFrequency), UnitGroupId.Unspecified, minValue: 1, maxValue: double.MaxValue);
    }

    private void UpdateServiceFactor(bool serviceFactorOverride) {
        // The current factor is passed in so the controller can keep it or replace it, depending
        // on the flag.
        ServiceFactor = _gearBoxPropertiesController!.UpdateServiceFactor(serviceFactorOverride, ServiceFactor);
    }

    private static bool OnCancelCanExecute() {
        return true;
    }

    private static void OnCancelExecute() { }

    private void UpdateGearboxIcon(GearboxType selectedGearboxType)
    {
        // Direct coupling shows the plain gearbox icon; any other coupling shows the adapter
        // variant of the same type.
        if (_gearBoxPropertiesController!.GetGearboxCoupling() == GearboxCoupling.Direct)
        {
            GearboxTypeIconId = MotorImageProvider.GetGearboxTypeIconId(selectedGearboxType);
        }
        else
        {
            GearboxTypeIconId = MotorImageProvider.GetAdapterGearboxTypeIconId(selectedGearboxType);
        }
    }

    private void UpdateMountingPositionIcon(GearboxType gearboxType) {
        MountingPositionPictureId = MotorImageProvider.GetMountingPositionImageId(gearboxType);
    }

    private void UpdateGearboxTypeRelatedProperties() {
        // Precondition: SelectedGearboxTypeIndex lies inside _gearboxTypeList; both callers check
        // for this.
        var selectedGearboxType = _gearboxTypeList[SelectedGearboxTypeIndex].Key;
        // Only electrified monorail keeps the VDI choice; every other type clears it and hides the
        // monorail options.
        if (selectedGearboxType is GearboxType.ElectrifiedMonorail) {
            IsElectrifiedMonorail = true;
        } else {
            DesignAccordingtoVDI = false;
            IsElectrifiedMonorail = false;
        }

        UpdateGearboxIcon(selectedGearboxType);
        UpdateMountingPositionIcon(selectedGearboxType);
        IsRightAngleGearbox = selectedGearboxType.IsRightAngle();
        // IndexOf gives -1 when the stored mounting position is not in the list.
        SelectedMountingPosition = _mountingPositionsList.IndexOf(_gearBoxPropertiesController!.GearBoxPropertiesInformation.RequiredMountingPosition);

        var availableOutputSides = new ObservableCollection<KeyValuePair<OutputSide, string>>();
        // Output sides are rebuilt for each type, because the possible sides depend on the gearbox
        // type.
        var outputTypes = GearBoxPropertiesController.GetOutputSides(selectedGearboxType);
        foreach (var type in outputTypes) {
            availableOutputSides.Add(new KeyValuePair<OutputSide, string>(type, type.GetTextId()));
        }

        OutputSidesList = new ObservableCollection<KeyValuePair<OutputSide, string>>(availableOutputSides);

        var restoredOutputSide = _gearBoxPropertiesController.GearBoxPropertiesInformation.RequiredOutputSide;
        // The stored side is selected only if the new list offers it; otherwise the previous index
        // stays.
        if (_outputSidesList.Any(a => a.Key == restoredOutputSide)) {
            SelectedOutputSide = _outputSidesList.IndexOf(_outputSidesList.FirstOrDefault(a => a.Key == restoredOutputSide));
        }
    }
}
