using System.Collections.Generic;

namespace Siemens.Sizer.ConfigurationEngineInterface
{
    /// <summary>
    /// Additional Data which can be object resolved.
    /// </summary>
    public interface IConfigurationConsequence
    {
        /// <summary>
        /// Dictionary which can take a object for every object/field in the configurator.
        /// </summary>
        IDictionary<string, object> PrimaryConsequenceDictionary { get; }

        /// <summary>
        /// second level of consequence dictionary which can take object for every
        /// object/field (e.g. in a list) in the configurator.
        /// </summary>
        IDictionary<string, IDictionary<string, object>> SecondaryConsequenceDictionary { get; }

        /// <summary>
        /// Creates a clone of the consequence.
        /// </summary>
        IConfigurationConsequence Clone();

        /// <summary>
        /// Returns true if the given ConfigConsequence is equal to this one.
        /// </summary>
        bool Equals(IConfigurationConsequence other);
    }
}
