/*
 * View model for a feeder whose devices are chosen from user-defined settings: the protection
 * type, tripping class, cabinet temperature and maximum rated current of the protection device.
 * Each setter writes into FeederIec.UserDefinedConfig or the feeder and saves at once. Calculate
 * re-applies these settings with saving disabled and runs device selection only when the load
 * validates. It then replaces the feeder's devices with the first result inside one plugin command
 * and shows all results. The protection type is kept valid for the load's kind and poles: the
 * getter and initialization both swap a disallowed type for the checker's default.
 */
using Cyravex.Plugin;
using Cyravex.Shared;
using Cyravex.Shared.Units;
using Siemens.CPD.LineSideDevices;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Validation;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Feeder.feeder.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.DeviceSelectionHelpers;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.ViewModelArgs;
using Siemens.Dalrilin.CPD.SLD;
using STS_3RW;
using System;
using System.Linq;
using System.Windows.Input;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.ViewModels;

public class FeederIecUserDefinedConfigureViewModel : FeederIecConfigureBaseViewModel<IDeviceFilterResult>
{
    #region Fields

    private readonly IFeederDevicesCreatorIec m_IecFeederDevicesCreator;
    private readonly UserDefinedIecDeviceSelectionHelper m_DeviceSelectionHelper;
    private readonly IecSingleDeviceCreationHelper m_DeviceCreationHelper;

    #endregion

    #region ICommands

    /// <summary>
    /// A null parameter is ignored, so the stored voltage keeps its value; a new command instance
    /// is built on each read of the property.
    /// </summary>
    public ICommand ControlSupplyVoltageSelectedCommand => new DelegateCommand<int?>((param) =>
    {
        if (param != null)
        {
            SelectedControlSupplyVoltage = param.Value;
        }
    });

    #endregion

    #region Configure

    public bool ExpandControlDevicesConfig
    {
        // The expanded state is stored under a session key in m_ControlDevicesGroup and defaults
        // to expanded.
        get => GetBooleanSessionKey(Constants.ExpandControlDevicesConfig, defaultValue: true, m_ControlDevicesGroup);
        set => SetBooleanSessionKey(Constants.ExpandControlDevicesConfig, value, m_ControlDevicesGroup, nameof(ExpandControlDevicesConfig));
    }

    public bool ExpandShortCircuitConfig
    {
        // Shares m_ControlDevicesGroup with ExpandControlDevicesConfig but uses its own key, so
        // each section remembers its state on its own.
        get => GetBooleanSessionKey(Constants.ExpandShortCircuitConfig, defaultValue: true, m_ControlDevicesGroup);
        set => SetBooleanSessionKey(Constants.ExpandShortCircuitConfig, value, m_ControlDevicesGroup, nameof(ExpandShortCircuitConfig));
    }

    #endregion

    #region Protection

    public bool HasShortCircuitProtection => SelectedProtectionType != ShortCircuitProtectionDeviceType.None;

    /// <summary>
    /// Validation requires the value to be one of AvailableProtectionTypes and reports
    /// "SelectValueRequest" otherwise.
    /// </summary>
    [OneOf(nameof(AvailableProtectionTypes), "SelectValueRequest")]
    public ShortCircuitProtectionDeviceType SelectedProtectionType
    {
        get
        {
            // Reading has a side effect: a type not allowed for the load is replaced in the stored
            // config before it is returned. CircuitBreaker_3RV is returned only when FeederIec is
            // null.
            CheckShortCircuitProtectionTypeValueToLoadClassRelation();
            return FeederIec?.UserDefinedConfig.ShortCircuitProtectionDeviceType ?? ShortCircuitProtectionDeviceType.CircuitBreaker_3RV;
        }
        set
        {
            FeederIec.UserDefinedConfig.ShortCircuitProtectionDeviceType = value;
            OnPropertyChanged(nameof(SelectedProtectionType));
            OnPropertyChanged(nameof(HasShortCircuitProtection));
            // These properties all derive from the protection type, so each one is refreshed when
            // it changes.
            OnPropertyChanged(nameof(ShowWarnMsgMaxRatedCurrentOfProtectionDeviceIsToLow));
            OnPropertyChanged(nameof(ShowTrippingClass));
            OnPropertyChanged(nameof(ShowWarnMsgProtectionTypeInfoText));
            OnPropertyChanged(nameof(ProtectionTypeHintText));
            // Saves the feeder as a new plugin command and passes DeleteDevices, so devices
            // created for the previous type are removed.
            MainCircuitEnvironmentIec.GetSaveFeederCommand(FeederIec).ExecuteAsNewPluginCommand(DeleteDevices);
        }
    }

