/*
 * Holds one sampled point of a linear load cycle: force, velocity, acceleration, gravity and
 * friction force parts with and without efficiency, inertia, a force-off flag and the movement
 * index. Only WorkLoad can change after construction. The operation mode is derived on each read
 * from the sign of force times velocity, and total efficiency is fixed at 1. Equals compares all
 * ten stored values, doubles through Compare.Double.IsEqual, GetHashCode feeds the same ten into a
 * HashCode, and Clone copies them into a new point.
 */
using System;
using System.Xml.Serialization;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Load;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.LinearMotor
{
    public class LinearLoadPoint4MaxValues : EqualityComparerBase<LinearLoadPoint4MaxValues>, ILoadPoint4MaxValues
    {
        public LinearLoadPoint4MaxValues(double force, double velocity, double acceleration, double forceDueToGravityRegenerative, double forceDueToFrictionRegenerative, double forceDueToGravityWithoutEfficiency,
            double forceDueToFrictionWithoutEfficiency, double inertia, bool isForceOff, int indexOfMovement)
        {
            WorkLoad = force;
            WorkSpeed = velocity;
            Acceleration = acceleration;
            WorkLoadDueToGravityRegenerative = forceDueToGravityRegenerative;
            WorkLoadDueToFrictionRegenerative = forceDueToFrictionRegenerative;
            WorkLoadDueToGravityWithoutEfficiency = forceDueToGravityWithoutEfficiency;
            WorkLoadDueToFrictionWithoutEfficiency = forceDueToFrictionWithoutEfficiency;
            Inertia = inertia;
            IsWorkLoadOff = isForceOff;
            IndexOfMovement = indexOfMovement;
        }

        /// <summary>
        /// The only settable value; changing it changes OperationMode, Equals and GetHashCode, so a
        /// point held in a hash set or as a dictionary key must not have it changed.
        /// </summary>
        public double WorkLoad { get; set; }

        public double WorkSpeed { get; }

        public double Acceleration { get; }

        public double WorkLoadDueToGravityRegenerative { get; }

        public double WorkLoadDueToFrictionRegenerative { get; }

        public double WorkLoadDueToGravityWithoutEfficiency { get; }

        public double WorkLoadDueToFrictionWithoutEfficiency { get; }

        public double Inertia { get; }

        public bool IsWorkLoadOff { get; }

        public int IndexOfMovement { get; }

        /// <summary>
        /// Fixed at 1 for every linear point, whatever the stored force parts.
        /// </summary>
        public double TotalEfficiency => 1;

        /// <summary>
        /// Decided by the sign of force × velocity, e.g. force 100 and velocity −2 give −200, so
        /// Regenerative; velocity 0 gives 0, so Indecisive, as does any product Compare.Double
        /// finds neither greater nor lower than 0.
        /// </summary>
        public OperationMode OperationMode
        {
            get
            {
                if (Compare.Double.IsGreater(WorkLoad * WorkSpeed, 0))
                {
                    return OperationMode.Motoring;
                }

                if (Compare.Double.IsLower(WorkLoad * WorkSpeed, 0))
                {
                    return OperationMode.Regenerative;
                }

                return OperationMode.Indecisive;
            }
        }

        /// <summary>
        /// Always throws NotSupportedException; this type keeps no separate operation mode, since
        /// OperationMode is derived from WorkLoad and WorkSpeed.
        /// </summary>
        public void UpdateWorkloadAndOperationMode(double workload, OperationMode operationMode)
        {
            throw new NotSupportedException();
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            var other = obj as LinearLoadPoint4MaxValues;
            if (other == null)
            {
                return false;
            }

            if (!Compare.Double.IsEqual(WorkLoad, other.WorkLoad))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(WorkSpeed, other.WorkSpeed))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(Acceleration, other.Acceleration))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(WorkLoadDueToGravityRegenerative, other.WorkLoadDueToGravityRegenerative))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(WorkLoadDueToFrictionRegenerative, other.WorkLoadDueToFrictionRegenerative))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(WorkLoadDueToGravityWithoutEfficiency, other.WorkLoadDueToGravityWithoutEfficiency))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(WorkLoadDueToFrictionWithoutEfficiency, other.WorkLoadDueToFrictionWithoutEfficiency))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(Inertia, other.Inertia))
            {
                return false;
            }

            if (IsWorkLoadOff != other.IsWorkLoadOff)
            {
                return false;
            }

            if (IndexOfMovement != other.IndexOfMovement)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // A HashCode instance is filled step by step because HashCode.Combine accepts at most
            // eight values and ten are hashed here.
            HashCode hashCode = default;
            hashCode.Add(WorkLoad);
            hashCode.Add(WorkSpeed);
            hashCode.Add(Acceleration);
            hashCode.Add(WorkLoadDueToGravityRegenerative);
            hashCode.Add(WorkLoadDueToFrictionRegenerative);
            hashCode.Add(WorkLoadDueToGravityWithoutEfficiency);
            hashCode.Add(WorkLoadDueToFrictionWithoutEfficiency);
            hashCode.Add(Inertia);
            hashCode.Add(IsWorkLoadOff);
            hashCode.Add(IndexOfMovement);
            return hashCode.ToHashCode();
        }

        /// <summary>
        /// Copies the current WorkLoad, including any value set after construction, and returns the
        /// copy typed as the interface.
        /// </summary>
        public ILoadPoint4MaxValues Clone()
        {
            return new LinearLoadPoint4MaxValues(WorkLoad, WorkSpeed, Acceleration, WorkLoadDueToGravityRegenerative, WorkLoadDueToFrictionRegenerative, WorkLoadDueToGravityWithoutEfficiency, WorkLoadDueToFrictionWithoutEfficiency, Inertia, IsWorkLoadOff, IndexOfMovement);
        }
    }
}
