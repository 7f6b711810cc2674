/*
 * Supplies the localized captions and formatted values that a report shows for one electrical
 * load's settings. The constructor stores the load model, looks up its device in the service's
 * backend graph by DeviceId, and keeps an optional CPD service. The properties read these three
 * fields each time they are called, so nothing is cached and every read reflects the model's
 * current state. Text_ properties fetch captions from TextProvider, and Value_ properties format
 * model data with CurrentCulture; most results pass through the base helper
 * PlaceholderIfNullOrEmpty so missing data gets the helper's substitute text.
 */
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

/// <summary>
/// Each member is a get-only property, so a report binding can read any of them in any order after
/// construction.
/// </summary>
internal class ElectricalLoadSettingsResources : ReportResourceHelper
{
    /// <summary>
    /// Must be non-null: the constructor reads m_Load.DeviceId, and several properties dereference
    /// it without a null check.
    /// </summary>
    private readonly ElectricalLoadIecModel m_Load;
    /// <summary>
    /// Null when the service or its graph is null or has no matching device, and
    /// Value_SitopSelection dereferences it directly.
    /// </summary>
    private readonly IReadOnlyDevice m_LoadDevice;
    /// <summary>
    /// Optional; when null, the Sinamics lookups below short-circuit to null and end up as the
    /// placeholder.
    /// </summary>
    private readonly ICpdService m_CpdService;

