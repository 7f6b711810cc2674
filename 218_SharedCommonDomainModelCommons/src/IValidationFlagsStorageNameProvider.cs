using System.Collections.Generic;

namespace Shared.Common.DomainModel.Commons
{
    /// <summary>
    /// Represents a provider of keys for validation flags storage.
    /// </summary>
    public interface IValidationFlagsStorageNameProvider
    {
        /// <summary>
        /// Gets list all names of validation flag .
        /// </summary>
        /// <returns>Returns a list of names of validation flag.</returns>
        IEnumerable<string> GetNames();
    }
}
