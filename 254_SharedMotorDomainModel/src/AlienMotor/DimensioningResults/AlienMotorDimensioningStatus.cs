/*
 * Records the outcome of seven separate dimensioning checks for a motor and derives an overall
 * state from them. Each check holds a ValidationResult fixed at construction: set individually,
 * all Ok, or all set to one given result. SumState is recalculated on every read by handing the
 * seven results to SumStateCalculator.GetSumState, so it is never stored or compared. The type
 * also supports runtime serialization. GetObjectData writes each result under its property name,
 * and the protected constructor reads them back by the same names.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using System.Runtime.Serialization;

namespace Shared.Motor.DomainModel.AlienMotor.DimensioningResults
{
    /// <summary>
    /// Serializable together with ISerializable makes the formatter call GetObjectData when writing
    /// and the protected SerializationInfo/StreamingContext constructor when reading.
    /// </summary>
    [Serializable]
    public class AlienMotorDimensioningStatus : EqualityComparerBase<AlienMotorDimensioningStatus>,
        ICloneable<AlienMotorDimensioningStatus>, ISerializable
    {
        public ValidationResult Ok_MotorDataComplete { get; }

        public ValidationResult Ok_LoadDataComplete { get; }

        public ValidationResult Ok_MaxMechWorkload { get; }

        public ValidationResult Ok_MaxMotorWorkspeed { get; }

        public ValidationResult Ok_VoltageLimit2k { get; }
        
        public ValidationResult Ok_DriveSystem { get; }
        
        public ValidationResult Ok_SafetyEncoder { get; }
        
        /// <summary>
        /// A new list is built on every access, and the seven results are given to the calculator
        /// in the order listed here.
        /// </summary>
        public ValidationResult SumState => SumStateCalculator.GetSumState(new List<ValidationResult>
        {
            Ok_MotorDataComplete, Ok_LoadDataComplete, Ok_MaxMechWorkload, Ok_MaxMotorWorkspeed, Ok_VoltageLimit2k,
            Ok_DriveSystem, Ok_SafetyEncoder
        });

        public AlienMotorDimensioningStatus(ValidationResult okMotorDataComplete, ValidationResult okLoadDataComplete,
            ValidationResult okMaxMechWorkload, ValidationResult okMaxMotorWorkspeed, ValidationResult okVoltageLimit2K, 
            ValidationResult okDriveSystem, ValidationResult okSafetyEncoder)
        {
            Ok_MotorDataComplete = okMotorDataComplete;
            Ok_LoadDataComplete = okLoadDataComplete;
            Ok_MaxMechWorkload = okMaxMechWorkload;
            Ok_MaxMotorWorkspeed = okMaxMotorWorkspeed;
            Ok_VoltageLimit2k = okVoltageLimit2K;
            Ok_DriveSystem = okDriveSystem;
            Ok_SafetyEncoder = okSafetyEncoder;
        }
        
        /// <summary>
        /// Sets every check to Ok, giving a status where all seven checks pass.
        /// </summary>
        public AlienMotorDimensioningStatus()
        {
            this.Ok_MotorDataComplete = ValidationResult.Ok;
            this.Ok_LoadDataComplete = ValidationResult.Ok;
            this.Ok_MaxMechWorkload = ValidationResult.Ok;
            this.Ok_MaxMotorWorkspeed = ValidationResult.Ok;
            this.Ok_VoltageLimit2k = ValidationResult.Ok;
            this.Ok_DriveSystem = ValidationResult.Ok;
            this.Ok_SafetyEncoder = ValidationResult.Ok;
        }
        
        /// <summary>
        /// Copies one result into all seven checks; for example, passing ValidationResult.Ok gives
        /// the same state as the parameterless constructor.
        /// </summary>
        public AlienMotorDimensioningStatus(ValidationResult result)
        {
            this.Ok_MotorDataComplete = result;
            this.Ok_LoadDataComplete = result;
            this.Ok_MaxMechWorkload = result;
            this.Ok_MaxMotorWorkspeed = result;
            this.Ok_VoltageLimit2k = result;
            this.Ok_DriveSystem = result;
            this.Ok_SafetyEncoder = result;
        }

        /// <summary>
        /// A null info returns early and leaves every check at its default value, unlike
        /// GetObjectData, which throws on null.
        /// </summary>
        protected AlienMotorDimensioningStatus(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                return;

            // Walking the entries instead of reading each key directly means absent keys are never
            // requested. A missing check keeps its default value, and unknown keys fall through
            // the switch.
            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                SerializationEntry entry = enumerator.Current;
                switch (entry.Name)
                {
                    case "Ok_MotorDataComplete":
                        // The case labels are literals while GetValue uses nameof, so renaming a
                        // property requires updating both the label and the key written in
                        // GetObjectData to keep round-trips working. The type passed is taken from
                        // the property's current, still unassigned value, and a null read falls
                        // back to default.
                        Ok_MotorDataComplete = (ValidationResult?)info.GetValue(nameof (Ok_MotorDataComplete), this.Ok_MotorDataComplete.GetType()) ?? default;
                        break;
                    case "Ok_LoadDataComplete":
                        Ok_LoadDataComplete = (ValidationResult?)info.GetValue(nameof (Ok_LoadDataComplete), this.Ok_LoadDataComplete.GetType()) ?? default;
                        break;
                    case "Ok_MaxMechWorkload":
                        Ok_MaxMechWorkload = (ValidationResult?)info.GetValue(nameof (Ok_MaxMechWorkload), this.Ok_MaxMechWorkload.GetType()) ?? default;
                        break;
                    case "Ok_MaxMotorWorkspeed":
                        Ok_MaxMotorWorkspeed = (ValidationResult?)info.GetValue(nameof (Ok_MaxMotorWorkspeed), this.Ok_MaxMotorWorkspeed.GetType()) ?? default;
                        break;
                    case "Ok_VoltageLimit2k":
                        Ok_VoltageLimit2k = (ValidationResult?)info.GetValue(nameof (Ok_VoltageLimit2k), this.Ok_VoltageLimit2k.GetType()) ?? default;
                        break;
                    case "Ok_DriveSystem":
                        Ok_DriveSystem = (ValidationResult?)info.GetValue(nameof (Ok_DriveSystem), this.Ok_DriveSystem.GetType()) ?? default;
                        break;
                    case "Ok_SafetyEncoder":
                        Ok_SafetyEncoder = (ValidationResult?)info.GetValue(nameof (Ok_SafetyEncoder), this.Ok_SafetyEncoder.GetType()) ?? default;
                        break;
                }
            }
        }
        
        /// <summary>
        /// Passes the seven results back through the full constructor; SumState needs no copy
        /// because it is derived.
        /// </summary>
        public AlienMotorDimensioningStatus Clone()
        {
            return new AlienMotorDimensioningStatus(Ok_MotorDataComplete, Ok_LoadDataComplete, Ok_MaxMechWorkload,
                Ok_MaxMotorWorkspeed, Ok_VoltageLimit2k, Ok_DriveSystem, Ok_SafetyEncoder);
        }

        /// <summary>
        /// Null or another type gives false. The seven checks are then compared in declaration
        /// order, and the first difference returns false. SumState is left out because it follows
        /// from them.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            var typed = obj as AlienMotorDimensioningStatus;

            if (typed is null) return false;
            if (this.Ok_MotorDataComplete != typed.Ok_MotorDataComplete) return false;
            if (this.Ok_LoadDataComplete != typed.Ok_LoadDataComplete) return false;
            if (this.Ok_MaxMechWorkload != typed.Ok_MaxMechWorkload) return false;
            if (this.Ok_MaxMotorWorkspeed != typed.Ok_MaxMotorWorkspeed) return false;
            if (this.Ok_VoltageLimit2k != typed.Ok_VoltageLimit2k) return false;
            if (this.Ok_DriveSystem != typed.Ok_DriveSystem) return false;
            return this.Ok_SafetyEncoder == typed.Ok_SafetyEncoder;
        }

        public override int GetHashCode()
        {
            // Adds the same seven checks that Equals compares, in the same order, so equal
            // statuses hash alike.
            var hashCode = new HashCode();
            hashCode.Add(this.Ok_MotorDataComplete);
            hashCode.Add(this.Ok_LoadDataComplete);
            hashCode.Add(this.Ok_MaxMechWorkload);
            hashCode.Add(this.Ok_MaxMotorWorkspeed);
            hashCode.Add(this.Ok_VoltageLimit2k);
            hashCode.Add(this.Ok_DriveSystem);
            hashCode.Add(this.Ok_SafetyEncoder);
            return hashCode.ToHashCode();
        }

        /// <summary>
        /// Writes each check under a key that must match a case label in the deserialization
        /// constructor, storing each value with its own runtime type.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException(nameof (info));

            info.AddValue("Ok_MotorDataComplete", this.Ok_MotorDataComplete, this.Ok_MotorDataComplete.GetType());
            info.AddValue("Ok_LoadDataComplete", this.Ok_LoadDataComplete, this.Ok_LoadDataComplete.GetType());
            info.AddValue("Ok_MaxMechWorkload", this.Ok_MaxMechWorkload, this.Ok_MaxMechWorkload.GetType());
            info.AddValue("Ok_MaxMotorWorkspeed", this.Ok_MaxMotorWorkspeed, this.Ok_MaxMotorWorkspeed.GetType());
            info.AddValue("Ok_VoltageLimit2k", this.Ok_VoltageLimit2k, this.Ok_VoltageLimit2k.GetType());
            info.AddValue("Ok_DriveSystem", this.Ok_DriveSystem, this.Ok_DriveSystem.GetType());
            info.AddValue("Ok_SafetyEncoder", this.Ok_SafetyEncoder, this.Ok_SafetyEncoder.GetType());
        }

    }
}
