/*
 * Holds the load cycle of a rotary motor at one stage: segments, max-values summary, effective
 * torque, average rotating speed, optional minimum constant speed and maximum static torque, a
 * time step, a distance per rotation, a standstill friction flag and mechanical model data. All
 * values are fixed at construction and taken as given. TotalDuration treats each segment as
 * lasting one time step, and EffectivePower divides torque times speed by a fixed factor. Unlike
 * the linear stage type, this class has no Clone or Equals override.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using System;
using System.Collections.Generic;

namespace Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor
{
    public class RotaryLoadCycleAtStage : ILoadCycleAtStage
    {
        public RotaryLoadCycleAtStage(
            IReadOnlyList<ILoadCycleSegment> rotaryLoadCycleSegments,
            ILoadCycle4MaxValues loadCycle4MaxValues,
            double effectiveTorque,
            double averageRotatingSpeed,
            double? minConstantRotatingSpeed,
            double? maxStaticTorque,
            double deltaT,
            double distancePerRotation,
            bool isFrictionAtStandStill,
            MechanicalModelData mechanicalModelData)
        {
            LoadSegments = rotaryLoadCycleSegments;
            LoadCycle4MaxValues = loadCycle4MaxValues;
            EffectiveWorkLoad = effectiveTorque;
            AverageWorkSpeed = averageRotatingSpeed;
            MinConstantWorkSpeed = minConstantRotatingSpeed;
            MaxStaticWorkLoad = maxStaticTorque;
            DeltaT = deltaT;
            // Holds the distance per rotation, not an overall traversing distance as in the linear
            // stage type.
            Distance = distancePerRotation;
            IsFrictionAtStandStill = isFrictionAtStandStill;
            MechanicalModelData = mechanicalModelData;
        }

        public IReadOnlyList<ILoadCycleSegment> LoadSegments { get; }

        public ILoadCycle4MaxValues LoadCycle4MaxValues { get; }

        public double EffectiveWorkLoad { get; }

        public double AverageWorkSpeed { get; }

        public double? MinConstantWorkSpeed { get; }

        public double? MaxStaticWorkLoad { get; }

        public double DeltaT { get; }

        /// <summary>
        /// E.g. DeltaT 0.02 with 250 segments gives 5.
        /// </summary>
        public double TotalDuration => DeltaT * LoadSegments.Count;

        /// <summary>
        /// The divisor 30 / π × 1000 is about 9549.3, e.g. torque 100 and speed 955 give 95500 /
        /// 9549.3 ≈ 10.0.
        /// </summary>
        public double EffectivePower { get => EffectiveWorkLoad * AverageWorkSpeed / (30.0 / Math.PI * 1000.0); }

        public double Distance { get; }

        public bool IsFrictionAtStandStill { get; }

        public MechanicalModelData MechanicalModelData { get; }
    }
}
