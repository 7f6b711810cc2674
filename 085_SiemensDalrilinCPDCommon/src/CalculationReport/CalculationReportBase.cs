/*
 * Gathers the labels and values that a short-circuit and cable-dimensioning calculation report for
 * an IEC feeder displays. The constructor passes the feeder, result and text provider to
 * ReportBase. It then loads the localized labels. If the feeder has an associated load, it fills
 * the cable lengths and the infobox details: certificate, link and comment. If a dimensioning
 * result is given, it copies cross-sections, current capacities, maximum length and short-circuit
 * values from it. Impedances are multiplied by 1000 and rounded to two places into MinValues and
 * MaxValues, which this class owns, to match the [mOhm] units named in the impedance labels.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Plugin.Product.LoadFeeder2;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common.FootNotes;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Logger;

namespace Siemens.Dalrilin.CPD.Common.CalculationReport
{
    public class CalculationReportBase : ReportBase
    {
        /// <summary>
        /// Factor applied to every impedance component in ConvertTomOmh, e.g. 0.0025 becomes 2.5,
        /// matching the " [mOhm]" suffix that InitTexts adds to the impedance labels.
        /// </summary>
        private const int m_MOhm = 1000;
        /// <summary>
        /// Decimal places kept after scaling, e.g. 0.01234 × 1000 = 12.34.
        /// </summary>
        private const int m_RoundOffDigits = 2;

        /// <summary>
        /// Text, not a number: the outside length is formatted with the current culture, and it
        /// stays null when the feeder has no associated load.
        /// </summary>
        public string CableLengthOutside { get; set; }
        public double CrossSectionOutside { get; set; }
        public double IzOutside { get; set; }
        public double MaxLength { get; set; }

        /// <summary>
        /// Unlike the outside length, the inside length is not read from the feeder; the
        /// constructor sets it from the constant CableData.CABLE_LENGTH_INSIDE.
        /// </summary>
        public string CableLengthInside { get; set; }
        public double CrossSectionInside { get; set; }
        public double IzInside { get; set; }

        /// <summary>
        /// Holds the same object as the dimensioning result's IkResult, so the roundings done in
        /// InitCableDimensioningResult also show in that result.
        /// </summary>
        public IkResultIec? Result { get; set; }

        public string CableCharacteristicsOutside { get; private set; }
        public string CableCharacteristicsInside { get; private set; }
        public string Hint { get; private set; }

        public string IkminText { get; private set; }
        public string IkmaxText { get; private set; }

        /// <summary>
        /// Created empty and filled in place by ConvertTomOmh; without an IkResult both keep the
        /// default values of a new IkValues.
        /// </summary>
        public IkResultIec.IkValues MinValues { get; } = new IkResultIec.IkValues();

        public IkResultIec.IkValues MaxValues { get; } = new IkResultIec.IkValues();
        public string OutputLengthText { get; set; }
        public string CrossSectionOutsideText { get; set; }
        public string InputLengthText { get; set; }
        public string CorrectionText { get; set; }
        public string ConductorTemperatureText { get; private set; }

        public CalculationReportBase(IFeederIec feeder,
                                     CableDimensioningSavingResult? cableDimensioningResult,
                                     ITextProvider? textProvider
            )
            : base(feeder, cableDimensioningResult, textProvider)
        {
            // Keeps the provider that InitTexts and the Init methods below read through the
            // TextProvider field.
            TextProvider = textProvider;
            // Labels are loaded first, before any value is filled; without a text provider they
            // all stay null.
            InitTexts();
            // Lengths and infobox details need the associated load; without one,
            // CableLengthOutside, CableLengthInside, CertificateNumber, SiosLink and Comment stay
            // null.
            if (FeederIec != null && FeederIec.AssociatedLoad != null )
            {
                // A missing outside cable or length falls back to 0.0, which appears as "0" in the
                // current culture.
                CableLengthOutside = (FeederIec.AssociatedLoad.CableOutside?.Length?.AsDouble() ?? 0.0).ToString(CultureInfo.CurrentCulture);
                CableLengthInside = CableData.CABLE_LENGTH_INSIDE.ToString(CultureInfo.CurrentCulture);
                InitInfoboxDetails(textProvider);
            }

            // Without a dimensioning result, cross-sections, capacities, MaxLength and Result keep
            // their defaults.
            if (cableDimensioningResult != null)
            {
                InitCableDimensioningResult(cableDimensioningResult);
            }
        }

        /// <summary>
        /// Reads every fixed label from the text provider; with no provider it returns at once and
        /// all these properties remain null.
        /// </summary>
        private void InitTexts()
        {
            if (TextProvider == null)
            {
                return;
            }

            CableCharacteristicsOutside = TextProvider.GetText("CableCharacteristicsOutside");
            CableCharacteristicsInside = TextProvider.GetText("CableCharacteristicsInside");
            Hint = TextProvider.GetText("Hint");
            IkminText = TextProvider.GetText("IkminText");
            IkmaxText = TextProvider.GetText("IkmaxText");
            OutputLengthText = TextProvider.GetText("OutputLengthText");
            InputLengthText = TextProvider.GetText("InputLengthText");
            CorrectionText = TextProvider.GetText("CorrectionText");
            ConductorTemperatureText = TextProvider.GetText("ConductorTemperature");
            // Multi-line resources are split on '\n' and each piece is trimmed, so a trailing '\r'
            // from "\r\n" endings is removed; a blank line still becomes an empty entry.
            InfoAssumptionPoints = TextProvider.GetText("InfoAssumptionPoints").Split('\n').Select(x => x.Trim()).ToList();
            CalculationAssumptionPoints = TextProvider.GetText("CalculationAssumptionPoints").Split('\n').Select(p => p.Trim()).ToList();
            // Labels shown in front of a value get a trailing colon here; the impedance labels
            // below also get the " [mOhm]" unit.
            CableLength = $"{TextProvider.GetText("CableLength_m")}:";
            CableInside = $"{TextProvider.GetText("CableInside")}:";
            CableOutside = $"{TextProvider.GetText("CableOutside")}:";
            NetInfeed = $"{TextProvider.GetText("NetInfeed")}:";
            CrossSection = TextProvider.GetText("CrossSection");
            CurrentCapacity = TextProvider.GetText("CurrentCapacity");
            MaximumLength = TextProvider.GetText("MaximumLength");
            ShortCircuitProtection = TextProvider.GetText("Cpd_ShortCircuitProtection");

            FinalCircuit = $"{TextProvider.GetText("FinalCircuit")}:";
            FinalCircuitImpedance = $"{TextProvider.GetText("FinalCircuitImpedance")} [mOhm]:";
            LoopImpedance = $"{TextProvider.GetText("LoopImpedance")} [mOhm]:";
            InfeedImpedance = $"{TextProvider.GetText("InfeedImpedance")} [mOhm]:";

            MainLineLabel = $"{TextProvider.GetText("Cpd_MainLineText")}:";
            DeltaCircuitLabel = $"{TextProvider.GetText("Cpd_DeltaCircuitText")}:";
        }

        public string CableLength { get; private set; }
        public string CrossSection { get; private set; }
        public string CurrentCapacity { get; private set; }
        public string MaximumLength { get; private set; }
        public string CableInside { get; private set; }
        public string FinalCircuit { get; private set; }
        public string FinalCircuitImpedance { get; private set; }
        public string LoopImpedance { get; private set; }
        public string InfeedImpedance { get; private set; }
        public string CableOutside { get; private set; }
        public string NetInfeed { get; private set; }
        public IList<string> InfoAssumptionPoints { get; private set; }
        public IList<string> CalculationAssumptionPoints { get; private set; }


        public string ShortCircuitProtection { get; private set; }
        public string CertificateNumber { get; private set; }
        public string Comment { get; private set; }
        public string SiosLink { get; private set; }

        public string MainLineLabel { get; private set; }
        public string DeltaCircuitLabel { get; private set; }
        public double CrossSectionInsideMainLine { get; set; }
        public double IzInsideMainLine { get; private set; }

        /// <summary>
        /// Copies cross-sections, current-carrying capacities and maximum length from the result.
        /// If a short-circuit result is present, it stores it, rounds its currents, and scales its
        /// impedances into MinValues and MaxValues.
        /// </summary>
        private void InitCableDimensioningResult(CableDimensioningSavingResult cableDimensioningResult)
        {
            CrossSectionInside = cableDimensioningResult.CrossSectionInside.AsDouble();
            CrossSectionInsideMainLine = cableDimensioningResult.CrossSectionInsideStarDelta.AsDouble();
            CrossSectionOutside = cableDimensioningResult.CrossSectionOutside.AsDouble();
            // Capacities are rounded to one decimal with MidpointRounding.ToZero before being
            // turned into doubles.
            IzInside = cableDimensioningResult.CurrentCarryingCapacityInside.Round(1, MidpointRounding.ToZero).AsDouble();
            IzInsideMainLine = cableDimensioningResult.CurrentCarryingCapacityInsideStarDelta.Round(1, MidpointRounding.ToZero).AsDouble();
            IzOutside = cableDimensioningResult.CurrentCarryingCapacityOutside.Round(1, MidpointRounding.ToZero).AsDouble();
            MaxLength = cableDimensioningResult.MaxLengthFromVoltageDropOutside.AsDouble().RoundDown();

            if (cableDimensioningResult.IkResult != null)
            {
                Result = cableDimensioningResult.IkResult;
                // Math.Round with no mode rounds halves to even, e.g. 1234.5 becomes 1234 and
                // 1235.5 becomes 1236.
                Result.IkMin = Math.Round(Result.IkMin);
                Result.IkMax = Math.Round(Result.IkMax);
                Result.TrippingCurrent = Math.Round(Result.TrippingCurrent);

                ConvertTomOmh(MinValues, cableDimensioningResult.IkResult.MinValues);
                ConvertTomOmh(MaxValues, cableDimensioningResult.IkResult.MaxValues);
            }

            // The note about the outside cross-section appears only when the outside section is
            // smaller than the inside one; otherwise the text is empty.
            CrossSectionOutsideText = cableDimensioningResult.IsOutsideSmallerThanInside
                                          ? TextProvider.GetText("CrossSectionOutsideText")
                                          : string.Empty;
        }

        /// <summary>
        /// Fills certificate number, link and comment from the feeder's additional info; nothing is
        /// set when that info is null.
        /// </summary>
        private void InitInfoboxDetails(ITextProvider? textProvider)
        {
            if (FeederIec?.AdditionalInfo != null)
            {
                var additionalInfo = FeederIec.AdditionalInfo;
                CertificateNumber = ValidateAdditionalDetails(additionalInfo, "CertificateNumber");
                // With no certificate number the fixed "SiosLinkValue" text is used. Otherwise the
                // SiosLink property is read, and every "/de" in it is replaced with "/" plus the
                // current culture name, e.g. "/de" becomes "/en-US". A null link stays null.
                SiosLink = string.IsNullOrEmpty(CertificateNumber)
                               ? TextProvider.GetText("SiosLinkValue")
                               : ValidateAdditionalDetails(additionalInfo, "SiosLink")?.Replace("/de",
                                     "/" + textProvider?.GetCurrentCulture(), StringComparison.Ordinal);
                Comment = CommentFootnoteHelper.GetCompleteCommentAndFootnoteString(FeederIec, textProvider);
            }
        }

        /// <summary>
        /// Writes each impedance component of values, times 1000 and rounded to two places, into
        /// currentValues. ConductorTemperature is copied unchanged. A null source leaves the target
        /// as it was.
        /// </summary>
        private static void ConvertTomOmh(IkResultIec.IkValues currentValues, IkResultIec.IkValues values)
        {
            if (values != null)
            {
                currentValues.Z0Loop = Math.Round(values.Z0Loop * m_MOhm, m_RoundOffDigits);
                currentValues.Z1Loop = Math.Round(values.Z1Loop * m_MOhm, m_RoundOffDigits);

                currentValues.R0Infeed = Math.Round(values.R0Infeed * m_MOhm, m_RoundOffDigits);
                currentValues.R0InsideAfterContactor = Math.Round(values.R0InsideAfterContactor * m_MOhm, m_RoundOffDigits);
                currentValues.R0Outside = Math.Round(values.R0Outside * m_MOhm, m_RoundOffDigits);

                currentValues.R1Infeed = Math.Round(values.R1Infeed * m_MOhm, m_RoundOffDigits);
                currentValues.R1InsideAfterContactor = Math.Round(values.R1InsideAfterContactor * m_MOhm, m_RoundOffDigits);
                currentValues.R1Outside = Math.Round(values.R1Outside * m_MOhm, m_RoundOffDigits);

                currentValues.X0Infeed = Math.Round(values.X0Infeed * m_MOhm, m_RoundOffDigits);
                currentValues.X0InsideAfterContactor = Math.Round(values.X0InsideAfterContactor * m_MOhm, m_RoundOffDigits);
                currentValues.X0Outside = Math.Round(values.X0Outside * m_MOhm, m_RoundOffDigits);

                currentValues.X1Infeed = Math.Round(values.X1Infeed * m_MOhm, m_RoundOffDigits);
                currentValues.X1InsideAfterContactor = Math.Round(values.X1InsideAfterContactor * m_MOhm, m_RoundOffDigits);
                currentValues.X1Outside = Math.Round(values.X1Outside * m_MOhm, m_RoundOffDigits);

                currentValues.ConductorTemperature = values.ConductorTemperature;
                currentValues.Z1Infeed = Math.Round(values.Z1Infeed * m_MOhm, m_RoundOffDigits);
                currentValues.Z1Machine = Math.Round(values.Z1Machine * m_MOhm, m_RoundOffDigits);

                currentValues.R0InOut = Math.Round(values.R0InOut * m_MOhm, m_RoundOffDigits);
                currentValues.R1InOut = Math.Round(values.R1InOut * m_MOhm, m_RoundOffDigits);
                currentValues.X0InOut = Math.Round(values.X0InOut * m_MOhm, m_RoundOffDigits);
                currentValues.X1InOut = Math.Round(values.X1InOut * m_MOhm, m_RoundOffDigits);
            }
        }

        /// <summary>
        /// Looks up a public property by name on the runtime type of the info object. A missing
        /// property yields an empty string. A present property is cast to string, so a null value
        /// gives null and a value that is not a string throws InvalidCastException.
        /// </summary>
        private static string ValidateAdditionalDetails(IAdditionalFeederInfo additionalInfo, string info)
        {
            return additionalInfo?.GetType().GetProperty(info) == null
                       ? string.Empty
                       : (string)additionalInfo.GetType().GetProperty(info)?.GetValue(additionalInfo);
        }
    }
}
