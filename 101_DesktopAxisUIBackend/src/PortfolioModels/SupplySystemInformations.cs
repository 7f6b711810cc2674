/*
 * Describes a supply network by phase count, voltage and frequency as an immutable value compared
 * field by field.
 */
using Shared.Common.Infrastructure.Commons.NumericValue;

namespace Desktop.Axis.UI.Backend.PortfolioModels {
    public class SupplySystemInformations : System.IEquatable<SupplySystemInformations>
    {
        public int Phases { get; }
        public int Voltage { get; }
        public int Frequency { get; }

        /// <summary>
        /// Parameters come in the order voltage, phases, frequency, unlike the property order. For
        /// example, new SupplySystemInformations(400, 3, 50) gives Voltage 400, Phases 3 and
        /// Frequency 50.
        /// </summary>
        public SupplySystemInformations(int voltage, int phases, int frequency)
        {
            Phases = phases;
            Voltage = voltage;
            Frequency = frequency;
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as SupplySystemInformations);
        }

        /// <summary>
        /// A null other, or an object of another type passed through Equals(object), compares
        /// unequal.
        /// </summary>
        public bool Equals(SupplySystemInformations? other) {
            return other != null &&
                   Phases == other.Phases &&
                   Voltage == other.Voltage &&
                   Frequency == other.Frequency;
        }

        public override int GetHashCode()
        {
            return (((unchecked((-365984785 * -1521134295) + Phases.GetHashCode()) * -1521134295) + Voltage.GetHashCode()) * -1521134295) + Frequency.GetHashCode();
        }
    }
}
