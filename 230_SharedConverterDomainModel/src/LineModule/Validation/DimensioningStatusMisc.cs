/*
 * Holds thirteen miscellaneous validation results for a line module and combines them into one
 * SumState. A constructor sets each value once: all to __Uninitialized__, from explicit arguments,
 * or from serialization entries. No member changes them afterwards. Clone, Equals, GetHashCode,
 * GetObjectData and the deserialization switch each list all thirteen properties. Adding a
 * property therefore means updating every one of them, plus SumState, or copies, comparisons and
 * round trips will silently drop it. LineModuleDimensioningStatus feeds SumState into its
 * Ok_Applicability and writes this object into the same SerializationInfo as its other parts.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using System.Runtime.Serialization;

namespace Shared.Converter.DomainModel.LineModule.Validation
{
    /// <summary>
    /// Marked serializable and implementing ISerializable, so the formatter goes through
    /// GetObjectData and the (SerializationInfo, StreamingContext) constructor rather than copying
    /// fields directly.
    /// </summary>
    [Serializable]
    public class DimensioningStatusMisc: EqualityComparerBase<DimensioningStatusMisc>, ICloneable<DimensioningStatusMisc>, ISerializable
    {
        /// <summary>
        /// All thirteen properties are get-only auto-properties, so they can be assigned only
        /// inside the constructors below; the object is immutable after construction.
        /// </summary>
        public ValidationResult TotalCapacitanceOnDcLink { get; }
        public ValidationResult EffectivePowerCableLength { get; }
        public ValidationResult LineVoltage { get; }
        public ValidationResult VoltageCompatibility { get; }
        public ValidationResult LineModuleType { get; }
        public ValidationResult CoolingMethodStatus { get; }
        public ValidationResult LinemoduleConstructionStatus { get; }
        public ValidationResult CombiAssignmentStatus { get; }
        public ValidationResult CombiDmmStatus { get; }
        public ValidationResult ExtensionCableStatus { get; }
        public ValidationResult InternalInterfaceControlledMotorBrakesStatus { get; }
        public ValidationResult DcLinkCurrentExpansionAxisStatus { get; }
        public ValidationResult LineModuleMaxParallelStatus { get; }

        /// <summary>
        /// Recomputed on every read rather than stored. It hands all thirteen results to
        /// SumStateCalculator.GetSumState in declaration order, so any new property must be added
        /// here too or it will not affect the combined state.
        /// </summary>
        public ValidationResult SumState => SumStateCalculator.GetSumState(
            this.TotalCapacitanceOnDcLink,
            this.EffectivePowerCableLength,
            this.LineVoltage,
            this.VoltageCompatibility,
            this.LineModuleType,
            this.CoolingMethodStatus,
            this.LinemoduleConstructionStatus,
            this.CombiAssignmentStatus,
            this.CombiDmmStatus,
            this.ExtensionCableStatus,
            this.InternalInterfaceControlledMotorBrakesStatus,
            this.DcLinkCurrentExpansionAxisStatus,
            this.LineModuleMaxParallelStatus);

        /// <summary>
        /// Starts every result at __Uninitialized__ so a fresh instance is distinguishable from one
        /// whose checks have actually run.
        /// </summary>
        public DimensioningStatusMisc()
        {
            this.TotalCapacitanceOnDcLink = ValidationResult.__Uninitialized__;
            this.EffectivePowerCableLength = ValidationResult.__Uninitialized__;
            this.LineVoltage = ValidationResult.__Uninitialized__;
            this.VoltageCompatibility = ValidationResult.__Uninitialized__;
            this.LineModuleType = ValidationResult.__Uninitialized__;
            this.CoolingMethodStatus = ValidationResult.__Uninitialized__;
            this.LinemoduleConstructionStatus = ValidationResult.__Uninitialized__;
            this.CombiAssignmentStatus = ValidationResult.__Uninitialized__;
            this.CombiDmmStatus = ValidationResult.__Uninitialized__;
            this.ExtensionCableStatus = ValidationResult.__Uninitialized__;
            this.InternalInterfaceControlledMotorBrakesStatus = ValidationResult.__Uninitialized__;
            this.DcLinkCurrentExpansionAxisStatus = ValidationResult.__Uninitialized__;
            this.LineModuleMaxParallelStatus = ValidationResult.__Uninitialized__;
        }

        /// <summary>
        /// Parameter order matches property declaration order, and Clone relies on that order when
        /// it passes the current values back in.
        /// </summary>
        public DimensioningStatusMisc(ValidationResult totalCapacitanceOnDcLink, ValidationResult effectivePowerCableLength, ValidationResult lineVoltage, ValidationResult voltageCompatibility, ValidationResult lineModuleType, ValidationResult coolingMethodStatus, ValidationResult linemoduleConstructionStatus, ValidationResult combiAssignmentStatus, ValidationResult combiDmmStatus, ValidationResult extensionCableStatus, ValidationResult internalInterfaceControlledMotorBrakesStatus, ValidationResult dcLinkCurrentExpansionAxisStatus, ValidationResult lineModuleMaxParallelStatus)
        {
            this.TotalCapacitanceOnDcLink = totalCapacitanceOnDcLink;
            this.EffectivePowerCableLength = effectivePowerCableLength;
            this.LineVoltage = lineVoltage;
            this.VoltageCompatibility = voltageCompatibility;
            this.LineModuleType = lineModuleType;
            this.CoolingMethodStatus = coolingMethodStatus;
            this.LinemoduleConstructionStatus = linemoduleConstructionStatus;
            this.CombiAssignmentStatus = combiAssignmentStatus;
            this.CombiDmmStatus = combiDmmStatus;
            this.ExtensionCableStatus = extensionCableStatus;
            this.InternalInterfaceControlledMotorBrakesStatus = internalInterfaceControlledMotorBrakesStatus;
            this.DcLinkCurrentExpansionAxisStatus = dcLinkCurrentExpansionAxisStatus;
            this.LineModuleMaxParallelStatus = lineModuleMaxParallelStatus;
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one does not preset __Uninitialized__. A
        /// property whose name is absent from the payload keeps the default value of
        /// ValidationResult instead.
        /// </summary>
        public DimensioningStatusMisc(SerializationInfo info, StreamingContext context)
        {
            var enumerator = info.GetEnumerator();
            // Walks every entry in the SerializationInfo and picks out the ones it recognises by
            // name. Reading by key means entry order in the payload does not matter.
            while (enumerator.MoveNext())
            {
                var entry = enumerator.Current;
                switch (entry.Name)
                {
                    case nameof(TotalCapacitanceOnDcLink):
                        TotalCapacitanceOnDcLink = (ValidationResult)info.GetValue(nameof(TotalCapacitanceOnDcLink), typeof(ValidationResult)) ;
                        break;
                    case nameof(EffectivePowerCableLength):
                        EffectivePowerCableLength = (ValidationResult)info.GetValue(nameof(EffectivePowerCableLength), typeof(ValidationResult)) ;
                        break;
                    case nameof(LineVoltage):
                        LineVoltage = (ValidationResult)info.GetValue(nameof(LineVoltage), typeof(ValidationResult)) ;
                        break;
                    case nameof(VoltageCompatibility):
                        VoltageCompatibility = (ValidationResult)info.GetValue(nameof(VoltageCompatibility), typeof(ValidationResult)) ;
                        break;
                    case nameof(LineModuleType):
                        LineModuleType = (ValidationResult)info.GetValue(nameof(LineModuleType), typeof(ValidationResult)) ;
                        break;
                    case nameof(CoolingMethodStatus):
                        CoolingMethodStatus = (ValidationResult)info.GetValue(nameof(CoolingMethodStatus), typeof(ValidationResult)) ;
                        break;
                    case nameof(LinemoduleConstructionStatus):
                        LinemoduleConstructionStatus = (ValidationResult)info.GetValue(nameof(LinemoduleConstructionStatus), typeof(ValidationResult)) ;
                        break;
                    case nameof(CombiAssignmentStatus):
                        CombiAssignmentStatus = (ValidationResult)info.GetValue(nameof(CombiAssignmentStatus), typeof(ValidationResult)) ;
                        break;
                    case nameof(CombiDmmStatus):
                        CombiDmmStatus = (ValidationResult)info.GetValue(nameof(CombiDmmStatus), typeof(ValidationResult)) ;
                        break;
                    case nameof(ExtensionCableStatus):
                        ExtensionCableStatus = (ValidationResult)info.GetValue(nameof(ExtensionCableStatus), typeof(ValidationResult)) ;
                        break;
                    case nameof(InternalInterfaceControlledMotorBrakesStatus):
                        InternalInterfaceControlledMotorBrakesStatus = (ValidationResult)info.GetValue(nameof(InternalInterfaceControlledMotorBrakesStatus), typeof(ValidationResult)) ;
                        break;
                    case nameof(DcLinkCurrentExpansionAxisStatus):
                        DcLinkCurrentExpansionAxisStatus = (ValidationResult)info.GetValue(nameof(DcLinkCurrentExpansionAxisStatus), typeof(ValidationResult)) ;
                        break;
                    case nameof(LineModuleMaxParallelStatus):
                        LineModuleMaxParallelStatus = (ValidationResult)info.GetValue(nameof(LineModuleMaxParallelStatus), typeof(ValidationResult)) ;
                        break;
                    // Unknown names are ignored on purpose. LineModuleDimensioningStatus
                    // deserializes its power, derating, base and misc parts from one shared
                    // SerializationInfo, so entries belonging to those other parts reach this
                    // switch as well.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Builds a new instance from the current thirteen values via the explicit constructor, so
        /// the argument order must stay in step with that constructor's parameter list.
        /// </summary>
        public DimensioningStatusMisc Clone() => new DimensioningStatusMisc(this.TotalCapacitanceOnDcLink, this.EffectivePowerCableLength, this.LineVoltage, this.VoltageCompatibility, this.LineModuleType, this.CoolingMethodStatus, this.LinemoduleConstructionStatus, this.CombiAssignmentStatus, this.CombiDmmStatus, this.ExtensionCableStatus, this.InternalInterfaceControlledMotorBrakesStatus, this.DcLinkCurrentExpansionAxisStatus, this.LineModuleMaxParallelStatus);

        /// <summary>
        /// Writes each property under its own name as the key. The deserialization constructor
        /// matches those same nameof keys, so renaming a property changes its key and older
        /// payloads will no longer restore that value.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info is null)
            {
                throw new ArgumentNullException(nameof(info), $"serialization info is null");
            }
            // SerializationInfo.AddValue throws if the same name is added twice. Because
            // LineModuleDimensioningStatus writes several parts into one info, these keys must not
            // collide with property names of the other parts.
            info.AddValue(nameof(TotalCapacitanceOnDcLink), TotalCapacitanceOnDcLink, typeof(ValidationResult));
            info.AddValue(nameof(EffectivePowerCableLength), EffectivePowerCableLength, typeof(ValidationResult));
            info.AddValue(nameof(LineVoltage), LineVoltage, typeof(ValidationResult));
            info.AddValue(nameof(VoltageCompatibility), VoltageCompatibility, typeof(ValidationResult));
            info.AddValue(nameof(LineModuleType), LineModuleType, typeof(ValidationResult));
            info.AddValue(nameof(CoolingMethodStatus), CoolingMethodStatus, typeof(ValidationResult));
            info.AddValue(nameof(LinemoduleConstructionStatus), LinemoduleConstructionStatus, typeof(ValidationResult));
            info.AddValue(nameof(CombiAssignmentStatus), CombiAssignmentStatus, typeof(ValidationResult));
            info.AddValue(nameof(CombiDmmStatus), CombiDmmStatus, typeof(ValidationResult));
            info.AddValue(nameof(ExtensionCableStatus), ExtensionCableStatus, typeof(ValidationResult));
            info.AddValue(nameof(InternalInterfaceControlledMotorBrakesStatus), InternalInterfaceControlledMotorBrakesStatus, typeof(ValidationResult));
            info.AddValue(nameof(DcLinkCurrentExpansionAxisStatus), DcLinkCurrentExpansionAxisStatus, typeof(ValidationResult));
            info.AddValue(nameof(LineModuleMaxParallelStatus), LineModuleMaxParallelStatus, typeof(ValidationResult));
        }


        /// <summary>
        /// Null, same-reference and type checks come first; only another DimensioningStatusMisc can
        /// compare equal.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not DimensioningStatusMisc other)
            {
                return false;
            }

            // Equal only when all thirteen results match pairwise with ==; the first mismatch
            // short-circuits the rest.
            return
                this.TotalCapacitanceOnDcLink == other.TotalCapacitanceOnDcLink &&
                this.EffectivePowerCableLength == other.EffectivePowerCableLength &&
                this.LineVoltage == other.LineVoltage &&
                this.VoltageCompatibility == other.VoltageCompatibility &&
                this.LineModuleType == other.LineModuleType &&
                this.CoolingMethodStatus == other.CoolingMethodStatus &&
                this.LinemoduleConstructionStatus == other.LinemoduleConstructionStatus &&
                this.CombiAssignmentStatus == other.CombiAssignmentStatus &&
                this.CombiDmmStatus == other.CombiDmmStatus &&
                this.ExtensionCableStatus == other.ExtensionCableStatus &&
                this.InternalInterfaceControlledMotorBrakesStatus == other.InternalInterfaceControlledMotorBrakesStatus &&
                this.DcLinkCurrentExpansionAxisStatus == other.DcLinkCurrentExpansionAxisStatus &&
                this.LineModuleMaxParallelStatus == other.LineModuleMaxParallelStatus;
        }

        /// <summary>
        /// Uses an incremental HashCode because HashCode.Combine accepts at most eight values and
        /// there are thirteen here. It adds exactly the fields Equals compares, so equal instances
        /// hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = new();
            hash.Add(this.TotalCapacitanceOnDcLink);
            hash.Add(this.EffectivePowerCableLength);
            hash.Add(this.LineVoltage);
            hash.Add(this.VoltageCompatibility);
            hash.Add(this.LineModuleType);
            hash.Add(this.CoolingMethodStatus);
            hash.Add(this.LinemoduleConstructionStatus);
            hash.Add(this.CombiAssignmentStatus);
            hash.Add(this.CombiDmmStatus);
            hash.Add(this.ExtensionCableStatus);
            hash.Add(this.InternalInterfaceControlledMotorBrakesStatus);
            hash.Add(this.DcLinkCurrentExpansionAxisStatus);
            hash.Add(this.LineModuleMaxParallelStatus);
            return hash.ToHashCode();
        }
    }

}
