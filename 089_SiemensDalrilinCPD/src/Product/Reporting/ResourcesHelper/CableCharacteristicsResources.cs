/*
 * Supplies the localized labels and values for the report section about an IEC electrical load's
 * cable outside the cabinet. Labels come from TextProvider using fixed keys. Values are read from
 * the load given to the constructor each time a property is read, and numbers are formatted with
 * CurrentCulture. Some values are first turned into a text key and then looked up in TextProvider,
 * so the report shows translated wording instead of raw names.
 */
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ResourcesHelper;

internal class CableCharacteristicsResources : ReportResourceHelper
{
    private readonly IElectricalLoadIec m_Load;

    // *********** Text *********** //
    public string Text_CableCharacteristicsOutside => TextProvider.GetText("CableCharacteristicsOutside");

    public string Text_NumOfCableInDuct => TextProvider.GetText("NumOfCableInDuct");

    public string Text_CableInstallationMethod => TextProvider.GetText("CableInstallationMethod");

    public string Text_CableType => TextProvider.GetText("CableType");

    public string Text_AmbientAirTemp => TextProvider.GetText("AmbientAirTemperatureOutside");

    // *********** Values *********** //
    public string Value_NumOfCableInDuct => m_Load.CableOutside.NoOfLoadsInDuct.ToString(CurrentCulture);

    /// <summary>
    /// The installation method's string form is appended to the "InstallationMethod_" prefix, and
    /// the resulting key is looked up in TextProvider.
    /// </summary>
    public string Value_CableInstallationMethod => TextProvider.GetText("InstallationMethod_" + m_Load.CableOutside.IecInstallationMethod);

    public string Value_CableType
    {
        get
        {
            // Conductor material and isolation are combined into a CableTypeSelectionIec, whose
            // ToString result is used as the text key.
            var cableTypeText = new Siemens.Dalrilin.CPD.Common.LoadFeederConfig.CableTypeSelectionIec(m_Load.CableOutside.ConductorMaterial, m_Load.CableOutside.Isolation).ToString();
            return TextProvider.GetText(cableTypeText);
        }
    }

    /// <summary>
    /// If the outside air temperature is null, the ?. operator yields null, and that null goes to
    /// PlaceholderIfNullOrEmpty.
    /// </summary>
    public string Value_AmbientAirTemp => PlaceholderIfNullOrEmpty(m_Load.AirTemperatureOutsideCabinet?.ToString(CurrentCulture));

    #region Constructor

    public CableCharacteristicsResources(ICpdServiceContainer service, IElectricalLoadIec load) : base(service)
    {
        m_Load = load;
    }

    #endregion
}
