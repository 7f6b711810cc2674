using System.Collections.Generic;

namespace Siemens.Sizer.ConfigurationEngineInterface
{
    /// <summary>
    /// Free-form key-value context passed into every configurator call alongside the order numbers.
    /// </summary>
    public interface IConfigContext
    {
        /// <summary>
        /// gets the dictionary consisting of all key-values
        /// </summary>
        Dictionary<string, object> ContextDictionary { get; }

        /// <summary>
        /// Creates a copy of the context.
        /// </summary>
        IConfigContext Clone();

        /// <summary>
        /// Returns true if the given Config Context is equal to this one.
        /// </summary>
        bool Equals(IConfigContext other);
    }
}
