/*
 * Runs as a low-priority service job that turns the load cycle of a motion profile into
 * per-segment load data on the motor output. JobFunction first evaluates the mechanical system
 * calculator and checks its parameters and the mechanical system definition. It then computes the
 * mechanical load cycle data. Finally, the motor data derives the motor-output segments from the
 * load segments and the motor-side additional inertia. A failed step returns a result that wraps
 * null instead of throwing.
 */
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Load.DomainServices.MotionProfile;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.DomainModel.Commons.Printing.MeasurementPoints;
using System.Collections.Generic;
using System.Threading;

namespace Shared.Load.ApplicationServices.MotionProfile.SS_GetLoadDataOnMotorOutputDetails
{
    public class SS_GetLoadDataOnMotorOutputDetails : ServiceBase<GetLoadDataOnMotorOutputDetailsInput, GetLoadDataOnMotorOutputDetailsResult>, ISS_GetLoadDataOnMotorOutputDetails
    {
        /// <summary>
        /// Passed to the base service constructor together with the task priority.
        /// </summary>
        private const int MaxRequestTableSize = 5;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="serviceInfrastructure">Reference to service infrastructure.</param>
        public SS_GetLoadDataOnMotorOutputDetails(IServiceInfrastructure serviceInfrastructure)
            : base(serviceInfrastructure, TaskPriority.Low, MaxRequestTableSize)
        {
        }

        /// <summary>
        /// The job function to calculate segment loads on motor output.
        /// </summary>
        /// <param name="input">Input parameters of service.</param>
        /// <param name="progress">Progress handling.</param>
        /// <param name="cancelToken">Cancellation handling.</param>
        /// <returns>Result of service.</returns>
        protected override GetLoadDataOnMotorOutputDetailsResult JobFunction(GetLoadDataOnMotorOutputDetailsInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            var result = new GetLoadDataOnMotorOutputDetailsResult(null);
            // A missing calculator gives null here, which leaves the parameters null, so the check
            // below fails and the empty result is returned.
            var mechanicalValidationResult = input.MechanicalSystemCalculator?.Calculate();
            if (!(CheckInputParameters(input, mechanicalValidationResult?.Parameters) == true))
            {
                return result;
            }

            // Cancellation is checked once, after the cheap input check and before the load cycle
            // calculation.
            cancelToken.ThrowIfCancellationRequested();
            var calculatedLoadCycleData = LoadCycleDataCalculator.CalculateMechanicalSystem(mechanicalValidationResult.Parameters, input.LoadCycleDataFromMotionProfile, input.Transmission, input.MechanicalSystemDefinition, null);
            // A null calculation result, or one without Load, also ends in the empty result.
            if (calculatedLoadCycleData?.Load == null)
            {
                return result;
            }

            // The computed segments are copied into a new list, so the result holds its own list.
            result = new GetLoadDataOnMotorOutputDetailsResult(new List<SegmentLoadDataOnMotorOutput>(input.MotorData.CalculateMotorOutputSegments(calculatedLoadCycleData.Load.LoadSegments, calculatedLoadCycleData.Load.AdditionalInertiaMotorSide)));

            return result;
        }

        private static bool CheckInputParameters(GetLoadDataOnMotorOutputDetailsInput input, IList<ParameterValue> mechanicalParameters)
        {
            if (mechanicalParameters == null || input.MechanicalSystemDefinition == null)
            {
                return false;
            }

            return true;
        }
    }
}
