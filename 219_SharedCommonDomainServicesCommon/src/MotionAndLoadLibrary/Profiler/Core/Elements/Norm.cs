/*
 * Defines a standard normalized motion law as a calculator-driven move, choosing the distance
 * function from the movement type. The constructor picks the calculator and creates the phases.
 * Defaults, validation and parameter transfer all work on the base class's MotionTransferData,
 * using its time, distance, speed and acceleration.
 */
using System;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tracing;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Core.Elements.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Motion;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Motion.Norms;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Core.Elements
{
    public class Norm : CalculatorMovement
    {
        public Norm(MovementType movementType, Profile profile) :
            base(MovementGroup.Move, movementType, profile)
        {
            // There are two phases unless ThirdRule sets three; an unlisted movement type throws
            // before any phases are created.
            var numberOfPhases = 2;
            switch (movementType)
            {
                case MovementType.HalfRule:
                    calculator = MotionCalculator.FromDistance(NormDistanceFunction.HalfRule);
                    break;

                case MovementType.ThirdRule:
                    calculator = MotionCalculator.FromDistance(NormDistanceFunction.ThirdRule);
                    numberOfPhases = 3;
                    break;

                case MovementType.PolynomialFour:
                    calculator = MotionCalculator.FromDistance(NormDistanceFunction.Polynomial4);
                    break;

                case MovementType.PolynomialFive:
                    calculator = MotionCalculator.FromDistance(NormDistanceFunction.Polynomial5);
                    break;

                case MovementType.ModifiedTrapezoidal:
                    calculator = MotionCalculator.FromDistance(NormDistanceFunction.ModifiedTrapezoid);
                    break;

                case MovementType.ModifiedSinusoidal:
                    calculator = MotionCalculator.FromDistance(NormDistanceFunction.ModifiedSinusoidal);
                    break;

                case MovementType.Sinusoidal:
                    calculator = MotionCalculator.FromDistance(NormDistanceFunction.Sinusoidal);
                    break;

                case MovementType.AddictedSinusoidal:
                    calculator = MotionCalculator.FromDistance(NormDistanceFunction.AddictedSinusoidal);
                    break;

                default:
                    throw new NotImplementedException();
            }

            CreatePhases(numberOfPhases);
        }
        
        public override void ResetToDefault()
        {
            Direction = DirectionType.Forward;
            // The default motion is defined by time and distance, 1 each, moving forward.
            MotionTransferData.CombinationType = DefinitionParameterCombination.TimeDistance;
            InitializeParameter(PhysicalParameter.Time, 1);
            InitializeParameter(PhysicalParameter.Distance, 1);
        }

        public override string ToString()
        {
            return "Norm: {0}".FormatInvariant(TypeOfMovement);
        }

        protected override void ValidateCalculation()
        {
                // Time goes through its own time check, while distance, speed and acceleration
                // share the definition-parameter check; jerk and the acceleration and deceleration
                // times are not validated here.
                ValidateTimeData(MotionTransferData.Time);
                ValidateDefinitionParameter(MotionTransferData.Distance);
                ValidateDefinitionParameter(MotionTransferData.Speed);
                ValidateDefinitionParameter(MotionTransferData.Acceleration);
        }

        internal override void UpdateParameters()
        {
            // Copies the four values into definition parameters in the same order they are
            // validated; jerk and the acceleration and deceleration times are not transferred.
            SetDefinitionParameter(PhysicalParameter.Time, MotionTransferData.Time);
            SetDefinitionParameter(PhysicalParameter.Distance, MotionTransferData.Distance);
            SetDefinitionParameter(PhysicalParameter.Speed, MotionTransferData.Speed);
            SetDefinitionParameter(PhysicalParameter.Acceleration, MotionTransferData.Acceleration);
        }
    }
}
