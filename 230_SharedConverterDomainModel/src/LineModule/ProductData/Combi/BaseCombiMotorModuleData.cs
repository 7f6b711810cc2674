/*
 * Base for combi motor module data that carries a rated and a maximum current as SZDouble values.
 * Derived types supply Clone, while equality and hashing here cover only these two currents.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Converter.DomainModel.LineModule.ProductData.Combi
{
    public abstract class BaseCombiMotorModuleData : EqualityComparerBase<BaseCombiMotorModuleData>, ICloneable<BaseCombiMotorModuleData>
    {
        /// <summary>
        /// Abstract so each derived type copies itself, including any fields it adds to the two
        /// currents.
        /// </summary>
        public abstract BaseCombiMotorModuleData Clone();

        public SZDouble RatedCurrent { get; }

        public SZDouble MaxCurrent { get; }

        protected BaseCombiMotorModuleData(SZDouble ratedCurrent, SZDouble maxCurrent)
        {
            RatedCurrent = ratedCurrent;
            MaxCurrent = maxCurrent;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not BaseCombiMotorModuleData other)
            {
                return false;
            }
            
            // Currents are compared with the IsEqual extension from Sizer.Significance.Compare,
            // not with ==, and both must match.
            return RatedCurrent.IsEqual(other.RatedCurrent) && MaxCurrent.IsEqual(other.MaxCurrent);

        }
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(RatedCurrent);
            hashCode.Add(MaxCurrent);
            return hashCode.ToHashCode();
        }
    }
}
