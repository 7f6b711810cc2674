/*
 * Configures an IEC power-socket feeder. Fixed choice lists are offered for protection type,
 * residual current type, tripping class and RCBO rated current, and each selection is written
 * straight into the feeder's PowerSocketConfig. Calculate checks the electrical load, runs device
 * selection through a selection helper and takes the first result, if any. It then replaces the
 * feeder's devices inside one plugin command and shows all results. The constructor builds the
 * helpers, calls Update, and then resets the load feeder short-circuit current rating.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Siemens.Dalrilin.CableDimensioning;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Attributes;
using Siemens.Dalrilin.CPD.Common.Validation;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Feeder.feeder.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.DeviceSelectionHelpers;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.ViewModels;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.ViewModelArgs;
using Cyravex.Plugin;
using Cyravex.Shared.Units;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Feeder.FeederIec.ViewModels;

public class FeederIecPowerSocketConfigureViewModel : FeederIecConfigureBaseViewModel<IDeviceFilterResult>
{
    private readonly IFeederDevicesCreatorIec m_IecFeederDevicesCreator;
    private readonly PowerSocketIecDeviceSelectionHelper m_DeviceSelectionHelper;
    private readonly IecSingleDeviceCreationHelper m_DeviceCreationHelper;

    /// <summary>
    /// The property pattern matches only a non-null load, so the value is null when no load is set.
    /// </summary>
    public string Phases => ElectricalLoad is { } electricalLoadIec
        ? electricalLoadIec.Phase.ToString()
        : null;

    public static IEnumerable<ShortCircuitProtectionDeviceType> AvailableProtectionTypes =>
        GetAvailableProtectionTypes();

    public static IEnumerable<ResidualCurrentTypeRcbo> AvailableResidualTypeRcbo => GetAvailableResidualCurrentTypeRcbo();

    public static IEnumerable<TrippingCharacteristicClass> AvailableTrippingClass => GetAvailableTrippingClass();

    public static IEnumerable<double> AvailableRatedCurrentOfRcbo => GetRatedCurrentOfRcbo();

    public string ProtectionTypeHintText =>
        FeederIecUserDefinedHelper.GetProtectionTypeHintText(m_TextProvider, FeederIec);

    /// <summary>
    /// The warning shows only when the helper returns a non-empty hint.
    /// </summary>
    public bool ShowWarnMsgProtectionTypeInfoText => !string.IsNullOrEmpty(ProtectionTypeHintText);

    [ShouldTriggerSave]
    public int SelectedTemperature
    {
        // The stored value carries a unit and is read back as whole degrees Celsius.
        get => FeederIec.AirTemperatureInsideCabinet.GetInt(Unit.DegreeCentiGrade);
        set
        {
            // Unlike the RCBO setters, this setter doesn't call Save itself; the property carries
            // ShouldTriggerSave instead.
            FeederIec.AirTemperatureInsideCabinet = ValueWithUnit.Create(value, Unit.DegreeCentiGrade);
            OnPropertyChanged();
        }
    }

    [OneOf("AvailableProtectionTypes", "SelectValueRequest")]
    public ShortCircuitProtectionDeviceType SelectedProtectionType
    {
        get => FeederIec.PowerSocketConfig.ShortCircuitProtectionDeviceType;
        set
        {
            FeederIec.PowerSocketConfig.ShortCircuitProtectionDeviceType = value;
            OnPropertyChanged();
            // The save runs as its own plugin command and is given DeleteDevices, so devices
            // selected for the previous protection type can be removed.
            MainCircuitEnvironmentIec.GetSaveFeederCommand(FeederIec).ExecuteAsNewPluginCommand(DeleteDevices);
        }
    }

    public ResidualCurrentTypeRcbo SelectedResidualCurrentType
    {
        get => FeederIec.PowerSocketConfig.ResidualCurrentType;
        set
        {
            FeederIec.PowerSocketConfig.ResidualCurrentType = value;
            OnPropertyChanged();
            Save();
        }
    }

    public TrippingCharacteristicClass SelectedTrippingClass
    {
        get => FeederIec.PowerSocketConfig.TrippingClass;
        set
        {
            FeederIec.PowerSocketConfig.TrippingClass = value;
            OnPropertyChanged();
            Save();
        }
    }

    /// <summary>
    /// The chosen rating is checked by ValidateRatedCurrent from the shared validator.
    /// </summary>
    [CustomValidation(typeof(FeederIecConfigureViewModelValidator), nameof(FeederIecConfigureViewModelValidator.ValidateRatedCurrent))]
    public double SelectedRatedCurrentofRcbo
    {
        get => FeederIec.PowerSocketConfig.RatedCurrentRcbo;
        set
        {
            FeederIec.PowerSocketConfig.RatedCurrentRcbo = value;
            OnPropertyChanged();
            Save();
        }
    }

    public bool ExpandRCBOConfig
    {
        // The expanded state is kept per session under the control devices group and defaults to
        // expanded.
        get => GetBooleanSessionKey(Constants.ExpandRCBOConfig, true, m_ControlDevicesGroup);
        set => SetBooleanSessionKey(Constants.ExpandRCBOConfig, value, m_ControlDevicesGroup);
    }

    private static IEnumerable<double> GetRatedCurrentOfRcbo()
    {
        // These are the only six ratings offered for the RCBO.
        return [4, 6, 8, 10, 13, 16];
    }

    /// <summary>
    /// The RCBO (5SU1/5SV1) is the only protection type that can be chosen.
    /// </summary>
    private static IEnumerable<ShortCircuitProtectionDeviceType> GetAvailableProtectionTypes()
    {
        return [ShortCircuitProtectionDeviceType.RCBO_5SU1_5SV1];
    }

    private static IEnumerable<ResidualCurrentTypeRcbo> GetAvailableResidualCurrentTypeRcbo()
    {
        return [ResidualCurrentTypeRcbo.AC, ResidualCurrentTypeRcbo.B];
    }

    private static IEnumerable<TrippingCharacteristicClass> GetAvailableTrippingClass()
    {
        return [TrippingCharacteristicClass.B, TrippingCharacteristicClass.C];
    }

    public FeederIecPowerSocketConfigureViewModel(FeederViewModelArgs args) : base(args)
    {
        m_IecFeederDevicesCreator = args?.Cpd.Iec.FeederDevicesCreator;
        m_DeviceSelectionHelper = new PowerSocketIecDeviceSelectionHelper(m_Services.Backend);
        m_DeviceCreationHelper = new PowerSocketIecDeviceCreationHelper(m_Services, m_IecFeederDevicesCreator);
        // Update runs before the short-circuit rating is reset to zero.
        Update();
        SetOrInitFeederProperties();
    }

    protected override void Calculate()
    {
        // Starting from an empty list means an invalid load yields no results rather than null.
        IReadOnlyList<IDeviceFilterResult> results = Array.Empty<IDeviceFilterResult>();
        if (m_LoadIecValidator.Validate(ElectricalLoad) == LoadStatus.Ok)
            results = SelectDevices();

        // The first result becomes the selection. With an empty list it is null, and the no-result
        // click is recorded.
        var selectedResult = results?.FirstOrDefault();
        if (selectedResult == null)
            m_Statistics?.RecordClickedCalculateNoResult(FeederIec, ElectricalLoad, Infeed);

        // This runs even when nothing was selected, so existing devices are still deleted and the
        // creation helper receives a null result.
        CreateDevices(selectedResult, results);
        CalculationAndResultsViewModel.ShowResults(results, selectedResult, Feeder, m_FilterLog);
    }

    protected override void CreateDevices(IDeviceFilterResult result, IReadOnlyList<IDeviceFilterResult> allResults)
    {
        // Delete, create and save share one graph inside a single command, so the old devices are
        // replaced in one step.
        m_PluginCommandFactory.Execute(graph =>
        {
            DeleteDevices(graph);
            m_DeviceCreationHelper.CreateDevices(result, allResults, FeederIec, ElectricalLoad, Infeed, graph);
            Save(graph);
        }, "CpdDevicesCreated");
    }

    protected override IReadOnlyList<IDeviceFilterResult> SelectDevices()
    {
        // The filter log is stored in m_FilterLog because Calculate passes it to ShowResults after
        // the debug text is set here.
        var results = m_DeviceSelectionHelper.SelectDevices(FeederIec, ElectricalLoad, Infeed, out m_FilterLog);
        DeviceSelectionDebugInfo.SetDebugInfoTxt(m_FilterLog);
        return results;
    }

    private void SetOrInitFeederProperties()
    {
        // Each construction overwrites any earlier rating with 0 A.
        FeederIec.LoadFeederShortCircuitCurrentRating = ValueWithUnit.Create(0.0, Unit.Ampere);
    }
    
    private void DeleteDevices(IGraph graph)
    {
        // Removal is delegated to the IEC devices creator and acts on the graph it is given.
        m_IecFeederDevicesCreator.DeleteDevices(FeederIec, graph);
    }
}
