/*
 * Derives motor requirements from an application's load data. Execute validates the input, reads
 * the motor count and the most asymmetric loads from the load data provider, and then builds
 * requirements from one of two sources. Without load characteristics it uses the load cycle; with
 * them it uses the characteristics plus the electrical braking ramp. The motor count is always
 * returned, and when no requirements can be built the requirements part is null. Curve points are
 * read as X for speed and Y for torque, and maxima are found with the tolerant comparisons of the
 * aliased Double.
 */
using Double = Siemens.Sizer.Significance.Compare.Double;
using System.Collections.Generic;
using System.Threading;
using Siemens.Sizer.Significance.Compare;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using System.Linq;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;

namespace Shared.Motor.ApplicationServices.SS_GetApplicationRequirements
{
    public class GetApplicationRequirementsServiceJob : ServiceJobExBase<GetApplicationRequirementsInput, GetApplicationRequirementsResult>
    {
        public GetApplicationRequirementsServiceJob(IServiceInfrastructure serviceInfrastructure) : base(serviceInfrastructure)
        {
        }

        public override GetApplicationRequirementsResult Execute(GetApplicationRequirementsInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // Invalid input returns a result with null requirements and a count of zero instead of
            // throwing.
            if (!CheckInputParameters(input))
            {
                return new GetApplicationRequirementsResult(null, 0);
            }

            // The count is read before the loads are checked, so every early return below still
            // reports it.
            var countOfLoadDependentMotorDimSpecs = input.LoadDataProvider.GetCountOfMotors();

            var res = new GetApplicationRequirementsResult(null, countOfLoadDependentMotorDimSpecs);

            // Requests the most asymmetric load data with every argument null or false. A null
            // result, or one with no load at all, leaves the requirements null.
            var allLoads = input.LoadDataProvider.GetMostAsymmetricLoadData(null, null, null, null, false);

            if (allLoads == null)
            {
                return res;
            }

            if (!allLoads.HasAtLeastOneLoad())
            {
                return res;
            }

            // The presence of load characteristics selects the path. The load-cycle path can
            // itself return null when the cycle has no segments.
            if (allLoads.LoadCharacteristics == null)
            {
                res = new GetApplicationRequirementsResult(GetRequirementsFromLoadCycle(allLoads), countOfLoadDependentMotorDimSpecs);
            }
            else
            {
                res = new GetApplicationRequirementsResult(GetRequirementsFromLoadCharacteristics(allLoads.LoadCharacteristics, allLoads.ElectricalBrakingRamp), countOfLoadDependentMotorDimSpecs);
            }
            // Cancellation is checked only after the computation finishes, so a cancel issued
            // during the work throws here and the computed result is discarded.
            cancelToken.ThrowIfCancellationRequested();


            return res;
        }

