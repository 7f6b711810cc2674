/*
 * Pairs a parameter name with a list of selection ids and compares instances by value: the
 * parameter as a string, and the id list through SequenceEqualSafe. Both constructors leave
 * SelectionIds non-null, and Clone gives the copy its own list. Changing the clone's ids therefore
 * never touches the original.
 */
using Shared.Common.DomainModel;
using System;
using System.Collections.Generic;

namespace Shared.Load.DomainModel.MechanicalSystems.DomainObjects
{
    public class DependencyValue : ICloneable<DependencyValue>,
                                   IEquatable<DependencyValue>
    {
        public string Parameter { get; }

        public List<string> SelectionIds { get; }

        public DependencyValue(string parameter, List<string> selectionIds)
        {
            Parameter = parameter;
            // A null list is replaced by an empty one, so SelectionIds is never null after
            // construction and Equals and GetHashCode can use it directly.
            SelectionIds = selectionIds ?? new List<string>();
        }

        /// <summary>
        /// Leaves Parameter null. Two instances built this way are equal while both id lists stay
        /// empty.
        /// </summary>
        public DependencyValue()
        {
            SelectionIds = new List<string>();
        }

        public DependencyValue Clone()
        {
            // The list is copied into a new List, so adding or removing ids on the clone leaves
            // this instance unchanged. The strings themselves are shared, which is harmless
            // because strings are immutable.
            return new DependencyValue(Parameter, new List<string>(SelectionIds));
        }

        public bool Equals(DependencyValue? other)
        {
            return other != null && Parameter == other.Parameter && SelectionIds.SequenceEqualSafe(other.SelectionIds);
        }

        public override bool Equals(object? obj) => Equals(obj as DependencyValue);

        public override int GetHashCode() => HashCode.Combine(Parameter, SelectionIds?.GetEnumerableHashCode());
    }
}
