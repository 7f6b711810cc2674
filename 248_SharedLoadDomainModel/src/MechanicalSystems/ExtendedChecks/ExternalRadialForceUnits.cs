/*
 * Records the unit ids used for the external radial force values: pitch diameter, transmission
 * angle, maximum torque, radial force and lever arm. The constructor sets their defaults. Equality
 * and hashing cover all five settable properties, so an instance must not be changed while it is
 * held in a hash-based collection.
 */
using Siemens.Sizer.UnitHandling.Ids;
using System;

namespace Shared.Load.DomainModel.MechanicalSystems.ExtendedChecks
{
    public sealed class ExternalRadialForceUnits : IEquatable<ExternalRadialForceUnits>
    {
        public UnitId PitchDiameterUnit { get; set; }

        public UnitId TransmissionAngleUnit { get; set; }

        public UnitId MaxTorqueUnit { get; set; }

        public UnitId RadialForceUnit { get; set; }

        public UnitId LeverArmUnit { get; set; }

        /// <summary>
        /// Pitch diameter and lever arm default to UnitId.Length rather than the EntityLength used
        /// in ObjectEditorUnits. The other three default to Angle, Torque and Force.
        /// </summary>
        public ExternalRadialForceUnits()
        {
            PitchDiameterUnit = UnitId.Length;
            TransmissionAngleUnit = UnitId.Angle;
            MaxTorqueUnit = UnitId.Torque;
            RadialForceUnit = UnitId.Force;
            LeverArmUnit = UnitId.Length;
        }

        public override bool Equals(object? obj) => Equals(obj as ExternalRadialForceUnits);

        /// <summary>
        /// Two instances are equal only when all five unit ids match, and GetHashCode combines
        /// exactly those five values.
        /// </summary>
        public bool Equals(ExternalRadialForceUnits? other) =>
            other != null && PitchDiameterUnit == other.PitchDiameterUnit &&
            TransmissionAngleUnit == other.TransmissionAngleUnit && MaxTorqueUnit == other.MaxTorqueUnit &&
            RadialForceUnit == other.RadialForceUnit && LeverArmUnit == other.LeverArmUnit;

        public override int GetHashCode() => HashCode.Combine(PitchDiameterUnit,
                                                              TransmissionAngleUnit,
                                                              MaxTorqueUnit,
                                                              RadialForceUnit,
                                                              LeverArmUnit);
    }
}
