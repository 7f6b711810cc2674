/*
 * Builds a printable table that compares the minimum and maximum short-circuit values of an IEC
 * feeder side by side. CreateFlowDocument runs once from the constructor and passes the localized
 * Ikmin and Ikmax headings, MinValues and MaxValues to CreateRegion_IkTable. That method lays out
 * a seven-column table and fills it in a fixed order: headline, then impedances and conductor
 * temperature, then net infeed R/X values, then final circuit R/X values, with empty rows between
 * the blocks. Every row helper appends a row, addresses it as Rows[i] and then increments i, so i
 * must equal the row count before each call.
 */
using System.Windows;
using System.Windows.Documents;
using Siemens.Dalrilin.CableDimensioning;
using static Siemens.Dalrilin.CableDimensioning.Calculation.IkResultIec;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.Sts;

namespace Siemens.Dalrilin.CPD.Common.CalculationReport
{
    public class IkDataCalculationReport : CalculationReportBase
    {
        /// <summary>
        /// These labels are shown on both the min side and the max side of each resistance and
        /// reactance row.
        /// </summary>
        private const string m_R0_mOhm = "R0 [mOhm]: ";
        private const string m_X0_mOhm = "X0 [mOhm]: ";
        private const string m_R1_mOhm = "R1 [mOhm]: ";
        private const string m_X1_mOhm = "X1 [mOhm]: ";
        /// <summary>
        /// These are the widths of the label and value columns of each half and of the gap between
        /// the halves. The remaining two columns use the shared spacer width.
        /// </summary>
        private const double m_Column0_Width = 200;
        private const double m_Column1_Width = 95;
        private const double m_Column2_MiddleSpacer_Width = 10;
        private const double m_Column3_Width = 200;
        private const double m_Column4_Width = 95;
        /// <summary>
        /// A span of 3 covers the label, spacer and value of one half. A span of 7 covers the whole
        /// table.
        /// </summary>
        private const int m_ColumSpan_3 = 3;
        private const int m_ColumSpan_7 = 7;
        private const int m_Cell_0 = 0;
        private const int m_Cell_2 = 2;

        public IkDataCalculationReport(IFeederIec feeder, CableDimensioningSavingResult cableDimensioningResult, ITextProvider textProvider)
            : base(feeder, cableDimensioningResult, textProvider)
        {
            CreateFlowDocument();
        }

        internal override void CreateFlowDocument()
        {
            FlowDocumentInternal = new FlowDocument
            {
                ColumnWidth = CalculationReportBaseStyles.MinimumColumnWidth
            };
            string headMin = GetText("IkminText");
            string headMax = GetText("IkmaxText");
            FlowDocumentInternal.Blocks.Add(CreateRegion_IkTable(headMin, headMax, MinValues, MaxValues));
        }

        private Section CreateRegion_IkTable(string headMin, string headMax, IkValues minValues, IkValues maxValues)
        {
            var section = new Section
            {
                FontFamily = CalculationReportBaseStyles.Printing_FontFamily,
                FontSize = CalculationReportBaseStyles.FontSize,
            };

            var table = new Table();
            // The column order is min label, spacer, min value, middle gap, max label, spacer, max
            // value. That makes seven columns, and the span constants must add up to this count.
            table.Columns.Add(new TableColumn { Width = new GridLength(m_Column0_Width) });
            table.Columns.Add(new TableColumn { Width = new GridLength(CalculationReportBaseStyles.Printing_TableColumnSpacer) });
            table.Columns.Add(new TableColumn { Width = new GridLength(m_Column1_Width) });
            table.Columns.Add(new TableColumn { Width = new GridLength(m_Column2_MiddleSpacer_Width) });

            table.Columns.Add(new TableColumn { Width = new GridLength(m_Column3_Width) });
            table.Columns.Add(new TableColumn { Width = new GridLength(CalculationReportBaseStyles.Printing_TableColumnSpacer) });
            table.Columns.Add(new TableColumn { Width = new GridLength(m_Column4_Width) });

            table.RowGroups.Add(new TableRowGroup());
            TableRowGroup rowGroup = table.RowGroups[0];
            // This row counter is shared by all helpers. With the sequence below the table ends
            // with 19 rows: headline 0, empty 1, impedance block 2 to 6, empty 7, infeed block 8
            // to 12, empty 13, final circuit block 14 to 18.
            int i = 0;
            AddHeadline(headMin, headMax, ref rowGroup, ref i);

            AddEmptyRow(ref rowGroup, ref i);

            AddIkValue(minValues, maxValues, ref rowGroup, ref i);

            AddEmptyRow(ref rowGroup, ref i);

            AddInfeedBg(minValues, maxValues, ref rowGroup, ref i);

            AddEmptyRow(ref rowGroup, ref i);

            AddCabinet(minValues, maxValues, ref rowGroup, ref i);

            section.Blocks.Add(table);
            return section;
        }

