using Siemens.Sizer.ConfigurationEngineInterface;

namespace MitaNia.SizerAdapter.Models
{
    /// <summary>
    /// Class for Status of current configuration. Holds the result status and the consequences of the configuration.
    /// </summary>
    /// <seealso cref="Siemens.Sizer.ConfigurationEngineInterface.IConfigurationStatus" />
    internal class ConfigurationStatus : IConfigurationStatus
    {
        #region Properties
        /// <summary>
        /// Gets or sets the configuration consequence.
        /// </summary>
        /// <value>
        /// The configuration consequence.
        /// </value>
        public IConfigurationConsequence ConfigurationConsequence { get; set; }

        /// <summary>
        /// Gets or sets the result status.
        /// </summary>
        /// <value>
        /// The result status.
        /// </value>
        public IResultStatus ResultStatus { get; set; }

        /// <summary>
        /// Primary order number of this configuration.
        /// </summary>
        private string? primaryOrderNumber;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationStatus"/> class.
        /// </summary>
        /// <param name="primaryOrderNumber">
        /// Order number of this configuration.
        /// </param>
        /// <param name="resultStatus">
        /// The result status for current configuration.
        /// </param>
        /// <param name="configurationConsequence">
        /// The configuration consequence for current configuration.
        /// </param>
        public ConfigurationStatus(string? primaryOrderNumber, ResultStatus resultStatus, IConfigurationConsequence configurationConsequence)
        {
            // Kept only so Clone can pass it on; it takes no part in equality.
            this.primaryOrderNumber = primaryOrderNumber;
            ResultStatus = resultStatus;
            ConfigurationConsequence = configurationConsequence;
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        public IConfigurationStatus Clone()
        {
            // The result status is rebuilt from its state and message, but the consequence object
            // is shared with the original.
            return new ConfigurationStatus(primaryOrderNumber, new ResultStatus(ResultStatus.State, ResultStatus.Message), ConfigurationConsequence);
        }

        /// <summary>
        /// Determines whether the specified <see cref="Object" />, is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="Object" /> to compare with this instance.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(IConfigurationStatus? other)
        {
            // Both members are compared by reference, and the primary order number is ignored.
            return other is not null && ResultStatus == other.ResultStatus && ConfigurationConsequence == other.ConfigurationConsequence;
        }
    }
}
