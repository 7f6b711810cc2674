/*
 * Section arguments for UL calculations: they add the power factor and the maximum terminal
 * temperature to the shared base fields and to their log text.
 */
using System.Globalization;
using System.Text;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;

namespace Siemens.Dalrilin.CableDimensioning.Calculation
{
    public class CableSectionSecificArgsUl : CableSectionSpecificArgsBase
    {
        public double CosPhi { get; set; }
        public UlTerminalTemperature MaxTerminalTemperature { get; set; }

        public CableSectionSecificArgsUl(
                                              int numbersOfCableInDuct,
                                              double ambientAirTemperature,
                                              int cableLength,
                                              double ratedCurrent,
                                              double cosPhi,
                                              UlTerminalTemperature maxTerminalTemperature,
                                              Section section)
            : base(
                      numbersOfCableInDuct,
                      ambientAirTemperature,
                      cableLength,
                      ratedCurrent,
                      section
                  )
        {
            CosPhi = cosPhi;
            MaxTerminalTemperature = maxTerminalTemperature;
        }

        /// <summary>
        /// Gives the same output as the base ToString, which already calls the overridden
        /// AddToStringBuilder.
        /// </summary>
        public override string ToString()
        {
            var str = new StringBuilder();
            AddToStringBuilder(str);
            return str.ToString();
        }

        /// <summary>
        /// Ignores a null builder and writes the base fields first, then MaxTerminalTemperature and
        /// CosPhi, each followed by ", ". CosPhi is printed unrounded in invariant culture, unlike
        /// the whole-number base values. Example: 0.85 gives "CosPhi=0.85, ".
        /// </summary>
        public override void AddToStringBuilder(StringBuilder? stringBuilder)
        {
            if (stringBuilder == null)
                return;
            base.AddToStringBuilder(stringBuilder);
            stringBuilder.Append("MaxTerminalTemperature=").Append(MaxTerminalTemperature.ToString()).Append(", ");
            stringBuilder.Append("CosPhi=").Append(CosPhi.ToString(CultureInfo.InvariantCulture)).Append(", ");
        }
    }
}