        private void AddInfeedBg(IkValues minValues, IkValues maxValues, ref TableRowGroup currentRowGroup, ref int i)
        {
            AddSectionHeadlineRow(NetInfeed, ref currentRowGroup, ref i);

            // Each value is formatted with the report culture before AddRow decides whether to
            // show it.
            AddRow(m_R0_mOhm, minValues.R0Infeed.ToString(GetCulture()), maxValues.R0Infeed.ToString(GetCulture()), ref currentRowGroup, ref i);
            AddRow(m_X0_mOhm, minValues.X0Infeed.ToString(GetCulture()), maxValues.X0Infeed.ToString(GetCulture()), ref currentRowGroup, ref i);
            AddRow(m_R1_mOhm, minValues.R1Infeed.ToString(GetCulture()), maxValues.R1Infeed.ToString(GetCulture()), ref currentRowGroup, ref i);
            AddRow(m_X1_mOhm, minValues.X1Infeed.ToString(GetCulture()), maxValues.X1Infeed.ToString(GetCulture()), ref currentRowGroup, ref i);
        }

        private void AddCabinet(IkValues minValues, IkValues maxValues, ref TableRowGroup currentRowGroup, ref int i)
        {
            // This block uses the InOut values of both sets under the FinalCircuit heading.
            AddSectionHeadlineRow(FinalCircuit, ref currentRowGroup, ref i);

            AddRow(m_R0_mOhm, minValues.R0InOut.ToString(GetCulture()), maxValues.R0InOut.ToString(GetCulture()), ref currentRowGroup, ref i);
            AddRow(m_X0_mOhm, minValues.X0InOut.ToString(GetCulture()), maxValues.X0InOut.ToString(GetCulture()), ref currentRowGroup, ref i);
            AddRow(m_R1_mOhm, minValues.R1InOut.ToString(GetCulture()), maxValues.R1InOut.ToString(GetCulture()), ref currentRowGroup, ref i);
            AddRow(m_X1_mOhm, minValues.X1InOut.ToString(GetCulture()), maxValues.X1InOut.ToString(GetCulture()), ref currentRowGroup, ref i);
        }

        private void AddIkValue(IkValues minValues, IkValues maxValues, ref TableRowGroup currentRowGroup, ref int i)
        {
            // The impedances and the temperature come from the same min and max sets. An empty row
            // separates the three impedances from the temperature, so this block writes five rows.
            AddRow(InfeedImpedance, minValues.Z1Infeed.ToString(GetCulture()), maxValues.Z1Infeed.ToString(GetCulture()), ref currentRowGroup, ref i);
            AddRow(FinalCircuitImpedance, minValues.Z1Machine.ToString(GetCulture()), maxValues.Z1Machine.ToString(GetCulture()), ref currentRowGroup, ref i);
            AddRow(LoopImpedance, minValues.Z1Loop.ToString(GetCulture()), maxValues.Z1Loop.ToString(GetCulture()), ref currentRowGroup, ref i);
            AddEmptyRow(ref currentRowGroup, ref i);
            AddRow(ConductorTemperatureText, minValues.ConductorTemperature.ToString(GetCulture()), maxValues.ConductorTemperature.ToString(GetCulture()), ref currentRowGroup, ref i);
        }

