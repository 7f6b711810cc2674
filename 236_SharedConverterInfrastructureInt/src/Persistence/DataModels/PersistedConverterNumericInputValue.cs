using Shared.Common.Infrastructure.Commons.Persistence.DataModels;
using System.Text.Json.Serialization;

namespace Shared.Converter.Infrastructure.Interfaces.Persistence.DataModels
{
    /// <summary>
    /// Persisted numeric input value.
    /// </summary>
    public record PersistedConverterNumericInputValue
    {
        /// <summary>
        /// Value in domain unit.
        /// </summary>
        [JsonInclude]
        public Siemens.Sizer.Significance.SZDouble? DomainValue { get; init; }

        /// <summary>
        /// User unit.
        /// </summary>
        [JsonInclude]
        public PersistedUnitId UserUnitId { get; init; }
    }
}
