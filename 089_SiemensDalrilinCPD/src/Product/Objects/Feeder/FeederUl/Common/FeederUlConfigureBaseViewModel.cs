/*
 * Configures one UL feeder: it loads the infeed, feeder and electrical load for the current
 * control devices group and exposes the feeder's settings as bindable selections that write
 * straight into the IFeederUl. Setters raise change notifications, and those that matter for
 * device choice also call OnDeviceSelectionRelevantParameterChanged. Choosing a construction type
 * also sets the overload protection and protection type, inside a DisableScope of
 * m_SavingDisabler, the same object both Save methods check. Saving goes through the UL main
 * circuit environment, either directly or as a command run against a graph. Most getters
 * dereference FeederUl, Infeed or the load without a null check, so ReadData must have filled them
 * first.
 */
using Siemens.Dalrilin.CPD.Common.Attributes;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Ul;
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.ViewModels;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.Views;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.ViewModels;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederUl.ViewModels;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.ViewModelArgs;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederUl.Common;

public class FeederUlConfigureBaseViewModel<TResult> : FeederConfigureViewModel<TResult>
{
    /// <summary>
    /// Filled only by ReadData with the first electrical load of the control devices group, or null
    /// if there is none.
    /// </summary>
    private IElectricalLoadUl m_ElectricalLoad;

    /// <summary>
    /// First infeed of the control devices group, or null. CableCharacteristicsVisibility tolerates
    /// null here; AvailableConstructionTypes does not.
    /// </summary>
    internal IInfeedUl Infeed;

    /// <summary>
    /// Cache for AvailableConstructionTypes: while null the getter computes a list and stores it,
    /// and after that the stored list is returned until the setter replaces it.
    /// </summary>
    private IEnumerable<UlConstructionType> m_AvailableConstructionTypes;
    
    /// <summary>
    /// Both fields come from the constructor args and stay null when args is null; Save guards the
    /// environment against null, ReadData does not.
    /// </summary>
    internal readonly ICpdMainCircuitEnvironmentUl MainCircuitEnvironmentUl;
    protected readonly ILoadUlValidator m_LoadUlValidator;

    /// <inheritdoc />
    public override ICpdFeeder Feeder => FeederUl;

    /// <summary>
    /// Current collected feeder data
    /// </summary>
    public IFeederUl FeederUl { get; protected set; }

    /// <inheritdoc />
    public override IElectricalLoadUl ElectricalLoad => m_ElectricalLoad;

    /// <summary>
    /// Power of the selected load in Horsepower.
    /// </summary>
    public double Power => ElectricalLoad.Power.AsDouble();

    /// <summary>
    /// Current (FLA) of the selected load in Ampere.
    /// </summary>
    public double CurrentFla => ElectricalLoad.CurrentFla.AsDouble();

    /// <summary>
    /// Current (FLC) of the selected load in Ampere.
    /// </summary>
    public double CurrentFlc => ElectricalLoad.CurrentFlc.AsDouble();

    /// <summary>
    /// Net properties <see cref="IInfeedUl.ElectricalNet"/>
    /// </summary>
    public IUlElectricalNetProperties NetProperties { get; set; }

    public bool CableCharacteristicsVisibility
    {
        // Also true when Infeed or its net is missing, because null compares unequal to UL508.
        get => Infeed?.ElectricalNet?.ElectricalStandardInsideCabinet != Standard.UL508;
    }

    /// <summary>
    /// A new command is built on every read of the property; a null parameter leaves the voltage
    /// unchanged.
    /// </summary>
    public ICommand ControlSupplyVoltageSelectedCommand =>
        new DelegateCommand<int?>(param =>
        {
            if (param != null)
            {
                SelectedControlSupplyVoltage = (int)param;
            }
        });

    public static IEnumerable<CpdCoordinationType> AvailableCoordinationTypes => new[]
    {
        CpdCoordinationType.CoordType1, CpdCoordinationType.CoordType2
    };

