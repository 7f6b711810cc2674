/*
 * Combines a gearbox's mechanical dimensioning status with its specs-and-portfolio status, and
 * derives one SumState by passing both children's SumState to SumStateCalculator. The constructors
 * either take the two children as given or build both from a single ValidationResult, which is
 * Unknown for the parameterless one. Serialization is flat: GetObjectData has each child write its
 * own keys into the same SerializationInfo, and the private constructor rebuilds both children
 * from that info. Equality and hashing go by the two children, and Clone asks each child for its
 * own copy.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Shared.Motor.DomainModel.GearedMotor
{
    /// <summary>
    /// Together with ISerializable, the formatter calls GetObjectData to write and the private
    /// (info, context) constructor to read.
    /// </summary>
    [Serializable]
    public class GearBoxDimensioningStatus : EqualityComparerBase<GearBoxDimensioningStatus>, ISerializable
    {
        public GearBoxMechDimensioningStatus Mechanical { get; private set; }
        public GearboxDimSpecsAndPortfolioStatus DimSpecsAndPortfolio { get; private set; }

        public GearBoxDimensioningStatus(GearBoxMechDimensioningStatus mechanical,GearboxDimSpecsAndPortfolioStatus dimSpecsAndPortfolio)
        {
            Mechanical = mechanical;
            DimSpecsAndPortfolio = dimSpecsAndPortfolio;
        }

        public GearBoxDimensioningStatus()
        {
            Mechanical = new GearBoxMechDimensioningStatus(ValidationResult.Unknown);
            DimSpecsAndPortfolio = new GearboxDimSpecsAndPortfolioStatus(ValidationResult.Unknown);
        }

        public GearBoxDimensioningStatus(ValidationResult result)
        {
            Mechanical = new GearBoxMechDimensioningStatus(result);
            DimSpecsAndPortfolio = new GearboxDimSpecsAndPortfolioStatus(result);
        }

        /// <summary>
        /// A null child counts as Irrelevant. For example, with Mechanical null the sum is taken
        /// over Irrelevant and the portfolio child's SumState.
        /// </summary>
        public ValidationResult SumState => SumStateCalculator.
            GetSumState(
                new List<ValidationResult>()
                {
                    Mechanical?.SumState ?? ValidationResult.Irrelevant,
                    DimSpecsAndPortfolio?.SumState ?? ValidationResult.Irrelevant
                });

        /// <summary>
        /// This constructor is private; the formatter reaches it by reflection under the
        /// ISerializable pattern. Each child reads its own keys from the shared info, so those keys
        /// must match what the child's GetObjectData wrote.
        /// </summary>
        private GearBoxDimensioningStatus(SerializationInfo info,
            StreamingContext context)
        {
            Mechanical = new GearBoxMechDimensioningStatus(info, context);
            DimSpecsAndPortfolio = new GearboxDimSpecsAndPortfolioStatus(info, context);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not GearBoxDimensioningStatus compareTo)
            {
                return false;
            }

            // EqualityComparer.Default treats two null children as equal, one null child as
            // unequal, and otherwise calls the child's Equals.
            if (!EqualityComparer<GearBoxMechDimensioningStatus>.Default.Equals(Mechanical, compareTo.Mechanical))
            {
                return false;
            }
            if (!EqualityComparer<GearboxDimSpecsAndPortfolioStatus>.Default.Equals(DimSpecsAndPortfolio, compareTo.DimSpecsAndPortfolio))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // HashCode.Combine hashes a null child without throwing, so a status with a null child
            // can still be used as a key.
            return HashCode.Combine(this.Mechanical, this.DimSpecsAndPortfolio);
        }

        /// <summary>
        /// this method fill the serilization info 
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info), "serialization info is null");
            }

            // Both children write into one shared SerializationInfo, so their key names must not
            // collide, because AddValue throws SerializationException on a repeated name. A null
            // child writes nothing.
            this.Mechanical?.GetObjectData(info, context);
            this.DimSpecsAndPortfolio?.GetObjectData(info, context);
        }

        /// <summary>
        /// Clones this instance
        /// </summary>
        /// <returns></returns>
        public GearBoxDimensioningStatus Clone()
        {
            // A null child stays null in the copy. The ! only silences the nullable warning and
            // adds no check.
            return new GearBoxDimensioningStatus(this.Mechanical?.Clone()!, this.DimSpecsAndPortfolio?.Clone()!);
        }
    }
}