        private static void AddHeadline(string headMin, string headMax, ref TableRowGroup currentRowGroup, ref int i)
        {
            //##MinMax##Min##
            currentRowGroup.Rows.Add(new TableRow());
            currentRowGroup.Rows[i].Cells.Add(new TableCell(new Paragraph(new Underline(new Run(headMin)))));
            // The min heading spans columns 0 to 2. With the gap cell and the max heading spanning
            // columns 4 to 6, the row covers 3 + 1 + 3 = 7 columns.
            currentRowGroup.Rows[i].Cells[0].ColumnSpan = m_ColumSpan_3;

            //##Space##
            currentRowGroup.Rows[i].Cells.Add(new TableCell(new Paragraph(new Run(string.Empty))));

            //##Max##Max##
            currentRowGroup.Rows[i].Cells.Add(new TableCell(new Paragraph(new Underline(new Run(headMax)))));
            // Index 2 is the third cell object, not column 2, because the first cell already spans
            // three columns.
            currentRowGroup.Rows[i].Cells[2].ColumnSpan = m_ColumSpan_3;

            i++;
        }

        private static void AddEmptyRow(ref TableRowGroup currentRowGroup, ref int i)
        {
            currentRowGroup.Rows.Add(new TableRow());
            currentRowGroup.Rows[i].Cells.Add(new TableCell(new Paragraph(new Run(string.Empty))));
            // A single cell spanning all seven columns gives a blank line across the full width.
            currentRowGroup.Rows[i].Cells[m_Cell_0].ColumnSpan = m_ColumSpan_7;

            i++;
        }

        private void AddRow(string paramName, string ikMinValue, string ikMaxValue, ref TableRowGroup group, ref int i)
        {
            // Default if no CalcResult
            string strikMinValue = "-";
            string strikMaxValue = "-";

            // When Result is null both sides show "-" instead of the passed values, so a missing
            // calculation result still produces a complete table.
            if (Result != null)
            {
                strikMinValue = ikMinValue;
                strikMaxValue = ikMaxValue;
            }

            //##R0 [mOhm]: ######R0 [mOhm]: ##
            group.Rows.Add(new TableRow());
            // Seven cells are added, one per column: label, empty spacer, min value, gap, the same
            // label again, empty spacer, max value.
            group.Rows[i].Cells.Add(new TableCell(new Paragraph(new Run(paramName))));
            group.Rows[i].Cells.Add(new TableCell(new Paragraph(new Run(string.Empty))));
            group.Rows[i].Cells.Add(new TableCell(new Paragraph(new Run(strikMinValue))));
            //##Space##
            group.Rows[i].Cells.Add(new TableCell(new Paragraph(new Run(string.Empty))));
            group.Rows[i].Cells.Add(new TableCell(new Paragraph(new Run(paramName))));
            group.Rows[i].Cells.Add(new TableCell(new Paragraph(new Run(string.Empty))));
            group.Rows[i].Cells.Add(new TableCell(new Paragraph(new Run(strikMaxValue))));

            i++;
        }

        private static void AddSectionHeadlineRow(string headline, ref TableRowGroup group, ref int i)
        {
            group.Rows.Add(new TableRow());
            group.Rows[i].Cells.Add(new TableCell(new Paragraph(new Run(headline))));
            // This uses the same layout as the headline: the heading is repeated over both halves,
            // with a gap cell between them.
            group.Rows[i].Cells[0].ColumnSpan = m_ColumSpan_3;

            //##Space##
            group.Rows[i].Cells.Add(new TableCell(new Paragraph(new Run(string.Empty))));

            group.Rows[i].Cells.Add(new TableCell(new Paragraph(new Run(headline))));
            group.Rows[i].Cells[2].ColumnSpan = m_ColumSpan_3;

            i++;
        }
    }
}
