/*
 * Supplies the localized labels and values for the report section about a UL electrical load's
 * cable outside the cabinet. Labels come from TextProvider using fixed keys. Values are read from
 * the ElectricalLoadUlModel given to the constructor each time a property is read. The conductor
 * type is turned into a text key and translated, while counts and temperatures are formatted with
 * CurrentCulture.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ResourcesHelper;

internal class CableCharacteristicsUlResources : ReportResourceHelper
{
    private readonly ElectricalLoadUlModel m_Load;

    // *********** Text *********** //
    public string Text_CableCharacteristicsOutside => TextProvider.GetText("CableCharacteristicsOutside");

    public string Text_NumOfCableInDuct => TextProvider.GetText("NoOfLoadedConductorsInDuct");

    public string Text_AmbientAirTemp => TextProvider.GetText("AmbientAirTemperatureOutside");

    public string Text_MaxTerminalTemperature => TextProvider.GetText("MaxTerminalTemperature");

    public string Text_ConductorType => TextProvider.GetText("ConductorType");

    // *********** Values *********** //
    public string Value_NumOfCableInDuct => m_Load.CableOutside.NoOfLoadedConductorsInDuct.ToString(CurrentCulture);

    public string Value_AmbientAirTemp => PlaceholderIfNullOrEmpty(m_Load.AirTemperatureOutsideCabinet?.ToString(CurrentCulture));

    public string Value_ConductorType
    {
        get
        {
            // If the load is null, conductorType becomes null. The placeholder returned by
            // PlaceholderIfNullOrEmpty is then used as the text key.
            var conductorType = m_Load?.CableOutside.ConductorType.ToString();

            var conductorTypeValue = PlaceholderIfNullOrEmpty(conductorType);

            return TextProvider.GetText(conductorTypeValue);
        }
    }

    public string Value_MaxTerminalTemperature
    {
        get
        {
            // A missing load gives an empty string here, not the placeholder that the other value
            // properties produce.
            if(m_Load == null)
            {
                return string.Empty;
            }

            var maxTemperature = m_Load.CableOutside.MaximumTerminalTemperature;
            // Casting to int makes the report show the integer value, formatted with the current
            // culture.
            var value = ((int)maxTemperature).ToString(CurrentCulture);
            return PlaceholderIfNullOrEmpty(value);
        }
    }

    #region Constructor

    public CableCharacteristicsUlResources(ICpdServiceContainer service, ElectricalLoadUlModel load) : base(service)
    {
        m_Load = load;
    }

    #endregion
}
