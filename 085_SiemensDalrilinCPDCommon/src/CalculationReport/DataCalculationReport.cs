/*
 * Builds a flow document with one table for an IEC feeder. The table shows the minimum and maximum
 * short-circuit current at the load, the short-circuit protection setting and the tripping time.
 * The constructor builds the document right away. Each value shows "-" when there is no result.
 * For user-defined and power-supply loads, the current labels switch to single-phase or
 * pole-dependent symbols.
 */
using System.Windows;
using System.Windows.Documents;

using Siemens.Dalrilin.CableDimensioning.Common;

using Cyravex.Plugin.Product.LoadFeeder;
using Section = System.Windows.Documents.Section;

namespace Siemens.Dalrilin.CPD.Common.CalculationReport;

public class DataCalculationReport : CalculationReportBase
{
    public DataCalculationReport(IFeederIec feeder, CableDimensioningSavingResult cableDimensioningResult, ITextProvider textProvider)
        : base(feeder, cableDimensioningResult, textProvider)
    {
        CreateFlowDocument();
    }

    internal override void CreateFlowDocument()
    {
        FlowDocumentInternal = new FlowDocument { ColumnWidth = CalculationReportBaseStyles.MinimumColumnWidth };

        var contentSection = new Section
                             {
                                 FontFamily = CalculationReportBaseStyles.Printing_FontFamily,
                                 FontSize = CalculationReportBaseStyles.FontSize
                             };

        CreateRegion_CalculationData(contentSection);

        FlowDocumentInternal.Blocks.Add(contentSection);
    }

    private void CreateRegion_CalculationData(Section section)
    {
        var table = new Table();
        // The three columns are label, spacer and value, using the shared printing widths.
        table.Columns.Add(new TableColumn { Width = new GridLength(CalculationReportBaseStyles.Printing_TableColumnWidth) });
        table.Columns.Add(new TableColumn { Width = new GridLength(CalculationReportBaseStyles.Printing_TableColumnSpacer) });
        table.Columns.Add(new TableColumn { Width = new GridLength(CalculationReportBaseStyles.Printing_TableColumnWidth) });
        table.RowGroups.Add(new TableRowGroup());
        TableRowGroup rowGroup = table.RowGroups[0];
        int currentRow = 0;

        // These placeholders stay in place when Result is null, so the table always has all four
        // rows.
        string ikValue = "-";
        string ikMaxValue = "-";
        string shortCircuitProtectionValue = "-";
        string tripTimeValue = "-";

        if (Result != null)
        {
            ikValue = Result.IkMin.ToString(GetCulture());
            ikMaxValue = Result.IkMax.ToString(GetCulture());
            // The tolerance text is appended directly after the tripping current.
            shortCircuitProtectionValue = Result.TrippingCurrent.ToString(GetCulture()) + GetText("Tolerance20PercentText");
            // The tripping time is shown as an upper bound, prefixed with "<".
            tripTimeValue = "<" + Result.TrippingTime.ToString(GetCulture());
        }

        string ikmin = GetText("Ikmin");
        string ikmax = GetText("Ikmax");

        // Only user-defined or power-supply loads switch to Ik1min and to the pole-dependent
        // maximum symbol; every other load keeps Ikmin and Ikmax.
        if (FeederIec?.AssociatedLoad?.IsUserDefinedLoad == true || FeederIec?.AssociatedLoad?.IsPowerSupplyLoad == true)
        {
            ikmin = GetText("Ik1min");
            ikmax = GetIkMaxString(FeederIec.AssociatedLoad.Pole);
        }

        // The chosen current symbol fills the row label template. All four rows share one row
        // counter passed by reference.
        ReportBaseHelper.AddRow(rowGroup, GetText("IkminAtLoad", ikmin), ikValue, ref currentRow);
        ReportBaseHelper.AddRow(rowGroup, GetText("IkmaxAtLoad", ikmax), ikMaxValue, ref currentRow);
        ReportBaseHelper.AddRow(rowGroup, GetText("Cpd_ShortCircuitProtection"), shortCircuitProtectionValue, ref currentRow);
        ReportBaseHelper.AddRow(rowGroup, GetText("TrippingTimeText"), tripTimeValue, ref currentRow);

        section.Blocks.Add(table);
    }

    private string GetIkMaxString(Poles pole)
    {
        // One pole, or one pole plus neutral, gives Ik1max. Any other pole value gives Ik3max.
        return pole is Poles.One or Poles.OnePlusNeutral ? GetText("Ik1max") : GetText("Ik3max");
    }
}
