/*
 * Holds the outcome of a configuration engine call: a message, a ResultState and the primary
 * consequence dictionary. It can be cloned and compared by value. CreateFrom converts an engine
 * IConfigurationStatus into this form and falls back to Error when the status or its result status
 * is missing. Empty stands for an Ok result with no message and no dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Common.DomainServices.Commons.ConfigurationEngine
{
    public class ConfigurationEngineServiceResult : EqualityComparerBase<ConfigurationEngineServiceResult>, ICloneable<ConfigurationEngineServiceResult>
    {
        /// <summary>
        /// Each access builds a new instance. Two Empty results are therefore separate objects, but
        /// they compare equal through Equals.
        /// </summary>
        public static ConfigurationEngineServiceResult Empty
        {
            get
            {
                return new ConfigurationEngineServiceResult();
            }
        }

        private ConfigurationEngineServiceResult()
        {
            Message = null;
            State = ResultState.Ok;
            PrimaryConsequenceDictionary = null;
            Comparer = new PrimaryConsequenceDictionaryComparer();
        }

        public ConfigurationEngineServiceResult(string message, ResultState state, IDictionary<string, object> primaryConsequenceDictionary)
        {
            Message = message;
            State = state;
            PrimaryConsequenceDictionary = primaryConsequenceDictionary;
            Comparer = new PrimaryConsequenceDictionaryComparer();
        }

        public static ConfigurationEngineServiceResult CreateFrom(IConfigurationStatus configStatus)
        {
            if (configStatus == null)
            {
                // The object initializer uses the private constructor and then the private State
                // setter. Message and the dictionary stay null.
                return new ConfigurationEngineServiceResult { State = ResultState.Error };
            }

            // A missing ResultStatus gives a null message and the state Error. A missing
            // ConfigurationConsequence gives a null dictionary. The dictionary is stored by
            // reference, not copied.
            return new ConfigurationEngineServiceResult(
                configStatus.ResultStatus?.Message, 
                configStatus.ResultStatus?.State ?? ResultState.Error,
                configStatus.ConfigurationConsequence?.PrimaryConsequenceDictionary);
        }

        public string Message { get; }
        public ResultState State { get; private set; }
        public IDictionary<string, object> PrimaryConsequenceDictionary { get; }
        public IEqualityComparer<IDictionary<string, object>> Comparer { get; }

        public ConfigurationEngineServiceResult Clone()
        {
            var stateClone = State;

            Dictionary<string, object> primaryConsequenceDictionaryClone = null;
            if (PrimaryConsequenceDictionary != null)
            {
                // A shallow copy into a new Dictionary. The values are shared with the original,
                // and the copy is a Dictionary even if the source was some other IDictionary.
                primaryConsequenceDictionaryClone = new Dictionary<string, object>(PrimaryConsequenceDictionary);
            }
            var clone = new ConfigurationEngineServiceResult(Message, stateClone, primaryConsequenceDictionaryClone);

            return clone;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is ConfigurationEngineServiceResult result))
            {
                return false;
            }

            // Message is compared with string ==, which is ordinal and case-sensitive. The
            // dictionaries are compared by this instance's comparer.
            return Message == result.Message && State == result.State && Comparer.Equals(PrimaryConsequenceDictionary, result.PrimaryConsequenceDictionary);
        }
        public override int GetHashCode()
        {
            // Only the dictionary keys affect the hash, summed so that pair order does not matter.
            return HashCode.Combine(Message, State, PrimaryConsequenceDictionary?.Aggregate(0, (i, pair) => unchecked(i + pair.Key.GetHashCode())) ?? 0);
        }
    }
}
