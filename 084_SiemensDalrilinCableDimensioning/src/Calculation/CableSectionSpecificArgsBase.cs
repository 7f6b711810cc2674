/*
 * Shared per-section inputs (section, cables in the duct, ambient air temperature, cable length,
 * rated current) with their log text, extended by the IEC and UL argument classes.
 */
using System.Globalization;
using System.Text;
using Siemens.Dalrilin.CableDimensioning.Common;

namespace Siemens.Dalrilin.CableDimensioning.Calculation
{
    public class CableSectionSpecificArgsBase
    {
        public Section Section { get; set; }
        public int NumbersOfCableInDuct { get; set; }
        public double AmbientAirTemperature { get; set; }
        public int CableLength { get; set; }
        public double RatedCurrent { get; set; }
        /// <summary>
        /// Protected, so instances are created only through derived classes.
        /// </summary>
        protected CableSectionSpecificArgsBase
            (
                int numbersOfCableInDuct,
                double ambientAirTemperature,
                int cableLength,
                double ratedCurrent,
                Section section
             )
        {
            NumbersOfCableInDuct = numbersOfCableInDuct;
            AmbientAirTemperature = ambientAirTemperature;
            CableLength = cableLength;
            RatedCurrent = ratedCurrent;
            Section = section;
        }

        /// <summary>
        /// Calls the virtual AddToStringBuilder, so fields added by derived classes appear here
        /// too.
        /// </summary>
        public override string ToString()
        {
            var str = new StringBuilder();
            AddToStringBuilder(str);
            return str.ToString();
        }

        /// <summary>
        /// A null builder is ignored. Numbers are written with F0 in invariant culture, so 12.6 A
        /// appears as "Current=13". Every entry, including the last, ends with ", ".
        /// </summary>
        public virtual void AddToStringBuilder(StringBuilder? stringBuilder)
        {
            if (stringBuilder == null)
                return;

            stringBuilder.Append($"{Section.ToString()}: ");
            stringBuilder.Append("Current=").Append(RatedCurrent.ToString("F0", CultureInfo.InvariantCulture)).Append(", ");
            stringBuilder.Append("CableLength=").Append(CableLength.ToString("F0", CultureInfo.InvariantCulture)).Append(", ");
            stringBuilder.Append("AirTemperature=").Append(AmbientAirTemperature.ToString("F0", CultureInfo.InvariantCulture)).Append(", ");
            stringBuilder.Append("NumbersOfCableInDuct=").Append(NumbersOfCableInDuct.ToString("F0", CultureInfo.InvariantCulture)).Append(", ");
        }
    }
}
