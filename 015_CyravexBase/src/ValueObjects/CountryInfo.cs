using Cyravex.Base.Services;

namespace Cyravex.Base.ValueObjects
{
    /// <summary>
    /// The country code in use and where it came from (the shop region or the operating system).
    /// </summary>
    public class CountryInfo
    {
        public string CountryCode { get; set; }

        public CountryInfoOrigins Origin { get; set; }
    }
}
