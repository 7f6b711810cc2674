/*
 * Builds the legal notice document for IEC reports. It combines the disclaimer text from the
 * disclaimer service with a hint headline and an installation guideline note and its URL. The
 * layout is delegated to a helper at a fixed width of 600. The constructor without showHeadline
 * keeps the headline visible.
 */
using System.Collections.Generic;
using System.Linq;

using Siemens.Dalrilin.CableDimensioning.Common;

namespace Siemens.Dalrilin.CPD.Common.CalculationReport;

public class LegalCalculationIecReport : CalculationReportBase
{
    private const double m_Width = 600;

    private readonly IDisclaimerService m_DisclaimerService;
    /// <summary>
    /// This stays true unless the constructor that takes showHeadline sets it.
    /// </summary>
    private readonly bool m_ShowHeadline = true;

    public LegalCalculationIecReport(IFeederIec feeder, CableDimensioningSavingResult cableDimensioningResult, ITextProvider textProvider, IDisclaimerService disclaimerService)
        : base(feeder, cableDimensioningResult, textProvider)
    {
        m_DisclaimerService = disclaimerService;
        CreateFlowDocument();
    }

    public LegalCalculationIecReport(IFeederIec feeder, CableDimensioningSavingResult cableDimensioningResult, ITextProvider textProvider, IDisclaimerService disclaimerService, bool showHeadline)
        : base(feeder, cableDimensioningResult, textProvider)
    {
        m_DisclaimerService = disclaimerService;
        m_ShowHeadline = showHeadline;
        CreateFlowDocument();
    }

    internal override void CreateFlowDocument()
    {
        // The text is split at every '\r' and every '\n' separately, so "\r\n" line ends produce
        // an empty entry between lines. A null service or text gives an empty list.
        IEnumerable<string> disclaimerList = m_DisclaimerService?.GetDisclaimerTextIec()?.Split("\r\n".ToCharArray()) ?? Enumerable.Empty<string>();
        string headline = GetText("Hint");
        string note = GetText("LoadFeederInstallationGuidelinesNote");
        string noteUrl = GetText("LoadFeederInstallationGuidelinesNoteUrl");

        FlowDocumentInternal = ReportBaseLegalCalculationHelper.CreateLegalDoc(m_Width, m_ShowHeadline, disclaimerList, headline, note, noteUrl);
    }
}
