/*
 * Holds a maximum and a minimum as strings. Equality and hashing compare both strings with ordinal
 * string equality, so "1.0" and "1" are different values.
 */
using Shared.Common.DomainModel;
using System;

namespace Shared.Load.DomainModel.MechanicalSystems.DomainObjects
{
    public class MinMaxDependencyValue : ICloneable<MinMaxDependencyValue>,
                                         IEquatable<MinMaxDependencyValue>
    {
        public string MaxValue { get; }

        public string MinValue { get; }

        /// <summary>
        /// The maximum comes first and the minimum second; swapping the arguments silently swaps
        /// the bounds.
        /// </summary>
        public MinMaxDependencyValue(string maxValue, string minValue)
        {
            MaxValue = maxValue;
            MinValue = minValue;
        }

        public MinMaxDependencyValue Clone()
        {
            // String.Clone returns the same string instance, so the clone shares both strings. A
            // null MaxValue or MinValue makes this throw NullReferenceException.
            return new MinMaxDependencyValue((string)MaxValue.Clone(), (string)MinValue.Clone());
        }

        public bool Equals(MinMaxDependencyValue? other)
        {
            return other != null && MaxValue == other.MaxValue && MinValue == other.MinValue;
        }

        public override bool Equals(object? obj) => Equals(obj as MinMaxDependencyValue);

        public override int GetHashCode() => HashCode.Combine(MaxValue, MinValue);
    }
}