    /// <summary>
    /// The list depends on the load's kind and poles; either may be null when there is no load or
    /// no user-defined load.
    /// </summary>
    public System.Collections.Generic.IEnumerable<ShortCircuitProtectionDeviceType> AvailableProtectionTypes => FeederIecUserDefinedTypeOfProtectionChecker.GetAvailableProtectionTypesList(ElectricalLoad?.UserDefinedLoad?.KindOfLoad, ElectricalLoad?.Pole);

    public TrippingCharacteristicClass SelectedTrippingClass
    {
        get => FeederIec.UserDefinedConfig.TrippingClass;
        set
        {
            FeederIec.UserDefinedConfig.TrippingClass = value;
            OnPropertyChanged(nameof(SelectedTrippingClass));
            // Every setter saves at once, except while m_SavingDisabler's scope is active during
            // initialization and Calculate.
            Save();
        }
    }

    public int SelectedTemperature
    {
        // Stored as a ValueWithUnit and read back as whole degrees Celsius.
        get => FeederIec.AirTemperatureInsideCabinet.GetInt(Unit.DegreeCentiGrade);
        set
        {
            FeederIec.AirTemperatureInsideCabinet = ValueWithUnit.Create(value, Unit.DegreeCentiGrade);
            OnPropertyChanged(nameof(SelectedTemperature));
            Save();
        }
    }

    public ICommand OnModeForRatedCurrentDeterminationSelected => new DelegateCommand<bool>((isChecked) =>
    {
        // The checkbox state goes through the property setter, so its side effects and save run.
        IsRatedCurrentDeterminedByLoad = isChecked;
    });

    public bool IsRatedCurrentDeterminedByLoad
    {
        get => FeederIec.UserDefinedConfig.IsRatedCurrentDeterminedByLoad;
        set
        {
            FeederIec.UserDefinedConfig.IsRatedCurrentDeterminedByLoad = value;
            // When the load decides the rated current, the text box is locked and the maximum is
            // overwritten with the load current; a 12.5 A load sets it to 12.5. Switching back
            // only unlocks the box and keeps that value.
            if (FeederIec.UserDefinedConfig.IsRatedCurrentDeterminedByLoad)
            {
                IsEnabledTextBoxMaxRatedCurrentOfProtectionDevice = false;
                MaxRatedCurrentOfProtectionDevice = FeederIec.AssociatedLoad.Current.AsDouble();
                OnPropertyChanged(nameof(MaxRatedCurrentOfProtectionDevice));
            }
            else
            {
                IsEnabledTextBoxMaxRatedCurrentOfProtectionDevice = true;
            }

            OnPropertyChanged(nameof(IsEnabledTextBoxMaxRatedCurrentOfProtectionDevice));
            OnPropertyChanged(nameof(IsRatedCurrentDeterminedByLoad));
            Save();
        }
    }

    /// <summary>
    /// Has no change notification of its own; IsRatedCurrentDeterminedByLoad raises it explicitly.
    /// </summary>
    public bool IsEnabledTextBoxMaxRatedCurrentOfProtectionDevice { get; set; }

    /// <summary>
    /// The low-current warning can only appear when some protection device is selected.
    /// </summary>
    public bool ShowWarnMsgMaxRatedCurrentOfProtectionDeviceIsToLow => HasShortCircuitProtection && FeederIec.ShowUserDefinedRatedCurrentWarnMsg();

    public bool ShowTrippingClass => FeederIec?.UserDefinedConfig.ShortCircuitProtectionDeviceType == ShortCircuitProtectionDeviceType.MiniatureCircuitBreaker_5SY;

