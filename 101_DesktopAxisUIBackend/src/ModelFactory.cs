using System;
using Desktop.Axis.UI.Backend.PortfolioModels;
using Shared.Axis.DomainModel.PortfolioSelection;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NumericValue;

namespace Desktop.Axis.UI.Backend
{
    /// <summary>
    /// Provides factory methods for creating backend model objects from string representations and domain models.
    /// </summary>
    public static class ModelFactory
    {
        /// <summary>
        /// Creates a <see cref="SupplySystemInformations"/> instance from a supply system string.
        /// </summary>
        /// <param name="supplySystemString">The supply system string.</param>
        /// <returns>The created <see cref="SupplySystemInformations"/> instance, or null if parsing fails.</returns>
        public static SupplySystemInformations? CreateSuplySystemInformationsFromString(string supplySystemString)
        {
            // Null or empty input yields null rather than the default supply.
            if (string.IsNullOrEmpty(supplySystemString))
            {
                return null;
            }

            // The input must be exactly three space-separated tokens, for example "400V 3AC 50Hz"
            // giving 400 volts, 3 phases and 50 hertz; double spaces make extra tokens and fail.
            var parts = supplySystemString.Split(' ');
            if (parts.Length != 3)
            {
                return null;
            }

            // Unit suffixes are removed case-insensitively, so "400v" and "400V" both parse; any
            // other leftover text fails the parse and returns null.
            if (!int.TryParse(parts[0].ToLower().Replace("v", string.Empty), out int volt) ||
                !int.TryParse(parts[1].ToLower().Replace("ac", string.Empty), out int phases) ||
                !int.TryParse(parts[2].ToLower().Replace("hz", string.Empty), out int frequency))
            {
                return null;
            }

            return new SupplySystemInformations(volt, phases, frequency);
        }

        /// <summary>
        /// Creates a <see cref="ProductCertificates"/> enum from a string of product certificates.
        /// </summary>
        /// <param name="productCertificatesString">The product certificates string.</param>
        /// <returns>The resulting <see cref="ProductCertificates"/> value.</returns>
        public static ProductCertificates CreateProductCertificatesFromString(string productCertificatesString)
        {
            ProductCertificates productCertificates = ProductCertificates.None;
            // Null or empty input gives None.
            if (string.IsNullOrEmpty(productCertificatesString))
            {
                return productCertificates;
            }

            // Space, comma and pipe all separate entries, and empty entries from repeated
            // separators are dropped.
            var split = productCertificatesString.Split(new[] { ' ', ',', '|' }, StringSplitOptions.RemoveEmptyEntries);
            if (split.Length != 0)
            {
                foreach (var item in split)
                {
                    // Matching is exact and case-sensitive; unknown tokens are ignored and
                    // repeated tokens only set the same flag again.
                    switch (item)
                    {
                        case "CE":
                            productCertificates |= ProductCertificates.CE;
                            break;

                        case "UL-R/CSA":
                            productCertificates |= ProductCertificates.ULR_CSA;
                            break;

                        case "CCC/CEL":
                            productCertificates |= ProductCertificates.CCC_CEL;
                            break;

                        case "EAC":
                            productCertificates |= ProductCertificates.EAC;
                            break;

                        case "KC":
                            productCertificates |= ProductCertificates.KC;
                            break;
                    }
                }
            }

            return productCertificates;
        }

        /// <summary>
        /// Creates a <see cref="CountryPreselectionInformations"/> instance from domain country preselection data.
        /// </summary>
        /// <param name="countryPreselections">The domain model for country preselections.</param>
        /// <returns>The created <see cref="CountryPreselectionInformations"/> instance, or null if parsing fails.</returns>
        public static CountryPreselectionInformations? CreateCountryPreselectionInformations(IPortSelCountryPreselections countryPreselections)
        {
            string countryName = countryPreselections.CountryName;

            // A country whose standard supply string does not parse yields no preselection at all.
            var supplySystem = CreateSuplySystemInformationsFromString(countryPreselections.StandardSupplySystem);
            if (supplySystem == null)
            {
                return null;
            }

            // When the country gives no lowest voltage, the standard supply voltage is used, e.g.
            // 400 from "400V 3AC 50Hz".
            int lowestSupplyVoltage = countryPreselections.LowestSupplyVoltage ?? supplySystem.Voltage;

            return new CountryPreselectionInformations(
                    countryName,
                    supplySystem,
                    new NumericInputValue(new Siemens.Sizer.Significance.SZDouble(lowestSupplyVoltage), Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Voltage, false),
                    isDefault: false);
        }

        /// <summary>
        /// Creates a default <see cref="CountryPreselectionInformations"/> instance.
        /// </summary>
        /// <returns>The created <see cref="CountryPreselectionInformations"/> instance.</returns>
        public static CountryPreselectionInformations CreateDefaultCountryPreselection()
        {
            var supplySystem = CreateDefaultSupplySystem();
            // The default has an empty country name and is marked as the default, unlike presets built
            // from country data.
            return new CountryPreselectionInformations(
                string.Empty,
                supplySystem,
                new NumericInputValue(new Siemens.Sizer.Significance.SZDouble(supplySystem.Voltage), Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Voltage, false),
                isDefault: true);
        }

        /// <summary>
        /// Creates a default <see cref="SupplySystemInformations"/> instance.
        /// </summary>
        /// <returns>The created <see cref="SupplySystemInformations"/> instance.</returns>
        public static SupplySystemInformations CreateDefaultSupplySystem()
        {
            // Default mains: 400 V, 3 phases, 50 Hz; the default preselection also uses the 400 as
            // its lowest voltage.
            return new SupplySystemInformations(400, 3, 50);
        }
    }
}