    public string Text_ElectricalLoadSettings => TextProvider.GetText("LoadConfigHeadLine");
    public string Text_ElectricalLoadAdvancedSettings => TextProvider.GetText("AdvancedConfiguration");
    public string Text_TypeOfLoad => TextProvider.GetText("Cpd_TypeOfLoad");
    public string Text_RatedPowerLineSide => TextProvider.GetText("ElectricalPowerLineSide_kW");
    public string Text_RatedPowerMechanical => TextProvider.GetText("MechanicalPowerKW");
    /// <summary>
    /// User-defined loads get the line-side current caption, and all other loads get the rated
    /// current caption.
    /// </summary>
    public string Text_RatedCurrent => m_Load.IsUserDefinedLoad ? TextProvider.GetText("CurrentLineSide") : TextProvider.GetText("RatedCurrent_A");
    public string Text_UtilCategory => TextProvider.GetText("UtilizationCategory");
    public string Text_LoadIecEfficiencyClass => TextProvider.GetText("LoadIecEfficiencyClass");
    public string Text_CableLength => TextProvider.GetText("CableLength_m");
    public string Text_CableLengthVFD => TextProvider.GetText("CableLengthVFD_m");
    public string Text_Manufacturer => TextProvider.GetText("Manufacturer");
    public string Text_ArticleNumber => TextProvider.GetText("ArticleNumber");
    public string Text_SinamicsSelection => TextProvider.GetText("SinamicsSelection");
    public string Text_RatedPowerVFD_kW => TextProvider.GetText("RatedPowerVFD_kW");
    public string Text_RatedCurrentVFD_A => TextProvider.GetText("RatedCurrentVFD_A");
    public string Text_LineSideCurrentVFD_A => TextProvider.GetText("LineSideCurrentVFD_A");
    public string Text_SelectedVfdOption => TextProvider.GetText("AssignAxis");
    public string Text_ReferenceDesignation => TextProvider.GetText("ReferenceDesignation");
    public string Text_MinCableCrossSection_mm2 => TextProvider.GetText("MinimumCrossSection_mm2");
    public string Text_PartOfResultingCurrent => PlaceholderIfNullOrEmpty(TextProvider.GetText("IntegrateInConcurrencyGroup"));
    public string Text_ParameterPeriodecIntermittentOperationSettings => PlaceholderIfNullOrEmpty(TextProvider.GetText("PeriodicOperation_ExpanderHeader"));
    public string Text_StartingCurrentFactor => PlaceholderIfNullOrEmpty(TextProvider.GetText("PeriodicOperation_StartingCurrentFactor"));
    public string Text_ApplicationMotorCurrent => PlaceholderIfNullOrEmpty(TextProvider.GetText("Cpd_ApplicationMotorCurrent"));
    public string Text_SwitchingCyclesPerHour => PlaceholderIfNullOrEmpty(TextProvider.GetText("PeriodicOperation_SwitchingCyclesPerHour"));
    public string Text_StartupTime => PlaceholderIfNullOrEmpty(TextProvider.GetText("PeriodicOperation_StartupTime"));
    public string Text_OnTimePercentage => PlaceholderIfNullOrEmpty(TextProvider.GetText("PeriodicOperation_OnTimePercentage"));
    /// <summary>
    /// User-defined loads show one fixed text, while others translate their LoadType description as
    /// a text key.
    /// </summary>
    public string Value_TypeOfLoad => m_Load.IsUserDefinedLoad ? PlaceholderIfNullOrEmpty(TextProvider.GetText("UserDefinedLoad")) : PlaceholderIfNullOrEmpty(TextProvider.GetText(m_Load.LoadType.GetDescription()));
    /// <summary>
    /// A missing Power makes the null-conditional chain yield null, which becomes the placeholder
    /// instead of "0".
    /// </summary>
    public string Value_RatedPower => PlaceholderIfNullOrEmpty(m_Load.Power?.AsUnit(Cyravex.Shared.Units.Unit.KiloWatt).ToString(CurrentCulture));
    public string Value_RatedCurrent => PlaceholderIfNullOrEmpty(m_Load.Current?.AsUnit(Cyravex.Shared.Units.Unit.Ampere).ToString(CurrentCulture));
    /// <summary>
    /// Reads the same m_Load.Current in amperes as Value_RatedCurrent.
    /// </summary>
    public string Value_LineSideCurrentVFD => PlaceholderIfNullOrEmpty(m_Load.Current?.AsUnit(Cyravex.Shared.Units.Unit.Ampere).ToString(CurrentCulture));
    /// <summary>
    /// Finds the frequency converter connected to the load's device and shows its RatedCurrent, or
    /// null when there is no service or no converter.
    /// </summary>
    public string Value_RatedCurrentVFD => PlaceholderIfNullOrEmpty(m_CpdService?.SinamicsLoadHelper.GetConnectedFrequencyConverter(m_Load.Device)?.RatedCurrent.ToString(CurrentCulture));
    /// <summary>
    /// Always the same caption, whatever the load.
    /// </summary>
    public string Value_UtilCategory => TextProvider.GetText("IecUtilizationCategory_AC2/AC3");
    public string Value_LoadIecEfficiencyClass => m_Load.MotorEfficiencyClass.GetEfficiencyText();
    /// <summary>
    /// Uses the complete cable length from LoadIecHelpers, converted to metres, with no
    /// null-conditional on the load.
    /// </summary>
    public string Value_CableLength => PlaceholderIfNullOrEmpty(LoadIecHelpers.GetCompleteCableLength(m_Load).AsUnit(Cyravex.Shared.Units.Unit.Meter).ToString(CurrentCulture));
    public string Value_Manufacturer => PlaceholderIfNullOrEmpty(m_Load.Manufacturer?.ToString(CurrentCulture));
    public string Value_ArticleNumber => PlaceholderIfNullOrEmpty(m_Load.OrderNumber?.ToString(CurrentCulture));
    public string Value_ReferenceDesignation => PlaceholderIfNullOrEmpty(m_Load.ReferenceDesignation?.ToString(CurrentCulture));
    /// <summary>
    /// Not wrapped in PlaceholderIfNullOrEmpty, so it can return null when the load or the
    /// cross-section is missing.
    /// </summary>
    public string Value_MinCableCrossSection => m_Load?.MinimumCableCrossSectionOutside?.ToString(CurrentCulture);
    /// <summary>
    /// The cast to int? lets a null load fall through to "No". ConcurrencyGroup 0 or 1 gives "Yes",
    /// and 2 gives "No".
    /// </summary>
    public string Value_PartOfResultingCurrent => (int?)m_Load?.ConcurrencyGroup is 1 or 0 ? TextProvider.GetText("Cpd_Yes") : TextProvider.GetText("Cpd_No");
    /// <summary>
    /// The operating mode's enum description is used as a text key and then translated.
    /// </summary>
    public string Value_MotorOperatingMode => PlaceholderIfNullOrEmpty(TextProvider.GetText(EnumUtility.GetDescription(m_Load?.OperatingMode)));
    /// <summary>
    /// When m_Load is null, the whole chain, ToString included, short-circuits to null.
    /// </summary>
    public string Value_StartingCurrentFactor => PlaceholderIfNullOrEmpty(m_Load?.GetStartingCurrentFactor().ToString(CurrentCulture));
    /// <summary>
    /// A missing periodic operation configuration makes this and the next three values the
    /// placeholder.
    /// </summary>
    public string Value_ApplicationMotorCurrent => PlaceholderIfNullOrEmpty(m_Load?.PeriodicOperationConfiguration?.ApplicationMotorCurrent.ToString(CurrentCulture));
    public string Value_SwitchingCyclesPerHour => PlaceholderIfNullOrEmpty(m_Load?.PeriodicOperationConfiguration?.SwitchingCyclesPerHour.ToString(CurrentCulture));
    public string Value_StartupTime => PlaceholderIfNullOrEmpty(m_Load?.PeriodicOperationConfiguration?.StartupTime.ToString(CurrentCulture));
    public string Value_OnTimePercentage => PlaceholderIfNullOrEmpty(m_Load?.PeriodicOperationConfiguration?.OnTimePercentage.ToString(CurrentCulture));
    public string Text_KindOfLoad => TextProvider.GetText("KindOfLoad");
    /// <summary>
    /// Null for loads without UserDefinedLoad, in which case GetText receives a null key.
    /// </summary>
    public string Value_KindOfLoad => PlaceholderIfNullOrEmpty(TextProvider.GetText(m_Load?.UserDefinedLoad?.KindOfLoad.GetIecTranslationId()));
    public string Text_PhaseToLine => TextProvider.GetText("NumberOfPoles");
    /// <summary>
    /// The pole enum name serves as the text key, the same source as Value_PhaseConnection.
    /// </summary>
    public string Value_PhaseToLine => PlaceholderIfNullOrEmpty(TextProvider.GetText(m_Load?.Pole.ToString()));
    public string Text_Phase => TextProvider.GetText("Phase");
    public string Text_PhaseConnection => TextProvider.GetText("PhaseConnection");
    public string Text_MotorOperatingMode => TextProvider.GetText("MotorOperatingMode");
    /// <summary>
    /// The Phase enum name is shown as it is, without translation.
    /// </summary>
    public string Value_Phase => PlaceholderIfNullOrEmpty(m_Load?.Phase.ToString());
    public string Text_LocationOfLoad => TextProvider.GetText("LocationOfLoad");
    /// <summary>
    /// The location enum name is used as a text key.
    /// </summary>
    public string Value_LocationOfLoad => PlaceholderIfNullOrEmpty(TextProvider.GetText(m_Load?.LoadLocation.ToString()));
    public string Text_IntegrateInConcurrencyGroup => TextProvider.GetText("IntegrateInConcurrencyGroup");
    /// <summary>
    /// Same 0-or-1 test as Value_PartOfResultingCurrent, but each branch is also
    /// placeholder-wrapped.
    /// </summary>
    public string Value_IntegrateInConcurrencyGroup => (int?)m_Load?.ConcurrencyGroup is 1 or 0 ? PlaceholderIfNullOrEmpty(TextProvider.GetText("Cpd_Yes")) : PlaceholderIfNullOrEmpty(TextProvider.GetText("Cpd_No"));
    public string Text_SitopConfiguration => PlaceholderIfNullOrEmpty(TextProvider.GetText("SitopConfiguration"));
    public string Text_PowerSocketSelection => PlaceholderIfNullOrEmpty(TextProvider.GetText("PowerSocket"));
    public string Text_SelectedPowerSocket => PlaceholderIfNullOrEmpty(TextProvider.GetText("SelectedPowerSocket"));
    public string Text_SitopSelection => PlaceholderIfNullOrEmpty(TextProvider.GetText("SitopSelection"));
    public string Text_PowerSupply_MainCircuit => PlaceholderIfNullOrEmpty(TextProvider.GetText("PowerSupplyProperties_MainCircuitCurrent"));
    public string Text_PowerSupply_Phases => PlaceholderIfNullOrEmpty(TextProvider.GetText("PowerSupplyProperties_Phases"));
    public string Text_PowerSupply_TypeOf => PlaceholderIfNullOrEmpty(TextProvider.GetText("PowerSupplyProperties_TypeOfPowerSupply"));
    /// <summary>
    /// Reads the associated SITOP id stored as a device property and resolves its name through the
    /// base Service.
    /// </summary>
    public string Value_SitopSelection => PlaceholderIfNullOrEmpty(SitopGetHelpers.GetPowerSupplyName(Service, m_LoadDevice.GetProperty(Constants.AssociatedSitopIdKey)));
    public string Value_PhaseConnection => PlaceholderIfNullOrEmpty(TextProvider.GetText(m_Load?.Pole.ToString()));
    /// <summary>
    /// PowerSupply itself is dereferenced without a null-conditional, while a missing
    /// SelectedSitopDevice yields the placeholder.
    /// </summary>
    public string Value_PowerSupply_MainCircuit => PlaceholderIfNullOrEmpty(m_Load?.PowerSupply.SelectedSitopDevice?.MainCircuitCurrent?.ToString(CurrentCulture));
    public string Value_PowerSupply_Phases => PlaceholderIfNullOrEmpty(SitopGetHelpers.GetPhasesForPropertiesInUI(m_Load?.PowerSupply.SelectedSitopDevice, CurrentCulture));
    public string Value_PowerSupply_TypeOf => PlaceholderIfNullOrEmpty(m_Load?.PowerSupply.SelectedSitopDevice?.PowerSupplyDeviceType);
    public string Value_ArticleNumber_PowerSupply => PlaceholderIfNullOrEmpty(m_Load?.PowerSupply.SelectedSitopDevice?.ArticleNumber);
    public string Value_InfoOperatingModeContinuousIE1IE2 => PlaceholderIfNullOrEmpty(TextProvider.GetText("InfoOperatingModeContinuousIE1IE2"));
    public string Value_InfoOperatingModeContinuousIE3 => PlaceholderIfNullOrEmpty(TextProvider.GetText("InfoOperatingModeContinuousIE3"));
    /// <summary>
    /// PowerSocket is not null-checked, and its selected properties are formatted by
    /// ResultListPowerSocketHelper.
    /// </summary>
    public string Value_SelectedPowerSocket => PlaceholderIfNullOrEmpty(ResultListPowerSocketHelper.Convert(m_Load.PowerSocket.SelectedPowerSocketProperties, CurrentCulture));
    /// <summary>
    /// This and Text_SinamicsDisplayName repeat the converter lookup on every read.
    /// </summary>
    public string Value_SinamicsArticleNumber => PlaceholderIfNullOrEmpty(m_CpdService?.SinamicsLoadHelper.GetConnectedFrequencyConverter(m_Load.Device)?.FormatArticleInfo());
    public string Text_SinamicsDisplayName => PlaceholderIfNullOrEmpty(m_CpdService?.SinamicsLoadHelper.GetConnectedFrequencyConverter(m_Load.Device)?.GetDisplayName(TextProvider));
    public string Text_SupportedVfdType => PlaceholderIfNullOrEmpty(TextProvider.GetText("SupportedVfdType"));
    public string Value_SupportedVfdType
    {
        get
        {
            // Starts empty so a missing series adds nothing to the type text.
            var additionalSeries = string.Empty;
            // Only a non-empty series name adds a suffix, for example type text "T" with series
            // "S" gives "T (S)".
            if (!string.IsNullOrEmpty(m_Load?.SinamicsLoad.NameOfSeries))
            {
                additionalSeries = " (" + m_Load.SinamicsLoad.NameOfSeries + ")";
            }

            // With a null m_Load the left operand is null, and null plus "" is "", so the result
            // is the placeholder.
            return PlaceholderIfNullOrEmpty(m_Load?.SinamicsLoad.SinamicsType.ToUserFriendlyString() + additionalSeries);
        }
    }

    /// <summary>
    /// cpdService defaults to null, which leaves the Sinamics values empty.
    /// </summary>
    public ElectricalLoadSettingsResources(ICpdServiceContainer service, ElectricalLoadIecModel load, ICpdService cpdService = null) : base(service)
    {
        m_Load = load;
        // The null-conditionals cover a null service or graph, but m_Load.DeviceId is read
        // unconditionally.
        m_LoadDevice = service?.Backend.Graph?.GetDevice(m_Load.DeviceId);
        m_CpdService = cpdService;
    }
}
