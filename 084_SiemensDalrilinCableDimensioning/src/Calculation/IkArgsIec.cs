/*
 * Input bundle for IkIec.Calculate: the candidate section results and section arguments, plus
 * feeder voltage, frequency, pole count, infeed short-circuit currents, return line and trip
 * current, with a log-text builder.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Siemens.Dalrilin.CableDimensioning.Common;

namespace Siemens.Dalrilin.CableDimensioning.Calculation
{
    public class IkArgsIec
    {
        public IEnumerable<CableDimSectionResult> SectionResults { get; set; } = null!;
        public IEnumerable<CableSectionSpecificArgsIec> SectionsSpecificArgs { get; set; } = null!;
        public int Voltage { get; set; }
        /// <summary>
        /// IkCalculationStepIec sets only InfeedIk3max of the three infeed values, so there
        /// InfeedIk1max and InfeedIk3min stay 0.
        /// </summary>
        public double InfeedIk3max { get; set; }
        public double InfeedIk1max { get; set; }
        public double InfeedIk3min { get; set; }
        public int Frequency { get; set; }
        public PoleCount PoleCountOfLoad { get; set; }
        public CurrentReturnLine CurrentReturnLine { get; set; }
        public double ShortCircuitTripCurrent { get; set; }

        /// <summary>
        /// Writes the values with F0 in invariant culture, then each section's fields. InfeedIk3min
        /// and SectionResults are not written, and SectionsSpecificArgs must be set because it is
        /// enumerated.
        /// </summary>
        public override string ToString()
        {
            var str = new StringBuilder();
            str.Append("Voltage=").Append(Voltage.ToString("F0", CultureInfo.InvariantCulture)).Append(", ");
            str.Append("Poles=" + PoleCountOfLoad.ToString() + ", ");
            str.Append("InfeedIk3max=").Append(InfeedIk3max.ToString("F0", CultureInfo.InvariantCulture)).Append(", ");
            str.Append("InfeedIk1max=").Append(InfeedIk1max.ToString("F0", CultureInfo.InvariantCulture)).Append(", ");
            str.Append("Frequency=").Append(Frequency.ToString("F0", CultureInfo.InvariantCulture)).Append(", ");
            str.Append("CurrentReturnLine=").Append(CurrentReturnLine.ToString()).Append(", ");
            str.Append("ShortCircuitTripCurrent=").Append(ShortCircuitTripCurrent.ToString("F0", CultureInfo.InvariantCulture)).Append(", ");
            foreach (var c in SectionsSpecificArgs)
                c.AddToStringBuilder(str);
            return str.ToString();
        }
    }
}
