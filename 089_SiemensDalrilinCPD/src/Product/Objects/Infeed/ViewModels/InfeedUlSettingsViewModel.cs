/*
 * Holds the editable state of the UL infeed settings page. Initialize loads the UL infeed through
 * the UL helper and copies its standard, cabinet standards, voltage, frequency, earthing and
 * short-circuit current into properties. The system configuration drives which nominal voltages
 * may be chosen: setting it recomputes VoltageOptions and may replace NominalVoltage. Save builds
 * a new electrical net from the current values and persists the infeed through the helper.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Attributes;
using Siemens.Dalrilin.CPD.Common.Models;
using Cyravex.Shared.Units;

namespace Siemens.Dalrilin.CPD.Product.Objects.Infeed.ViewModels;

public class InfeedUlSettingsViewModel : InfeedViewModelBase
{
    public InfeedUlModel Infeed { get; internal set; }

    public IEnumerable<UlMainCircuitVoltage> VoltageOptions
    {
        get => m_VoltageOptions;
        set => SetAndNotify(ref m_VoltageOptions, value);
    }

    [ShouldTriggerSave]
    public UlMainCircuitVoltage NominalVoltage
    {
        get => m_NominalVoltage;
        set => SetAndNotify(ref m_NominalVoltage, value);
    }

    [ShouldTriggerSave]
    public UlSystemConfiguration SystemConfiguration
    {
        get => m_SystemConfiguration;
        // The setter does not compare values, so every assignment, even an unchanged one,
        // recomputes the voltage options. DetermineVoltageOptions runs before the change is
        // announced, so NominalVoltage and VoltageOptions are already consistent when listeners
        // react.
        set
        {
            m_SystemConfiguration = value;
            DetermineVoltageOptions();
            OnPropertyChanged();
        }
    }

    [ShouldTriggerSave]
    public Standard ElectricStandardInsideCabinet
    {
        get => m_ElectricStandardInsideCabinet;
        set
        {
            SetAndNotify(ref m_ElectricStandardInsideCabinet, value);
            // The hint text is computed from the inside-cabinet standard, so it is announced too
            // whenever that standard is set.
            OnPropertyChanged(nameof(ElectricalStandardInsideCabinetHint));
        }
    }

    [ShouldTriggerSave]
    public Standard ElectricStandardOutsideCabinet
    {
        get => m_ElectricStandardOutsideCabinet;
        set => SetAndNotify(ref m_ElectricStandardOutsideCabinet, value);
    }

    public string ElectricalStandardInsideCabinetHint => $"{"ElectricalStandardInsideCabinetHint"}{ElectricStandardInsideCabinet}";

    public bool ExpandElectricalStandardConfigration
    {
        // The expanded state is kept in session storage under a key tied to this infeed group, and
        // defaults to expanded when nothing has been stored.
        get => GetBooleanSessionKey(Constants.ExpandAdvancedConfigration, true, InfeedGroup);
        set => SetBooleanSessionKey(Constants.ExpandAdvancedConfigration, value, InfeedGroup);
    }

    /// <summary>
    /// Only solidly grounded wye can be picked here, although DetermineVoltageOptions also handles
    /// None.
    /// </summary>
    public IEnumerable<UlSystemConfiguration> SystemConfigurationOptions { get; } = new[]
    {
        UlSystemConfiguration.SolidlyGroundedWye
    };

    public IEnumerable<Standard> ElectricStandardInsideCabinetOptions { get; } = new[]
    {
        Standard.NFPA79,
        Standard.NEC70
    };

    public IEnumerable<Standard> ElectricStandardOutsideCabinetOptions { get; } = new[] { Standard.NEC70 };

    private readonly IInfeedUlHelper m_InfeedHelper;
    private UlMainCircuitVoltage m_NominalVoltage;
    private UlSystemConfiguration m_SystemConfiguration;
    private IEnumerable<UlMainCircuitVoltage> m_VoltageOptions;
    private Standard m_ElectricStandardInsideCabinet;
    private Standard m_ElectricStandardOutsideCabinet;

    public InfeedUlSettingsViewModel(IReadOnlyGroup infeedGroup, ICpdServiceContainer services, IInfeedUlHelper infeedHelper) : base(infeedGroup, services)
    {
        m_InfeedHelper = infeedHelper;

        ElectricalStandardOptions = new[] { ElectricalStandard.UL };
        // UL infeeds offer only 60 Hz.
        FrequencyOptions = new[] { 60 };

        Initialize();
    }

    public override void Initialize()
    {
        PropertyChanged -= OnPagePropertyChanged;

        Infeed = m_InfeedHelper.GetInfeedFromInfeedGroup(InfeedGroup);

        var ulInfeedSettings = Infeed.InfeedSettings;
        if (ulInfeedSettings != null)
        {
            ElectricalStandard = ulInfeedSettings.Standard;
            ElectricStandardInsideCabinet = ulInfeedSettings.ElectricalNet.ElectricalStandardInsideCabinet;
            ElectricStandardOutsideCabinet = ulInfeedSettings.ElectricalNet.ElectricalStandardOutsideCabinet;
            // NominalVoltage is assigned before SystemConfiguration, so the recompute in that
            // setter checks the loaded voltage. A stored AC690 with solidly grounded wye is
            // replaced by AC480.
            NominalVoltage = ulInfeedSettings.ElectricalNet.NominalVoltage;
            Frequency = (int)ulInfeedSettings.ElectricalNet.Frequency.GetInt(Unit.Hertz);
            SystemConfiguration = ulInfeedSettings.ElectricalNet.SystemConfiguration;
            IkMax = ulInfeedSettings.IkMax.GetDouble(Unit.KiloAmpere);

            // For solidly grounded wye, the choice list is then narrowed to the single current
            // voltage. For example, a loaded AC240 first gets the options [AC480, AC240], keeps
            // AC240, and ends with only [AC240]. Without settings, VoltageOptions stays null.
            if (SystemConfiguration == UlSystemConfiguration.SolidlyGroundedWye)
            {
                VoltageOptions = new[] { NominalVoltage };
            }
        }

        PropertyChanged += OnPagePropertyChanged;
    }

    /// <summary>
    /// Each case sets the allowed voltages and, if the current voltage is not among them, resets it
    /// to that case's default. Any other configuration value leaves both unchanged.
    /// </summary>
    private void DetermineVoltageOptions()
    {
        switch (SystemConfiguration)
        {
            case UlSystemConfiguration.SolidlyGroundedWye:
                VoltageOptions = new[] { UlMainCircuitVoltage.AC480, UlMainCircuitVoltage.AC240 };

                // For example, AC600 coming from configuration None is not in [AC480, AC240], so
                // it becomes AC480, while AC240 is kept.
                if (!VoltageOptions.Contains(NominalVoltage))
                {
                    NominalVoltage = UlMainCircuitVoltage.AC480;
                }
                break;
            case UlSystemConfiguration.None:
                VoltageOptions = new[] { UlMainCircuitVoltage.AC690, UlMainCircuitVoltage.AC600, UlMainCircuitVoltage.AC480 };

                if (!VoltageOptions.Contains(NominalVoltage))
                {
                    // Going to None, AC240 is not allowed and becomes AC600. AC690, AC600 and
                    // AC480 stay as they are.
                    NominalVoltage = UlMainCircuitVoltage.AC600;
                }
                break;
        }
    }

    public override void Save()
    {
        // The existing InfeedUlSettings object is updated in place. Its electrical net is replaced
        // by a new model holding the five values below.
        var infeedSettings = Infeed.InfeedSettings as InfeedUlSettings;
        infeedSettings.IkMax = IkMax.As(Unit.KiloAmpere);
        infeedSettings.Standard = ElectricalStandard;
        infeedSettings.ElectricalNet = new UlElectricalNetPropertiesModel()
        {
            Frequency = Frequency.As(Unit.Hertz),
            NominalVoltage = NominalVoltage,
            SystemConfiguration = SystemConfiguration,
            ElectricalStandardInsideCabinet = ElectricStandardInsideCabinet,
            ElectricalStandardOutsideCabinet = ElectricStandardOutsideCabinet
        };

        m_InfeedHelper.SaveInfeedSettings(Infeed);
    }
}
