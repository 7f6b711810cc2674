/*
 * Immutable pair of a configuration consequence and a result status, cloned and compared part by
 * part.
 */
using System;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Implementation
{
    internal class SizerConfigurationStatus : IConfigurationStatus
    {
        public SizerConfigurationStatus(IConfigurationConsequence configurationConsequence, IResultStatus resultStatus)
        {
            this.ConfigurationConsequence = configurationConsequence;
            this.ResultStatus = resultStatus;
        }

        public IConfigurationConsequence ConfigurationConsequence { get; }

        public IResultStatus ResultStatus { get; }

        public IConfigurationStatus Clone()
        {
            // Null parts stay null in the clone; non-null parts are copied through their own
            // Clone.
            return new SizerConfigurationStatus(this.ConfigurationConsequence?.Clone(), this.ResultStatus?.Clone());
        }

        public bool Equals(IConfigurationStatus other)
        {
            // object.Equals handles null parts on either side before delegating to each part's
            // Equals.
            return other is not null
                   && object.Equals(this.ConfigurationConsequence, other.ConfigurationConsequence)
                   && object.Equals(this.ResultStatus, other.ResultStatus);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as IConfigurationStatus);
        }

        public override int GetHashCode()
        {
            // Hashes the same two parts Equals compares.
            return HashCode.Combine(this.ConfigurationConsequence, this.ResultStatus);
        }
    }
}
