using System.Text.Json.Serialization;

namespace Shared.Converter.Infrastructure.Interfaces.Persistence.DataModels
{
    /// <summary>
    /// Specifications are considering the converter component dimensioning.
    /// </summary>
    public record PersistedConverterDimSpecs
    {
        /// <summary>
        /// Indicates if the IGBT low output frequency is taken into account.
        /// </summary>
        [JsonInclude]
        public bool ConsiderIGBTLowOutputFrequency { get; set; }

        /// <summary>
        /// Indicates if the IGBT service life is taken into account.
        /// </summary>
        [JsonInclude]
        public bool ConsiderIGBTServiceLife { get; set; }
    }
}
