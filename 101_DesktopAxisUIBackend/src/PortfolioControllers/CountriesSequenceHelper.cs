/*
 * Orders country preselection entries so that a fixed set of region names comes first, in a set
 * order, followed by all other entries sorted by country name. A fixed slot with no matching input
 * keeps a placeholder built from the default supply system.
 */
using Desktop.Axis.UI.Backend.PortfolioModels;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Axis.UI.Backend.PortfolioControllers
{
    public static class CountriesSequenceHelper
    {
        /// <summary>
        /// The order of this array sets the order of the leading entries in the result.
        /// </summary>
        private static readonly string[] countries = new[]
        {
            "", "Europe", "USA", "China", "Russian/ Eurasian Custom Union", "Australia", "Africa",
        };

        /// <summary>
        /// All placeholders share one default supply system object and take their voltage input
        /// from its Voltage, with the last flag false.
        /// </summary>
        private static List<CountryPreselectionInformations> CreateFristPartofListWithDummyData()
        {
            var result = new List<CountryPreselectionInformations>();

            var defaultSupplySystem = ModelFactory.CreateDefaultSupplySystem();

            foreach (var country in countries)
            {
                result.Add(new CountryPreselectionInformations(
                    country,
                    defaultSupplySystem,
                    new NumericInputValue(new SZDouble(defaultSupplySystem.Voltage), UnitGroupId.Voltage, false),
                    false));
            }

            return result;
        }

        /// <summary>
        /// The input is enumerated once per fixed slot and again by Except, and the returned
        /// sequence is lazy.
        /// </summary>
        public static IEnumerable<CountryPreselectionInformations> SortAndAddDefault(
            this IEnumerable<CountryPreselectionInformations> countryPreselectionInformations)
        {
            var firstPartOfElements = CreateFristPartofListWithDummyData();

            // For each slot, the first input entry with the same Country replaces the placeholder,
            // and the break stops later entries with that Country from being placed.
            for(int i = 0; i < firstPartOfElements.Count; i++)
            {
                foreach (var countryPreselectionInformation in countryPreselectionInformations)
                {
                    if (firstPartOfElements[i].Country == countryPreselectionInformation.Country)
                    {
                        firstPartOfElements[i] = countryPreselectionInformation;
                        break;
                    }
                }
            }

            // Except uses the type's default equality to drop entries already placed in the
            // leading list, returns only distinct elements, and the rest are ordered by Country.
            var sortedLast = countryPreselectionInformations.Except(firstPartOfElements).OrderBy(x => x.Country);

            return firstPartOfElements.Concat(sortedLast);
        }
    }
}
