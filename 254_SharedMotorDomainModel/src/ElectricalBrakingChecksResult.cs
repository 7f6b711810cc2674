/*
 * Carries the outcome of the electrical braking checks for a gearbox and a motor. It holds five
 * ValidationResult values, two optional utilization numbers and two optional braking load points,
 * all set once through the JSON constructor or the ISerializable constructor. GetObjectData and
 * the deserialization constructor work as a pair: optional values are written only when present
 * and read back only when their entry exists, so absent ones come back as null. Ok_Applicability
 * folds the five validation results into one state, while Clone, Equals and GetHashCode cover all
 * nine values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainModel {

    /// <summary>
    /// Class for MVC and Web Visualization Serialization
    /// </summary>
    [Serializable]
    public class ElectricalBrakingChecksResult : EqualityComparerBase<ElectricalBrakingChecksResult>, ICloneable<ElectricalBrakingChecksResult>, ISerializable
    {

        public ValidationResult Ok_GearboxMaxMechanicalOutputTorque { get; }
        public ValidationResult Ok_GearboxMaxInputSpeed { get; }
        public double? GearboxMaxMechanicalOutputTorqueUtilization { get; }
        public CurvePoint2D GearboxBrakingLoadPoint { get; }

        public ValidationResult Ok_MotorMaxMechanicalTorque { get; }
        public ValidationResult Ok_MotorMaxMechanicalSpeed { get; }
        public ValidationResult Ok_MotorMaxElectricalTorqueAtSpeed { get; }
        public double? MotorMaxElectricalTorqueUtilization { get; }
        public CurvePoint2D MotorBrakingLoadPoint { get; }

        /// <summary>
        /// Json.NET binds JSON values to these parameters by name because the properties are
        /// get-only, so renaming a parameter or a property without the other stops that value from
        /// being filled. Arguments are stored unchecked, and null is accepted for any of them.
        /// </summary>
        [JsonConstructor]
        public ElectricalBrakingChecksResult(ValidationResult ok_GearboxMaxMechanicalOutputTorque,
                                             ValidationResult ok_GearboxMaxInputSpeed,
                                             double? gearboxMaxMechanicalOutputTorqueUtilization,
                                             CurvePoint2D gearboxBrakingLoadPoint,
                                             ValidationResult ok_MotorMaxMechanicalTorque,
                                             ValidationResult ok_MotorMaxMechanicalSpeed,
                                             ValidationResult ok_MotorMaxElectricalTorqueAtSpeed,
                                             double? motorMaxElectricalTorqueUtilization,
                                             CurvePoint2D motorBrakingLoadPoint)
        {
            this.Ok_GearboxMaxMechanicalOutputTorque = ok_GearboxMaxMechanicalOutputTorque;
            this.Ok_GearboxMaxInputSpeed = ok_GearboxMaxInputSpeed;
            this.GearboxMaxMechanicalOutputTorqueUtilization = gearboxMaxMechanicalOutputTorqueUtilization;
            this.GearboxBrakingLoadPoint = gearboxBrakingLoadPoint;

            this.Ok_MotorMaxMechanicalTorque = ok_MotorMaxMechanicalTorque;
            this.Ok_MotorMaxMechanicalSpeed = ok_MotorMaxMechanicalSpeed;
            this.Ok_MotorMaxElectricalTorqueAtSpeed = ok_MotorMaxElectricalTorqueAtSpeed;
            this.MotorMaxElectricalTorqueUtilization = motorMaxElectricalTorqueUtilization;
            this.MotorBrakingLoadPoint = motorBrakingLoadPoint;
        }

        #region ISerializable Members
        /// <summary>
        /// Deserialization constructor
        /// </summary>
        public ElectricalBrakingChecksResult(SerializationInfo info, StreamingContext context)
        {
            // Entries are walked by name rather than fetched with fixed GetValue calls, so a name
            // absent from the stream is skipped and its property keeps its default. For example, a
            // stream written while MotorBrakingLoadPoint was null has no such entry, so the
            // property stays null here. Names that match no case fall through the switch and are
            // ignored, and the order of entries doesn't matter.
            SerializationInfoEnumerator enumerator = info.GetEnumerator();

            while (enumerator.MoveNext())
            {
                SerializationEntry entry = enumerator.Current;
                switch (entry.Name)
                {
                    case "Ok_GearboxMaxMechanicalOutputTorque":
                        this.Ok_GearboxMaxMechanicalOutputTorque = (ValidationResult)info.GetValue("Ok_GearboxMaxMechanicalOutputTorque", typeof(ValidationResult));
                        break;
                    case "Ok_GearboxMaxInputSpeed":
                        this.Ok_GearboxMaxInputSpeed = (ValidationResult)info.GetValue("Ok_GearboxMaxInputSpeed", typeof(ValidationResult));
                        break;
                    case "GearboxMaxMechanicalOutputTorqueUtilization":
                        // This entry exists only when the writer had a value, so a result that had
                        // no gearbox utilization arrives here with no entry and stays null.
                        this.GearboxMaxMechanicalOutputTorqueUtilization = (double?)info.GetValue("GearboxMaxMechanicalOutputTorqueUtilization", typeof(double?));
                        break;
                    case "GearboxBrakingLoadPoint":
                        this.GearboxBrakingLoadPoint = (CurvePoint2D)info.GetValue("GearboxBrakingLoadPoint", typeof(CurvePoint2D));
                        break;

                    case "Ok_MotorMaxMechanicalTorque":
                        this.Ok_MotorMaxMechanicalTorque = (ValidationResult)info.GetValue("Ok_MotorMaxMechanicalTorque", typeof(ValidationResult));
                        break;
                    case "Ok_MotorMaxMechanicalSpeed":
                        this.Ok_MotorMaxMechanicalSpeed = (ValidationResult)info.GetValue("Ok_MotorMaxMechanicalSpeed", typeof(ValidationResult));
                        break;
                    case "Ok_MotorMaxElectricalTorqueAtSpeed":
                        this.Ok_MotorMaxElectricalTorqueAtSpeed = (ValidationResult)info.GetValue("Ok_MotorMaxElectricalTorqueAtSpeed", typeof(ValidationResult));
                        break;
                    case "MotorMaxElectricalTorqueUtilization":
                        this.MotorMaxElectricalTorqueUtilization = (double?)info.GetValue("MotorMaxElectricalTorqueUtilization", typeof(double?));
                        break;
                    case "MotorBrakingLoadPoint":
                        this.MotorBrakingLoadPoint = (CurvePoint2D)info.GetValue("MotorBrakingLoadPoint", typeof(CurvePoint2D));
                        break;
                }
            }
        }

        /// <summary>
        /// for serialization of object properties
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("serialization info is null");
            }

            // The five validation results are written unconditionally, and GetType() is called on
            // each, so none of them may be null when serializing.
            info.AddValue("Ok_GearboxMaxMechanicalOutputTorque", this.Ok_GearboxMaxMechanicalOutputTorque, this.Ok_GearboxMaxMechanicalOutputTorque.GetType());
            info.AddValue("Ok_GearboxMaxInputSpeed", this.Ok_GearboxMaxInputSpeed, this.Ok_GearboxMaxInputSpeed.GetType());
            // Empty utilizations and null load points are left out instead of being stored as
            // null, which is why the deserialization constructor must tolerate missing entries.
            if (this.GearboxMaxMechanicalOutputTorqueUtilization.HasValue) info.AddValue("GearboxMaxMechanicalOutputTorqueUtilization", this.GearboxMaxMechanicalOutputTorqueUtilization, this.GearboxMaxMechanicalOutputTorqueUtilization.GetType());
            if (this.GearboxBrakingLoadPoint != null) info.AddValue("GearboxBrakingLoadPoint", this.GearboxBrakingLoadPoint, this.GearboxBrakingLoadPoint.GetType());

            info.AddValue("Ok_MotorMaxMechanicalTorque", this.Ok_MotorMaxMechanicalTorque, this.Ok_MotorMaxMechanicalTorque.GetType());
            info.AddValue("Ok_MotorMaxMechanicalSpeed", this.Ok_MotorMaxMechanicalSpeed, this.Ok_MotorMaxMechanicalSpeed.GetType());
            info.AddValue("Ok_MotorMaxElectricalTorqueAtSpeed", this.Ok_MotorMaxElectricalTorqueAtSpeed, this.Ok_MotorMaxElectricalTorqueAtSpeed.GetType());
            if (this.MotorMaxElectricalTorqueUtilization.HasValue) info.AddValue("MotorMaxElectricalTorqueUtilization", this.MotorMaxElectricalTorqueUtilization, this.MotorMaxElectricalTorqueUtilization.GetType());
            if (this.MotorBrakingLoadPoint != null) info.AddValue("MotorBrakingLoadPoint", this.MotorBrakingLoadPoint, this.MotorBrakingLoadPoint.GetType());
        }
        #endregion

        /// <summary>
        /// Recomputed on each read from the five validation results only; utilizations and load
        /// points take no part, so a new check added to this class also has to be added to this
        /// list to affect the combined state.
        /// </summary>
        public ValidationResult Ok_Applicability
        {
            get
            {
                return SumStateCalculator.GetSumState(new List<ValidationResult>()
                {
                    this.Ok_GearboxMaxMechanicalOutputTorque,
                    this.Ok_GearboxMaxInputSpeed,
                    this.Ok_MotorMaxMechanicalTorque,
                    this.Ok_MotorMaxMechanicalSpeed,
                    this.Ok_MotorMaxElectricalTorqueAtSpeed,

                });
            }
        }

        /// <summary>
        /// Validation results and utilization numbers are passed through as they are, while each
        /// load point goes through ?.Clone(), so a null point stays null and a present one is
        /// replaced by its CurvePoint2D.Clone() copy.
        /// </summary>
        public ElectricalBrakingChecksResult Clone()
        {
            var result = new ElectricalBrakingChecksResult(
                this.Ok_GearboxMaxMechanicalOutputTorque, 
                this.Ok_GearboxMaxInputSpeed, 
                this.GearboxMaxMechanicalOutputTorqueUtilization,
                this.GearboxBrakingLoadPoint?.Clone(),
                this.Ok_MotorMaxMechanicalTorque,
                this.Ok_MotorMaxMechanicalSpeed,
                this.Ok_MotorMaxElectricalTorqueAtSpeed,
                this.MotorMaxElectricalTorqueUtilization,
                this.MotorBrakingLoadPoint?.Clone());
            return result;
        }

        /// <summary>
        /// Compares all nine values in declaration order and returns false at the first difference.
        /// Utilizations go through Compare.Double.IsEqual instead of ==. Load points go through the
        /// default comparer of CurvePoint&lt;CurvePoint2D&gt;, which treats two nulls as equal and
        /// null against a point as unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj) return true;
            if (obj is not ElectricalBrakingChecksResult) return false;
            ElectricalBrakingChecksResult other = (ElectricalBrakingChecksResult)obj;
            if (this.Ok_GearboxMaxMechanicalOutputTorque != other.Ok_GearboxMaxMechanicalOutputTorque) return false;
            if (this.Ok_GearboxMaxInputSpeed != other.Ok_GearboxMaxInputSpeed) return false;
            if (!Compare.Double.IsEqual(this.GearboxMaxMechanicalOutputTorqueUtilization, other.GearboxMaxMechanicalOutputTorqueUtilization)) return false;
            if (!EqualityComparer<CurvePoint<CurvePoint2D>>.Default.Equals(this.GearboxBrakingLoadPoint, other.GearboxBrakingLoadPoint)) return false;
            if (this.Ok_MotorMaxMechanicalTorque != other.Ok_MotorMaxMechanicalTorque) return false;
            if (this.Ok_MotorMaxMechanicalSpeed != other.Ok_MotorMaxMechanicalSpeed) return false;
            if (this.Ok_MotorMaxElectricalTorqueAtSpeed != other.Ok_MotorMaxElectricalTorqueAtSpeed) return false;
            if (!Compare.Double.IsEqual(this.MotorMaxElectricalTorqueUtilization, other.MotorMaxElectricalTorqueUtilization)) return false;
            if (!EqualityComparer<CurvePoint<CurvePoint2D>>.Default.Equals(this.MotorBrakingLoadPoint, other.MotorBrakingLoadPoint)) return false;

            return true;
        }

        /// <summary>
        /// Adds up the member hashes, so member order doesn't affect the result, and the sum wraps
        /// on overflow in the default unchecked context. A null load point adds nothing and an
        /// empty utilization adds the hash of an empty nullable, which is 0. For example, with both
        /// load points null and both utilizations empty, the hash is just the sum of the five
        /// validation result hashes.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 0;
            
            hashCode += this.Ok_GearboxMaxMechanicalOutputTorque.GetHashCode();
            hashCode += this.Ok_GearboxMaxInputSpeed.GetHashCode();
            hashCode += this.GearboxMaxMechanicalOutputTorqueUtilization.GetHashCode();
            if (this.GearboxBrakingLoadPoint != null) hashCode += this.GearboxBrakingLoadPoint.GetHashCode();

            hashCode += this.Ok_MotorMaxMechanicalTorque.GetHashCode();
            hashCode += this.Ok_MotorMaxMechanicalSpeed.GetHashCode();
            hashCode += this.Ok_MotorMaxElectricalTorqueAtSpeed.GetHashCode();
            hashCode += this.MotorMaxElectricalTorqueUtilization.GetHashCode();
            if (this.MotorBrakingLoadPoint != null) hashCode += this.MotorBrakingLoadPoint.GetHashCode();

            return hashCode;
        }
    }
}
