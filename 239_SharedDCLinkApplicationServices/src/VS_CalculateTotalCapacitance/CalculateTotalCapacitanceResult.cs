/*
 * Holds the outcome of a total capacitance calculation: the computed values, plus a capacitance
 * per axis keyed by string. The constructor copies the per-axis dictionary, and Clone relies on
 * that copy to give the new instance its own dictionary. Equality ignores the order of the
 * per-axis entries.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.DCLink.DomainModel;

namespace Shared.DCLink.ApplicationServices.VS_CalculateTotalCapacitance
{
    public sealed class CalculateTotalCapacitanceResult : ICloneable<CalculateTotalCapacitanceResult>, IEquatable<CalculateTotalCapacitanceResult>
    {
        public CalculatedTotalCapacitanceValues CalculatedValues { get; }

        public Dictionary<string, double> CapacitancesByAxis { get; }

        public CalculateTotalCapacitanceResult(
            CalculatedTotalCapacitanceValues calculatedValues,
            Dictionary<string, double> capacitancesByAxis)
        {
            CalculatedValues = calculatedValues;
            // Copying into a new dictionary keeps later edits to the caller's dictionary from
            // reaching this result.
            CapacitancesByAxis = new Dictionary<string, double>(capacitancesByAxis);
        }

        public CalculateTotalCapacitanceResult Clone()
        {
            // Passing CapacitancesByAxis straight through is enough, because the constructor
            // copies it and its values are plain doubles.
            return new CalculateTotalCapacitanceResult(
                CalculatedValues.Clone(),
                CapacitancesByAxis);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as CalculateTotalCapacitanceResult);
        }

        public bool Equals(CalculateTotalCapacitanceResult other)
        {
            return other != null
                   && EqualityComparer<CalculatedTotalCapacitanceValues>.Default.Equals(CalculatedValues, other.CalculatedValues)
                   && CapacitancesByAxis.SequenceEqualsSafeOrderNoMatters(other.CapacitancesByAxis);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(
                CalculatedValues,
                CapacitancesByAxis.GetEnumerableHashCode());
        }
    }
}