    /// <summary>
    /// Order matters: the feeder is written first so that UpdateConstructionTypes (an empty hook
    /// here) and SetupSldView, which rebuilds the diagram, see the new coordination type.
    /// </summary>
    [ShouldTriggerSave]
    public CpdCoordinationType SelectedCoordinationType
    {
        get => FeederUl.CoordinationType;
        set
        {
            FeederUl.CoordinationType = value;
            OnPropertyChanged(nameof(SelectedCoordinationType));

            OnDeviceSelectionRelevantParameterChanged();
            UpdateConstructionTypes();
            SetupSldView();
        }
    }

    [ShouldTriggerSave]
    public virtual int SelectedTemperature
    {
        // Stored on the feeder as a value with unit in degrees Celsius and read back as an int in
        // the same unit.
        get => FeederUl.AirTemperatureInsideCabinet.GetInt(Unit.DegreeCentiGrade);
        set
        {
            FeederUl.AirTemperatureInsideCabinet = ValueWithUnit.Create(value, Unit.DegreeCentiGrade);
            OnPropertyChanged(nameof(SelectedTemperature));
            // The fused temperature warning depends on this value, so bindings are told to re-read
            // it.
            OnPropertyChanged(nameof(ShowFeederTemperatureWarningFused));
        }
    }

    [ShouldTriggerSave]
    public int SelectedNoOfLoadedConductorsInDuct
    {
        get => FeederUl.CableInside.NoOfLoadedConductorsInDuct;
        set
        {
            FeederUl.CableInside.NoOfLoadedConductorsInDuct = value;
            OnPropertyChanged(nameof(SelectedNoOfLoadedConductorsInDuct));
        }
    }

    /// <summary>
    /// Null when no text provider is set.
    /// </summary>
    public string ConstructionTypeANoteText => m_TextProvider?.GetText("ConstructionTypeAHint");

    public bool ConstructionTypeANoteTextVisibility => SelectedConstructionType == UlConstructionType.A;

    public static IEnumerable<ConnectionType> AvailableConnectionTypes => new[]
    {
        ConnectionType.DOL, ConnectionType.Reversing
    };

    [ShouldTriggerSave]
    public ConnectionType SelectedConnectionType
    {
        get => FeederUl.ConnectionType;
        set
        {
            FeederUl.ConnectionType = value;
            OnPropertyChanged(nameof(SelectedConnectionType));
            OnDeviceSelectionRelevantParameterChanged();
        }
    }

    /// <summary>
    /// Only one terminal temperature, 75 °C, is offered.
    /// </summary>
    public IEnumerable<UlTerminalTemperature> MaxTerminalTemperatures { get; } = new[]
    {
        UlTerminalTemperature.Celsius75
    };

    [ShouldTriggerSave]
    public UlTerminalTemperature SelectedMaxTerminalTemperature {
        get => FeederUl.CableInside.MaximumTerminalTemperature;
        set
        {
            FeederUl.CableInside.MaximumTerminalTemperature = value;
            OnPropertyChanged(nameof(SelectedMaxTerminalTemperature));
        }
    }

    [ShouldTriggerSave]
    public int SelectedControlSupplyVoltage
    {
        // Only the Minimum of the stored control supply voltage is shown, read in volts.
        get => FeederUl.ControlSupplyVoltage.Minimum.GetInt(Unit.Volt);
        set
        {
            // The new number is combined with the current AC/DC type, e.g. 48 while DC is selected
            // stores 48 V DC.
            FeederUl.ControlSupplyVoltage = value.As(Unit.Volt).AsVoltage(SelectedTypeControlSupplyVoltage);
            OnPropertyChanged(nameof(SelectedControlSupplyVoltage));
            OnDeviceSelectionRelevantParameterChanged();
        }
    }

    /// <summary>
    /// The same four values are offered for AC and DC; the list is not filtered by type.
    /// </summary>
    public IEnumerable<int> AvailableControlSupplyVoltages { get; } = new[] { 24, 48, 120, 240 };

    public static IEnumerable<VoltageType> AvailableTypeControlSupplyVoltages => new[]
    {
        VoltageType.Dc, VoltageType.Ac
    };

