/*
 * Holds a selected value together with the values it may be chosen from, compared by value over
 * the value, the list and an availability flag.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Desktop.Motor.UI.Backend.Common
{
    public class SingleSelectDimSpec<T> : EqualityComparerBase<SingleSelectDimSpec<T>>
    {
        public T Value { get; }
        public IReadOnlyList<T> ValueList { get; }
        public bool IsAvailable { get; }

        public SingleSelectDimSpec(T value, IReadOnlyList<T> valueList)
        {
            Value = value;
            ValueList = valueList;
            IsAvailable = true;
        }

        /// <summary>
        /// The single-value form builds a one-element list of the value and marks it unavailable,
        /// so it never equals a spec built from the same value and list by the other constructor.
        /// </summary>
        public SingleSelectDimSpec(T value)
        {
            Value = value;
            ValueList = new List<T>
            {
                value
            };
            IsAvailable = false;
        }

        public override bool Equals(object obj)
        {
            var comp = obj as SingleSelectDimSpec<T>;
            if (comp is null)
            {
                return false;
            }

            if (!Value.Equals(comp.Value))
            {
                return false;
            }

            if (!ValueList.SequenceEqualSafe(comp.ValueList))
            {
                return false;
            }

            if (IsAvailable != comp.IsAvailable)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Starts from Value's hash, folds each list item in with multiply-by-397 and XOR, then
        /// adds 1 if available, else 0; e.g. Value hash 5, one item hash 5, available: (5*397)^5 =
        /// 1988, plus 1 gives 1989.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = 0;
            hash += Value.GetHashCode();
            if (ValueList != null)
            {
                foreach (var item in ValueList)
                {
                    hash = (hash * 397) ^ item.GetHashCode();
                }
            }

            hash += IsAvailable.GetHashCode();
            return hash;
        }
    }
}
