/*
 * Records which display unit each braking-requirement quantity uses. It holds sixteen UnitId
 * values, for deceleration, duration, distance, velocity and added loads and for results such as
 * energy, torque, force and peak power, plus two UnitGroupId values for the linear and angular
 * deceleration units. Both public constructors end in FillCommon, which takes the
 * GetDefaultUnit4Ui unit of each quantity's unit group from a shared IUnitGroupInfo.
 * Serialization, Equals and GetHashCode cover only the sixteen UnitId values. The deserialization
 * constructor sets the two group values to fixed constants.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.UnitHandling.Interfaces;
using System;
using System.Runtime.Serialization;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Load.DomainModel.MotionProfile.ElectricalBrake
{
    [Serializable]
    public class MotionProfileBrakingRequirementsUnits : ISerializable, IEquatable<MotionProfileBrakingRequirementsUnits>
    {
        public UnitId MaximumDecelerationUnit { get; set; }

        /// <summary>
        /// Set to UnitGroupId.Acceleration both in FillCommon and in the deserialization
        /// constructor. Nothing in this class assigns it any other group.
        /// </summary>
        public UnitGroupId MaximumDecelerationUnitGroup { get; set; }
        
        public UnitId MaximumAngularDecelerationUnit { get; set; }

        /// <summary>
        /// Set to UnitGroupId.AngularAcceleration in both construction paths. It is the group of
        /// MaximumAngularDecelerationUnit.
        /// </summary>
        public UnitGroupId MaximumAngularDecelerationUnitGroup { get; set; }

        public UnitId DurationOfDecelerationUnit { get; set; }

        public UnitId DistanceOfDecelerationUnit { get; set; }

        /// <summary>
        /// Deceleration, distance and velocity each have a linear and an angular UnitId. FillCommon
        /// seeds the angular ones from the AngularAcceleration, Angle and AngularVelocity groups.
        /// </summary>
        public UnitId AngularDistanceOfDecelerationUnit { get; set; }

        public UnitId MaximumVelocityUnit { get; set; }

        public UnitId MaximumAngularVelocityUnit { get; set; }

        public UnitId AdditionalMassUnit { get; set; }

        public UnitId AdditionalMomentOfInertiaUnit { get; set; }

        public UnitId AdditionalForceUnit { get; set; }

        public UnitId AdditionalTorqueUnit { get; set; }

        public UnitId AdditionalAngleOfInclinationUnit { get; set; }

        /// <summary>
        /// This property and the three after it hold units for computed braking results, not for
        /// inputs. They are serialized, compared and hashed like the input units.
        /// </summary>
        public UnitId KineticAndPotentialEnergyDissipatedUnit { get; set; }

        public UnitId TorqueRequiredForBrakingUnit { get; set; }

        public UnitId ForceRequiredForBrakingUnit { get; set; }

        public UnitId PeakPowerDissipatedUnit { get; set; }

        /// <summary>
        /// Writes sixteen UnitId entries, each declared as typeof(UnitId). The two UnitGroupId
        /// properties are not written, because the deserialization constructor sets them itself.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException(nameof(info));
            info.AddValue(nameof(MaximumDecelerationUnit), MaximumDecelerationUnit, typeof(UnitId));
            info.AddValue(nameof(MaximumAngularDecelerationUnit), MaximumAngularDecelerationUnit, typeof(UnitId));
            info.AddValue(nameof(DurationOfDecelerationUnit), DurationOfDecelerationUnit, typeof(UnitId));
            info.AddValue(nameof(DistanceOfDecelerationUnit), DistanceOfDecelerationUnit, typeof(UnitId));
            info.AddValue(nameof(AngularDistanceOfDecelerationUnit), AngularDistanceOfDecelerationUnit, typeof(UnitId));
            info.AddValue(nameof(MaximumVelocityUnit), MaximumVelocityUnit, typeof(UnitId));
            info.AddValue(nameof(MaximumAngularVelocityUnit), MaximumAngularVelocityUnit, typeof(UnitId));
            info.AddValue(nameof(AdditionalMassUnit), AdditionalMassUnit, typeof(UnitId));
            info.AddValue(nameof(AdditionalMomentOfInertiaUnit), AdditionalMomentOfInertiaUnit, typeof(UnitId));
            info.AddValue(nameof(AdditionalForceUnit), AdditionalForceUnit, typeof(UnitId));
            info.AddValue(nameof(AdditionalTorqueUnit), AdditionalTorqueUnit, typeof(UnitId));
            info.AddValue(nameof(AdditionalAngleOfInclinationUnit), AdditionalAngleOfInclinationUnit, typeof(UnitId));
            info.AddValue(nameof(KineticAndPotentialEnergyDissipatedUnit), KineticAndPotentialEnergyDissipatedUnit, typeof(UnitId));
            info.AddValue(nameof(TorqueRequiredForBrakingUnit), TorqueRequiredForBrakingUnit, typeof(UnitId));
            info.AddValue(nameof(ForceRequiredForBrakingUnit), ForceRequiredForBrakingUnit, typeof(UnitId));
            info.AddValue(nameof(PeakPowerDissipatedUnit), PeakPowerDissipatedUnit, typeof(UnitId));
        }

        /// <summary>
        /// A field initializer runs before any constructor body. The instance therefore already
        /// exists when FillCommon calls GetDefaultUnit4Ui on it. It is also created on the
        /// deserialization path.
        /// </summary>
        private readonly IUnitGroupInfo _unitGroupInfo = UnitGroupInfoFactory.MakeUnitGroupInfo();



        /// <summary>
        /// Reads each name directly with GetValue, which throws SerializationException when a name
        /// is missing. All sixteen entries written by GetObjectData must therefore be present, in
        /// any order.
        /// </summary>
        public MotionProfileBrakingRequirementsUnits(SerializationInfo info, StreamingContext context)
        {
            MaximumDecelerationUnit = (UnitId)info.GetValue(nameof(MaximumDecelerationUnit), typeof(UnitId));
            MaximumAngularDecelerationUnit = (UnitId)info.GetValue(nameof(MaximumAngularDecelerationUnit), typeof(UnitId));
            DurationOfDecelerationUnit = (UnitId)info.GetValue(nameof(DurationOfDecelerationUnit), typeof(UnitId));
            DistanceOfDecelerationUnit = (UnitId)info.GetValue(nameof(DistanceOfDecelerationUnit), typeof(UnitId));
            AngularDistanceOfDecelerationUnit = (UnitId)info.GetValue(nameof(AngularDistanceOfDecelerationUnit), typeof(UnitId));
            MaximumVelocityUnit = (UnitId)info.GetValue(nameof(MaximumVelocityUnit), typeof(UnitId));
            MaximumAngularVelocityUnit = (UnitId)info.GetValue(nameof(MaximumAngularVelocityUnit), typeof(UnitId));
            AdditionalMassUnit = (UnitId)info.GetValue(nameof(AdditionalMassUnit), typeof(UnitId));
            AdditionalMomentOfInertiaUnit = (UnitId)info.GetValue(nameof(AdditionalMomentOfInertiaUnit), typeof(UnitId));
            AdditionalForceUnit = (UnitId)info.GetValue(nameof(AdditionalForceUnit), typeof(UnitId));
            AdditionalTorqueUnit = (UnitId)info.GetValue(nameof(AdditionalTorqueUnit), typeof(UnitId));
            AdditionalAngleOfInclinationUnit = (UnitId)info.GetValue(nameof(AdditionalAngleOfInclinationUnit), typeof(UnitId));
            KineticAndPotentialEnergyDissipatedUnit = (UnitId)info.GetValue(nameof(KineticAndPotentialEnergyDissipatedUnit), typeof(UnitId));
            TorqueRequiredForBrakingUnit = (UnitId)info.GetValue(nameof(TorqueRequiredForBrakingUnit), typeof(UnitId));
            ForceRequiredForBrakingUnit = (UnitId)info.GetValue(nameof(ForceRequiredForBrakingUnit), typeof(UnitId));
            PeakPowerDissipatedUnit = (UnitId)info.GetValue(nameof(PeakPowerDissipatedUnit), typeof(UnitId));
            // The unit groups are not in the serialized data, so they are set here to the same
            // constants FillCommon uses. The deserialized UnitId values are not checked against
            // these groups.
            MaximumDecelerationUnitGroup = UnitGroupId.Acceleration;
            MaximumAngularDecelerationUnitGroup = UnitGroupId.AngularAcceleration;
        }

        /// <summary>
        /// Chains to the ModelType constructor with ModelType.Undefined, so a default-constructed
        /// instance gets the same units from FillCommon.
        /// </summary>
        public MotionProfileBrakingRequirementsUnits()
            : this(ModelType.Undefined)
        { }

        public MotionProfileBrakingRequirementsUnits(ModelType modelType)
        {
            // Every property is set only here. A ModelType constructor that omitted this call
            // would leave all sixteen UnitId values and both groups at their defaults.
            FillCommon();
        }

        /// <summary>
        /// Each UnitId becomes the default UI unit of the matching UnitGroupId, as reported by
        /// _unitGroupInfo. Some quantities share a group and so start with the same unit. For
        /// example, AngularDistanceOfDecelerationUnit and AdditionalAngleOfInclinationUnit both use
        /// Angle, and AdditionalTorqueUnit and TorqueRequiredForBrakingUnit both use Torque.
        /// </summary>
        private void FillCommon()
        {
            MaximumDecelerationUnitGroup = UnitGroupId.Acceleration;
            // The unit is looked up with the same group constant stored on the line above, so the
            // group and unit pair starts out consistent.
            MaximumDecelerationUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Acceleration);

            MaximumAngularDecelerationUnitGroup = UnitGroupId.AngularAcceleration;
            MaximumAngularDecelerationUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.AngularAcceleration);
            // From here on, no group is stored next to its unit. Each group is named only in its
            // GetDefaultUnit4Ui call.
            DurationOfDecelerationUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Time);
            DistanceOfDecelerationUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Length);
            AngularDistanceOfDecelerationUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Angle);
            MaximumVelocityUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.LinearVelocity);
            MaximumAngularVelocityUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.AngularVelocity);
            AdditionalMassUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Mass);
            AdditionalMomentOfInertiaUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.MomentOfInertia);
            AdditionalTorqueUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Torque);
            // AdditionalForceUnit and ForceRequiredForBrakingUnit both come from the Force group.
            // They start equal, but they are separate properties and can be changed independently.
            AdditionalForceUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Force);
            AdditionalAngleOfInclinationUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Angle);
            KineticAndPotentialEnergyDissipatedUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Energy);
            TorqueRequiredForBrakingUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Torque);
            ForceRequiredForBrakingUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Force);
            PeakPowerDissipatedUnit = _unitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.Power);
        }

        public override bool Equals(object obj)
        {
            // The as cast turns null and objects of other types into null, so the typed overload
            // returns false for both.
            return Equals(obj as MotionProfileBrakingRequirementsUnits);
        }

        /// <summary>
        /// Returns false for null. Otherwise it compares the sixteen UnitId values with == and
        /// stops at the first difference. MaximumDecelerationUnitGroup and
        /// MaximumAngularDecelerationUnitGroup take no part, so two instances that differ only in
        /// their groups compare equal.
        /// </summary>
        public bool Equals(MotionProfileBrakingRequirementsUnits other)
        {
            return other != null &&
                   MaximumDecelerationUnit == other.MaximumDecelerationUnit &&
                   MaximumAngularDecelerationUnit == other.MaximumAngularDecelerationUnit &&
                   DurationOfDecelerationUnit == other.DurationOfDecelerationUnit &&
                   DistanceOfDecelerationUnit == other.DistanceOfDecelerationUnit &&
                   AngularDistanceOfDecelerationUnit == other.AngularDistanceOfDecelerationUnit &&
                   MaximumVelocityUnit == other.MaximumVelocityUnit &&
                   MaximumAngularVelocityUnit == other.MaximumAngularVelocityUnit &&
                   AdditionalMassUnit == other.AdditionalMassUnit &&
                   AdditionalMomentOfInertiaUnit == other.AdditionalMomentOfInertiaUnit &&
                   AdditionalForceUnit == other.AdditionalForceUnit &&
                   AdditionalTorqueUnit == other.AdditionalTorqueUnit &&
                   AdditionalAngleOfInclinationUnit == other.AdditionalAngleOfInclinationUnit &&
                   KineticAndPotentialEnergyDissipatedUnit == other.KineticAndPotentialEnergyDissipatedUnit &&
                   TorqueRequiredForBrakingUnit == other.TorqueRequiredForBrakingUnit &&
                   ForceRequiredForBrakingUnit == other.ForceRequiredForBrakingUnit &&
                   PeakPowerDissipatedUnit == other.PeakPowerDissipatedUnit;
        }

        /// <summary>
        /// Hashes the same sixteen UnitId values that Equals compares and leaves out the two group
        /// properties. This keeps equal instances on equal hashes, as long as UnitId's hash agrees
        /// with its == comparison.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(MaximumDecelerationUnit);
            hash.Add(MaximumAngularDecelerationUnit);
            hash.Add(DurationOfDecelerationUnit);
            hash.Add(DistanceOfDecelerationUnit);
            hash.Add(AngularDistanceOfDecelerationUnit);
            hash.Add(MaximumVelocityUnit);
            hash.Add(MaximumAngularVelocityUnit);
            hash.Add(AdditionalMassUnit);
            hash.Add(AdditionalMomentOfInertiaUnit);
            hash.Add(AdditionalForceUnit);
            hash.Add(AdditionalTorqueUnit);
            hash.Add(AdditionalAngleOfInclinationUnit);
            hash.Add(KineticAndPotentialEnergyDissipatedUnit);
            hash.Add(TorqueRequiredForBrakingUnit);
            hash.Add(ForceRequiredForBrakingUnit);
            hash.Add(PeakPowerDissipatedUnit);
            return hash.ToHashCode();
        }
    }
}
