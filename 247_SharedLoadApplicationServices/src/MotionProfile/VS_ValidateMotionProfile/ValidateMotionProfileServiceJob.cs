/*
 * Does the motion profile validation work by checking for cancellation, running the calculator
 * from the input and wrapping the profile, the load cycle and the two flags into a result. A
 * missing input, calculator or calculation result gives ValidateMotionProfileResult.Empty, never
 * null.
 */
using System.Threading;

using Shared.Load.DomainModel.MotionProfile;

using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;

namespace Shared.Load.ApplicationServices.MotionProfile.VS_ValidateMotionProfile
{
    public class ValidateMotionProfileServiceJob : ServiceJobExBase<
        ValidateMotionProfileInput,
        ValidateMotionProfileResult>
    {
        public ValidateMotionProfileServiceJob(IServiceInfrastructure serviceInfrastructure) : base(serviceInfrastructure)
        {
        }

        public override ValidateMotionProfileResult Execute(
            ValidateMotionProfileInput input,
            CancelableProgress<int> progress,
            CancellationToken cancelToken)
        {
            // This is the only cancellation check, made before Calculate starts.
            cancelToken.ThrowIfCancellationRequested();

            var calculationResult = input?.MotionProfileCalculator?.Calculate();

            // Returning Empty rather than null lets callers read the result without a null check.
            return calculationResult is not null
                ? new(
                    calculationResult.Profile,
                    calculationResult.LoadCycle,
                    calculationResult.IsAntiSlipAccelerationLimitExceeded,
                    calculationResult.AreTheFirstAndLastPointsSpeedIdentical)
                : ValidateMotionProfileResult.Empty;
        }
    }
}
