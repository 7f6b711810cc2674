/*
 * Builds AllLoadsAtStage objects for linear and rotary motors, either from a load characteristic
 * or from a discretized load plus calculated load points. In the detailed paths, the discretized
 * sections become per-segment speed, load and acceleration entries, and the code also derives an
 * RMS load and a mean absolute speed. For linear motors, the calculated load points are scanned
 * once to find the peak-force point, the peak-speed point, the highest power and the lowest speed.
 * These results feed a LinearLoadCycleAtStage or a RotaryLoadCycleAtStage, which is then wrapped
 * with braking and inertia data. The factory keeps no state, so any two instances compare equal.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.LinearMotor;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;
using Siemens.Sizer.Significance;
using System;
using Shared.Motor.DomainServices.Transmission;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning
{
    /// <summary>
    /// The AllLoadsAtStageFactory
    /// </summary>
    public class AllLoadsAtStageFactory : EqualityComparerBase<AllLoadsAtStageFactory>,
        IAllLoadsAtStageFactory
    {
        /// <inheritdoc />
        public AllLoadsAtStage Create4LinearMotors(ILoadCharacteristicsFactory loadCharacteristics,
            double ratedForce, double velocityAtRatedForce)
        {
            // Delegates entirely to the supplied characteristics factory; no load cycle, braking
            // ramp or inertia is set up here.
            return new AllLoadsAtStage(loadCharacteristics.Create(ratedForce, velocityAtRatedForce));
        }

        /// <inheritdoc />
        public AllLoadsAtStage Create4LinearMotors(IDiscretizedLoad discretizedLoad,
                                                ICalculatedLoadPoints calculatedLoadPoints,
                                                ElectricalBrakingData electricalBrakingData,
                                                MechanicalModelData mechanicalModelData = null)
        {
            // Peak values come from the calculated load points, while the segment list, RMS load
            // and mean speed come from the discretized sections; the two helpers read separate
            // inputs, so their order does not matter.
            var linearLoadCycle4MaxValues = CreateLinearLoadCycle4MaxValues(calculatedLoadPoints);
            var (linearLoadCycleSegments, sumOfSquares, averageSpeed) = CreateLinearLoadCycleSegments(discretizedLoad);

            // Standstill friction counts when FrictionAtStandStill is non-zero, as in the rotary
            // path.
            var linearLoadCycleAtStage = new LinearLoadCycleAtStage(linearLoadCycleSegments,
                linearLoadCycle4MaxValues,
                sumOfSquares,
                averageSpeed,
                discretizedLoad.MaxValues.MinimumConstantWorkSpeed,
                discretizedLoad.MaxValues.MaximumStaticWorkLoad,
                discretizedLoad.DeltaT,
                discretizedLoad.TraversingDistance,
                discretizedLoad.FrictionAtStandStill != 0,
                mechanicalModelData);
            // A braking ramp exists only when braking data is given; otherwise the stage is built
            // with a null ramp.
            var electricalBrakingRamp = electricalBrakingData != null ? 
                                            new LinearElectricalBrakingRamp(electricalBrakingData.BrakingLoad, electricalBrakingData.StartingSpeed, electricalBrakingData.MaximumDeceleration) : 
                                            null;
            var allLoadsAtStage = new AllLoadsAtStage(linearLoadCycleAtStage,
                electricalBrakingRamp,
                discretizedLoad.MaxValues.SumOfInertiaLoadSide,
                discretizedLoad.MaxValues.SumOfInertiaLoadSide,
                discretizedLoad.MaxValues.AdditionalInertiaMotorSide);

            return allLoadsAtStage;
        }

        /// <summary>
        /// Turns each discretized section into a LinearLoadCycleSegment and derives the
        /// time-weighted RMS of EffectiveWorkLoad and the time-weighted mean of the absolute
        /// AverageWorkSpeed. Every section spans the same DeltaT, so the weights cancel. With loads
        /// 3 and 4 and DeltaT 0.5, the sum is 9*0.5 + 16*0.5 = 12.5, dividing by 0.5*2 = 1 leaves
        /// 12.5, and the root is about 3.54, the same value CreateRotaryLoadCycleSegments yields.
        /// </summary>
        internal static (List<LinearLoadCycleSegment> LinearLoadCycleSegments, double SumOfSquares, double AverageSpeed) CreateLinearLoadCycleSegments(
                                                                                                        IDiscretizedLoad discretizedLoad)
        {
            var linearLoadCycleSegments = new List<LinearLoadCycleSegment>((int)discretizedLoad.NumberOfSections);
            var deltaT = discretizedLoad.DeltaT;
            // This path scales acceleration by 60 divided by DeltaT, whereas the rotary path uses
            // 1 divided by DeltaT. With DeltaT 0.01, a speed step of 2 between neighbouring
            // sections gives 2 * 6000 = 12000 here but 200 there.
            var factor = 60 / deltaT;
            var sumOfProductTimeEffectiveWorkLoadSquare = 0d;
            var sumOfProductTimeAverageSpeed = 0d;
            var sumOfSquares = 0d;
            var averageSpeed = 0d;
            for (var section = 0; section < discretizedLoad.NumberOfSections; section++)
            {
                var averageAcceleration = CalculateAverageAcceleration(discretizedLoad.DiscretizedSections, section, factor);
                sumOfProductTimeEffectiveWorkLoadSquare += SZMath.Pow2(discretizedLoad.DiscretizedSections.EffectiveWorkLoad[section]) * deltaT;
                // The absolute value is taken of each product, so sections moving in opposite
                // directions add up instead of cancelling.
                sumOfProductTimeAverageSpeed += Math.Abs(discretizedLoad.DiscretizedSections.AverageWorkSpeed[section] * deltaT);
                linearLoadCycleSegments.Add(new LinearLoadCycleSegment(discretizedLoad.DiscretizedSections.AverageWorkSpeed[section],
                                                                discretizedLoad.DiscretizedSections.EffectiveWorkLoad[section],
                                                                averageAcceleration,
                                                                discretizedLoad.DiscretizedSections.IsWorkLoadOff[section]));
            }
            // With no sections, both results stay 0 instead of the 1 / (DeltaT * 0) term producing
            // a non-finite value.
            if (linearLoadCycleSegments.Any())
            {
                sumOfSquares = Math.Sqrt(1 / (deltaT * linearLoadCycleSegments.Count) * sumOfProductTimeEffectiveWorkLoadSquare);
                averageSpeed = 1 / (deltaT * linearLoadCycleSegments.Count) * sumOfProductTimeAverageSpeed;
            }
            return (linearLoadCycleSegments, sumOfSquares, averageSpeed);
        }

        /// <summary>
        /// Copies every calculated load point into a LinearLoadPoint4MaxValues, mapping the torque
        /// fields onto the work-load slots and a Holding pause onto the work-load-off flag. In the
        /// same pass it keeps the running peak-force point, peak-speed point, maximum power and
        /// minimum speed.
        /// </summary>
        internal static LinearLoadCycle4MaxValues CreateLinearLoadCycle4MaxValues(ICalculatedLoadPoints calculatedLoadPoints)
        {
            var newLoadPoints = new List<LinearLoadPoint4MaxValues>(calculatedLoadPoints.LoadPoints.Count);

            // The peak trackers start as all-zero points with index -1. If there are no load
            // points, these seeds are returned together with a power of 0 and a smallest speed of
            // double.MaxValue. A first point whose absolute load and speed do not exceed zero also
            // leaves index -1 in place.
            var absoluteMaxWorkLoadPoint = new LinearLoadPoint4MaxValues(0, 0, 0, 0, 0, 0, 0, 0, false, 0);
            var idx4AbsoluteMaxWorkLoadPoint = -1;
            var absoluteMaxVelocityPoint = new LinearLoadPoint4MaxValues(0, 0, 0, 0, 0, 0, 0, 0, false, 0);
            var idx4AbsoluteVelocityPoint = -1;
            var maximumPower = 0d;
            var smallestVelocity = double.MaxValue;
            var idx = -1;
            foreach (var loadPoint in calculatedLoadPoints.LoadPoints)
            {
                // idx is incremented before use so that it equals the position of the point just
                // added to newLoadPoints, starting at 0.
                idx++;
                var newLoadPoint = new LinearLoadPoint4MaxValues(loadPoint.Torque, loadPoint.Speed, loadPoint.Acceleration,
                                                        loadPoint.TorqueGravityRegenerative, loadPoint.TorqueFrictionRegenerative,
                                                        loadPoint.TorqueGravityWithoutEfficiency, loadPoint.TorqueFrictionWithoutEfficiency,
                                                        loadPoint.Inertia, loadPoint.PauseType == PauseType.Holding, loadPoint.MovementIndex);
                newLoadPoints.Add(newLoadPoint);
                (absoluteMaxWorkLoadPoint, idx4AbsoluteMaxWorkLoadPoint) = GetNewCurrentAbsoluteMaxForcePoint(newLoadPoint, idx,
                                                                                                absoluteMaxWorkLoadPoint, idx4AbsoluteMaxWorkLoadPoint);
                (absoluteMaxVelocityPoint, idx4AbsoluteVelocityPoint) = GetNewCurrentAbsoluteMaxVelocityPoint(newLoadPoint, idx,
                                                       absoluteMaxVelocityPoint, idx4AbsoluteVelocityPoint);
                maximumPower = GetNewCurrentMaximumPower4LinearMotors(newLoadPoint, maximumPower);
                smallestVelocity = GetNewCurrentMinimumVelocity(newLoadPoint, smallestVelocity);
            }

            return new LinearLoadCycle4MaxValues(newLoadPoints, absoluteMaxWorkLoadPoint, idx4AbsoluteMaxWorkLoadPoint,
                                                absoluteMaxVelocityPoint, idx4AbsoluteVelocityPoint, maximumPower,
                                                smallestVelocity, calculatedLoadPoints.FrictionInBreak);
        }

        /// <summary>
        /// Compares the signed WorkSpeed, not its absolute value, so a point at -5 replaces a
        /// current minimum of 0.
        /// </summary>
        internal static double GetNewCurrentMinimumVelocity(LinearLoadPoint4MaxValues newLoadPoint,
                                                                double minimumSpeed)
        {
            if (Compare.Double.IsLower(newLoadPoint.WorkSpeed, minimumSpeed))
            {
                minimumSpeed = newLoadPoint.WorkSpeed;
            }

            return minimumSpeed;
        }

        internal static double GetNewCurrentMaximumPower4LinearMotors(LinearLoadPoint4MaxValues newLoadPoint,
                                                                double actualMaximumPower)
        {
            // Power is the absolute product of load and speed divided by 60000; for example, a
            // load of 1000 at speed 120 gives 120000 / 60000 = 2.
            var kilowatts = Math.Abs(newLoadPoint.WorkLoad * newLoadPoint.WorkSpeed) / 60000;

            if (Compare.Double.IsGreater(kilowatts, actualMaximumPower))
            {
                actualMaximumPower = kilowatts;
            }

            return actualMaximumPower;
        }

        /// <summary>
        /// Returns the stored peak unchanged when the new point does not win. When it does win, the
        /// point is stored with absolute values in every signed field, while inertia, the
        /// work-load-off flag and the movement index are copied as they are, together with the
        /// point's position.
        /// </summary>
        internal static (LinearLoadPoint4MaxValues CurrentAbsoluteMaxVelocityPoint, int CurrentIndex4AbsoluteVelocityPoint) GetNewCurrentAbsoluteMaxVelocityPoint(
                                                                LinearLoadPoint4MaxValues newLoadPoint, int currentIndex,
                                                                LinearLoadPoint4MaxValues currentAbsoluteMaxVelocityPoint, int index4AbsoluteVelocityPoint)
        {
            var considerNewAbsoluteMaxWorkSpeedPoint = ConsiderNewAbsoluteMaxWorkSpeedPoint(newLoadPoint, currentAbsoluteMaxVelocityPoint);

            if (considerNewAbsoluteMaxWorkSpeedPoint == false)
            {
                return (currentAbsoluteMaxVelocityPoint, index4AbsoluteVelocityPoint);
            }
            return (new LinearLoadPoint4MaxValues(Math.Abs(newLoadPoint.WorkLoad), Math.Abs(newLoadPoint.WorkSpeed), Math.Abs(newLoadPoint.Acceleration),
                                                    Math.Abs(newLoadPoint.WorkLoadDueToGravityRegenerative),
                                                    Math.Abs(newLoadPoint.WorkLoadDueToFrictionRegenerative),
                                                    Math.Abs(newLoadPoint.WorkLoadDueToGravityWithoutEfficiency),
                                                    Math.Abs(newLoadPoint.WorkLoadDueToFrictionWithoutEfficiency),
                                                    newLoadPoint.Inertia, newLoadPoint.IsWorkLoadOff, newLoadPoint.IndexOfMovement),
                    currentIndex);
        }

        /// <summary>
        /// Mirrors the speed tracker above but ranks by load first. Both store the winner with
        /// absolute values, so later comparisons against the stored point see magnitudes only.
        /// </summary>
        internal static (LinearLoadPoint4MaxValues CurrentAbsoluteMaxForcePoint, int CurrentIndex4AbsoluteMaxForcePoint) GetNewCurrentAbsoluteMaxForcePoint(
                                                                LinearLoadPoint4MaxValues newLoadPoint, int currentIndex,
                                                                LinearLoadPoint4MaxValues currentAbsoluteMaxForcePoint, int index4AbsoluteMaxForcePoint)
        {
            var considerNewAbsoluteMaxWorkLoadPoint = ConsiderNewAbsoluteMaxWorkLoadPoint(newLoadPoint, currentAbsoluteMaxForcePoint);

            if (considerNewAbsoluteMaxWorkLoadPoint == false)
            {
                return (currentAbsoluteMaxForcePoint, index4AbsoluteMaxForcePoint);
            }
            return (new LinearLoadPoint4MaxValues(Math.Abs(newLoadPoint.WorkLoad), Math.Abs(newLoadPoint.WorkSpeed), Math.Abs(newLoadPoint.Acceleration),
                                                    Math.Abs(newLoadPoint.WorkLoadDueToGravityRegenerative),
                                                    Math.Abs(newLoadPoint.WorkLoadDueToFrictionRegenerative),
                                                    Math.Abs(newLoadPoint.WorkLoadDueToGravityWithoutEfficiency),
                                                    Math.Abs(newLoadPoint.WorkLoadDueToFrictionWithoutEfficiency),
                                                    newLoadPoint.Inertia, newLoadPoint.IsWorkLoadOff, newLoadPoint.IndexOfMovement),
                    currentIndex);
        }

        /// <summary>
        /// Acceleration is the forward difference of average speed to the next section, times
        /// factor; the section at Count - 1 wraps around to section 0, treating the cycle as
        /// repeating. With speeds 10, 12, 10 and factor 100, the results are 200, -200 and 0.
        /// </summary>
        private static double CalculateAverageAcceleration(IDiscretizedSections discretizedSections,
            int idxCurrentSegment, double factor)
        {
            return idxCurrentSegment == discretizedSections.Count - 1
                ? (discretizedSections.AverageWorkSpeed[0] - discretizedSections.AverageWorkSpeed[idxCurrentSegment]) * factor
                : (discretizedSections.AverageWorkSpeed[idxCurrentSegment + 1] - discretizedSections.AverageWorkSpeed[idxCurrentSegment]) * factor;
        }

        /// <summary>
        /// A new point beats the current peak if its absolute speed is greater, or if its absolute
        /// speed is not lower and its absolute load is greater, so ties on speed fall back to load.
        /// If both tie, the earlier point stays.
        /// </summary>
        internal static bool ConsiderNewAbsoluteMaxWorkSpeedPoint(ILoadPoint4MaxValues newLoadPoint, ILoadPoint4MaxValues currentAbsoluteMaxVelocityPoint)
        {
            return Compare.Double.IsGreater(Math.Abs(newLoadPoint.WorkSpeed), Math.Abs(currentAbsoluteMaxVelocityPoint.WorkSpeed))
                    || (Compare.Double.IsLower(Math.Abs(newLoadPoint.WorkSpeed), Math.Abs(currentAbsoluteMaxVelocityPoint.WorkSpeed)) == false &&
                        Compare.Double.IsGreater(Math.Abs(newLoadPoint.WorkLoad), Math.Abs(currentAbsoluteMaxVelocityPoint.WorkLoad)));
        }

        /// <summary>
        /// Same rule as the speed test with the roles swapped. A current load of 50 at speed 10 is
        /// replaced by a load of -50 at speed 20, because the absolute value 50 is not lower than
        /// 50 and 20 is greater than 10.
        /// </summary>
        internal static bool ConsiderNewAbsoluteMaxWorkLoadPoint(ILoadPoint4MaxValues newLoadPoint, ILoadPoint4MaxValues currentAbsoluteMaxForcePoint)
        {
            return Compare.Double.IsGreater(Math.Abs(newLoadPoint.WorkLoad), Math.Abs(currentAbsoluteMaxForcePoint.WorkLoad))
                    || (Compare.Double.IsLower(Math.Abs(newLoadPoint.WorkLoad), Math.Abs(currentAbsoluteMaxForcePoint.WorkLoad)) == false &&
                        Compare.Double.IsGreater(Math.Abs(newLoadPoint.WorkSpeed), Math.Abs(currentAbsoluteMaxForcePoint.WorkSpeed)));
        }

        /// <inheritdoc/>
        public AllLoadsAtStage Create4RotaryMotors(LoadCharacteristicData loadCharacteristicData) =>
                new AllLoadsAtStage(LoadAtStageCalculatorForLoadCharacteristics.CalculateLoadCharacteristicsOnGearboxOutput(loadCharacteristicData))
                {
                    TransmissionChain = new TransmissionChain()
                };

        /// <inheritdoc/>
        public AllLoadsAtStage Create4RotaryMotors(IDiscretizedLoad discretizedLoad,
                                                ICalculatedLoadPoints calculatedLoadPoints,
                                                IElectricalBrakingRamp electricalBrakingRamp,
                                                double? tensionTorqueMotor,
                                                MechanicalModelData mechanicalModelData = null)
        {
            // Unlike the linear path, the peak values here come from
            // LoadCycle4DimensioningMaxValues rather than from the local max-value scan.
            var (loadCycleSegments, sumOfSquares, averageSpeed) = CreateRotaryLoadCycleSegments(discretizedLoad);
            var loadCycle4MaxValues = LoadCycle4DimensioningMaxValues.CreateFromCalculatedLoadPoints(calculatedLoadPoints, true);
            var loadCycleAtStage = new RotaryLoadCycleAtStage(loadCycleSegments,
                loadCycle4MaxValues,
                sumOfSquares,
                averageSpeed,
                discretizedLoad.MaxValues.MinimumConstantWorkSpeed,
                discretizedLoad.MaxValues.MaximumStaticWorkLoad,
                discretizedLoad.DeltaT,
                discretizedLoad.DistancePerRotation,
                discretizedLoad.FrictionAtStandStill != 0,
                mechanicalModelData);

            // Each result receives a new TransmissionChain made with its default constructor, set
            // through the object initializer.
            return new AllLoadsAtStage(
                loadCycleAtStage,
                electricalBrakingRamp,
                discretizedLoad.MaxValues.SumOfInertiaLoadSide,
                discretizedLoad.MaxValues.SumOfInertiaLoadSide,
                discretizedLoad.MaxValues.AdditionalInertiaMotorSide,
                tensionTorqueMotor)
            {
                TransmissionChain = new TransmissionChain()
            };
        }

        /// <inheritdoc/>
        public ILoadCycleAtStage CreateLoadCycleFromDiscretizedLoad(IDiscretizedLoad discretizedLoad, MechanicalModelData mechanicalModelData = null)
        {
            // Builds only the rotary load cycle from the discretized sections; the peak-value
            // argument is null because no calculated load points are supplied.
            var (loadCycleSegments, sumOfSquares, averageSpeed) = CreateRotaryLoadCycleSegments(discretizedLoad);
            var loadCycleAtStage = new RotaryLoadCycleAtStage(loadCycleSegments,
                null,
                sumOfSquares,
                averageSpeed,
                discretizedLoad.MaxValues.MinimumConstantWorkSpeed,
                discretizedLoad.MaxValues.MaximumStaticWorkLoad,
                discretizedLoad.DeltaT,
                discretizedLoad.DistancePerRotation,
                discretizedLoad.FrictionAtStandStill != 0,
                mechanicalModelData);

            return loadCycleAtStage;
        }

        /// <summary>
        /// Builds the rotary segments and computes the RMS load and mean absolute speed as plain
        /// averages over the sections, without the DeltaT weighting of the linear variant. With
        /// loads 3 and 4, sqrt(25 / 2) is about 3.54.
        /// </summary>
        internal static (IReadOnlyList<LoadCycle4DimensioningSegment> LoadCycleSegments, double SumOfSquares, double AverageSpeed)
                                        CreateRotaryLoadCycleSegments(IDiscretizedLoad discretizedLoad)
        {
            var loadCycleSegments = new List<LoadCycle4DimensioningSegment>((int)discretizedLoad.NumberOfSections);
            var factor = 1 / discretizedLoad.DeltaT;
            var sumOfSquarePowersOfEffectiveLoad = 0d;
            var sumOfAverageSpeeds = 0d;
            for (var section = 0; section < discretizedLoad.NumberOfSections; section++)
            {
                var averageAcceleration = CalculateAverageAcceleration(discretizedLoad.DiscretizedSections, section, factor);
                sumOfSquarePowersOfEffectiveLoad += Math.Pow(discretizedLoad.DiscretizedSections.EffectiveWorkLoad[section], 2);
                sumOfAverageSpeeds += Math.Abs(discretizedLoad.DiscretizedSections.AverageWorkSpeed[section]);
                loadCycleSegments.Add(new LoadCycle4DimensioningSegment(discretizedLoad.DiscretizedSections.AverageWorkSpeed[section],
                                                                        discretizedLoad.DiscretizedSections.EffectiveWorkLoad[section],
                                                                        averageAcceleration,
                                                                        discretizedLoad.DiscretizedSections.IsWorkLoadOff[section]));
            }

            var sumOfSquares = 0d;
            var averageSpeed = 0d;
            // An empty section list leaves both results at 0 instead of dividing by a count of
            // zero.
            if (loadCycleSegments.Any())
            {
                sumOfSquares = Math.Sqrt(sumOfSquarePowersOfEffectiveLoad / loadCycleSegments.Count);
                averageSpeed = sumOfAverageSpeeds / loadCycleSegments.Count;
            }

            return (loadCycleSegments, sumOfSquares, averageSpeed);
        }

        ///<inheritdoc/>
        public override bool Equals(object obj)
        {
            // Any other AllLoadsAtStageFactory counts as equal, since equality is decided by type
            // alone; the constant hash code below stays consistent with that.
            if (this == obj)
            {
                return true;
            }

            if (obj is not AllLoadsAtStageFactory)
            {
                return false;
            }

            return true;
        }

        ///<inheritdoc/>
        public override int GetHashCode() => 1234;
    }
}
