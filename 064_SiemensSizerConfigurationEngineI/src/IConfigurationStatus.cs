namespace Siemens.Sizer.ConfigurationEngineInterface
{
    /// <summary>
    /// Cut-down result from GetStatus that carries only consequences and result state, with no
    /// option collections or order numbers.
    /// </summary>
    public interface IConfigurationStatus
    {
        /// <summary>
        /// Gets the consequences which are caused by the given options/configuration.
        /// </summary>
        IConfigurationConsequence ConfigurationConsequence { get; }

        /// <summary>
        /// Shows the result state.
        /// </summary>
        IResultStatus ResultStatus { get; }

        /// <summary>
        /// Creates a clone of this. 
        /// </summary>
        IConfigurationStatus Clone();

        /// <summary>
        /// Returns true if the given config is equal to this one.
        /// </summary>
        bool Equals(IConfigurationStatus other);
    }
}