        private static RequirementsForMotor GetRequirementsFromLoadCycle(AllLoadsAtStage allLoads)
        {
            // Without load segments none of the cycle maxima below are read, and the requirements
            // stay null.
            if (!allLoads.HasLoadCycleWithSegments())
            {
                return null;
            }

            // A missing braking ramp counts as zero braking load and zero speed.
            double brakingLoad = allLoads.ElectricalBrakingRamp?.BrakingLoad ?? 0.0;
            double loadSpeed = allLoads.ElectricalBrakingRamp?.LoadSpeed ?? 0.0;

            double maxWorkLoad = allLoads.LoadCycleAtStage.LoadCycle4MaxValues.AbsoluteMaxWorkLoadPoint.WorkLoad;
            double correspondingWorkSpeed = allLoads.LoadCycleAtStage.LoadCycle4MaxValues.AbsoluteMaxWorkLoadPoint.WorkSpeed;

            // The speed paired with the peak load comes from whichever load is larger, while
            // maxWorkLoad itself is kept. For example, work load 50, braking load 80 and ramp
            // speed 1200 give a speed of 1200 with a load of 50.
            double maxWorkLoad4AbsMaxWorkSpeed = maxWorkLoad > brakingLoad ? correspondingWorkSpeed : loadSpeed;
            // The maximum speed also covers the braking ramp. For example, a cycle maximum of 1500
            // and a ramp speed of 1800 give 1800.
            double maxWorkSpeed = System.Math.Max(allLoads.LoadCycleAtStage.LoadCycle4MaxValues.AbsoluteMaxWorkSpeedPoint.WorkSpeed, loadSpeed);

            double overloadTorque = maxWorkLoad;
            double overloadTorqueSpeed = maxWorkLoad4AbsMaxWorkSpeed;

            double effectivePower = (double)allLoads.LoadCycleAtStage.EffectivePower;

            // The four -1.0 values fill the slots for overload maxima taken from curve points,
            // which only the characteristics path computes. The work-load-off flag is true if any
            // segment has its work load switched off.
            var requirements = new RequirementsForMotor(allLoads.LoadCycleAtStage.EffectiveWorkLoad,
                                                         allLoads.LoadCycleAtStage.AverageWorkSpeed,
                                                         allLoads.LoadCycleAtStage.EffectivePower,
                                                         allLoads.LoadCycleAtStage.MaxStaticWorkLoad,
                                                         maxWorkLoad,
                                                         brakingLoad,
                                                         loadSpeed,
                                                         maxWorkLoad4AbsMaxWorkSpeed,
                                                         maxWorkSpeed,
                                                         allLoads.LoadInertia,
                                                         allLoads.LoadCycleAtStage.LoadSegments.Any(x => x.IsWorkLoadOff),
                                                         overloadTorque,
                                                         overloadTorqueSpeed,
                                                         effectivePower,
                                                         -1.0,
                                                         -1.0,
                                                         -1.0,
                                                         -1.0,
                                                         allLoads.TensionTorqueMotor
                                                        );

            return requirements;
        }

        internal static RequirementsForMotor GetRequirementsFromLoadCharacteristics(ILoadCharacteristics loadCharacteristics, IElectricalBrakingRamp electricalBrakingRamp)
        {
            double baseloadTorque = 0;
            double baseloadSpeed = 0;
            // The baseload is taken from the last relevant baseload point. If there is none, it
            // comes from the additional baseload point with the highest torque. MaxBy returns null
            // on an empty list here, which leaves both values at zero.
            if (loadCharacteristics.RelevantBaseloadCurvePoints.Any())
            {
                baseloadTorque = loadCharacteristics.RelevantBaseloadCurvePoints[^1].Y;
                baseloadSpeed = loadCharacteristics.RelevantBaseloadCurvePoints[^1].X;
            }
            else
            {
                CurvePoint2D relevantPoint = loadCharacteristics.AdditionalBaseloadPoints.MaxBy(p => p.Y);
                baseloadTorque = relevantPoint?.Y ?? 0.0;
                baseloadSpeed = relevantPoint?.X ?? 0.0;
            }

            // Power is angular speed times torque. For example, if Rpm2Angular turns 1500 into
            // about 157.08, a torque of 100 gives 15708, which becomes 15.708 after the division.
            double effectivePower = baseloadSpeed.Rpm2Angular() * baseloadTorque;
            effectivePower /= 1000.0; // to convert to kW

            // Overload torque and its speed come straight from the absolute maximum work-load
            // point.
            double overloadTorque = loadCharacteristics.AbsMaxWorkLoadPoint.Y;
            double overloadTorqueSpeed = loadCharacteristics.AbsMaxWorkLoadPoint.X;

            var (overloadTorqueFromRelevantPoints, overloadSpeedFromRelevantPoints) = GetMaxTorqueAndSpeedFromRelevantLoadPoints(loadCharacteristics);
            var (overloadTorqueFromAdditionalPoints, overloadSpeedFromAdditionalPoints) = GetMaxTorqueAndSpeedFromAdditionalLoadPoints(loadCharacteristics);
            double brakingLoad = electricalBrakingRamp?.BrakingLoad ?? 0.0;
            double loadSpeed = electricalBrakingRamp?.LoadSpeed ?? 0.0;

            // The work-load-off flag is fixed to false on this path. The -1.0 and null arguments
            // fill the values only the load-cycle path computes: effective load, average speed,
            // effective power, maximum static load, inertia and tension torque.
            double maxWorkSpeed = loadCharacteristics.AbsMaxWorkSpeedPoint.X;
            bool isWorkLoadOff = false;
            return new RequirementsForMotor(-1.0,
                                             -1.0,
                                             -1.0,
                                             null,
                                             overloadTorque,
                                             brakingLoad,
                                             loadSpeed,
                                             overloadTorqueSpeed,
                                             maxWorkSpeed,
                                             -1.0,
                                             isWorkLoadOff,
                                             baseloadTorque,
                                             baseloadSpeed,
                                             effectivePower,
                                             overloadTorqueFromRelevantPoints,
                                             overloadSpeedFromRelevantPoints,
                                             overloadTorqueFromAdditionalPoints,
                                             overloadSpeedFromAdditionalPoints,
                                             null
                                            );
        }

