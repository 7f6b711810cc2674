/*
 * Describes a sampled current course: a list of current values, the time step between samples and
 * a parallel list of output frequencies. The lists are taken as given and exposed read-only. Clone
 * copies each list into a new List<double>, so the clone does not share the source's lists. Equals
 * compares both lists element by element and the time step through Compare.Double.IsEqual.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Converter.DomainServices.Interfaces.Common
{
    public class CurrentCourse : EqualityComparerBase<CurrentCourse>, ICloneable<CurrentCourse>
    {
        /// <summary>
        /// Time difference between two current values.
        /// In [sec] and calculated by values from calculationResults (EffectiveCurrent and CurrentGraph->Current -> Values Field + SampleTime Field)
        /// </summary>
        public double? DeltaT { get; }

        /// <summary>
        /// CurrentGraph from calculationResults
        /// </summary>
        public IReadOnlyList<double> CurrentValues { get; }

        /// <summary>
        /// Bottom Graph from calculationResults
        /// </summary>
        public IReadOnlyList<double> OutputFrequency { get; }

        /// <summary>
        /// The time step sits between the two lists in this parameter order, unlike the property
        /// order; neither list is checked for null or for matching length.
        /// </summary>
        public CurrentCourse(IReadOnlyList<double> currentValues, double? deltaT, IReadOnlyList<double> outputFrequency)
        {
            CurrentValues = currentValues;
            OutputFrequency = outputFrequency;
            DeltaT = deltaT;
        }

        public CurrentCourse Clone()
        {
            // A null list stays null; otherwise new List<double>(...) copies the elements, e.g. a
            // source holding {1.5, 2.0} yields a separate list with those same two values.
            return new CurrentCourse(CurrentValues == null ? null : new List<double>(CurrentValues),
                DeltaT, OutputFrequency == null ? null : new List<double>(OutputFrequency));
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (this == obj)
            {
                return true;
            }

            // The type must match, then both sequences and the time step must agree; evaluation
            // stops at the first part that differs.
            return obj is CurrentCourse m
                   && CurrentValues.SequenceEqualSafe(m.CurrentValues)
                   && OutputFrequency.SequenceEqualSafe(m.OutputFrequency)
                   && Compare.Double.IsEqual(DeltaT, m.DeltaT);
        }

        public override int GetHashCode() => HashCode.Combine(CurrentValues.GetEnumerableHashCode(),
            OutputFrequency.GetEnumerableHashCode(), DeltaT);
    }
}
