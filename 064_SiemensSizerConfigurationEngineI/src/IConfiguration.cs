using System.Collections.Generic;

namespace Siemens.Sizer.ConfigurationEngineInterface
{
    /// <summary>
    /// The result of a configuration.
    /// This consists of a list of Option collections and the order numbers plus some meta data.
    /// </summary>
    public interface IConfiguration
    {
        /// <summary>
        /// The list of option collections.
        /// An option collection consists of name for the collection plus a list of  options.
        /// </summary>
        IReadOnlyList<IOptionCollection> OptionCollectionList { get; }

        /// <summary>
        /// Gets the consequences which are caused by the given options/configuration.
        /// </summary>
        IConfigurationConsequence ConfigConsequence { get; }

        /// <summary>
        /// The order numbers found for this configuration.
        /// </summary>
        IOrderNumbers OrderNumbers { get; }

        /// <summary>
        /// Shows the result state.
        /// </summary>
        IResultStatus ResultStatus { get; }

        /// <summary>
        /// Creates a clone of this. 
        /// </summary>
        IConfiguration Clone();

        /// <summary>
        /// Returns true if the given config is equal to this one.
        /// </summary>
        bool Equals(IConfiguration other);
    }
}
