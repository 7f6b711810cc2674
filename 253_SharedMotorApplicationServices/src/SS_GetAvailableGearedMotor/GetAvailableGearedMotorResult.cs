/*
 * Packs six AlternativeGearedMotor values into an immutable result: a next and a previous one for
 * gear ratio, for gearbox size and for motor size. The constructor stores them unchecked. Clone
 * builds a new result around the same six values. Equals and GetHashCode compare and hash all six
 * in declaration order, and treat null slots as ordinary values.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.GearedMotor;
using System;
using System.Collections.Generic;

namespace Shared.Motor.ApplicationServices.SS_GetAvailableGearedMotor
{
    using Shared.Common.ApplicationServices.Commons;
    using System;
    using Shared.Common.DomainModel.Commons.Curves;

    /// <summary>
    /// Result object to calculate settings for the Advanced selection of geared motor systems.
    /// </summary>
    public class GetAvailableGearedMotorResult : EqualityComparerBase<GetAvailableGearedMotorResult>, ICloneable<GetAvailableGearedMotorResult>
    {
        #region Public API

        /// <summary>
        /// Set only by the constructor; null is accepted, and it compares equal to another null in
        /// Equals.
        /// </summary>
        public AlternativeGearedMotor NextGearRatioAlternativeMotor { get; }

        public AlternativeGearedMotor PreviousGearRatioAlternativeMotor { get; }

        public AlternativeGearedMotor NextGearBoxSizeAlternativeMotor { get; }

        public AlternativeGearedMotor PreviousGearBoxSizeAlternativeMotor { get; }

        public AlternativeGearedMotor NextMotorSizeAlternativeMotor { get; }

        public AlternativeGearedMotor PreviousMotorSizeAlternativeMotor { get; }

        #region Konstruktor

        /// <summary>
        /// The arguments come in next/previous pairs for ratio, gearbox size and motor size; Clone
        /// passes them in this same order, so reordering parameters would silently swap slots in
        /// every clone.
        /// </summary>
        public GetAvailableGearedMotorResult(AlternativeGearedMotor nextGearRatioAlternativeMotor, AlternativeGearedMotor previousGearRatioAlternativeMotor,
            AlternativeGearedMotor nextGearBoxSizeAlternativeMotor, AlternativeGearedMotor previousGearBoxSizeAlternativeMotor,
            AlternativeGearedMotor nextMotorSizeAlternativeMotor, AlternativeGearedMotor previousMotorSizeAlternativeMotor)
        {
            NextGearRatioAlternativeMotor = nextGearRatioAlternativeMotor;
            PreviousGearRatioAlternativeMotor = previousGearRatioAlternativeMotor;
            NextGearBoxSizeAlternativeMotor = nextGearBoxSizeAlternativeMotor;
            PreviousGearBoxSizeAlternativeMotor = previousGearBoxSizeAlternativeMotor;
            NextMotorSizeAlternativeMotor = nextMotorSizeAlternativeMotor;
            PreviousMotorSizeAlternativeMotor = previousMotorSizeAlternativeMotor;
        }

        #endregion

        #region Iclonalbe

        /// <summary>
        /// Passes the six current values straight to the constructor; unlike the input class, no
        /// member is cloned on the way.
        /// </summary>
        public GetAvailableGearedMotorResult Clone() => new GetAvailableGearedMotorResult(NextGearRatioAlternativeMotor, PreviousGearRatioAlternativeMotor, 
                                                        NextGearBoxSizeAlternativeMotor, PreviousGearBoxSizeAlternativeMotor, NextMotorSizeAlternativeMotor, PreviousMotorSizeAlternativeMotor);

        #endregion

        #region Equals

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The as cast yields null both for a null argument and for an object of another type,
            // so one check rejects both.
            var other = obj as GetAvailableGearedMotorResult;
            if (other == null)
            {
                return false;
            }

            // Each slot is compared with the default comparer, which treats two nulls as equal;
            // the first mismatch ends the comparison.
            if (! EqualityComparer<AlternativeGearedMotor>.Default.Equals(NextGearRatioAlternativeMotor, other.NextGearRatioAlternativeMotor))
            {
                return false;
            }

            if (!EqualityComparer<AlternativeGearedMotor>.Default.Equals(PreviousGearRatioAlternativeMotor, other.PreviousGearRatioAlternativeMotor))
            {
                return false;
            }

            if (!EqualityComparer<AlternativeGearedMotor>.Default.Equals(NextGearBoxSizeAlternativeMotor, other.NextGearBoxSizeAlternativeMotor))
            {
                return false;
            }

            if (!EqualityComparer<AlternativeGearedMotor>.Default.Equals(PreviousGearBoxSizeAlternativeMotor, other.PreviousGearBoxSizeAlternativeMotor))
            {
                return false;
            }

            if (!EqualityComparer<AlternativeGearedMotor>.Default.Equals(NextMotorSizeAlternativeMotor, other.NextMotorSizeAlternativeMotor))
            {
                return false;
            }

            if (!EqualityComparer<AlternativeGearedMotor>.Default.Equals(PreviousMotorSizeAlternativeMotor, other.PreviousMotorSizeAlternativeMotor))
            {
                return false;
            }

            return true;
        }

      /// <summary>
      /// Hashes the same six slots that Equals compares, so equal results also hash alike; null
      /// slots contribute 0.
      /// </summary>
      public override int GetHashCode() => HashCode.Combine(
              NextGearRatioAlternativeMotor,
              PreviousGearRatioAlternativeMotor,
              NextGearBoxSizeAlternativeMotor,
              PreviousGearBoxSizeAlternativeMotor,
              NextMotorSizeAlternativeMotor,
              PreviousMotorSizeAlternativeMotor);

    //----------------------------- End: Equals ------------------------------------

    #endregion

    #endregion
    }
}
