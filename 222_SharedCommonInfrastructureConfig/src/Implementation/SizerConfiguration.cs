/*
 * Immutable holder for a configuration's option collections, consequence, order numbers and result
 * status, with deep cloning and value equality built from those parts' own Clone and Equals.
 */
using System.Collections.Generic;
using System.Linq;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Common.Infrastructure.ConfigurationEngine.Infrastructure;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Implementation
{
    internal class SizerConfiguration : IConfiguration
    {
        public SizerConfiguration(IReadOnlyList<IOptionCollection> optionCollectionList,
            IConfigurationConsequence configConsequence, IOrderNumbers orderNumbers, IResultStatus resultStatus)
        {
            this.OptionCollectionList = optionCollectionList;
            this.ConfigConsequence = configConsequence;
            this.OrderNumbers = orderNumbers;
            this.ResultStatus = resultStatus;
        }

        public IReadOnlyList<IOptionCollection> OptionCollectionList { get; }

        public IConfigurationConsequence ConfigConsequence { get; }

        public IOrderNumbers OrderNumbers { get; }

        public IResultStatus ResultStatus { get; }

        public IConfiguration Clone()
        {
            // Each part is cloned through its own Clone; null parts and null list entries stay
            // null instead of throwing.
            return new SizerConfiguration(this.OptionCollectionList?.Select(a => a?.Clone()).ToList(),
                this.ConfigConsequence?.Clone(), this.OrderNumbers?.Clone(), this.ResultStatus?.Clone());
        }

        public bool Equals(IConfiguration other)
        {
            // object.Equals treats two nulls as equal and one null as unequal before calling the
            // part's Equals; the option list is compared by SequenceEqualSafe.
            return other is not null
                && this.OptionCollectionList.SequenceEqualSafe(other.OptionCollectionList)
                && object.Equals(this.ConfigConsequence, other.ConfigConsequence)
                && object.Equals(this.OrderNumbers, other.OrderNumbers)
                && object.Equals(this.ResultStatus, other.ResultStatus);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as IConfiguration);
        }
        public override int GetHashCode()
        {
            // Combines the same four parts Equals compares, so equal configurations hash alike as
            // long as each part's hash follows its Equals.
            return System.HashCode.Combine(this.OptionCollectionList.GetEnumerableHashCode(), this.ConfigConsequence, this.OrderNumbers, this.ResultStatus);
        }
    }
}
