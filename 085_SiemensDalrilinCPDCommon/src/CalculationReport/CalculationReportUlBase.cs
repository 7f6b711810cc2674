/*
 * Collects, as culture-formatted strings, the values and localized labels that a UL feeder
 * calculation report shows. The constructor takes the culture from the text provider and loads
 * every label text. If the feeder has an associated load, it fills the load values and the
 * overload protection current. If a dimensioning result is given, it fills cross sections, current
 * carrying capacities, maximum length and voltage drop, and then reads certificates, links and the
 * comment from serialized feeder properties. Without a text provider, all labels stay null and the
 * culture is null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;

namespace Siemens.Dalrilin.CPD.Common.CalculationReport;

public class CalculationReportUlBase : ReportUlBase
{
    #region Table 1 - 2

    /// <summary>
    /// These table values have public setters, so a caller can overwrite what the constructor
    /// computed.
    /// </summary>
    public string CableLengthOutside { get; set; }
    public string CrossSectionOutside { get; set; }
    public string IzOutside { get; set; }
    public string MaxLength { get; set; }
    public string CableLengthInside { get; set; }
    public string CrossSectionInside { get; set; }
    public string IzInside { get; set; }
    public string VoltageDropOutside { get; set; }
    public string FlaValue { get; set; }
    public string PowerFactor { get; set; }
    public string OverloadProtectionDeviceInA { get; set; }

    #endregion

    #region Texts

    public string LoadFeederCharacteristics { get; private set; }
    public string CableCharacteristicsOutside { get; private set; }
    public string CableCharacteristicsInside { get; private set; }
    public string Hint { get; private set; }
    public string IkminText { get; private set; }
    public string VoltageDropText { get; private set; }
    public string FlaText { get; private set; }
    public string OverloadProtectionInAmpsValueText { get; private set; }
    public string OverloadProtectionInAmpsText { get; private set; }
    public string LoadPowerFactorValueText { get; private set; }
    public string LoadPowerFactorText { get; private set; }
    public string UsableFusesText { get; private set; }
    public string FuseClassText { get; private set; }
    public string IkmaxText { get; private set; }
    public string OutputLengthText { get; set; }
    public string CrossSectionOutsideText { get; set; }
    public string InputLengthText { get; set; }
    public string CorrectionText { get; set; }
    public string VoltageDropValueText { get; set; }
    public string MaximumLengthValueText { get; set; }
    public string ConductorTemperatureText { get; private set; }

    #endregion

    public string CableLength { get; private set; }
    public string CrossSectionOutsideUnit { get; private set; }
    public string CrossSectionInsideUnit { get; private set; }

    public string CertificateContactor { get; private set; }
    public string ContactorCertificateSios { get; private set; }
    public string CertificateBreaker1 { get; private set; }
    public string SiosLinkBreaker1 { get; private set; }
    public string CertificateOverloadRelay { get; private set; }
    public string SiosLinkOverloadRelay { get; private set; }
    public string Comment { get; private set; }
    public string PowerFactorPercent { get; private set; }
    public string CurrentCapacity { get; private set; }
    public string InsideCabinetTemperature { get; private set; }
    public string MaximumLengthText { get; private set; }
    public IList<string> InfoAssumptionPoints1 { get; private set; }
    public IList<string> InfoAssumptionPoints2 { get; private set; }
    public IList<string> CalculationAssumptionPoints { get; private set; }
    public string MainLineLabel { get; private set; }
    public string DeltaCircuitLabel { get; private set; }

    /// <summary>
    /// Holds the numeric part of the star-delta inside cross section, filled from the result's
    /// CrossSectionInsideStarDelta.
    /// </summary>
    public string CrossSectionInsideMainLine { get; set;}
    public string IzInsideMainLine { get; private set; }

    public CalculationReportUlBase(IFeederUl feeder, CableDimensioningSavingResultUl cableDimensioningResult, ITextProvider textProvider)
        : base(feeder, cableDimensioningResult, textProvider)
    {
        // The base constructor does not set the culture, so it is set here, before any formatting.
        // A null culture makes the double.ToString calls fall back to the thread's current
        // culture.
        m_CurrentCulture = textProvider?.GetCurrentCulture();
        m_TextProvider = textProvider;
        InitTexts();

        if (m_Feeder?.AssociatedLoad != null)
        {
            InitAssociatedLoadProperties();

            double? fla = m_Feeder.AssociatedLoad.CurrentFla?.AsDouble();
            // A load without an FLA value leaves OverloadProtectionDeviceInA null.
            OverloadProtectionDeviceInA = CalculateOverloadProtection(fla);
        }

        // Without a result, cross sections, Iz values, certificate values and the comment all
        // remain null.
        if (cableDimensioningResult != null)
        {
            InitCableDimensioningResult(cableDimensioningResult);
        }
    }

    /// <summary>
    /// Set cross section unit - kcmil or AWG
    /// </summary>
    private static string SetCrossSectionUnit(string crossSection)
    {
        // The check is case-sensitive. Any description without "kcmil", including an empty one, is
        // reported as AWG.
        return crossSection.Contains("kcmil", StringComparison.InvariantCulture) ? "kcmil" : "AWG";
    }

    /// <summary>
    /// Get values for certificate-table
    /// </summary>
    private void GetCalculationTableValues()
    {
        // Every value is the deserialized string of one feeder property, and it becomes null when
        // Serializer.Instance is null. Only the certificate values pass through
        // CurrentCultureLinks; the Sios link values are used as stored.
        CertificateContactor = Serializer.Instance?.Deserialize<string>(m_Feeder.GetProperty(Constants.SerializedCertificateContactor));
        ContactorCertificateSios = CurrentCultureLinks(Serializer.Instance?.Deserialize<string>(m_Feeder.GetProperty((Constants.SerializedContactorCertificateSios))));

        SiosLinkBreaker1 = Serializer.Instance?.Deserialize<string>(m_Feeder.GetProperty((Constants.SerializedSiosLinkBreaker1)));
        CertificateBreaker1 = CurrentCultureLinks(Serializer.Instance?.Deserialize<string>(m_Feeder.GetProperty(Constants.SerializedCertificateBreaker1)));

        SiosLinkOverloadRelay = Serializer.Instance?.Deserialize<string>(m_Feeder.GetProperty((Constants.SerializedSiosLinkOverloadRelay)));
        CertificateOverloadRelay = CurrentCultureLinks(Serializer.Instance?.Deserialize<string>(m_Feeder.GetProperty((Constants.SerializedCertificateOverloadRelay))));

        // For a culture named "zh", the English comment property is read. Otherwise the key is
        // "SerializedComment" followed by the culture name, for example "SerializedCommentfr" for
        // culture "fr".
        Comment = Serializer.Instance?.Deserialize<string>((m_CurrentCulture?.Name == "zh" ? m_Feeder.GetProperty(Constants.SerializedCommentEn) : m_Feeder.GetProperty("SerializedComment" + m_CurrentCulture)));
    }

    /// <summary>
    /// String replacement for links in current culture format
    /// </summary>
    /// <param name="serializedLink">Link from .lf</param>
    /// <returns>Link in culture format</returns>
    private string CurrentCultureLinks(string serializedLink)
    {
        // Plain substring replacement: with culture "fr", ".../en/cert" becomes ".../fr/cert", and
        // any "/de" is rewritten the same way. A null link stays null.
        return serializedLink?.Replace("/en", "/" + m_CurrentCulture, StringComparison.InvariantCulture).Replace("/de", "/" + m_CurrentCulture, StringComparison.InvariantCulture);
    }

    /// <summary>
    /// Calculate overload protection
    /// </summary>
    private string CalculateOverloadProtection(double? fla)
    {
        if (fla.HasValue)
        {
            // Below the service factor threshold, the FLA is multiplied by the reduction constant
            // and rounded to two decimals. Otherwise the FLA is returned unchanged.
            if (m_Feeder.AssociatedLoad.ServiceFactor < UlConstants.ServiceFactorThreshold)
            {
                return Math.Round(UlConstants.CurrentReductionByServiceFactor * fla.Value, 2).ToString(m_CurrentCulture);
            }

            return fla?.ToString(m_CurrentCulture);
        }

        return null;
    }

    /// <summary>
    /// Init properties of associated load
    /// </summary>
    private void InitAssociatedLoadProperties()
    {
        // A missing outside cable or length yields "0". This line and the next use
        // CultureInfo.CurrentCulture rather than the report culture.
        CableLengthOutside = m_Feeder.AssociatedLoad.CableOutside?.Length?.AsDouble().ToString(CultureInfo.CurrentCulture) ?? 0d.ToString(CultureInfo.CurrentCulture);
        // The inside cable length is always the fixed CableData constant and does not depend on
        // the load.
        CableLengthInside = CableData.CABLE_LENGTH_INSIDE.ToString(CultureInfo.CurrentCulture);
        FlaValue = m_Feeder.AssociatedLoad.CurrentFla?.AsString(m_CurrentCulture, true);
        // The power factor is rounded to two decimals before formatting.
        PowerFactor = Math.Round(m_Feeder.AssociatedLoad.PowerFactor, 2).ToString(m_CurrentCulture);
        // The efficiency factor is shown as a percentage, so 0.5 becomes "50". The result is null
        // if the product is null.
        PowerFactorPercent = (m_Feeder.AssociatedLoad?.EfficiencyFactor * 100)?.ToString(m_CurrentCulture);
        // PowerFactorPercent is inserted into the localized template, so it must be computed
        // first.
        LoadPowerFactorValueText = m_TextProvider == null ? null : string.Format(m_CurrentCulture, m_TextProvider.GetText(nameof(LoadPowerFactorValueText)), PowerFactorPercent);
    }

    /// <summary>
    /// Init cross section
    /// </summary>
    /// <param name="cableDimensioningResult"></param>
    private void InitCrossSection(CableDimensioningSavingResultUl cableDimensioningResult)
    {
        string crossSectionInsideStarDeltaCircuitText = cableDimensioningResult.CrossSectionInsideStarDelta.GetDescription();
        string crossSectionInsideText = cableDimensioningResult.CrossSectionInside.GetDescription();
        string crossSectionOutsideText = cableDimensioningResult.CrossSectionOutside.GetDescription();
        // The regex takes the first run of digits, then optional dots or slashes, then digits.
        // "4/0 AWG" yields "4/0" and "250 kcmil" yields "250". An empty description gives an empty
        // string.
        CrossSectionOutside = !string.IsNullOrEmpty(crossSectionOutsideText) ? Regex.Match(crossSectionOutsideText, @"\d+\.*\/*\d*").Value : string.Empty;
        CrossSectionInside = !string.IsNullOrEmpty(crossSectionInsideText) ? Regex.Match(crossSectionInsideText, @"\d+\.*\/*\d*").Value : string.Empty;
        CrossSectionInsideMainLine = !string.IsNullOrEmpty(crossSectionInsideStarDeltaCircuitText) ? Regex.Match(crossSectionInsideStarDeltaCircuitText, @"\d+\.*\/*\d*").Value : string.Empty;
        // The unit text comes from the full description, not from the extracted number, and is
        // inserted into the localized "CrossSectionUl" template.
        CrossSectionOutsideUnit = m_TextProvider == null ? null : string.Format(m_CurrentCulture, m_TextProvider.GetText("CrossSectionUl".ToString(m_CurrentCulture)), SetCrossSectionUnit(crossSectionOutsideText));
        CrossSectionInsideUnit = m_TextProvider == null ? null : string.Format(m_CurrentCulture, m_TextProvider.GetText("CrossSectionUl".ToString(m_CurrentCulture)), SetCrossSectionUnit(crossSectionInsideText));
    }

    /// <summary>
    /// Init texts
    /// </summary>
    private void InitTexts()
    {
        // With no text provider, every label property and assumption list stays null.
        if (m_TextProvider == null)
        {
            return;
        }

        MaximumLengthValueText = m_TextProvider.GetText(nameof(MaximumLengthValueText));
        VoltageDropValueText = m_TextProvider.GetText(nameof(VoltageDropValueText));

        VoltageDropText = m_TextProvider.GetText(nameof(VoltageDropText));

        // A load service factor below 1.15 selects the standard text. A higher value, a missing
        // feeder or a missing load selects the high-service-factor text, because a lifted
        // comparison with null is false.
        OverloadProtectionInAmpsValueText = m_Feeder?.AssociatedLoad?.ServiceFactor < 1.15
            ? m_TextProvider.GetText(nameof(OverloadProtectionInAmpsValueText))
            : m_TextProvider.GetText("OverloadProtectionInAmpsValueTextHighServiceFactor");

        OverloadProtectionInAmpsText = m_TextProvider.GetText(nameof(OverloadProtectionInAmpsText));

        LoadPowerFactorText = m_TextProvider.GetText("PowerFactorCosPhi");
        UsableFusesText = m_TextProvider.GetText("UsableFuses");
        FuseClassText = m_TextProvider.GetText("FuseClass");

        LoadFeederCharacteristics = m_TextProvider.GetText(nameof(LoadFeederCharacteristics));
        CableCharacteristicsOutside = m_TextProvider.GetText(nameof(CableCharacteristicsOutside));
        CableCharacteristicsInside = m_TextProvider.GetText(nameof(CableCharacteristicsInside));
        Hint = m_TextProvider.GetText(nameof(Hint));

        FlaText = m_TextProvider.GetText(nameof(FlaText));
        IkminText = m_TextProvider.GetText(nameof(IkminText));
        IkmaxText = m_TextProvider.GetText(nameof(IkmaxText));
        OutputLengthText = m_TextProvider.GetText(nameof(OutputLengthText));
        InputLengthText = m_TextProvider.GetText(nameof(InputLengthText));
        CorrectionText = m_TextProvider.GetText(nameof(CorrectionText));
        ConductorTemperatureText = m_TextProvider.GetText("ConductorTemperature");
        // Each line of the multi-line text becomes one trimmed list entry. Trim also removes a
        // trailing '\r' left behind by "\r\n" line ends.
        InfoAssumptionPoints1 = m_TextProvider.GetText("InfoAssumptionUlPoints1").Split('\n').Select(x => x.Trim()).ToList();
        InfoAssumptionPoints2 = m_TextProvider.GetText("InfoAssumptionUlPoints2").Split('\n').Select(x => x.Trim()).ToList();
        CalculationAssumptionPoints = m_TextProvider.GetText(nameof(CalculationAssumptionPoints)).Split('\n').Select(p => p.Trim()).ToList();

        // These labels get a trailing colon appended here, so the resource texts themselves have
        // none.
        CableLength = m_TextProvider.GetText("CableLength_m") + ":";
        CurrentCapacity = m_TextProvider.GetText("CurrentCapacityUl");
        InsideCabinetTemperature = m_TextProvider.GetText(nameof(InsideCabinetTemperature));
        MaximumLengthText = m_TextProvider.GetText("MaximumLength");

        MainLineLabel = m_TextProvider.GetText("Cpd_MainLineText") + ":";
        DeltaCircuitLabel = m_TextProvider.GetText("Cpd_DeltaCircuitText") + ":";
    }

    /// <summary>
    /// Fills all result-based values in order, finishing with the certificate table values, which
    /// are therefore loaded only when a result exists.
    /// </summary>
    private void InitCableDimensioningResult(CableDimensioningSavingResultUl cableDimensioningResult)
    {
        // cross sections
        InitCrossSection(cableDimensioningResult);

        // Iz
        IzInside = cableDimensioningResult.CurrentCarryingCapacityInside.Round(1, MidpointRounding.ToZero).AsDouble().ToString(m_CurrentCulture);
        // The main-line value comes from the star-delta current carrying capacity. All three Iz
        // values are rounded to one decimal with MidpointRounding.ToZero before formatting.
        IzInsideMainLine = cableDimensioningResult.CurrentCarryingCapacityInsideStarDelta.Round(1, MidpointRounding.ToZero).AsDouble().ToString(m_CurrentCulture);
        IzOutside = cableDimensioningResult.CurrentCarryingCapacityOutside.Round(1, MidpointRounding.ToZero).AsDouble().ToString(m_CurrentCulture);

        // max length outside
        MaxLength = cableDimensioningResult.MaxLengthFromVoltageDrop.AsString(m_CurrentCulture, false);

        // voltage drop outside
        VoltageDropOutside = cableDimensioningResult.VoltageDrop.AsString(m_CurrentCulture, false);

        // Certificate, link and comment values are read from the feeder, not from the result, but
        // only here.
        GetCalculationTableValues();
    }
}
