/*
 * Derives feeder requirements from the load data of a linear application. Execute validates the
 * input and asks the load data provider for loads. When those loads contain a load cycle with
 * segments, GetRequirementsFromLoadCycle condenses them into forces, speeds, a distance and a
 * flag. The job keeps no state of its own between calls.
 */
using System.Linq;

using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;

namespace Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearApplicationRequirements
{
    #region public types

    public class GetLinearApplicationRequirementsServiceJob : ServiceJobExBase<GetLinearApplicationRequirementsInput, GetLinearApplicationRequirementsResult>
    {
        public GetLinearApplicationRequirementsServiceJob(IServiceInfrastructure serviceInfrastructure)
            : base(serviceInfrastructure)
        {
        }

        /// <summary>
        /// Returns (null, 0) for rejected input. It returns (null, 1) when loads are absent, empty
        /// or have no segmented load cycle, so callers see requirements only when a segmented cycle
        /// exists.
        /// </summary>
        public override GetLinearApplicationRequirementsResult Execute(GetLinearApplicationRequirementsInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            if (!CheckInputParameters(input))
            {
                return new GetLinearApplicationRequirementsResult(null, 0);
            }

            var ret = new GetLinearApplicationRequirementsResult(null, 1);

            var allLoads = input.LoadDataProvider.GetLoadData(0, 0, 0, 0); // first determination of load cycle - only force is relevant
            if (allLoads == null)
            {
                return ret; // no Load could be built
            }

            if (!allLoads.HasAtLeastOneLoad())
            {
                return ret;  // no meaningful requirements could be built
            }

            if (allLoads.HasLoadCycleWithSegments())
            {
                ret = new GetLinearApplicationRequirementsResult(GetRequirementsFromLoadCycle(allLoads), 1);
            }

            cancelToken.ThrowIfCancellationRequested();
            return ret;
        }

        private static RequirementsForLinearFeeder GetRequirementsFromLoadCycle(AllLoadsAtStage allLoads)
        {
            // Without an electrical braking ramp, both values stay 0.
            double brakingForce = 0;
            double suitableSlowSpeed = 0;

            if (allLoads.ElectricalBrakingRamp != null)
            {
                brakingForce = allLoads.ElectricalBrakingRamp.BrakingLoad;
                suitableSlowSpeed = allLoads.ElectricalBrakingRamp.LoadSpeed;
            }

            // Picks the speed paired with the dominant force. If the cycle's largest work load
            // exceeds the braking force, its work speed is used; otherwise the braking ramp's load
            // speed is used. For example, work load 500 and braking load 800 select the ramp
            // speed. With no ramp, the braking force is 0, so any positive work load selects its
            // own speed.
            var suitableSpeedForWorkLoad = allLoads.LoadCycleAtStage.LoadCycle4MaxValues.AbsoluteMaxWorkLoadPoint.WorkLoad > brakingForce
                    ? allLoads.LoadCycleAtStage.LoadCycle4MaxValues.AbsoluteMaxWorkLoadPoint.WorkSpeed
                    : suitableSlowSpeed;

            // The last argument is true when any load segment is flagged IsWorkLoadOff.
            return new RequirementsForLinearFeeder(allLoads.LoadCycleAtStage.EffectiveWorkLoad, // for converter selection
                allLoads.LoadCycleAtStage.LoadCycle4MaxValues.AbsoluteMaxWorkLoadPoint.WorkLoad, // for motor selection
                allLoads.ElectricalBrakingRamp?.BrakingLoad ?? 0, // for motor selection
                allLoads.LoadCycleAtStage.MaxStaticWorkLoad, // for motor selection

                //for temperature increase calculation
                allLoads.LoadCycleAtStage.AverageWorkSpeed,

                //for voltage calculation
                suitableSpeedForWorkLoad,
                allLoads.LoadCycleAtStage.LoadCycle4MaxValues.AbsoluteMaxWorkSpeedPoint.WorkSpeed,
                allLoads.LoadCycleAtStage.Distance,
                allLoads.LoadCycleAtStage.LoadSegments.Any(x => x.IsWorkLoadOff));
        }

        /// <summary>
        /// Rejects a null input or a null provider. Unlike the force-factor job, this check never
        /// throws.
        /// </summary>
        private bool CheckInputParameters(GetLinearApplicationRequirementsInput input)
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

    #endregion public types
}
