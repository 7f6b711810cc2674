/*
 * Validates a motion profile against a mechanical system. Calculate merges the stored parameter
 * values with those from a mechanical-system result and builds a mechanical calculator from them.
 * It then fills in the profile's missing values, checks the anti-slip acceleration limit and
 * whether start and end speeds match, and stamps the system's inclination angle onto the computed
 * movements. An empty profile short-circuits to an empty result, and sinusoidal-torque systems get
 * an angular offset derived from two named parameters. Clone, Equals and GetHashCode cover all
 * four constructor inputs.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Load.DomainServices.MechanicalSystems;
using Shared.Load.DomainServices.MechanicalSystems.Calculators;
using Shared.Load.DomainServices.MotionProfile.MotionProfileValidation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Load.DomainServices.MotionProfile
{
    public class InternalMotionProfileCalculator : EqualityComparerBase<InternalMotionProfileCalculator>, IEquatable<InternalMotionProfileCalculator>, ICloneable<InternalMotionProfileCalculator>
    {
        protected DomainModel.MotionProfile.MotionProfile Profile { get; }
        protected MechanicalSystemDefinition MechanicalSystemDefinition { get; }
        protected List<ParameterValue> MechanicalSystemParameterValues { get; }
        protected LoadDistribution LoadDistribution { get; }

        public InternalMotionProfileCalculator(DomainModel.MotionProfile.MotionProfile profile, MechanicalSystemDefinition mechanicalSystemDefinition, List<ParameterValue> mechanicalSystemParameterValues, LoadDistribution loadDistribution)
        {
            Profile = profile;
            MechanicalSystemDefinition = mechanicalSystemDefinition;
            MechanicalSystemParameterValues = mechanicalSystemParameterValues;
            LoadDistribution = loadDistribution;
        }

        /// <summary>
        /// The constructor of MotionProfileValidationResult takes the limit-exceeded flag and the
        /// matching-speed flag last. The empty-profile case therefore reports the limit as not
        /// exceeded and the speeds as matching.
        /// </summary>
        internal MotionProfileValidationResult Calculate(MechanicalSystemValidationResult mechanicalSystemValidationResult)
        {
            if (Profile.IsEmpty())
            {
                return new MotionProfileValidationResult(new DomainModel.MotionProfile.MotionProfile(), new LoadCycleData(), false, true);
            }

            // Works on a copy, so AddRange does not grow the stored list on every call. If the
            // copy is null, the mechanical result's parameters are dropped and no mechanical
            // calculator is built.
            var mechanicalParams = MechanicalSystemParameterValues.CloneList();

            if (mechanicalParams != null && mechanicalSystemValidationResult != null)
                mechanicalParams.AddRange(mechanicalSystemValidationResult.Parameters);

            IMechanicalCalculator mechanicalCalculator = null;

            // Without a definition or parameters the calculator stays null. The later steps then
            // assume non-sinusoidal torque, a zero offset and a null anti-slip limit.
            if (MechanicalSystemDefinition != null && mechanicalParams != null)
                mechanicalCalculator = MechanicalCalculatorFactory.CreateMechanicalCalculator(mechanicalParams, MechanicalSystemDefinition, LoadDistribution);

            var offsetOfMechanicalSystem = GetOffsetOfMechanicalSystem(mechanicalCalculator, mechanicalParams);
            
            // Item1 is the completed profile and Item2 its load cycle data, as their use in the
            // returned result shows. The offset is only nonzero when torque is sinusoidal.
            var calculateResult = ProfileCalculator.CalculateMissingValues(Profile, null,
                mechanicalCalculator?.IsTorqueSinusoidal() == true, offsetOfMechanicalSystem);

            var lastSectionSpeedIsNotNonly = CheckFirstAndLastPointsSpeed(calculateResult.Item2);

            var limitIsExceeded = AntiSlipValidations.IsTheLimitExceededByMotionProfile(calculateResult.Item1, mechanicalCalculator?.GetAntiSlipAccelerationLimit());

            var angle = ResultingAngleCalculator.GetAngleOfInclinationOfMechanicalSystem(MechanicalSystemDefinition, mechanicalParams);
            // Writes the angle into the movements of the computed profile, which is the same
            // object returned below.
            ResultingAngleCalculator.SetResultingAngleToMotionProfileMovements(calculateResult.Item1, angle);

            return new MotionProfileValidationResult(calculateResult.Item1, calculateResult.Item2, limitIsExceeded, lastSectionSpeedIsNotNonly);
        }

        /// <summary>
        /// Missing parameters count as 0. For example, StartingAngularPosition 30 and
        /// CenterOfMassPolarAngle 60 give a sum of 90, which AngleToRadian then converts. For
        /// non-sinusoidal or absent calculators, the offset stays 0.
        /// </summary>
        private static double GetOffsetOfMechanicalSystem(IMechanicalCalculator mechanicalCalculator, List<ParameterValue> parameterValues)
        {
            double offset = 0;

            if (mechanicalCalculator?.IsTorqueSinusoidal() == true)
            {
                var startingPosition = parameterValues.FirstOrDefault(x => x.Name == "StartingAngularPosition")?.Value ?? 0;
                var centerOfMassAngle = parameterValues.FirstOrDefault(x => x.Name == "CenterOfMassPolarAngle")?.Value ?? 0;

                offset = (startingPosition + centerOfMassAngle).AngleToRadian();
            }

            return offset;
        }

        /// <summary>
        /// Returns true when there are no segments or when both speeds are NaN. If only one speed
        /// is NaN, the tolerant comparison below decides. For example, a first StartSpeed of 0 and
        /// a last EndSpeed of 0 give true, while 0 against 100 gives false.
        /// </summary>
        private static bool CheckFirstAndLastPointsSpeed(LoadCycleData loadCycleData)
        {
            if(loadCycleData?.Load?.LoadSegments == null || loadCycleData.Load.LoadSegments.Count == 0)
                return true;

            var firstSpeed = loadCycleData.Load.LoadSegments.FirstOrDefault()?.StartSpeed ?? 0;
            var lastSpeed = loadCycleData.Load.LoadSegments.LastOrDefault()?.EndSpeed ?? 0;

            if (double.IsNaN(firstSpeed) && double.IsNaN(lastSpeed))
            {
                return true;
            }

            // Uses a tolerance-based double comparison, so tiny rounding differences between the
            // two speeds still count as equal.
            return Siemens.Sizer.Significance.Compare.Double.IsEqual(firstSpeed, lastSpeed);
        }

        public InternalMotionProfileCalculator Clone()
        {
            // The parameter list is copied through CloneList, so the clone and the original do not
            // share the list instance.
            return new InternalMotionProfileCalculator(Profile.CloneSafe(), MechanicalSystemDefinition.CloneSafe(), MechanicalSystemParameterValues.CloneList(), LoadDistribution.CloneSafe());
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as InternalMotionProfileCalculator);
        }

        /// <summary>
        /// Checks members in order and stops at the first mismatch. The parameter lists are
        /// compared through SequenceEqualSafe rather than by reference.
        /// </summary>
        public bool Equals(InternalMotionProfileCalculator other)
        {
            if (other == null)
            {
                return false;
            }

            if (!EqualityComparer<DomainModel.MotionProfile.MotionProfile>.Default.Equals(Profile, other.Profile))
            {
                return false;
            }

            if (!EqualityComparer<MechanicalSystemDefinition>.Default.Equals(MechanicalSystemDefinition, other.MechanicalSystemDefinition))
            {
                return false;
            }

            if (!MechanicalSystemParameterValues.SequenceEqualSafe(other.MechanicalSystemParameterValues))
            {
                return false;
            }

            if(!EqualityComparer<LoadDistribution>.Default.Equals(LoadDistribution, other.LoadDistribution))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // The parameter list is hashed through GetEnumerableHashCode, matching the sequence
            // comparison in Equals rather than list identity.
            return HashCode.Combine(Profile, MechanicalSystemDefinition, MechanicalSystemParameterValues.GetEnumerableHashCode(), LoadDistribution);
        }
    }
}
