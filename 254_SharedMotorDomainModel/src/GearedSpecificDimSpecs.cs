/*
 * Holds the gearbox-related inputs for geared dimensioning as six get-only values set once by the
 * constructor. Clone builds a new instance with the same values. Equals and GetHashCode compare
 * and hash all six, treating a missing gearbox type, service factor or rating as a distinct value.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;

namespace Shared.Motor.DomainModel
{
    /// <summary>
    /// Purpose: Collects bundled dimensioning specifications required for geared motor dimensioning.
    /// This class holds requirements for the geared dimensioning but it is not relevant for directly coupled motors.
    /// This class is immutable via readonly properties and Clone method
    /// </summary>
    /// <param name="gearBoxType"></param>
    /// <param name="mountingPosition"></param>
    /// <param name="outputSide"></param>
    /// <param name="designAccordingToVdi"></param>
    /// <param name="serviceFactor"></param>
    /// <param name="gearBoxRating"></param>
    public class GearedSpecificDimSpecs : EqualityComparerBase<GearedSpecificDimSpecs>, ICloneable<GearedSpecificDimSpecs>
    {
        /// <summary>
        /// Stores the arguments unchanged without checks; gearbox type, service factor and rating
        /// may be null. The parameter outputSide is stored in the property OutputSides.
        /// </summary>
        public GearedSpecificDimSpecs(GearboxType? gearBoxType, MountingPositions mountingPosition, Enums.OutputSide outputSide, bool designAccordingToVdi, SZDouble? serviceFactor, GearBoxRating? gearBoxRating)
        {
            this.GearBoxType = gearBoxType;
            this.MountingPosition = mountingPosition;
            this.OutputSides = outputSide;
            this.DesignAccordingtoVdi = designAccordingToVdi;
            this.ServiceFactor = serviceFactor;
            this.GearBoxRating = gearBoxRating;
        }

        public GearboxType? GearBoxType { get; }
        public MountingPositions MountingPosition { get; }
        public Enums.OutputSide OutputSides { get; }
        public bool DesignAccordingtoVdi { get; }
        public SZDouble? ServiceFactor { get; }
        public GearBoxRating? GearBoxRating { get; }

        /// <summary>
        /// Passes the current values straight to the constructor, so no member is copied through a
        /// Clone of its own.
        /// </summary>
        public GearedSpecificDimSpecs Clone()
        {
            return new GearedSpecificDimSpecs(this.GearBoxType, this.MountingPosition, this.OutputSides, this.DesignAccordingtoVdi, this.ServiceFactor,
                this.GearBoxRating);
        }

        /// <summary>
        /// Nullable members compare with lifted != or the default comparer, so two nulls are equal
        /// and null against a value is not. Once both service factors have values, the comparer for
        /// SZDouble? uses SZDouble's own equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj) return true;
            if (obj is not GearedSpecificDimSpecs other) return false;

            if (this.GearBoxType != other.GearBoxType) return false;
            if (this.MountingPosition != other.MountingPosition) return false;
            if (this.OutputSides != other.OutputSides) return false;
            if (this.DesignAccordingtoVdi != other.DesignAccordingtoVdi) return false;
            if (!EqualityComparer<SZDouble?>.Default.Equals(this.ServiceFactor, other.ServiceFactor)) return false;
            if (this.GearBoxRating != other.GearBoxRating) return false;
            return true;
        }

        /// <summary>
        /// Each step multiplies the running hash by the same constant and XORs in one member's
        /// hash, so, unlike a plain sum, member order changes the result; the arithmetic wraps in
        /// the default unchecked context. A null gearbox type or rating skips its step entirely,
        /// while a null ServiceFactor still mixes in 0. For example, with no gearbox type, the
        /// first step mixes MountingPosition into the seed.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 18387854;
            if (this.GearBoxType.HasValue) hashCode = hashCode * -1521134295 ^ this.GearBoxType.GetHashCode();
            hashCode = hashCode * -1521134295 ^ this.MountingPosition.GetHashCode();
            hashCode = hashCode * -1521134295 ^ this.OutputSides.GetHashCode();
            hashCode = hashCode * -1521134295 ^ this.DesignAccordingtoVdi.GetHashCode();
            hashCode = hashCode * -1521134295 ^ EqualityComparer<SZDouble?>.Default.GetHashCode(this.ServiceFactor);
            if (this.GearBoxRating.HasValue) hashCode = hashCode * -1521134295 ^ this.GearBoxRating.GetHashCode();
            return hashCode;
        }
    }
}
