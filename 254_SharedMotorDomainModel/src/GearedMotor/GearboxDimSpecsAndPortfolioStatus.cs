/*
 * Groups three child statuses of gearbox dimensioning: dimensioning specs, portfolio settings and
 * environment. SumState feeds the children's own SumState values into SumStateCalculator. Children
 * are either passed in or all built from one ValidationResult. For serialization the children
 * write into, and read from, one shared flat SerializationInfo, so their key names must stay
 * distinct across all three. Equality and hashing go by the three children. Clone returns a new
 * wrapper around the same child objects. GearBoxDimensioningStatus holds one instance of this type
 * as its DimSpecsAndPortfolio part.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Shared.Motor.DomainModel.GearedMotor
{
    /// <summary>
    /// the net gearbox dimensioning specs and settings are the same ==> therefore merge
    /// </summary>
    [Serializable]
    public class GearboxDimSpecsAndPortfolioStatus : EqualityComparerBase<GearboxDimSpecsAndPortfolioStatus>, ISerializable
    {
        /// <summary>
        /// Stores the three children as given, with no copying and no null checks. SumState and
        /// GetObjectData dereference all three children, unlike Ok_DimensioningSpecs, which guards
        /// against null.
        /// </summary>
        public GearboxDimSpecsAndPortfolioStatus(
            GearboxDimensioningStatusDimSpecs dimensioningStatusDimSpecs,
            GearBoxDimensioningStatusPortfolioSettings dimensioningStatusPortfolioSettings,
            MotorOrGearboxDimensioningStatusEnvironment dimensioningStatusEnvironment)
        {
            this.DimensioningStatusDimSpecs = dimensioningStatusDimSpecs;
            this.DimensioningStatusPortfolioSettings = dimensioningStatusPortfolioSettings;
            this.DimensioningStatusEnvironment = dimensioningStatusEnvironment;
        }


        /// <summary>
        /// all properties are the same e.g. unknown|unknown|unknown or blocked|blocked|blocked
        /// </summary>
        /// <param name="result"></param>
        public GearboxDimSpecsAndPortfolioStatus(ValidationResult result)
        {
            // Every leaf value starts with the same result. For example, Blocked gives Blocked for
            // the two spec checks, the three portfolio checks and the environment child.
            this.DimensioningStatusDimSpecs = new GearboxDimensioningStatusDimSpecs(result);
            this.DimensioningStatusPortfolioSettings = GearBoxDimensioningStatusPortfolioSettings.CreateWith(result);
            this.DimensioningStatusEnvironment = new MotorOrGearboxDimensioningStatusEnvironment(result);
        }

        /// <summary>
        /// deserialization constructor
        /// </summary>
        public GearboxDimSpecsAndPortfolioStatus(SerializationInfo info, StreamingContext context)
        {
            // Each child constructor looks up its own keys by name in the same info. The order of
            // these calls therefore need not match the order in which GetObjectData wrote the
            // values.
            this.DimensioningStatusDimSpecs = new GearboxDimensioningStatusDimSpecs(info, context);
            this.DimensioningStatusPortfolioSettings = new GearBoxDimensioningStatusPortfolioSettings(info, context);
            this.DimensioningStatusEnvironment = new MotorOrGearboxDimensioningStatusEnvironment(info, context);
        }

        public GearboxDimensioningStatusDimSpecs DimensioningStatusDimSpecs { get; }
        public GearBoxDimensioningStatusPortfolioSettings DimensioningStatusPortfolioSettings { get; }
        public MotorOrGearboxDimensioningStatusEnvironment DimensioningStatusEnvironment { get; }

        /// <summary>
        /// Combines the three branch sums, listing the portfolio settings first. Because each
        /// branch's SumState is itself combined from its leaves, a change in any leaf shows up
        /// here.
        /// </summary>
        public virtual ValidationResult SumState => SumStateCalculator.GetSumState(new[]
        {
            DimensioningStatusPortfolioSettings.SumState,
            DimensioningStatusDimSpecs.SumState, 
            DimensioningStatusEnvironment.SumState
        });

        /// <summary>
        /// Exposes the dimensioning-specs branch on its own. A null DimensioningStatusDimSpecs
        /// yields Unknown instead of throwing.
        /// </summary>
        public virtual ValidationResult Ok_DimensioningSpecs => DimensioningStatusDimSpecs?.SumState ?? ValidationResult.Unknown;


        /// <summary>
        /// serialisation of all internal state values
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info), "serialization info is null");
            }

            // fill the serializaiton State
            this.DimensioningStatusDimSpecs.GetObjectData(info, context);
            // All three children add their values to this same info, so a key repeated across them
            // would make AddValue throw SerializationException. The shown keys (Ok_GearBoxType,
            // Ok_AccordingToVDINorm, OkGearboxType, OkSelectedSolutions, OkExProtection) are all
            // distinct.
            this.DimensioningStatusPortfolioSettings.GetObjectData(info, context);
            this.DimensioningStatusEnvironment.GetObjectData(info, context);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not GearboxDimSpecsAndPortfolioStatus compareTo)
            {
                return false;
            }

            // EqualityComparer.Default treats two nulls as equal and otherwise calls the child's
            // Equals, which compares leaf values.
            if (!EqualityComparer<GearboxDimensioningStatusDimSpecs>.Default.Equals(DimensioningStatusDimSpecs, compareTo.DimensioningStatusDimSpecs))
            {
                return false;
            }

            if (!EqualityComparer<GearBoxDimensioningStatusPortfolioSettings>.Default.Equals(DimensioningStatusPortfolioSettings, compareTo.DimensioningStatusPortfolioSettings))
            {
                return false;
            }

            if (!EqualityComparer<MotorOrGearboxDimensioningStatusEnvironment>.Default.Equals(DimensioningStatusEnvironment, compareTo.DimensioningStatusEnvironment))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // HashCode.Combine calls each child's GetHashCode and tolerates null children.
            return HashCode.Combine(
                this.DimensioningStatusDimSpecs, 
                this.DimensioningStatusPortfolioSettings,
                this.DimensioningStatusEnvironment
                );
        }

        /// <summary>
        /// Clone
        /// </summary>
        /// <returns></returns>
        public GearboxDimSpecsAndPortfolioStatus Clone()
        {
            // The copy is shallow: the new instance shares the same three child objects with this
            // one rather than copying them.
            return new GearboxDimSpecsAndPortfolioStatus(this.DimensioningStatusDimSpecs,
                this.DimensioningStatusPortfolioSettings,
                this.DimensioningStatusEnvironment
                );
        }
    }
}
