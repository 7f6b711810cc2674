/*
 * Holds one gear's start and end values for speed, acceleration, torque with its static part, and
 * the gravity and friction effects, plus an index, together with a list type for such entries.
 * GearData copies and compares only its twelve double values, each pair checked through
 * Compare.Double.IsEqual, while Index takes no part in either. GearDataList keeps the List
 * behaviour and hands its equality and hash to the SequenceEqualSafe and GetEnumerableHashCode
 * extension methods.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;

namespace Shared.Common.DomainModel.Commons.Load
{
    public sealed class GearData : IEquatable<GearData>
    {
        /// <summary>
        /// Index is left out of Clone, Equals and GetHashCode, so two entries that differ only here
        /// count as equal.
        /// </summary>
        public int Index { get; set; }

        public double StartSpeed { get; set; }

        public double EndSpeed { get; set; }
        public double StartAcceleration { get; set; }

        public double EndAcceleration { get; set; }

        public double StartTorque { get; set; }

        public double StartTorqueStatic { get; set; }

        public double EndTorque { get; set; }

        public double EndTorqueStatic { get; set; }

        public double StartEffectGravity { get; set; }

        public double EndEffectGravity { get; set; }

        public double StartEffectFriction { get; set; }

        public double EndEffectFriction { get; set; }

        /// <summary>
        /// Builds a new instance from the twelve double values; Index is not assigned, so the copy
        /// keeps the default 0 there.
        /// </summary>
        public GearData Clone()
        {
            return new GearData()
            {
                StartSpeed = StartSpeed,
                EndSpeed = EndSpeed,
                StartAcceleration = StartAcceleration,
                EndAcceleration = EndAcceleration,
                StartTorque = StartTorque,
                StartTorqueStatic = StartTorqueStatic,
                EndTorque = EndTorque,
                EndTorqueStatic = EndTorqueStatic,
                StartEffectGravity = StartEffectGravity,
                EndEffectGravity = EndEffectGravity,
                StartEffectFriction = StartEffectFriction,
                EndEffectFriction = EndEffectFriction,
            };
        }

        public override bool Equals(object obj)
        {
            // Anything that is not a GearData becomes null through the as cast, and the typed
            // overload then returns false.
            return Equals(obj as GearData);
        }

        public bool Equals(GearData other)
        {
            // A null argument yields false instead of throwing.
            if (other == null)
            {
                return false;
            }

            // The && chain stops at the first pair that Compare.Double.IsEqual rejects, so the
            // pairs after it are never compared.
            return (Compare.Double.IsEqual(StartSpeed, other.StartSpeed)) &&
                   (Compare.Double.IsEqual(EndSpeed, other.EndSpeed)) &&
                   (Compare.Double.IsEqual(StartAcceleration, other.StartAcceleration)) &&
                   (Compare.Double.IsEqual(EndAcceleration, other.EndAcceleration)) &&
                   (Compare.Double.IsEqual(StartTorque, other.StartTorque)) &&
                   (Compare.Double.IsEqual(StartTorqueStatic, other.StartTorqueStatic)) &&
                   (Compare.Double.IsEqual(EndTorque, other.EndTorque)) &&
                   (Compare.Double.IsEqual(EndTorqueStatic, other.EndTorqueStatic)) &&
                   (Compare.Double.IsEqual(StartEffectGravity, other.StartEffectGravity)) &&
                   (Compare.Double.IsEqual(EndEffectGravity, other.EndEffectGravity)) &&
                   (Compare.Double.IsEqual(StartEffectFriction, other.StartEffectFriction)) &&
                   (Compare.Double.IsEqual(EndEffectFriction, other.EndEffectFriction));
        }

        public override int GetHashCode()
        {
            // Only the first eight values feed the hash, namely the speed, acceleration and torque
            // pairs; the gravity and friction values do not affect it.
            return HashCode.Combine(this.StartSpeed, this.EndSpeed, this.StartAcceleration, this.EndAcceleration, this.StartTorque, this.StartTorqueStatic, this.EndTorque, this.EndTorqueStatic);
        }
    }

    public sealed class GearDataList : List<GearData>, IEquatable<GearDataList>
    {
        /// <summary>
        /// The capacity only presizes the backing storage; Count starts at 0.
        /// </summary>
        public GearDataList(int capacity) : base(capacity)
        {
        }

        public GearDataList()
        {
        }

        public override bool Equals(object obj)
        {
            // A non-GearDataList argument becomes null and the typed overload returns false.
            return Equals(obj as GearDataList);
        }

        public bool Equals(GearDataList other)
        {
            if (other == null)
            {
                return false;
            }

            // Comparing the elements is left to the SequenceEqualSafe extension.
            return this.SequenceEqualSafe(other);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(this.GetEnumerableHashCode());
        }
    }
}