    public double MaxRatedCurrentOfProtectionDevice
    {
        get => FeederIec.UserDefinedConfig.MaxRatedCurrentOfShortCircuitProtectionDevice;
        set
        {
            FeederIec.UserDefinedConfig.MaxRatedCurrentOfShortCircuitProtectionDevice = value;
            OnPropertyChanged(nameof(ShowWarnMsgMaxRatedCurrentOfProtectionDeviceIsToLow));
            OnPropertyChanged(nameof(MaxRatedCurrentOfProtectionDevice));
            Save();
        }
    }

    /// <summary>
    /// Lower and upper bounds exposed for the maximum rated current input: 1 to 10000.
    /// </summary>
    public int LowerMaxRatedCurrentOfProtectionDevice { get; } = 1;

    public int UpperMaxRatedCurrentOfProtectionDevice { get; } = 10000;

    public bool ShowWarnMsgProtectionTypeInfoText => !string.IsNullOrEmpty(ProtectionTypeHintText);

    public string ProtectionTypeHintText => FeederIecUserDefinedHelper.GetProtectionTypeHintText(m_TextProvider, FeederIec);

    #endregion

    /// <summary>
    /// Update runs first, the short-circuit current rating is reset to 0 A on every construction,
    /// and then the properties are initialized without triggering the setters' saves.
    /// </summary>
    public FeederIecUserDefinedConfigureViewModel(FeederViewModelArgs? args) : base(args)
    {
        // Controls
        m_IecFeederDevicesCreator = args?.Cpd.Iec.FeederDevicesCreator;

        // Selection
        m_DeviceSelectionHelper = new UserDefinedIecDeviceSelectionHelper(m_Services.Backend);
        m_DeviceCreationHelper = new IecSingleDeviceCreationHelper(m_Services, m_IecFeederDevicesCreator);

        Update();
        FeederIec.LoadFeederShortCircuitCurrentRating = ValueWithUnit.Create(0, Unit.Ampere);

        using (m_SavingDisabler.DisableScope())
        {
            SetOrInitFeederProperties();
        }
    }

    protected override void Calculate()
    {
        using (m_SavingDisabler.DisableScope())
        {
            SetOrInitFeederProperties();
        }

        // Starts empty, so an invalid load gives an empty list rather than null and leads to the
        // no-result statistic.
        System.Collections.Generic.IReadOnlyList<IDeviceFilterResult> results = Array.Empty<IDeviceFilterResult>();
        if (m_LoadIecValidator.Validate(ElectricalLoad) == LoadStatus.Ok)
        {
            results = SelectDevices();
        }

        // Only the first result is used to create devices; the full list is passed on for display.
        var result = results?.FirstOrDefault();

        if (result == null)
        {
            m_Statistics?.RecordClickedCalculateNoResult(FeederIec, ElectricalLoad, Infeed);
        }

        // CreateDevices still runs when result is null; the rated-current step then returns early.
        CreateDevices(result, results);
        CalculationAndResultsViewModel.ShowResults(results, result, Feeder, m_FilterLog);
    }

    protected override void CreateDevices(IDeviceFilterResult result, System.Collections.Generic.IReadOnlyList<IDeviceFilterResult> allResults)
    {
        SetRatedCurrentofSelectedProtectionDevice(result);
        // Deletion, creation and save run in one graph operation named "CpdDevicesCreated", so old
        // devices are replaced rather than duplicated.
        m_PluginCommandFactory.Execute((graph) =>
        {
            DeleteDevices(graph);
            m_DeviceCreationHelper.CreateDevices(result, allResults, FeederIec, ElectricalLoad, Infeed, graph);
            Save(graph);
        },"CpdDevicesCreated");
    }

    protected override System.Collections.Generic.IReadOnlyList<IDeviceFilterResult> SelectDevices()
    {
        // The filter log is kept in the field, because ShowResults in Calculate reads it after
        // this returns.
        var results = m_DeviceSelectionHelper.SelectDevices(FeederIec, ElectricalLoad, Infeed, out m_FilterLog);
        DeviceSelectionDebugInfo.SetDebugInfoTxt(m_FilterLog);
        return results;
    }

