/*
 * Builds a WPF flow document for an IEC feeder that lists the calculation assumptions. If the
 * saved dimensioning result shows that the short-circuit step was skipped, a hint paragraph comes
 * before the list. The constructor stores the result and then builds the document right away.
 * CreateFlowDocument adds the hint first and the assumption region second, both into one styled
 * section, which becomes the document's only block.
 */
using System;
using System.Windows;
using System.Windows.Documents;

using Siemens.Dalrilin.CableDimensioning.Common;
using Section = System.Windows.Documents.Section;

namespace Siemens.Dalrilin.CPD.Common.CalculationReport;

public class AssumptionsCalculationReport : CalculationReportBase
{
    private readonly CableDimensioningSavingResult m_CableDimensioningResult;

    public AssumptionsCalculationReport(IFeederIec feeder, CableDimensioningSavingResult cableDimensioningResult, ITextProvider textProvider)
        : base(feeder, cableDimensioningResult, textProvider)
    {
        // The field is assigned before CreateFlowDocument runs, because the skip check reads it
        // during construction.
        m_CableDimensioningResult = cableDimensioningResult;
        CreateFlowDocument();
    }

    internal override void CreateFlowDocument()
    {
        FlowDocumentInternal = new FlowDocument();
        FlowDocumentInternal.ColumnWidth = CalculationReportBaseStyles.MinimumColumnWidth;

        var section = new Section();
        section.FontFamily = CalculationReportBaseStyles.Printing_FontFamily;
        section.FontSize = CalculationReportBaseStyles.FontSize;

        // The hint is added before the assumptions region so that it appears above the assumptions
        // heading.
        AddHintIfShortCircuitStepSkipped(section);

        ReportBaseHelper.CreateRegion_CalculationAssumptions(section, GetText("CalculationAssumptionHeader"), CalculationAssumptionPoints);

        FlowDocumentInternal.Blocks.Add(section);
    }

    private void AddHintIfShortCircuitStepSkipped(Section section)
    {
        // A null result, or a result that reports no skipped steps, adds no hint at all.
        if (m_CableDimensioningResult != null && m_CableDimensioningResult.SkipInfo.CalculationStepsSkipped)
        {
            bool isShortCicuitStepSkipped = false;
            m_CableDimensioningResult.SkipInfo.SkippedCalculationSteps.ForEach((step) =>
            {
                // Each skipped step name gets an ordinal, case-sensitive substring test. The |=
                // keeps the flag set once any step has matched.
                isShortCicuitStepSkipped |= step.StepName.Contains("ShortCircuitCalculationStepIec", StringComparison.Ordinal);
            });

            if (isShortCicuitStepSkipped)
            {
                CreateRegion_SkipShortcircuitCalculation(section);
            }
        }
    }

    private void CreateRegion_SkipShortcircuitCalculation(Section section)
    {
        string text = GetText("SkippedShortCircuitCalculationIecHint");
        section.Blocks.Add(new Paragraph(new Run(text)));
    }
}
