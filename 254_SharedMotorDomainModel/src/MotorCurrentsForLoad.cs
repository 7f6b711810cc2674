/*
 * Carries the currents computed for one load case (maximum, effective, maximum regenerative and
 * stall current) plus a validation result saying whether the currents could be calculated.
 * Newtonsoft.Json builds instances through the JSON constructor, and ISerializable-based
 * serialization uses the SerializationInfo constructor, which reads back whatever GetObjectData
 * wrote. MergeMotorCurrentsWithBrakingCurrent folds an extra braking current into the regenerative
 * current and returns a new instance. Equality compares the currents with the significance
 * library's nullable comparison and the validation result exactly.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainModel
{
    [Serializable]
    public class MotorCurrentsForLoad : EqualityComparerBase<MotorCurrentsForLoad>, ICloneable<MotorCurrentsForLoad>, ISerializable
    {
        /// <summary>
        /// Newtonsoft.Json calls this constructor when deserializing and matches its parameters to
        /// JSON properties by name. The parameters put the maximum current before the effective
        /// current, unlike the property order, so positional callers must follow the parameter
        /// order.
        /// </summary>
        [JsonConstructor]
        public MotorCurrentsForLoad(double? maxCurrentForLoad, double? effectiveCurrentForLoad, double? maxRegenerativeCurrent, SZDouble? motorStallCurrent, ValidationResult okCurrentCalculable)
        {
            MaxCurrentForLoad = maxCurrentForLoad;
            EffectiveCurrentForLoad = effectiveCurrentForLoad;
            MaxRegenerativeCurrent = maxRegenerativeCurrent;
            MotorStallCurrent = motorStallCurrent;
            Ok_CurrentCalculable = okCurrentCalculable;
        }

        public double? EffectiveCurrentForLoad { get; } 
        public double? MaxCurrentForLoad { get; } 
        public double? MaxRegenerativeCurrent { get; } 
        public SZDouble? MotorStallCurrent { get; } 
        /// <summary>
        /// Compared with != in Equals, and always written by GetObjectData, unlike the nullable
        /// currents.
        /// </summary>
        public ValidationResult Ok_CurrentCalculable { get; }

        /// <summary>
        /// Merges the currents into one curent of motorCurrentsForLoad and brakingCurrent as result
        /// </summary>
        /// <returns>Can return MotorCurrentsForLoad with value(s) set to null, if some parameter values are null</returns>
        public static MotorCurrentsForLoad MergeMotorCurrentsWithBrakingCurrent
        (
            MotorCurrentsForLoad motorCurrentsForLoad,
            double? brakingCurrent
        )
        {
            // The result is null only when both inputs are missing. With only a braking current,
            // the result has max(brakingCurrent, 0) as its regenerative value, every other current
            // null, and ValidationResult.Ok.
            if (motorCurrentsForLoad is null && !brakingCurrent.HasValue)
            {
                return null;
            }

            double? effectiveCurrent = null;
            double? maxCurrentForLoad = null;
            double? maxRegenerativeCurrent = null;
            SZDouble? motorStallCurrent = null;

            // Ok is the default used when no load currents are given; otherwise the source's
            // validation result replaces it.
            var okCurrentCalculable = ValidationResult.Ok;

            if (motorCurrentsForLoad is not null)
            {
                effectiveCurrent         = motorCurrentsForLoad.EffectiveCurrentForLoad;
                maxCurrentForLoad        = motorCurrentsForLoad.MaxCurrentForLoad;
                maxRegenerativeCurrent   = motorCurrentsForLoad.MaxRegenerativeCurrent;
                motorStallCurrent        = motorCurrentsForLoad.MotorStallCurrent;
                okCurrentCalculable      = motorCurrentsForLoad.Ok_CurrentCalculable;
            }

            // Takes the larger of the two without absolute values, and a missing regenerative
            // current counts as 0. Regenerative 15 with braking 12 gives 15, regenerative null
            // with braking 12 gives 12, and regenerative null with braking -3 gives 0.
            if (brakingCurrent.HasValue)
            {
                maxRegenerativeCurrent = Math.Max(brakingCurrent.Value, maxRegenerativeCurrent.GetValueOrDefault());
            }

            // Builds a new instance instead of changing the input; the arguments follow the
            // constructor order, maximum current before effective current.
            var mergedCurrent = new MotorCurrentsForLoad(maxCurrentForLoad,
                                                         effectiveCurrent,
                                                         maxRegenerativeCurrent,
                                                         motorStallCurrent,
                                                         okCurrentCalculable);

            return mergedCurrent;
        }

        /// <summary>
        /// Walks the stored entries and assigns only the names it knows, so a current missing from
        /// the data stays null and unknown entries are ignored.
        /// </summary>
        public MotorCurrentsForLoad(SerializationInfo info, StreamingContext context)
        {
            var enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var current = enumerator.Current;
                switch (current.Name)
                {
                case "EffectiveCurrentForLoad":
                    this.EffectiveCurrentForLoad = (double?)info.GetValue("EffectiveCurrentForLoad", typeof(double?));
                    break;
                case "MaxCurrentForLoad":
                    this.MaxCurrentForLoad = (double?)info.GetValue("MaxCurrentForLoad", typeof(double?));
                    break;
                case "MaxRegenerativeCurrent":
                    this.MaxRegenerativeCurrent = (double?)info.GetValue("MaxRegenerativeCurrent", typeof(double?));
                    break;
                case "MotorStallCurrent":
                    this.MotorStallCurrent = (SZDouble?)info.GetValue("MotorStallCurrent", typeof(SZDouble?));
                    break;
                case "Ok_CurrentCalculable":
                    this.Ok_CurrentCalculable = (ValidationResult)info.GetValue("Ok_CurrentCalculable", Ok_CurrentCalculable.GetType());
                    break;
                default:
                    break;
                }
            }
        }

        /// <summary>
        /// Writes only the currents that have a value, which is why the reading constructor has to
        /// accept missing entries; the validation result is always written.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            if (this.EffectiveCurrentForLoad != null)
            {
                info.AddValue("EffectiveCurrentForLoad", this.EffectiveCurrentForLoad, this.EffectiveCurrentForLoad.GetType());
            }

            if (this.MaxCurrentForLoad != null)
            {
                info.AddValue("MaxCurrentForLoad", this.MaxCurrentForLoad, this.MaxCurrentForLoad.GetType());
            }

            if (this.MaxRegenerativeCurrent != null)
            {
                info.AddValue("MaxRegenerativeCurrent", this.MaxRegenerativeCurrent, this.MaxRegenerativeCurrent.GetType());
            }

            if (this.MotorStallCurrent != null)
            {
                info.AddValue("MotorStallCurrent", this.MotorStallCurrent, this.MotorStallCurrent.GetType());
            }

            info.AddValue("Ok_CurrentCalculable", this.Ok_CurrentCalculable, this.Ok_CurrentCalculable.GetType());
        }

        /// <summary>
        /// Passes the five values in constructor order, so MaxCurrentForLoad goes in before
        /// EffectiveCurrentForLoad.
        /// </summary>
        public MotorCurrentsForLoad Clone()
        {
            return new MotorCurrentsForLoad(MaxCurrentForLoad,
                                            EffectiveCurrentForLoad,
                                            MaxRegenerativeCurrent,
                                            MotorStallCurrent,
                                            Ok_CurrentCalculable);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (!(obj is MotorCurrentsForLoad typedOther))
            {
                return false;
            }

            // Nullable currents are compared with Double.IsNullableEqual from the significance
            // library rather than with ==.
            if (!Double.IsNullableEqual(EffectiveCurrentForLoad, typedOther.EffectiveCurrentForLoad))
            {
                return false;
            }

            if (!Double.IsNullableEqual(MaxCurrentForLoad, typedOther.MaxCurrentForLoad))
            {
                return false;
            }

            if (!Double.IsNullableEqual(MaxRegenerativeCurrent, typedOther.MaxRegenerativeCurrent))
            {
                return false;
            }

            if (!Double.IsNullableEqual(MotorStallCurrent, typedOther.MotorStallCurrent))
            {
                return false;
            }

            if (Ok_CurrentCalculable != typedOther.Ok_CurrentCalculable)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Combines all five members in this order, null currents included.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(EffectiveCurrentForLoad,
                                    MaxCurrentForLoad,
                                    MaxRegenerativeCurrent,
                                    MotorStallCurrent,
                                    Ok_CurrentCalculable);
        }
    }
}
