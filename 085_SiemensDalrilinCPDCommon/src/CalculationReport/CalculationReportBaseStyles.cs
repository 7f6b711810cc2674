/*
 * Shared layout constants for report flow documents: the base font size, column widths and the
 * Arial printing font that the report table and legal-document helpers use.
 */
using System.Windows;
using System.Windows.Media;

namespace Siemens.Dalrilin.CPD.Common.CalculationReport
{
    public static class CalculationReportBaseStyles
    {
        public static readonly double FontSize = 12;
        public static readonly double MinimumColumnWidth = 600;

        public static readonly double Printing_ColumWidth = 600;
        public static readonly FontFamily Printing_FontFamily = new FontFamily("Arial");
        public static readonly double Printing_TableColumnWidth = 300;
        public static readonly double Printing_TableColumnSpacer = 10;
    }
}