    [ShouldTriggerSave]
    public VoltageType SelectedTypeControlSupplyVoltage
    {
        get => FeederUl.ControlSupplyVoltage.VoltageType;
        set
        {
            // Both values are read before the feeder is overwritten, because the getters read from
            // the feeder.
            var previousValue = SelectedTypeControlSupplyVoltage;
            var selectedControlSupplyVoltage = SelectedControlSupplyVoltage;

            // Switching between AC and DC resets the voltage to a fixed default for the new type:
            // 24 V when going to DC and 120 V when going to AC. Selecting the same type again
            // keeps the current voltage.
            if (value == VoltageType.Dc && previousValue == VoltageType.Ac)
            {
                selectedControlSupplyVoltage = 24;
            }
            else if (value == VoltageType.Ac && previousValue == VoltageType.Dc)
            {
                selectedControlSupplyVoltage = 120;
            }

            // Example: AC 240 switched to DC stores 24 V DC; DC 48 with DC chosen again stores 48
            // V DC unchanged.
            FeederUl.ControlSupplyVoltage = selectedControlSupplyVoltage
                .As(Unit.Volt)
                .AsVoltage(value);

            // The hook runs only on a real AC/DC change, not when the same type is chosen again.
            if (previousValue != value)
            {
                OnCsvTypeChanged();
            }

            OnPropertyChanged(nameof(SelectedTypeControlSupplyVoltage));
            // Raised as well because the voltage may have been reset above.
            OnPropertyChanged(nameof(SelectedControlSupplyVoltage));
            OnDeviceSelectionRelevantParameterChanged();
        }
    }

    public IEnumerable<UlConstructionType> AvailableConstructionTypes
    {
        get
        {
            if (m_AvailableConstructionTypes != null)
            {
                return m_AvailableConstructionTypes;
            }

            // Power sockets get E and A whatever the net is.
            if (ElectricalLoad.LoadType == CpdElectricalLoadType.PowerSocket)
            {
                m_AvailableConstructionTypes = new[]
                {
                    UlConstructionType.E, UlConstructionType.A
                };
            }
            else
            {
                // Only an ungrounded wye net at a voltage other than AC240 narrows the list; every
                // other net offers E, F and A.
                if (Infeed.ElectricalNet.SystemConfiguration == UlSystemConfiguration.UngroundedWye
                    && Infeed.ElectricalNet.NominalVoltage != UlMainCircuitVoltage.AC240)
                {
                    // The list depends on the construction type selected at the moment it is first
                    // computed: with F or C it is C, E, A; otherwise E, A. It is then kept until
                    // the setter replaces it.
                    switch (SelectedConstructionType)
                    {
                        case UlConstructionType.F:
                        case UlConstructionType.C:
                            m_AvailableConstructionTypes = new[]
                            {
                                UlConstructionType.C, UlConstructionType.E, UlConstructionType.A
                            };
                            break;
                        default:
                            m_AvailableConstructionTypes = new[]
                            {
                                UlConstructionType.E, UlConstructionType.A
                            };
                            break;
                    }
                }
                else
                {
                    m_AvailableConstructionTypes = new[]
                    {
                        UlConstructionType.E, UlConstructionType.F, UlConstructionType.A
                    };
                }
            }

            return m_AvailableConstructionTypes;
        }
        set
        {
            m_AvailableConstructionTypes = value;
            OnPropertyChanged(nameof(AvailableConstructionTypes));
        }
    }

    [ShouldTriggerSave]
#pragma warning disable RS1035
    [System.ComponentModel.DataAnnotations.CustomValidation(typeof(FeederUlConfigureViewModelValidator), nameof(FeederUlConfigureViewModelValidator.ValidatedSelectedConstructionType))]
#pragma warning restore RS1035
    public virtual UlConstructionType SelectedConstructionType
    {
        // Read straight from the feeder, so it matches what ReadData loaded.
        get => FeederUl.ConstructionType;
        set
        {
            // Written before the scope opens so the two derivations below read the new type.
            FeederUl.ConstructionType = value;
            // The derived overload protection and protection type are written inside a
            // DisableScope of the m_SavingDisabler that Save checks.
            using (m_SavingDisabler.DisableScope())
            {
                SelectOverloadProtectionFromConstructionType();
                SelectProtectionTypeFromConstructionType();
                OnPropertyChanged(nameof(ConstructionTypeANoteTextVisibility));
                OnPropertyChanged(nameof(ShowFeederTemperatureWarningFused));

            }
            // Raised after the scope closes, so the notification for the construction type itself
            // falls outside it.
            OnPropertyChanged(nameof(SelectedConstructionType));
            OnDeviceSelectionRelevantParameterChanged();
        }
    }

