using Cyravex.Base.ValueObjects;

namespace Cyravex.Base.Services
{
    /// <summary>
    /// Wird verwendet, um die für das Land gültigen Landesinformationen abzufragen.
    /// </summary>
    public interface ICountryInformationService
    {
        /// <summary>
        /// Gibt die Landesinformationen basierend auf der im Wizard ausgewählten und in der <see cref="IAppSettingsExtension"/>
        /// gespeicherte Sprache zurück.
        /// </summary>
        /// <returns></returns>
        CountryInfo GetCountryInfo();
        
        /// <summary>
        /// Gibt den aktuell für das Mall-Produktkonfigurator-Plugin verwendeten Ländercode zurück. 
        /// </summary>
        /// <returns></returns>
        CountryInfo GetMallCountryInfo();
    }
}
