/*
 * Pairs a country name with its supply system, lowest supply voltage and a default flag as one
 * immutable value that compares by all four.
 */
using Shared.Common.Infrastructure.Commons.NumericValue;
using System.Collections.Generic;

namespace Desktop.Axis.UI.Backend.PortfolioModels {
    public sealed class CountryPreselectionInformations : System.IEquatable<CountryPreselectionInformations> {
        /// <summary>
        /// isDefault is optional and falls back to false, so a caller that omits it builds a
        /// non-default entry.
        /// </summary>
        public CountryPreselectionInformations(string country, SupplySystemInformations supplySystemInformations, NumericInputValue lowestSupplyVoltage, bool isDefault = false) {
            Country = country;
            SupplySystem = supplySystemInformations;
            LowestSupplyVoltage = lowestSupplyVoltage;
            IsDefault = isDefault;
        }

        public string Country { get; }

        public SupplySystemInformations SupplySystem { get; }

        public NumericInputValue LowestSupplyVoltage { get; }

        public bool IsDefault { get; }

        public override bool Equals(object obj) {
            return Equals(obj as CountryPreselectionInformations);
        }

        public bool Equals(CountryPreselectionInformations other) {
            return other != null &&
                   Country == other.Country &&
                   EqualityComparer<SupplySystemInformations>.Default.Equals(SupplySystem, other.SupplySystem) &&
                   EqualityComparer<NumericInputValue>.Default.Equals(LowestSupplyVoltage, other.LowestSupplyVoltage) &&
                   IsDefault == other.IsDefault;
        }

        public override int GetHashCode() {
            // The EqualityComparer defaults hash a null Country, SupplySystem or voltage as 0
            // instead of throwing. IsDefault is in the hash, as it is in Equals, so the same
            // country with and without the flag makes two distinct values.
            return (((unchecked(-478227316 * -1521134295) + EqualityComparer<string>.Default.GetHashCode(Country)) * -1521134295 + EqualityComparer<SupplySystemInformations>.Default.GetHashCode(SupplySystem)) * -1521134295 + EqualityComparer<NumericInputValue>.Default.GetHashCode(LowestSupplyVoltage)) * -1521134295 + IsDefault.GetHashCode();
        }
    }

}
