/*
 * Declares the motion profile validation service, which only hands the injected job, the
 * infrastructure, Normal priority and a request table size of 5 to ServiceBaseEx. The calculation
 * itself is done by the job passed in.
 */
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.ApplicationServices.Commons;

namespace Shared.Load.ApplicationServices.MotionProfile.VS_ValidateMotionProfile
{
    public class VS_ValidateMotionProfile : ServiceBaseEx<
        ValidateMotionProfileInput,
        ValidateMotionProfileResult>
    {
        public VS_ValidateMotionProfile(
            IServiceJobEx<ValidateMotionProfileInput, ValidateMotionProfileResult> serviceJob,
            IServiceInfrastructure serviceInfrastructure) :
            base(serviceJob, serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize) { }

        const int MaxRequestTableSize = 5;
    }
}
