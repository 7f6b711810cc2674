/*
 * Immutable named group of options tied to an order number string, with cloning and value
 * equality.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.Infrastructure.ConfigurationEngine.Infrastructure;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Implementation
{
    internal class SizerOptionCollection : IOptionCollection
    {
        public SizerOptionCollection(string collectionName, IReadOnlyList<IOption> optionList,
            string connectedOrderNumber)
        {
            this.CollectionName = collectionName;
            this.OptionList = optionList;
            this.ConnectedOrderNumber = connectedOrderNumber;
        }

        public string CollectionName { get; }

        public IReadOnlyList<IOption> OptionList { get; }

        public string ConnectedOrderNumber { get; }

        public IOptionCollection Clone()
        {
            // Only the option list is cloned, element by element with nulls kept; the two strings
            // are immutable and passed on unchanged.
            return new SizerOptionCollection(this.CollectionName,
                this.OptionList?.Select(a => a?.Clone()).ToList(), this.ConnectedOrderNumber);
        }

        public bool Equals(IOptionCollection other)
        {
            // string.Equals here is ordinal and treats two null strings as equal; the option list
            // uses SequenceEqualSafe.
            return other is not null
                && string.Equals(this.CollectionName, other.CollectionName)
                && this.OptionList.SequenceEqualSafe(other.OptionList)
                && string.Equals(this.ConnectedOrderNumber, other.ConnectedOrderNumber);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as IOptionCollection);
        }

        public override int GetHashCode()
        {
            // CollectionName goes through GetEnumerableHashCode as a sequence of characters, while
            // ConnectedOrderNumber is hashed directly by HashCode.Combine.
            return System.HashCode.Combine(this.CollectionName.GetEnumerableHashCode(), this.OptionList.GetEnumerableHashCode(), this.ConnectedOrderNumber);
        }
    }
}
