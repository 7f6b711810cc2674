/*
 * Holds the editable state of the IEC infeed settings page. On construction, Initialize loads the
 * IEC infeed model for the group through the IEC helper and copies its standard, voltage,
 * frequency, earthing, short-circuit current and altitude into bindable properties. Save writes
 * those values back into the model's settings and hands the model to the helper for persistence. A
 * command navigates to the main switch group below the infeed, if one exists.
 */
using System.Linq;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Attributes;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Objects.MainSwitch;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using System.Collections.Generic;
using System.Windows.Input;

namespace Siemens.Dalrilin.CPD.Product.Objects.Infeed.ViewModels;

public class InfeedIecSettingsViewModel : InfeedViewModelBase
{
    [ShouldTriggerSave]
    public int NominalVoltage
    {
        get => m_NominalVoltage;
        set => SetAndNotify(ref m_NominalVoltage, value);
    }

    [ShouldTriggerSave]
    public SystemConfiguration SystemConfiguration
    {
        get => m_SystemConfiguration;
        set => SetAndNotify(ref m_SystemConfiguration, value);
    }

    [ShouldTriggerSave]
    public int MaximumInstallationAltitude
    {
        get => m_MaximumInstallationAltitude;
        set => SetAndNotify(ref m_MaximumInstallationAltitude, value);
    }

    public InfeedIecModel Infeed { get; internal set; }

    public ICommand NavigateToMainSwitchCommand { get; }
    /// <summary>
    /// The choice list comes from IecConstants and, unlike the UL page, does not change with the
    /// system configuration.
    /// </summary>
    public IEnumerable<int> VoltageOptions { get; } = IecConstants.Voltages.SupportedVoltages;

    /// <summary>
    /// Only these two earthing arrangements can be picked on this page.
    /// </summary>
    public IEnumerable<SystemConfiguration> SystemConfigurationOptions { get; } = new[]
    {
        SystemConfiguration.NeutralEarthedStar,
        SystemConfiguration.NonEarthedStar
    };

    private int m_NominalVoltage;
    private SystemConfiguration m_SystemConfiguration;
    private readonly IInfeedIecHelper m_InfeedHelper;
    private int m_MaximumInstallationAltitude;

    public InfeedIecSettingsViewModel(IReadOnlyGroup infeedGroup, ICpdServiceContainer services, IInfeedIecHelper infeedHelper) : base(infeedGroup, services)
    {
        m_InfeedHelper = infeedHelper;

        // The option lists are filled before Initialize runs, so they already exist when the
        // loaded values are assigned.
        ElectricalStandardOptions = ElectricalStandard.Iec.Yield();
        FrequencyOptions = IecConstants.Frequencies.SupportedFrequencies;

        Initialize();

        NavigateToMainSwitchCommand = new DelegateCommand(NavigateToMainSwitch);
    }

    public override void Initialize()
    {
        // Detaching first means the loaded values below do not reach OnPagePropertyChanged.
        // Reattaching at the end leaves exactly one subscription, even when Initialize runs again
        // from OnStatusChanged.
        PropertyChanged -= OnPagePropertyChanged;

        Infeed = m_InfeedHelper.GetInfeedFromInfeedGroup(InfeedGroup);

        var iecInfeedSettings = Infeed.InfeedSettings;
        // With no settings on the infeed, every property keeps its current value and nothing is
        // read.
        if (iecInfeedSettings != null)
        {
            ElectricalStandard = iecInfeedSettings.Standard;
            // The stored nominal voltage is a range, and only its Minimum is shown. Save writes it
            // back as a single AC voltage built from this one number.
            NominalVoltage = (int)iecInfeedSettings.ElectricalNet.NominalVoltage.Minimum.GetInt(Unit.Volt);
            Frequency = (int)iecInfeedSettings.ElectricalNet.Frequency.GetInt(Unit.Hertz);
            SystemConfiguration = iecInfeedSettings.ElectricalNet.SystemConfiguration;
            // IkMax is held as a plain double in kiloamperes; Save converts it back with the same
            // unit.
            IkMax = iecInfeedSettings.IkMax.GetDouble(Unit.KiloAmpere);
            MaximumInstallationAltitude = (int)iecInfeedSettings.MaximumInstallationAltitude.GetInt(Unit.Meter);
        }

        PropertyChanged += OnPagePropertyChanged;
    }

    public override void Save()
    {
        // The settings are cast to InfeedIecSettings, and their fields are overwritten in place on
        // the object already held by Infeed.
        var infeedSettings = Infeed.InfeedSettings as InfeedIecSettings;
        infeedSettings.IkMax = IkMax.As(Unit.KiloAmpere);
        infeedSettings.Standard = ElectricalStandard;
        // A new electrical net object replaces the old one as a whole, so it carries only
        // frequency, nominal voltage and system configuration.
        infeedSettings.ElectricalNet = new IecElectricalNetPropertiesModel()
        {
            Frequency = Frequency.As(Unit.Hertz),
            NominalVoltage = new Voltage(VoltageType.Ac, NominalVoltage.As(Unit.Volt)),
            SystemConfiguration = SystemConfiguration
        };
        infeedSettings.MaximumInstallationAltitude = MaximumInstallationAltitude.As(Unit.Meter);
        m_InfeedHelper.SaveInfeedSettings(Infeed);
    }

    private void NavigateToMainSwitch()
    {
        // Only direct child groups of the infeed are searched, and the first main switch group
        // found is the target. With none, the command does nothing.
        var mainSwitchGroup = InfeedGroup.GetGroups().FirstOrDefault(x => x.IsMainSwitchGroup());
        if (mainSwitchGroup != null)
        {
            Services.Platform.NavigationService.Navigate(mainSwitchGroup);
        }
    }
}
