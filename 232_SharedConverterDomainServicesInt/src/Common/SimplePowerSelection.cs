/*
 * Holds a required mean power and a required maximum power as nullable SZDouble values in a
 * sealed, read-only class; Clone copies both values and equality compares them with IsEqual.
 */
using System;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.DomainServices.Interfaces.Common
{
    public sealed class SimplePowerSelection : EqualityComparerBase<SimplePowerSelection>,
        ICloneable<SimplePowerSelection>
    {
        public SZDouble? RequiredMeanPower { get; }

        public SZDouble? RequiredMaxPower { get; }

        /// <summary>
        /// No checks are made; either power may be null.
        /// </summary>
        public SimplePowerSelection(SZDouble? requiredMeanPower, SZDouble? requiredMaxPower)
        {
            RequiredMeanPower = requiredMeanPower;
            RequiredMaxPower = requiredMaxPower;
        }

        public SimplePowerSelection Clone()
        {
            return new SimplePowerSelection(RequiredMeanPower, RequiredMaxPower);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            if (obj is not SimplePowerSelection simplePowerSelection)
                return false;

            // Both powers must match under IsEqual; a difference in either one makes the
            // selections unequal.
            return RequiredMeanPower.IsEqual(simplePowerSelection.RequiredMeanPower) && RequiredMaxPower.IsEqual(simplePowerSelection.RequiredMaxPower);
        }

        /// <summary>
        /// The hash uses the same two values as Equals.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(
                RequiredMeanPower, RequiredMaxPower);
    }
}