    [ShouldTriggerSave]
    public CpdOverloadProtection SelectedOverloadProtection
    {
        get => FeederUl.OverloadProtection;
        set
        {
            FeederUl.OverloadProtection = value;
            OnPropertyChanged(nameof(SelectedOverloadProtection));
            OnDeviceSelectionRelevantParameterChanged();
        }
    }

    /// <summary>
    /// With null args the environment and validator stay null and the base constructor receives
    /// null.
    /// </summary>
    public FeederUlConfigureBaseViewModel(FeederViewModelArgs args) : base(args)
    {
        MainCircuitEnvironmentUl = args?.Cpd.Ul.MainCircuitEnvironment;
        m_LoadUlValidator = args?.Cpd.Common.Service.LoadValidator.Ul;
    }

    /// <inheritdoc />
    public override void Save()
    {
        // Writes only while m_SavingDisabler.IsEnabled, and does nothing when no environment is
        // set.
        if (m_SavingDisabler.IsEnabled)
        {
            MainCircuitEnvironmentUl?.SaveFeeder(FeederUl);
        }
    }

    /// <summary>
    /// Same guard as Save, but the save is fetched as a command and run against the given graph; a
    /// null command is skipped.
    /// </summary>
    public void Save(IGraph graph)
    {
        if (m_SavingDisabler.IsEnabled)
        {
            MainCircuitEnvironmentUl?.GetSaveFeederCommand(FeederUl)?.Execute(graph);
        }
    }

    /// <summary>
    /// Empty hook, called by SelectedCoordinationType after the feeder is updated.
    /// </summary>
    protected virtual void UpdateConstructionTypes()
    {
    }

    /// <summary>
    /// Empty hook, called only when the control supply voltage type actually changes.
    /// </summary>
    protected virtual void OnCsvTypeChanged()
    {
    }

    /// <summary>
    /// Reads two keys from the feeder's properties; the control circuit key wins over the main
    /// circuit key, and with neither set the message is cleared.
    /// </summary>
    protected override void ShowWarningsOnFilters()
    {
        string differentContactorConnectionTypeControlCircuitKey = FeederUl.GetProperty(Constants.DifferentContactorConnectionTypeControlCircuitKey);
        string differentContactorConnectionTypeMainCircuitKey = FeederUl.GetProperty(Constants.DifferentContactorConnectionTypeMainCircuitKey);

        if (!string.IsNullOrEmpty(differentContactorConnectionTypeControlCircuitKey))
        {
            string filtername = m_TextProvider.GetText(differentContactorConnectionTypeControlCircuitKey);
            // Built as a message key and the translated filter name joined by a vertical bar.
            ConnectionTypeReplacementMessage = "ReplacementValueForFilterUsedWarning|" + filtername;
        }
        else if (!string.IsNullOrEmpty(differentContactorConnectionTypeMainCircuitKey))
        {
            ConnectionTypeReplacementMessage = "PartiallyDifferentConnectionTypeUsedWarning";

        }
        else
        {
            ConnectionTypeReplacementMessage = null;
        }
    }

    /// <inheritdoc />
    protected sealed override void ReadData()
    {
        // Infeed and load come from the control devices group itself, the feeder from the group's
        // parent; each takes the first match or null.
        Infeed = MainCircuitEnvironmentUl.GetInfeeds(m_ControlDevicesGroup).FirstOrDefault();
        FeederUl = MainCircuitEnvironmentUl.GetFeeders(m_ControlDevicesGroup?.GetParent()).FirstOrDefault();
        m_ElectricalLoad = MainCircuitEnvironmentUl.GetElectricalLoads(m_ControlDevicesGroup).FirstOrDefault();

        // Follows the infeed's net, so it is null when no infeed was found.
        NetProperties = Infeed?.ElectricalNet;
    }

