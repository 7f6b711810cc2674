using System;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.Views;
using Siemens.CPD.LineSideDevices;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ResourcesHelper;

internal class ElectricalLoadSettingsResources : ReportResourceHelper
{
    private readonly ElectricalLoadIecModel m_Load;
    private readonly IReadOnlyDevice m_LoadDevice;
    private readonly ICpdService m_CpdService;

    public string Text_ElectricalLoadSettings => TextProvider.GetText(nameof(ResID.LoadConfigHeadLine));
    public string Text_ElectricalLoadAdvancedSettings => TextProvider.GetText(nameof(ResID.AdvancedConfiguration));
    public string Text_TypeOfLoad => TextProvider.GetText(nameof(ResID.Cpd_TypeOfLoad));
    public string Text_RatedPowerLineSide => TextProvider.GetText(nameof(ResID.ElectricalPowerLineSide_kW));
    public string Text_RatedPowerMechanical => TextProvider.GetText(nameof(ResID.MechanicalPowerKW));
    /// <summary>
    /// A user-defined load is labelled by its line-side current, any other load by its rated
    /// current.
    /// </summary>
    public string Text_RatedCurrent => m_Load.IsUserDefinedLoad ? TextProvider.GetText(nameof(ResID.CurrentLineSide)) : TextProvider.GetText(nameof(ResID.RatedCurrent_A));
    public string Text_UtilCategory => TextProvider.GetText(nameof(ResID.UtilizationCategory));
    public string Text_LoadIecEfficiencyClass => TextProvider.GetText(nameof(ResID.LoadIecEfficiencyClass));
    public string Text_CableLength => TextProvider.GetText(nameof(ResID.CableLength_m));
    public string Text_CableLengthVFD => TextProvider.GetText(nameof(ResID.CableLengthVFD_m));
    public string Text_Manufacturer => TextProvider.GetText(nameof(ResID.Manufacturer));
    public string Text_ArticleNumber => TextProvider.GetText(nameof(ResID.ArticleNumber));
    public string Text_SinamicsSelection => TextProvider.GetText(nameof(ResID.SinamicsSelection));
    public string Text_RatedPowerVFD_kW => TextProvider.GetText(nameof(ResID.RatedPowerVFD_kW));
    public string Text_RatedCurrentVFD_A => TextProvider.GetText(nameof(ResID.RatedCurrentVFD_A));
    public string Text_LineSideCurrentVFD_A => TextProvider.GetText(nameof(ResID.LineSideCurrentVFD_A));
    public string Text_SelectedVfdOption => TextProvider.GetText(nameof(ResID.AssignAxis));
    public string Text_ReferenceDesignation => TextProvider.GetText(nameof(ResID.ReferenceDesignation));
    public string Text_MinCableCrossSection_mm2 => TextProvider.GetText(nameof(ResID.MinimumCrossSection_mm2));
    public string Text_PartOfResultingCurrent => PlaceholderIfNullOrEmpty(TextProvider.GetText(nameof(ResID.IntegrateInConcurrencyGroup)));
    public string Text_ParameterPeriodecIntermittentOperationSettings => PlaceholderIfNullOrEmpty(TextProvider.GetText(nameof(ResID.PeriodicOperation_ExpanderHeader)));
    public string Text_StartingCurrentFactor => PlaceholderIfNullOrEmpty(TextProvider.GetText(nameof(ResID.PeriodicOperation_StartingCurrentFactor)));
    public string Text_ApplicationMotorCurrent => PlaceholderIfNullOrEmpty(TextProvider.GetText(nameof(ResID.Cpd_ApplicationMotorCurrent)));
    public string Text_SwitchingCyclesPerHour => PlaceholderIfNullOrEmpty(TextProvider.GetText(nameof(ResID.PeriodicOperation_SwitchingCyclesPerHour)));
    public string Text_StartupTime => PlaceholderIfNullOrEmpty(TextProvider.GetText(nameof(ResID.PeriodicOperation_StartupTime)));
    public string Text_OnTimePercentage => PlaceholderIfNullOrEmpty(TextProvider.GetText(nameof(ResID.PeriodicOperation_OnTimePercentage)));
    /// <summary>
    /// A user-defined load shows a fixed caption; otherwise the load type's description text is
    /// used as the lookup key for the localized name.
    /// </summary>
    public string Value_TypeOfLoad => m_Load.IsUserDefinedLoad ? PlaceholderIfNullOrEmpty(TextProvider.GetText(nameof(ResID.UserDefinedLoad))) : PlaceholderIfNullOrEmpty(TextProvider.GetText(m_Load.LoadType.GetDescription()));
    /// <summary>
    /// The power is converted to kilowatts before formatting, so the text matches the kW label
    /// regardless of the stored unit.
    /// </summary>
    public string Value_RatedPower => PlaceholderIfNullOrEmpty(m_Load.Power?.AsUnit(Cyravex.Shared.Units.Unit.KiloWatt).ToString(CurrentCulture));
    public string Value_RatedCurrent => PlaceholderIfNullOrEmpty(m_Load.Current?.AsUnit(Cyravex.Shared.Units.Unit.Ampere).ToString(CurrentCulture));
    /// <summary>
    /// Shows the load current, the same value as Value_RatedCurrent, under the line-side label of
    /// the frequency converter.
    /// </summary>
    public string Value_LineSideCurrentVFD => PlaceholderIfNullOrEmpty(m_Load.Current?.AsUnit(Cyravex.Shared.Units.Unit.Ampere).ToString(CurrentCulture));
    /// <summary>
    /// Without a cpd service, or when no converter is connected to the device, the placeholder is
    /// shown instead of a rating.
    /// </summary>
    public string Value_RatedCurrentVFD => PlaceholderIfNullOrEmpty(m_CpdService?.SinamicsLoadHelper.GetConnectedFrequencyConverter(m_Load.Device)?.RatedCurrent.ToString(CurrentCulture));
    /// <summary>
    /// Always the same fixed category text, whatever the load holds.
    /// </summary>
    public string Value_UtilCategory => TextProvider.GetText("IecUtilizationCategory_AC2/AC3");
    public string Value_LoadIecEfficiencyClass => m_Load.MotorEfficiencyClass.GetEfficiencyText();
    /// <summary>
    /// The full cable length comes from the helper and is shown in metres.
    /// </summary>
    public string Value_CableLength => PlaceholderIfNullOrEmpty(LoadIecHelpers.GetCompleteCableLength(m_Load).AsUnit(Cyravex.Shared.Units.Unit.Meter).ToString(CurrentCulture));
    public string Value_Manufacturer => PlaceholderIfNullOrEmpty(m_Load.Manufacturer?.ToString(CurrentCulture));
    public string Value_ArticleNumber => PlaceholderIfNullOrEmpty(m_Load.OrderNumber?.ToString(CurrentCulture));
    public string Value_ReferenceDesignation => PlaceholderIfNullOrEmpty(m_Load.ReferenceDesignation?.ToString(CurrentCulture));
    /// <summary>
    /// Unlike its neighbours, this value has no placeholder, so a missing cross section yields null
    /// rather than the placeholder text.
    /// </summary>
    public string Value_MinCableCrossSection => m_Load?.MinimumCableCrossSectionOutside?.ToString(CurrentCulture);
    /// <summary>
    /// A concurrency group of 0 or 1 both count as part of the resulting current and show "Yes";
    /// any other value, or a null load, shows "No".
    /// </summary>
    public string Value_PartOfResultingCurrent => m_Load?.ConcurrencyGroup == 1 || m_Load?.ConcurrencyGroup == 0 ? TextProvider.GetText(nameof(ResID.Cpd_Yes)) : TextProvider.GetText(nameof(ResID.Cpd_No));
    public string Value_MotorOperatingMode => PlaceholderIfNullOrEmpty(TextProvider.GetText(EnumUtility.GetDescription(m_Load?.OperatingMode)));
    /// <summary>
    /// Formatted with the current culture, so the decimal separator follows the report language.
    /// </summary>
    public string Value_StartingCurrentFactor => PlaceholderIfNullOrEmpty(m_Load?.GetStartingCurrentFactor().ToString(CurrentCulture));
    public string Value_ApplicationMotorCurrent => PlaceholderIfNullOrEmpty(m_Load?.PeriodicOperationConfiguration?.ApplicationMotorCurrent.ToString(CurrentCulture));
    public string Value_SwitchingCyclesPerHour => PlaceholderIfNullOrEmpty(m_Load?.PeriodicOperationConfiguration?.SwitchingCyclesPerHour.ToString(CurrentCulture));
    public string Value_StartupTime => PlaceholderIfNullOrEmpty(m_Load?.PeriodicOperationConfiguration?.StartupTime.ToString(CurrentCulture));
    public string Value_OnTimePercentage => PlaceholderIfNullOrEmpty(m_Load?.PeriodicOperationConfiguration?.OnTimePercentage.ToString(CurrentCulture));
    public string Text_KindOfLoad => TextProvider.GetText(nameof(ResID.KindOfLoad));
    public string Value_KindOfLoad => PlaceholderIfNullOrEmpty(TextProvider.GetText(m_Load?.UserDefinedLoad?.KindOfLoad.GetIecTranslationId()));
    public string Text_PhaseToLine => TextProvider.GetText(nameof(ResID.NumberOfPoles));
    /// <summary>
    /// The pole value's name is used as a text key, so each pole value needs a matching localized
    /// entry.
    /// </summary>
    public string Value_PhaseToLine => PlaceholderIfNullOrEmpty(TextProvider.GetText(m_Load?.Pole.ToString()));
    public string Text_Phase => TextProvider.GetText(nameof(ResID.Phase));
    public string Text_PhaseConnection => TextProvider.GetText(nameof(ResID.PhaseConnection));
    public string Text_MotorOperatingMode => TextProvider.GetText(nameof(ResID.MotorOperatingMode));
    public string Value_Phase => PlaceholderIfNullOrEmpty(m_Load?.Phase.ToString());
    public string Text_LocationOfLoad => TextProvider.GetText(nameof(ResID.LocationOfLoad));
    /// <summary>
    /// The location's name is used as a text key in the same way as the pole.
    /// </summary>
    public string Value_LocationOfLoad => PlaceholderIfNullOrEmpty(TextProvider.GetText(m_Load?.LoadLocation.ToString()));
    public string Text_IntegrateInConcurrencyGroup => TextProvider.GetText(nameof(ResID.IntegrateInConcurrencyGroup));
    /// <summary>
    /// Same rule as Value_PartOfResultingCurrent, with the placeholder applied to the localized
    /// Yes/No text as well.
    /// </summary>
    public string Value_IntegrateInConcurrencyGroup => m_Load?.ConcurrencyGroup == 1 || m_Load?.ConcurrencyGroup == 0 ? PlaceholderIfNullOrEmpty(TextProvider.GetText(nameof(ResID.Cpd_Yes))) : PlaceholderIfNullOrEmpty(TextProvider.GetText(nameof(ResID.Cpd_No)));
    public string Text_SitopConfiguration => PlaceholderIfNullOrEmpty(TextProvider.GetText(nameof(ResID.SitopConfiguration)));
    public string Text_PowerSocketSelection => PlaceholderIfNullOrEmpty(TextProvider.GetText(nameof(ResID.PowerSocket)));
    public string Text_SelectedPowerSocket => PlaceholderIfNullOrEmpty(TextProvider.GetText(nameof(ResID.SelectedPowerSocket)));
    public string Text_SitopSelection => PlaceholderIfNullOrEmpty(TextProvider.GetText(nameof(ResID.SitopSelection)));
    public string Text_PowerSupply_MainCircuit => PlaceholderIfNullOrEmpty(TextProvider.GetText(nameof(ResID.PowerSupplyProperties_MainCircuitCurrent)));
    public string Text_PowerSupply_Phases => PlaceholderIfNullOrEmpty(TextProvider.GetText(nameof(ResID.PowerSupplyProperties_Phases)));
    public string Text_PowerSupply_TypeOf => PlaceholderIfNullOrEmpty(TextProvider.GetText(nameof(ResID.PowerSupplyProperties_TypeOfPowerSupply)));
    /// <summary>
    /// Reads from m_LoadDevice without a null check, so this getter throws whenever the constructor
    /// could not resolve the device.
    /// </summary>
    public string Value_SitopSelection => PlaceholderIfNullOrEmpty(SitopGetHelpers.GetPowerSupplyName(Service, m_LoadDevice.GetProperty(Constants.AssociatedSitopIdKey)));
    /// <summary>
    /// Reads the same pole text as Value_PhaseToLine, under the phase connection label.
    /// </summary>
    public string Value_PhaseConnection => PlaceholderIfNullOrEmpty(TextProvider.GetText(m_Load?.Pole.ToString()));
    /// <summary>
    /// Only the selected device is null-checked; a null PowerSupply on the load throws here and in
    /// the other power-supply values.
    /// </summary>
    public string Value_PowerSupply_MainCircuit => PlaceholderIfNullOrEmpty(m_Load?.PowerSupply.SelectedSitopDevice?.MainCircuitCurrent.ToString(CurrentCulture));
    public string Value_PowerSupply_Phases => PlaceholderIfNullOrEmpty(SitopGetHelpers.GetPhasesForPropertiesInUI(m_Load?.PowerSupply.SelectedSitopDevice, CurrentCulture));
    public string Value_PowerSupply_TypeOf => PlaceholderIfNullOrEmpty(m_Load?.PowerSupply.SelectedSitopDevice?.PowerSupplyDeviceType);
    public string Value_ArticleNumber_PowerSupply => PlaceholderIfNullOrEmpty(m_Load?.PowerSupply.SelectedSitopDevice?.ArticleNumber);
    public string Value_InfoOperatingModeContinuousIE1IE2 => PlaceholderIfNullOrEmpty(TextProvider.GetText(nameof(ResID.InfoOperatingModeContinuousIE1IE2)));
    public string Value_InfoOperatingModeContinuousIE3 => PlaceholderIfNullOrEmpty(TextProvider.GetText(nameof(ResID.InfoOperatingModeContinuousIE3)));
    /// <summary>
    /// The load and its PowerSocket are read without null checks, so both must be set when this
    /// value is shown.
    /// </summary>
    public string Value_SelectedPowerSocket => PlaceholderIfNullOrEmpty(ResultListPowerSocketHelper.Convert(m_Load.PowerSocket.SelectedPowerSocketProperties, CurrentCulture));
    public string Value_SinamicsArticleNumber => PlaceholderIfNullOrEmpty(m_CpdService?.SinamicsLoadHelper.GetConnectedFrequencyConverter(m_Load.Device)?.FormatArticleInfo());
    public string Text_SinamicsDisplayName => PlaceholderIfNullOrEmpty(m_CpdService?.SinamicsLoadHelper.GetConnectedFrequencyConverter(m_Load.Device)?.GetDisplayName(TextProvider));
    public string Text_SupportedVfdType => PlaceholderIfNullOrEmpty(TextProvider.GetText(nameof(ResID.SupportedVfdType)));
    public string Value_SupportedVfdType
    {
        get
        {
            var additionalSeries = string.Empty;
            // The null-conditional only guards the load; a null SinamicsLoad still throws here and
            // on the return line.
            if (!string.IsNullOrEmpty(m_Load?.SinamicsLoad.NameOfSeries))
            {
                additionalSeries = " (" + m_Load.SinamicsLoad.NameOfSeries + ")";
            }

            // The series suffix is only added when a series name exists, so a type with no series
            // reads without empty brackets, e.g. "G120" instead of "G120 ()".
            return PlaceholderIfNullOrEmpty(m_Load?.SinamicsLoad.SinamicsType.ToUserFriendlyString() + additionalSeries);
        }
    }

    /// <summary>
    /// The cpd service is optional; only the converter-related values depend on it and fall back to
    /// the placeholder without it.
    /// </summary>
    public ElectricalLoadSettingsResources(ICpdServiceContainer service, ElectricalLoadIecModel load, ICpdService cpdService = null) : base(service)
    {
        m_Load = load;
        // The load is read before any null check, so a null load throws here; only a null service
        // or missing graph leaves the device null.
        m_LoadDevice = service?.Backend.Graph?.GetDevice(m_Load.DeviceId);
        m_CpdService = cpdService;
    }
}
