/*
 * Holds the power values a converter contributes to a DC link: an optional adjusted mean power and
 * a simple power selection. The type is sealed and immutable, compares by content and deep-copies
 * the selection in Clone.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainServices.Interfaces.Common
{
    public sealed class ConverterPowerValuesForDcLink : EqualityComparerBase<ConverterPowerValuesForDcLink>, ICloneable<ConverterPowerValuesForDcLink>
    {
        public double? AdjustedMeanPower { get; }

        public SimplePowerSelection SimplePowerSelection { get; }

        public ConverterPowerValuesForDcLink(double? adjustedMeanPower, SimplePowerSelection simplePowerSelection)
        {
            AdjustedMeanPower = adjustedMeanPower;
            SimplePowerSelection = simplePowerSelection;
        }

        /// <summary>
        /// The nullable double is copied as is; the selection is cloned when present and stays null
        /// otherwise.
        /// </summary>
        public ConverterPowerValuesForDcLink Clone()
        {
            return new ConverterPowerValuesForDcLink(AdjustedMeanPower, SimplePowerSelection?.Clone());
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

            // The type match and both member comparisons must all hold; the adjusted mean power
            // goes through Compare.Double.IsEqual on the nullable values.
            return obj is ConverterPowerValuesForDcLink other && Compare.Double.IsEqual(AdjustedMeanPower, other.AdjustedMeanPower) &&
                   ObjectExtensions.ObjectsEqual(SimplePowerSelection, other.SimplePowerSelection);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(AdjustedMeanPower, SimplePowerSelection);
        }
    }
}