    /// <inheritdoc />
    protected sealed override void SetupSldView()
    {
        // With no feeder the existing SldView is left as it is.
        if (FeederUl != null)
        {
            // Properties are shown only if the feeder has no missing devices, the control group
            // status is OK and the load validates as Ok; the checks stop at the first one that
            // fails.
            bool showProperties = !m_CpdDataProvider.HasFeederMissingDevices(FeederUl)
                && ControlDeviceStatus.CheckIfControlsGroupIsOk(m_Services.Backend.StatusCalculationService, m_ControlDevicesGroup)
                && m_LoadUlValidator.Validate(ElectricalLoad) == LoadStatus.Ok;

            // The model is built from the feeder and the name of its load feeder group, which may
            // be null.
            var feeder = new LoadFeederUlModel(FeederUl, FeederUl?.LoadFeederGroup?.GetName());
            var visibility = new SldVisibilityInputs
            {
                ShowProperties = showProperties,
                ShowInsideOutsideText = true
            };

            // Replaced with a new diagram view model on every call, e.g. after each coordination
            // type change.
            SldView = new SingleLineDiagramUlViewModel(feeder, m_CpdService, visibility, m_CpdAssistant);
        }
    }

    /// <inheritdoc />
    protected override void NavigateToLoad()
    {
        // Navigates to the load found by ReadData.
        m_Services.Platform.NavigationService.Navigate(ElectricalLoad);
    }

    /// <summary>
    /// The overload protection that the construction type allows (the one SelectOverloadProtectionFromConstructionType sets).
    /// </summary>
    public IEnumerable<CpdOverloadProtection> AvailableOverloadProtections => FeederUl.ConstructionType switch
    {
        UlConstructionType.E or UlConstructionType.A => new[] { CpdOverloadProtection.Present },
        UlConstructionType.F => new[] { CpdOverloadProtection.InMCB },
        _ => new[] { CpdOverloadProtection.None },
    };

    /// <summary>
    /// TypeE and TypeA give Present, TypeF (breaker with the overload protection, and contactor) gives InMCB, as the UL defaults
    /// write it, and any other type gives None.
    /// </summary>
    private void SelectOverloadProtectionFromConstructionType()
    {
        // Mirrors AvailableOverloadProtections case by case, so the list always holds exactly the
        // value chosen here. Assigning through the property also raises its change notice and the
        // device selection update.
        switch (FeederUl.ConstructionType)
        {
            case UlConstructionType.E:
                SelectedOverloadProtection = CpdOverloadProtection.Present;
                break;
            case UlConstructionType.F:
                SelectedOverloadProtection = CpdOverloadProtection.InMCB;
                break;
            case UlConstructionType.A:
                SelectedOverloadProtection = CpdOverloadProtection.Present;
                break;
            default:
                SelectedOverloadProtection = CpdOverloadProtection.None;
                break;
        }
        // The offered list depends on the construction type, so bindings must re-read it after a
        // type change.
        OnPropertyChanged(nameof(AvailableOverloadProtections));
    }

    /// <summary>
    /// Runs after the overload selection; SelectedConstructionType already returns the new type
    /// because the setter wrote it to the feeder first.
    /// </summary>
    private void SelectProtectionTypeFromConstructionType()
    {
        // TypeA gives Redundant protection; E and F give SCCR; C and any other type give None.
        // This is written directly to the feeder, bypassing a view model setter.
        FeederUl.ProtectionType = SelectedConstructionType switch
        {
            UlConstructionType.A => ProtectionType.Redundant,
            UlConstructionType.E => ProtectionType.SCCR,
            UlConstructionType.F => ProtectionType.SCCR,
            UlConstructionType.C => ProtectionType.None,
            _ => ProtectionType.None
        };
    }
}
