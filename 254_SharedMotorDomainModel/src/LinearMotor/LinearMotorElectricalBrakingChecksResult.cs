/*
 * Holds the outcome of a linear motor's electrical braking checks: three validation results for
 * maximum mechanical force, maximum mechanical velocity and maximum electrical force at velocity,
 * an optional force utilization and an optional braking load point. SumState folds the three
 * results through SumStateCalculator on each read. An instance can be built field by field, from
 * one result applied to all three checks, or from .NET serialization data, and GetObjectData
 * writes the entry names that the serialization constructor reads back. Equals compares the
 * results exactly and the utilization and load point through comparers.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Shared.Motor.DomainModel.LinearMotor
{
    [Serializable]
    public sealed class LinearMotorElectricalBrakingChecksResult :
        EqualityComparerBase<LinearMotorElectricalBrakingChecksResult>,
        ICloneable<LinearMotorElectricalBrakingChecksResult>,
        ISerializable
    {
        /// <summary>
        /// Written only in constructors and exposed read-only through
        /// MotorMaxElectricalForceUtilization.
        /// </summary>
        private readonly double? _motorMaxElectricalForceUtilization;

        /// <summary>
        /// Marks this one of the three public constructors as the one Json.NET uses to create
        /// instances.
        /// </summary>
        [Newtonsoft.Json.JsonConstructor]
        public LinearMotorElectricalBrakingChecksResult(ValidationResult okMotorMaxMechanicalForce, ValidationResult okMotorMaxMechanicalVelocity, ValidationResult okMotorMaxElectricalForceAtVelocity, double? motorMaxElectricalForceUtilization, CurvePoint2D motorBrakingLoadPoint)
        {
            Ok_MotorMaxMechanicalForce = okMotorMaxMechanicalForce;
            Ok_MotorMaxMechanicalVelocity = okMotorMaxMechanicalVelocity;
            Ok_MotorMaxElectricalForceAtVelocity = okMotorMaxElectricalForceAtVelocity;
            _motorMaxElectricalForceUtilization = motorMaxElectricalForceUtilization;
            MotorBrakingLoadPoint = motorBrakingLoadPoint;
        }


        /// <summary>
        /// Applies one result to all three checks, so SumState reflects only that result;
        /// utilization and load point stay null, and GetObjectData then leaves both out.
        /// </summary>
        public LinearMotorElectricalBrakingChecksResult(ValidationResult validationResult)
        {
            Ok_MotorMaxMechanicalForce = validationResult;
            Ok_MotorMaxMechanicalVelocity = validationResult;
            Ok_MotorMaxElectricalForceAtVelocity = validationResult;
            _motorMaxElectricalForceUtilization = default(double?);
            MotorBrakingLoadPoint = default(CurvePoint2D?);
        }


        public ValidationResult Ok_MotorMaxMechanicalForce { get; }
        public ValidationResult Ok_MotorMaxMechanicalVelocity { get; }
        public ValidationResult Ok_MotorMaxElectricalForceAtVelocity { get; }
        public double? MotorMaxElectricalForceUtilization => _motorMaxElectricalForceUtilization;
        public CurvePoint2D MotorBrakingLoadPoint { get; }

        /// <summary>
        /// Recomputed from a fresh three-element list on each read and never serialized;
        /// utilization and the braking load point have no effect on it.
        /// </summary>
        public ValidationResult SumState
        {
            get
            {
                return SumStateCalculator.GetSumState(new List<ValidationResult>
            {
                Ok_MotorMaxMechanicalForce,
                Ok_MotorMaxMechanicalVelocity,
                Ok_MotorMaxElectricalForceAtVelocity,
            });
            }
        }

        /// <summary>
        /// The three results and the nullable utilization are passed across as they stand; the load
        /// point is cloned when present, so the copy does not share it.
        /// </summary>
        public LinearMotorElectricalBrakingChecksResult Clone()
        {
            return new LinearMotorElectricalBrakingChecksResult(
               Ok_MotorMaxMechanicalForce,
                Ok_MotorMaxMechanicalVelocity,
                Ok_MotorMaxElectricalForceAtVelocity,
                MotorMaxElectricalForceUtilization,
                MotorBrakingLoadPoint?.Clone());
        }

        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj))
                return true;
            if (obj is not LinearMotorElectricalBrakingChecksResult other)
                return false;

            if (Ok_MotorMaxMechanicalForce != other.Ok_MotorMaxMechanicalForce)
                return false;

            if (Ok_MotorMaxMechanicalVelocity != other.Ok_MotorMaxMechanicalVelocity)
                return false;

            if (Ok_MotorMaxElectricalForceAtVelocity != other.Ok_MotorMaxElectricalForceAtVelocity)
                return false;

            // The nullable utilizations go through the tolerance helper rather than ==, so values
            // that differ only within its tolerance count as equal.
            if (!Siemens.Sizer.Significance.Compare.Double.IsNullableEqual(MotorMaxElectricalForceUtilization, other.MotorMaxElectricalForceUtilization))
                return false;

            if (!EqualityComparer<CurvePoint<CurvePoint2D>>.Default.Equals(MotorBrakingLoadPoint, other.MotorBrakingLoadPoint))
                return false;

            return true;
        }

        /// <summary>
        /// Combines the five stored values and leaves out SumState, which is derived from three of
        /// them.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(
                Ok_MotorMaxMechanicalForce,
                Ok_MotorMaxMechanicalVelocity,
                Ok_MotorMaxElectricalForceAtVelocity,
                MotorMaxElectricalForceUtilization,
                MotorBrakingLoadPoint);
        }

        #region Json serialisation / deserialisation

        /// <summary>
        /// Walks the entries that are actually present instead of asking for each name. An entry
        /// that GetObjectData left out keeps its type's default, so a missing utilization or load
        /// point comes back null, and entries with unknown names are skipped without error. Each
        /// matched entry is read again by name with GetValue and cast to the expected type.
        /// </summary>
        public LinearMotorElectricalBrakingChecksResult(SerializationInfo info, StreamingContext context)
        {
            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                SerializationEntry entry = enumerator.Current;
                switch (entry.Name)
                {
                    case "Ok_MotorMaxMechanicalForce":
                        Ok_MotorMaxMechanicalForce = (ValidationResult)info.GetValue("Ok_MotorMaxMechanicalForce", typeof(ValidationResult));
                        break;
                    case "Ok_MotorMaxMechanicalVelocity":
                        Ok_MotorMaxMechanicalVelocity = (ValidationResult)info.GetValue("Ok_MotorMaxMechanicalVelocity", typeof(ValidationResult));
                        break;
                    case "Ok_MotorMaxElectricalForceAtVelocity":
                        Ok_MotorMaxElectricalForceAtVelocity = (ValidationResult)info.GetValue("Ok_MotorMaxElectricalForceAtVelocity", typeof(ValidationResult));
                        break;
                    case "MotorMaxElectricalForceUtilization":
                        _motorMaxElectricalForceUtilization = (double?)info.GetValue("MotorMaxElectricalForceUtilization", typeof(double?));
                        break;
                    case "MotorBrakingLoadPoint":
                        MotorBrakingLoadPoint = (CurvePoint2D)info.GetValue("MotorBrakingLoadPoint", typeof(CurvePoint2D));
                        break;
                }
            }
        }

        /// <summary>
        /// Writes each entry under the exact name the serialization constructor matches on;
        /// renaming it on only one side loses that value on a round trip.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // A null info is rejected with ArgumentException before anything is written.
            if (info == null)
            {
                throw new ArgumentException("serialization info is null");
            }
            info.AddValue("Ok_MotorMaxMechanicalForce", Ok_MotorMaxMechanicalForce, Ok_MotorMaxMechanicalForce.GetType());
            info.AddValue("Ok_MotorMaxMechanicalVelocity", Ok_MotorMaxMechanicalVelocity, Ok_MotorMaxMechanicalVelocity.GetType());
            info.AddValue("Ok_MotorMaxElectricalForceAtVelocity", Ok_MotorMaxElectricalForceAtVelocity, Ok_MotorMaxElectricalForceAtVelocity.GetType());
            // Written only when a value exists; GetType on the boxed nullable yields double, and
            // reading it back as double? restores the value.
            if (MotorMaxElectricalForceUtilization.HasValue)
            {
                info.AddValue("MotorMaxElectricalForceUtilization", MotorMaxElectricalForceUtilization, MotorMaxElectricalForceUtilization.GetType());
            }
            // A null load point is left out, so after a round trip it comes back null by default.
            if (MotorBrakingLoadPoint is not null)
            {
                info.AddValue("MotorBrakingLoadPoint", MotorBrakingLoadPoint, MotorBrakingLoadPoint.GetType());
            }
        }

        #endregion
    }
}
