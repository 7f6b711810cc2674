using System.Collections.Generic;
using System.Windows.Documents;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;

namespace Siemens.Dalrilin.CPD.Common.CalculationReport.Merges;

/// <summary>
///   Representing the report for the InfoBox in the UI.
///   Reports only data of the input feeder!
/// </summary>
public class InfoBoxTabUlReport : ReportUlBase
{
    private readonly IDisclaimerService m_DisclaimerService;
    private readonly IInfeedUl m_InfeedSettings;

    /// <summary>
    ///   Initializes a new instance of the <see cref="InfoBoxTabUlReport" /> class.
    /// </summary>
    /// <param name="feeder">The feeder.</param>
    /// <param name="result">The result.</param>
    /// <param name="textProvider">The text provider.</param>
    /// <param name="disclaimerService">The disclaimer service.</param>
    /// <param name="infeedSettings">The infeed settings.</param>
    public InfoBoxTabUlReport(IFeederUl feeder, CableDimensioningSavingResultUl result, ITextProvider textProvider, IDisclaimerService disclaimerService, IInfeedUl infeedSettings)
           : base(feeder, result, textProvider)
    {
        m_DisclaimerService = disclaimerService;
        m_InfeedSettings = infeedSettings;
    }

    /// <summary>
    ///   Creates the FlowDocument.
    /// </summary>
    internal override void CreateFlowDocument()
    {
        // Only the input feeder is reported; the four-argument Legal constructor is used, so the
        // headline is shown.
        var docs = new List<FlowDocument>
                   {
                       new InfoCalculationUlReport(m_Feeder, m_Result, m_TextProvider, m_InfeedSettings).FlowDocument,
                       new LegalCalculationUlReport(m_Feeder, m_Result, m_TextProvider, m_DisclaimerService).FlowDocument
                   };

        // Unlike ReportBase subclasses, this report assigns the m_FlowDocument field directly.
        m_FlowDocument = FlowDocumentHelpers.Merge(docs);
    }
}
