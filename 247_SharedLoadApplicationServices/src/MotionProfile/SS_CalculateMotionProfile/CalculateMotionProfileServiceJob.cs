/*
 * Computes a motion profile through the calculator supplied in the input. It repackages the
 * profile, the load cycle and two flags into the service result, or returns the empty result when
 * nothing is computed.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using System.Threading;

namespace Shared.Load.ApplicationServices.MotionProfile.SS_CalculateMotionProfile
{
    public class CalculateMotionProfileServiceJob : ServiceJobExBase<CalculateMotionProfileInput, CalculateMotionProfileResult>
    {
        public CalculateMotionProfileServiceJob(IServiceInfrastructure serviceInfrastructure)
        : base(serviceInfrastructure)
        {
        }

        public override CalculateMotionProfileResult Execute(CalculateMotionProfileInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // Cancellation is checked once, before the calculator runs.
            cancelToken.ThrowIfCancellationRequested();

            // Null-conditional calls route a missing input or calculator to the same empty result
            // as a calculator that returns null.
            var motionProfile = input?.MotionProfileCalculator?.Calculate();

            if (motionProfile == null)
            {
                return CalculateMotionProfileResult.Empty;
            }

            return new CalculateMotionProfileResult(motionProfile.Profile, motionProfile.LoadCycle, motionProfile.IsAntiSlipAccelerationLimitExceeded, motionProfile.AreTheFirstAndLastPointsSpeedIdentical);
        }
    }
}
