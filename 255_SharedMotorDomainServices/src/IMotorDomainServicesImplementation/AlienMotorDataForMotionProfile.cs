/*
 * Holds the motion-profile motor data for a motor with no catalog entry, which keeps only a
 * selection flag and an optional inertia value. Every motor-type flag reports false. The segment
 * calculation and the load-calculation values give empty results whatever the input. Equality,
 * hashing and cloning all use just the two stored values, so two instances with the same flag and
 * inertia count as equal.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.DomainModel.Commons.Printing.MeasurementPoints;
using Shared.Load.DomainServices.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation
{
    /// <summary>
    /// IMotorDataForMotionProfile für Alienmotoren
    /// </summary>
    public class AlienMotorDataForMotionProfile(bool isMotorSelected, double? motorInertia) : EqualityComparerBase<AlienMotorDataForMotionProfile>, IMotorDataForMotionProfile, ICloneable<IMotorDataForMotionProfile>
    {
        /// <see cref="IMotorDataForMotionProfile.MotorInertia"/>
        public double? MotorInertia { get; } = motorInertia;

        /// <see cref="IMotorDataForMotionProfile.IsMotorSelected"/>
        public bool IsMotorSelected { get; } = isMotorSelected;


        /// <see cref="IMotorDataForMotionProfile.IsGearedMotor"/>
        public bool IsGearedMotor => false;

        /// <see cref="IMotorDataForMotionProfile.IsAdapterGearMotor"/>
        public bool IsAdapterGearMotor => false;

        /// <see cref="IMotorDataForMotionProfile.IsLinearMotor"/>
        public bool IsLinearMotor => false;

        /// <see cref="ICloneable{TObject}.Clone()"/>
        public new AlienMotorDataForMotionProfile Clone() => new(IsMotorSelected, MotorInertia);
        /// <summary>
        /// The explicit interface clone forwards to the typed public Clone, so callers going
        /// through ICloneable&lt;IMotorDataForMotionProfile&gt; get the same copy.
        /// </summary>
        IMotorDataForMotionProfile ICloneable<IMotorDataForMotionProfile>.Clone() => Clone();

        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            if (obj is not AlienMotorDataForMotionProfile other)
                return false;

            if (IsMotorSelected != other.IsMotorSelected)
                return false;

            // The static object.Equals treats two nulls as equal and a null against a value as
            // unequal. Two values are compared exactly, so 1.0 and 1.0000001 differ.
            if (!Equals(MotorInertia, other.MotorInertia))
                return false;

            return true;
        }

        public override int GetHashCode() => HashCode.Combine(IsMotorSelected, MotorInertia);

        /// <summary>
        /// The inputs are never read, so any segment list, even null, gives an empty sequence.
        /// </summary>
        public IEnumerable<SegmentLoadDataOnMotorOutput> CalculateMotorOutputSegments(IEnumerable<LoadSegment> loadSegments, double? additionalInertiaMotorSide) => Enumerable.Empty<SegmentLoadDataOnMotorOutput>();

        /// <summary>
        /// The default tuple gives null for both the inertia and the maximum force or torque.
        /// </summary>
        public (double? jMot, double? maxForceOrTorque) GetMotorValuesForLoadCalculation() => new();
    }
}
