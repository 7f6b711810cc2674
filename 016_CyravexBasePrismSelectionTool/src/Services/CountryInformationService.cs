/*
 * Resolves the country to use. The mall region reported by the commercial service wins, and only
 * when that region is null or empty does GetCountryInfo fall back to the operating system's
 * current region, tagging the result with its origin.
 */
using Cyravex.Base.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Base.Services;

namespace Cyravex.Base.Prism.SelectionTool.Services
{
    public class CountryInformationService : ICountryInformationService
    {
        public CountryInfo GetCountryInfo()
        {
            var countryInfo = GetMallCountryInfo();

            if (countryInfo is null)
            {
                countryInfo = new CountryInfo();
                // CurrentRegion follows the OS regional settings, so a German setup yields
                // CountryCode "DE".
                var region = System.Globalization.RegionInfo.CurrentRegion;
                countryInfo.CountryCode = region.TwoLetterISORegionName;
                countryInfo.Origin = CountryInfoOrigins.OperatingSystem;
            }

            return countryInfo;
        }

        public CountryInfo GetMallCountryInfo()
        {
            var mallCountryInfo = ServiceLocation.ServiceLocator.Current
                .GetInstance<ICommercialService>().GetMallRegion();
            if (!string.IsNullOrEmpty(mallCountryInfo))
            {
                return new CountryInfo { CountryCode = mallCountryInfo, Origin = CountryInfoOrigins.Mall };
            }
            return null;
        }
    }
}
