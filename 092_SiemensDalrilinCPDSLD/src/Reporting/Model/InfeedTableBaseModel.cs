/*
 * Holds one row of an infeed table as display strings, each starting as a dash. AddRowHeaders
 * fills all eight columns with localized header text from the text provider. Derived types call
 * the Add helpers to put values into the cells, and each helper falls back to the dash when it is
 * given null. The constructor reads the text provider, the data provider and the culture from the
 * service through null-conditional access.
 */
using System.Globalization;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.SLD.Reporting.ViewModels.Common;

namespace Siemens.Dalrilin.CPD.SLD.Reporting.Model;

internal class InfeedTableBaseModel
{
    #region Constants

    /// <summary>
    /// Culture reported by the text provider; it is null when the service or its text provider is
    /// missing.
    /// </summary>
    protected readonly CultureInfo m_Culture;
    protected readonly ICpdService? m_CpdService;
    protected readonly ICpdDataProvider? m_CpdDataProvider;
    protected readonly ITextProvider? m_TextProvider;

    /// <summary>
    /// Placeholder for any cell without a value, and the initial value of every column property.
    /// </summary>
    protected const string m_Dash = "-";

    #endregion

    #region Properties

    public string LoadFeederName { get; set; } = m_Dash;
    public string FeederType { get; set; } = m_Dash;
    public string PowerCurrentRating { get; set; } = m_Dash;
    public string Breaker { get; set; } = m_Dash;
    public string ControlDevice { get; set; } = m_Dash;
    public string OverloadProtection { get; set; } = m_Dash;
    public string InsideCrossSection { get; set; } = m_Dash;
    public string OutsideCrossSection { get; set; } = m_Dash;

    #endregion

    #region Constructor

    /// <summary>
    /// A null service leaves all four fields null, and AddRowHeaders then does nothing.
    /// </summary>
    internal InfeedTableBaseModel(ICpdService cpdService)
    {
        m_CpdService = cpdService;
        m_TextProvider = cpdService?.TextProvider;
        m_CpdDataProvider = m_CpdService?.CpdDataProvider;
        m_Culture = m_TextProvider?.GetCurrentCulture();
    }

    public void AddRowHeaders()
    {
        // Without a text provider the headers keep their dash values.
        if (m_TextProvider == null)
        {
            return;
        }

        LoadFeederName = m_TextProvider.GetText("LoadFeederName");
        FeederType = m_TextProvider.GetText("Cpd_LoadFeeder");
        PowerCurrentRating = m_TextProvider.GetText("PowerAmpereRating");
        Breaker = m_TextProvider.GetText("Protection");
        ControlDevice = m_TextProvider.GetText("ControlDevice");
        // This header comes from GetTstText with a qualified key, unlike the others, which use
        // GetText.
        OverloadProtection = m_TextProvider.GetTstText("DalrilinPlantConfigurator.GlobalSettingsIecPage.OverloadRelay");
        InsideCrossSection = m_TextProvider.GetText("CableCrossSectionInside");
        OutsideCrossSection = m_TextProvider.GetText("CableCrossSectionOutside");
    }

    /// <summary>
    /// A null type shows the dash, but an empty string is kept as it is; the other helpers below
    /// follow the same rule.
    /// </summary>
    private protected void AddLoadFeederType(string? loadFeederType)
    {
        FeederType = loadFeederType ?? m_Dash;
    }

    private protected void AddProtection(string circuitBreaker)
    {
        Breaker = circuitBreaker ?? m_Dash;
    }

    private protected void AddPowerCurrentRating(string? powerCurrentRating)
    {
        PowerCurrentRating = powerCurrentRating ?? m_Dash;
    }

    private protected void AddControlDevice(string? controlDevice)
    {
        ControlDevice = controlDevice ?? m_Dash;
    }

    private protected void AddOverloadProtection(string? overloadProtection)
    {
        OverloadProtection = overloadProtection ?? m_Dash;
    }

    #endregion
}
