/*
 * A value-type implementation of IOptionCollection. Equality and hash depend on CollectionName,
 * ConnectedOrderNumber and the ordered OptionList, and options are compared element by element
 * with their own Equals. CollectionId is copied by Clone but left out of both equality and hash.
 * Clone makes a deep copy of the list by cloning each option in turn.
 */
using System;
using System.Collections.Generic;
using Siemens.Sizer.ConfigurationEngineInterface;
using Bravaza.ECS.ConfigurationPlugin.Helpers;
using System.Linq;

namespace Bravaza.ECS.ConfigurationPlugin
{
    public class OptionCollection : IOptionCollection
    {
        public string CollectionName { get; set; }
        public string CollectionId { get; set; }
        public IReadOnlyList<IOption> OptionList { get; set; }
        public string ConnectedOrderNumber { get; set; }

        public IOptionCollection Clone()
        {
            var clone = new OptionCollection
            {
                CollectionName = this.CollectionName,
                CollectionId = this.CollectionId,
                ConnectedOrderNumber = this.ConnectedOrderNumber
            };
            if (this.OptionList != null)
            {
                List<IOption> optionList = new List<IOption>(this.OptionList.Count);
                foreach (var option in this.OptionList)
                {
                    // Null entries stay null at the same position, so the clone keeps the
                    // original's count and order.
                    optionList.Add(option?.Clone());
                }
                clone.OptionList = optionList;
            }
            else
            {
                clone.OptionList = null;
            }

            return clone;
        }

        public override int GetHashCode()
        {
            // The default element hash is used here to match the default-comparer ListCompare in
            // Equals. A null list and an empty list hash alike but compare as unequal.
            var cf = CompareTools.ListHash(this.OptionList);
            return HashCode.Combine(this.CollectionName, cf, this.ConnectedOrderNumber );
        }

        public override bool Equals(object other)
        {
            // An argument that is not an IOptionCollection becomes null, and since this is not
            // null the result is false.
            return Equals(this, other as IOptionCollection);
        }

        public bool Equals(IOptionCollection other)
        {
            return Equals(this, other);
        }

        public static bool Equals(IOptionCollection a, IOptionCollection b)
        {
            if (a is null && b is null)
            {
                return true;
            }

            if (a is null || b is null)
            {
                return false;
            }

            // object.Equals compares the strings by value and treats two nulls as equal.
            return object.Equals(a.CollectionName, b.CollectionName) &&
                   object.Equals(a.ConnectedOrderNumber, b.ConnectedOrderNumber) &&
                   CompareTools.ListCompare(a.OptionList, b.OptionList);
        }
    }
}
