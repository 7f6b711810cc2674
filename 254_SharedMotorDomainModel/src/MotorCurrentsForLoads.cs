/*
 * Combines the currents of one load with an optional electrical-braking current and derives from
 * them the largest absolute current through AbsoluteMaxCurrent. Cloning copies the nested load
 * currents. Equality compares the nested object through its Equals and the braking current with
 * the significance library's nullable comparison. ISerializable support writes and reads back only
 * the members that are set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainModel
{
    [Serializable]
    public class MotorCurrentsForLoads : EqualityComparerBase<MotorCurrentsForLoads>, ICloneable<MotorCurrentsForLoads>, ISerializable
    {
        [JsonConstructor]
        public MotorCurrentsForLoads(MotorCurrentsForLoad currentsForLoad, double? currentForElectricalBraking)
        {
            CurrentsForLoad               = currentsForLoad;
            CurrentForElectricalBraking   = currentForElectricalBraking;
        }

        public MotorCurrentsForLoad CurrentsForLoad { get; }

        public double? CurrentForElectricalBraking { get; }

        /// <summary>
        /// Computed on each read from the load's maximum and regenerative currents and the braking
        /// current; when the load currents are null, only the braking current contributes.
        /// </summary>
        public double? AbsoluteMaxCurrent => GetAbsoluteMaxCurrent(this.CurrentsForLoad?.MaxCurrentForLoad,
                                                                   this.CurrentsForLoad?.MaxRegenerativeCurrent,
                                                                   this.CurrentForElectricalBraking);

        public MotorCurrentsForLoads Clone()
        {
            // The nested load currents are cloned, so the copy does not share that object with the
            // original.
            return new MotorCurrentsForLoads(this.CurrentsForLoad?.Clone(), this.CurrentForElectricalBraking);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (!(obj is MotorCurrentsForLoads typedOther))
            {
                return false;
            }

            if (!EqualityComparer<MotorCurrentsForLoad>.Default.Equals
                (this.CurrentsForLoad, typedOther.CurrentsForLoad))
            {
                return false;
            }

            if (!Double.IsNullableEqual(this.CurrentForElectricalBraking, typedOther.CurrentForElectricalBraking))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(this.CurrentsForLoad, this.CurrentForElectricalBraking);
        }

        /// <summary>
        /// Reads back what GetObjectData wrote: only known names that are present are assigned,
        /// missing members stay null, and unknown names are skipped.
        /// </summary>
        public MotorCurrentsForLoads(SerializationInfo info, StreamingContext context)
        {
            var enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var current = enumerator.Current;
                switch (current.Name)
                {
                case "CurrentsForLoad":
                    this.CurrentsForLoad = (MotorCurrentsForLoad)info.GetValue("CurrentsForLoad", typeof(MotorCurrentsForLoad));
                    break;
                case "CurrentForElectricalBraking":
                    this.CurrentForElectricalBraking
                        = (double?)info.GetValue("CurrentForElectricalBraking", typeof(double?));
                    break;
                default:
                    break;
                }
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            if (this.CurrentsForLoad != null)
            {
                info.AddValue("CurrentsForLoad", this.CurrentsForLoad, this.CurrentsForLoad.GetType());
            }

            if (this.CurrentForElectricalBraking != null)
            {
                info.AddValue
                    ("CurrentForElectricalBraking", this.CurrentForElectricalBraking, this.CurrentForElectricalBraking.GetType());
            }
        }


        /// <summary>
        /// Utility for calculating the maximum current
        /// </summary>
        internal static double? GetAbsoluteMaxCurrent
        (
            double? maxMotoringCurrent,
            double? maxRegenerativeCurrent,
            double? maxBrakingCurrent
        )
        {
            // Returns null only when all three inputs are missing; any single value is enough to
            // produce a number.
            if (!maxMotoringCurrent.HasValue && !maxRegenerativeCurrent.HasValue && !maxBrakingCurrent.HasValue)
            {
                return null;
            }

            // Folds the regenerative and braking currents into one magnitude using absolute
            // values, with a missing one counting as 0: regenerative -14 and braking 12 give 14.
            if (maxRegenerativeCurrent.HasValue || maxBrakingCurrent.HasValue)
            {
                maxRegenerativeCurrent = Math.Max(Math.Abs(maxRegenerativeCurrent.GetValueOrDefault()),
                                                  Math.Abs(maxBrakingCurrent.GetValueOrDefault()));
            }


            // The motoring current is not made absolute, and a missing side counts as 0. Motoring
            // 10 with the folded 14 gives 14, motoring 8 alone gives 8, and motoring -5 alone
            // gives 0.
            return Math.Max(maxMotoringCurrent.GetValueOrDefault(), maxRegenerativeCurrent.GetValueOrDefault());
        }
    }
}
