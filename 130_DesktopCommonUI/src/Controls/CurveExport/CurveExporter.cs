using Cyravex.Base.Ui.Controls;
using Shared.Common.Infrastructure.Globalization;
using System.IO;
using System.Text;
namespace Desktop.Common.UI.Controls.CurveExport
{
    /// <summary>
    /// Exports the chart contained in the chart graphical control into a csv file.
    /// </summary>
    internal sealed class CurveExporter
    {
        private readonly Chart _chartControl;
        private readonly ISizerGlobalization _sizerGlobalization;
        private readonly TextWriter _writer;

        /// <param name="writer">The writer where the chart will be written to.</param>
        /// <param name="chartControl">The chart graphical control container.</param>
        public CurveExporter(TextWriter writer, Chart chartControl, ISizerGlobalization sizerGlobalization)
        {
            _chartControl = chartControl;
            _sizerGlobalization = sizerGlobalization;
            _writer = writer;
        }

        /// <summary>
        /// Translate an input value by using it's ToString method.
        /// If the input is null returns empty string.
        /// </summary>
        /// <param name="input">The element to be translated.</param>
        /// <returns>The string representation of the input or empty in case neither.</returns>
        private static string Translate(object? input)
        {
            if (input is null)
            {
                return string.Empty;
            }

            // Translated text controls supply their displayed Text instead of the control's
            // ToString.
            if (input is TranslatedText.TranslatedTextControl translatedText)
            {
                return translatedText.Text;
            }

            return input.ToString()!;
        }

        /// <summary>
        /// Translates the c# element id into a readable string.
        /// </summary>
        /// <param name="id">Unique c# based identifier that contains a language key.
        /// Ex: Id.TRANS_REACTIVE_LOAD</param>
        /// <returns>The translated identifier string.</returns>
        private string TranslateId(string id)
        {
            return _sizerGlobalization.GetTranslatedText(id, true);
        }

        /// <summary>
        /// Creates a list containing as many lines as specified. 
        /// Initially empty but with a very small default capacity ready to have content appended.
        /// StringBuilder does not ensure its own pre allocation of it's inner character buffer so we include it in the lines.
        /// </summary>
        /// <param name="maxLines">Number of lines.</param>
        /// <returns>The generated list of empty lines.</returns>
        private static List<StringBuilder> CreateLines(int maxLines)
        {
            var result = new List<StringBuilder>(maxLines);

            for (int i = 0; i < maxLines; ++i)
            {
                result.Add(new StringBuilder(128));
            }
            return result;
        }

        private static void WriteEmptyCells(List<StringBuilder> resultLines, int index)
        {
            for (int j = index; j < resultLines.Count; j++)
            {
                resultLines[j].Append(";;");
            }
        }

        private static void AppendLabelAndUnit(StringBuilder line, string label, string unit)
        {
            line.Append(label);
            line.Append(' ');
            line.Append(unit);
            line.Append(';');
        }

        public void Write()
        {
            // Any other SeriesSource type, including null, produces no output at all, not even the
            // header.
            if (_chartControl.SeriesSource is not IEnumerable<PointSeries> seriesSource)
            {
                return;
            }

            var yAxisNames = seriesSource.Select(x => x.AssociatedAxis).ToHashSet();
            // Only axes that some series refers to are kept. Two matching axes with the same Id
            // make ToDictionary throw ArgumentException.
            var axisYs = _chartControl.AxisY.OfType<Axis>().Where(x => yAxisNames.Contains(x.Id)).Select(x => new { x.Id, x.Label, x.Unit }).ToDictionary(x => x.Id, x => (Translate(x.Label), Translate(x.Unit)));

            var xAxisUnit = Translate(_chartControl.AxisX.Unit);
            var xAxisLabel = Translate(_chartControl.AxisX.Label);

            // Header comes first. Both passes enumerate seriesSource, so its order fixes which
            // column pair each series gets.
            WriteHeaderLine(xAxisLabel, xAxisUnit, axisYs, seriesSource);
            WriteSeries(seriesSource);
        }

        /// <summary>
        /// Writes the series into the line given by the constructor.
        /// </summary> 
        /// <param name="seriesSource">Series to be written in the line.</param>
        private void WriteSeries(IEnumerable<PointSeries> seriesSource)
        {
            // One row per point of the longest series. At least one series is required, since Max
            // throws InvalidOperationException on an empty sequence.
            var lines = CreateLines(seriesSource.Max(x => x.Points.Count()));

            foreach (var serie in seriesSource)
            {
                var lineIndex = 0;
                foreach (var point in serie.Points)
                {
                    // Each series owns two cells per row, X then Y. Interpolation formats with the
                    // current culture, and the semicolon separator keeps a decimal comma inside
                    // its cell.
                    lines[lineIndex].Append($"{point.X};{point.Y};");
                    ++lineIndex;
                }

                // Pads the rows this series has no points for, so the next series stays in its own
                // column pair. Example: series of 3 and 2 points give 3 rows, and the third ends
                // "x;y;;;".
                WriteEmptyCells(lines, lineIndex);
            }

            foreach (var line in lines)
            {
                _writer.WriteLine(line);
            }
        }

        /// <summary>
        /// Writes the header line which contains the key information for the chart. Series name, axis name and unit.
        /// </summary>
        private void WriteHeaderLine(string xAxisLabel, string xAxisUnit, Dictionary<string, (string Label, string Unit)> yAxisLabels, IEnumerable<PointSeries> seriesSource)
        {
            var lineOne = new StringBuilder(512);
            var lineTwo = new StringBuilder(1024);
            foreach (var serie in seriesSource)
            {
                lineTwo.Append(TranslateId(serie.Id));
                lineTwo.Append(';');
                // The second semicolon leaves the Y column of the name row empty, giving
                // "NameA;;NameB;;".
                lineTwo.Append(';');

                AppendLabelAndUnit(lineOne, xAxisLabel, xAxisUnit);
                // Every series' AssociatedAxis must match an Id in AxisY, otherwise the indexer
                // throws KeyNotFoundException.
                var currentAxisYProperties = yAxisLabels[serie.AssociatedAxis];
                AppendLabelAndUnit(lineOne, currentAxisYProperties.Label, currentAxisYProperties.Unit);
            }

            // Series names are written above the label and unit row, although they are built in
            // the second builder.
            _writer.WriteLine(lineTwo.ToString());
            _writer.WriteLine(lineOne.ToString());
        }
    }
}
