/*
 * Holds a named, read-only list of options tied to one order number, and supports copying it and
 * comparing it by content.
 */
using MitaNia.SizerAdapter.Models;
using Siemens.Sizer.ConfigurationEngineInterface;
using System.Collections.Generic;
using System.Linq;

namespace MitaNia.SizerAdapter
{
    /// <summary>
    /// Represent an collection of options for MLfB or return on PseudoOptions of a given baseType and primary ordernumber
    /// </summary>
    /// 
    internal class OptionCollection : IOptionCollection
    {

        public OptionCollection(string collectionName,
            IReadOnlyList<Option> optionList, string connectedOrderNumber)
        {
            CollectionName = collectionName;
            OptionList = optionList;
            ConnectedOrderNumber = connectedOrderNumber;
        }

        /// <summary>
        /// Takes IOption elements so Clone can pass its copied list without converting it to the
        /// Option type of the public constructor.
        /// </summary>
        private OptionCollection(string collectionName, IReadOnlyList<IOption> optionList, string primaryOrderNumber)
        {
            CollectionName = collectionName;
            OptionList = optionList;
            ConnectedOrderNumber = primaryOrderNumber;
        }

        public string CollectionName { get; private set; }

        public IReadOnlyList<IOption> OptionList { get; private set; }

        public string ConnectedOrderNumber { get; private set; }

        public IOptionCollection Clone()
        {
            // ToList gives the clone its own list, but the option objects in it are the same ones
            // as in the source.
            return new OptionCollection(CollectionName, OptionList.ToList(), ConnectedOrderNumber);
        }

        /// <summary>
        /// All three members must match: strings by value, and option lists element by element with
        /// each option's default equality, where a shared list or two null lists count as equal.
        /// </summary>
        public bool Equals(IOptionCollection other)
        {
            // OptionList is compared by content, so a clone equals its source.
            return CollectionName == other.CollectionName &&
                (OptionList == other.OptionList || (OptionList != null && other.OptionList != null && OptionList.SequenceEqual(other.OptionList))) &&
                ConnectedOrderNumber == other.ConnectedOrderNumber;
        }
    }
}