        private static (double torque, double speed) GetMaxTorqueAndSpeedFromRelevantLoadPoints(ILoadCharacteristics loadCharacteristics)
        {
            return GetMaxTorqueWithSpeedFromPoints(loadCharacteristics.RelevantBaseloadCurvePoints,loadCharacteristics.RelevantOverloadCurvePoints);
        }
        private static (double torque, double speed) GetMaxTorqueAndSpeedFromAdditionalLoadPoints(ILoadCharacteristics loadCharacteristics)
        {
            return GetMaxTorqueWithSpeedFromPoints(loadCharacteristics.AdditionalBaseloadPoints,loadCharacteristics.AdditionalOverloadPoints);
        }

        /// <summary>
        /// Scans the baseload points and then the overload points, keeping the highest torque and,
        /// among torques equal within tolerance, the highest speed. For example, baseload (1000,20)
        /// and (1500,20) with overload (800,35): 20 at 1000, a tie raises the speed to 1500, then
        /// 35 wins, giving (35, 800). Because both maxima start at zero, empty lists or lists with
        /// only negative torque give (0, 0), and a point with zero torque can still set the speed.
        /// </summary>
        private static (double torque, double speed) GetMaxTorqueWithSpeedFromPoints(IReadOnlyList<CurvePoint2D> baseloadPoints,
                                                                                     IReadOnlyList<CurvePoint2D> overloadPoints)
        {
            double maxTorque = 0.0, maxSpeed = 0.0;
            foreach (CurvePoint2D point in baseloadPoints)
            {
                if (Double.IsEqual(point.Y,maxTorque))
                {
                    // On a tie the torque is overwritten with the latest of the near-equal values,
                    // and the speed keeps whichever is larger.
                    maxTorque = point.Y;
                    maxSpeed = System.Math.Max(maxSpeed, point.X);
                }
                else if (Double.IsGreater(point.Y,maxTorque))
                {
                    maxTorque = point.Y;
                    maxSpeed = point.X;
                }
            }

            foreach (CurvePoint2D point in overloadPoints)
            {
                if (Double.IsEqual(point.Y,maxTorque))
                {
                    maxTorque = point.Y;
                    maxSpeed = System.Math.Max(maxSpeed, point.X);
                }
                else if (Double.IsGreater(point.Y,maxTorque))
                {
                    maxTorque = point.Y;
                    maxSpeed = point.X;
                }
            }

            return (maxTorque, maxSpeed);
        }

        /// <summary>
        /// Only a null input or a null load data provider fails the check; nothing else about the
        /// input is validated.
        /// </summary>
        private bool CheckInputParameters(GetApplicationRequirementsInput input)
        {
            if (input == null)
            {
                return false;
            }

            if (input.LoadDataProvider == null)
            {
                return false;
            }

            return true;
        }
    }
}
