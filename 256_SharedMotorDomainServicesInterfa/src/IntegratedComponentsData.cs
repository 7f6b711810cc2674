/*
 * Pairs one motor description with one converter description as an immutable value, so two
 * instances count as equal when both parts are equal by their own Equals. The hash is built from
 * the same two parts, so equal instances hash alike.
 */
using System;
using System.Collections.Generic;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves;

namespace Shared.Motor.DomainServices.Interfaces
{
    public class IntegratedComponentsData : EqualityComparerBase<IntegratedComponentsData>, ICloneable<IntegratedComponentsData>
    {
        public IntegratedMotorData MotorData { get; }

        public IntegratedConverterData ConverterData { get; }

        public IntegratedComponentsData(IntegratedMotorData motorData, IntegratedConverterData converterData)
        {
            MotorData = motorData;
            ConverterData = converterData;
        }

        /// <summary>
        /// The copy refers to the same MotorData and ConverterData objects as this instance rather
        /// than cloning them.
        /// </summary>
        public IntegratedComponentsData Clone()
        {
            return new IntegratedComponentsData(MotorData, ConverterData);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            // A null argument or an object of another type fails this pattern and yields false.
            if (!(obj is IntegratedComponentsData other))
                return false;

            // MotorData comparison
            if (!EqualityComparer<IntegratedMotorData>.Default.Equals(MotorData, other.MotorData))
                return false;

            // ConverterData comparison
            if (!EqualityComparer<IntegratedConverterData>.Default.Equals(ConverterData, other.ConverterData))
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            // HashCode.Add treats a null part as 0, so an instance with a missing motor or
            // converter still hashes.
            var hash = new HashCode();
            hash.Add(MotorData);
            hash.Add(ConverterData);
            return hash.ToHashCode();
        }
    }
}