    /// <summary>
    /// Maps the result type to a rated current: 3RV and 3VA use OverloadCurrentMax, 5SY and 3NA use
    /// RatedCurrent, and any other non-null type throws NotSupportedException.
    /// </summary>
    protected override void SetRatedCurrentofSelectedProtectionDevice(IDeviceFilterResult result)
    {
        if (result == null)
        {
            return;
        }

        if (result is Siemens.Dalrilin.CPD.DeviceSelection.Base3RVFilterResult ratedCurrentOfSelected)
        {
            FeederIec.UserDefinedConfig.RatedCurrentOfSelectedProtectionDevice = ratedCurrentOfSelected.OverloadCurrentMax;
        }
        else if (result is Siemens.Dalrilin.CPD.DeviceSelection.Base3VAFilterResult ratedCurrentOfSelectedVa)
        {
            FeederIec.UserDefinedConfig.RatedCurrentOfSelectedProtectionDevice = ratedCurrentOfSelectedVa.OverloadCurrentMax;
        }
        else if (result is Base5SYFilterResult ratedCurrentOfSelected5Sy)
        {
            FeederIec.UserDefinedConfig.RatedCurrentOfSelectedProtectionDevice = ratedCurrentOfSelected5Sy.RatedCurrent;
        }
        else if (result is Siemens.Dalrilin.CPD.DeviceSelection.Base3NAFilterResult ratedCurrentOfSelected3NA)
        {
            FeederIec.UserDefinedConfig.RatedCurrentOfSelectedProtectionDevice = ratedCurrentOfSelected3NA.RatedCurrent;
        }
        else
        {
            throw new NotSupportedException("Type of FilterResult is not supported");
        }
    }

    #region Helpers

    /// <summary>
    /// Assigning IsRatedCurrentDeterminedByLoad to itself runs its setter, which refreshes the text
    /// box state and copies the load current when it is true. A maximum of 0 counts as unset and is
    /// filled from the load current.
    /// </summary>
    private void SetOrInitFeederProperties()
    {
        IsRatedCurrentDeterminedByLoad = FeederIec.UserDefinedConfig.IsRatedCurrentDeterminedByLoad;
        if (FeederIec.UserDefinedConfig.MaxRatedCurrentOfShortCircuitProtectionDevice.IsEqual(0))
        {
            MaxRatedCurrentOfProtectionDevice = FeederIec.AssociatedLoad.Current.AsDouble();
        }

        CheckShortCircuitProtectionTypeValueToLoadClassRelation();
    }

    /// <summary>
    /// Leaves the type unchanged when there is no load or no user-defined load, and writes the
    /// config directly without notifying or saving.
    /// </summary>
    private void CheckShortCircuitProtectionTypeValueToLoadClassRelation()
    {
        if (ElectricalLoad == null)
        {
            return;
        }
        if (ElectricalLoad.UserDefinedLoad == null)
        {
            return;
        }

        KindOfLoad kindOfLoad = ElectricalLoad.UserDefinedLoad.KindOfLoad;
        ShortCircuitProtectionDeviceType type = FeederIec.UserDefinedConfig.ShortCircuitProtectionDeviceType;
        Poles poles = ElectricalLoad.Pole;

        if (!FeederIecUserDefinedTypeOfProtectionChecker.IsTypeOfProtectionAllowed(type, kindOfLoad, poles))
        {
            ShortCircuitProtectionDeviceType resultType = FeederIecUserDefinedTypeOfProtectionChecker.GetDefaultShortCircuitProtectionType(kindOfLoad, poles);
            FeederIec.UserDefinedConfig.ShortCircuitProtectionDeviceType = resultType;
        }
    }

    /// <summary>
    /// Used both by the save command for a new protection type and inside CreateDevices before new
    /// devices are made.
    /// </summary>
    private void DeleteDevices(Cyravex.Plugin.IGraph graph)
    {
        m_IecFeederDevicesCreator.DeleteDevices(FeederIec, graph);
    }

    #endregion
}
